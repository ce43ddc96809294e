// Stand-in for the Unity engine, which can't run here: the objects, components and player loop that
// the game's scripts use, written from what they call. example/ registers the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		class Timer
		{
			public GameObject owner;
			public float wait;
			public Action act;
		}

		public static List<(string name, Action build)> Scenes = new List<(string, Action)>();
		public static List<GameObject> Objects = new List<GameObject>();
		public static string ActiveScene;
		public static bool quitting;
		static List<Timer> timers = new List<Timer>();
		static int pending = -1;
		static bool building;

		// What a player would see or hear; nothing while a scene is being built.
		public static void Print(string line)
		{
			if (!building) Console.WriteLine(line);
		}

		public static void Load(int index)
		{
			if (index < 0 || index >= Scenes.Count) Print("no such scene in the build");
			else pending = index;
		}

		// Runs act after wait seconds of game time, unless owner is destroyed first.
		public static void Schedule(GameObject owner, float wait, Action act)
		{
			timers.Add(new Timer { owner = owner, wait = wait, act = act });
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		public static void Frame(float dt)
		{
			if (pending >= 0) Open();
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					b.Call("Start");
				}
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.gameObject.activeInHierarchy) b.Call("Update");
			foreach (Timer t in timers.ToList())
			{
				if (t.owner != null && t.owner.destroyed) timers.Remove(t);
				else if ((t.wait -= Time.deltaTime) <= 0)
				{
					timers.Remove(t);
					t.act();
				}
			}
		}

		static void Open()
		{
			foreach (GameObject o in Objects.Where(o => !o.Kept).ToList()) Object.Destroy(o);
			ActiveScene = Scenes[pending].name;
			building = true;
			Scenes[pending].build();
			building = false;
			pending = -1;
			Print("scene " + ActiveScene + "; buttons: " + string.Join(" ", Objects.Where(o => o.GetComponent<Button>() != null).Select(o => o.name)));
			Wake();
		}

		// Awake and OnEnable for the components that are shown and have not had them.
		public static void Wake()
		{
			if (building) return;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.gameObject.activeInHierarchy) b.enabled = false;
				else
				{
					if (!b.awake)
					{
						b.awake = true;
						b.Call("Awake");
					}
					if (!b.enabled)
					{
						b.enabled = true;
						b.Call("OnEnable");
					}
				}
		}
	}

	public class Object
	{
		public string name;

		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// Unity clones the whole hierarchy and keeps the transform values. This copies only the
		/// original's own components except its Transform onto a new root object, with no children.
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			foreach (Component c in original.components.Skip(1))
			{
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour m) m.awake = m.started = m.enabled = false;
				clone.components.Add(copy);
			}
			Engine.Print(clone.name + " shown");
			Engine.Wake();
			return clone;
		}

		/// <summary>
		/// Unity destroys at the end of the frame; here the object is marked and leaves
		/// Engine.Objects at once.
		/// </summary>
		public static void Destroy(GameObject target)
		{
			target.destroyed = true;
			Engine.Objects.Remove(target);
		}

		public static void DontDestroyOnLoad(GameObject target)
		{
			target.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept, destroyed;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool Kept => kept || (transform.parent != null && transform.parent.gameObject.Kept);

		/// <summary>
		/// Unity calls OnDisable when an object becomes inactive; here Wake only clears enabled and
		/// calls nothing.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Print(name + (value ? " shown" : " hidden"));
			Engine.Wake();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started, enabled;

		internal void Call(string method)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(gameObject, time, () => Call(methodName));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Schedule(gameObject, time, () =>
			{
				Call(methodName);
				InvokeRepeating(methodName, repeatRate, repeatRate);
			});
		}

		// Runs to the first yield at once, then on from each yield after its wait (one frame for anything but WaitForSeconds).
		public void StartCoroutine(IEnumerator routine)
		{
			// Unity stops a coroutine when its object is deactivated; here only destroying the
			// object stops it.
			if (routine.MoveNext())
				Engine.Schedule(gameObject, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
		}
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles;
		public Transform parent;

		/// <summary>
		/// The angles are added axis by axis here. Unity composes rotations, so the results can
		/// differ once more than one axis turns.
		/// </summary>
		public void Rotate(Vector3 eulers)
		{
			eulerAngles = eulerAngles + eulers;
		}
	}

	public class RectTransform : Transform
	{
		public Rect rect;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.Load(sceneBuildIndex);
		}

		public static void LoadScene(string sceneName)
		{
			Engine.Load(Engine.Scenes.FindIndex(s => s.name == sceneName));
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.ActiveScene };
		}
	}
}
