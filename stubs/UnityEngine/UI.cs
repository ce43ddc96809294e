// Stand-in for Unity's UI, which can't run here: what is set on screen is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Image : Component
	{
		Sprite current;

		public Sprite sprite
		{
			get => current;
			set
			{
				current = value;
				Engine.Print(gameObject.name + " sprite " + value);
			}
		}
	}

	public class Text : Component
	{
		string current = "";
		Color shade;

		public string text
		{
			get => current;
			set
			{
				current = value;
				Engine.Print(gameObject.name + " text \"" + value + "\"");
			}
		}

		public Color color
		{
			get => shade;
			set
			{
				shade = value;
				Engine.Print(gameObject.name + " colour " + value);
			}
		}
	}

	public class Button : Component
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public Image image => GetComponent<Image>();

		public class ButtonClickedEvent
		{
			List<Action> calls = new List<Action>();

			public void AddListener(Action call) => calls.Add(call);
			public void RemoveAllListeners() => calls.Clear();

			public void Invoke()
			{
				foreach (Action call in calls.ToArray()) call();
			}
		}
	}

	/// <summary>
	/// Unlike Unity's, this group only holds cellSize and never places the children.
	/// </summary>
	public class GridLayoutGroup : Component
	{
		public Vector2 cellSize;
	}
}
