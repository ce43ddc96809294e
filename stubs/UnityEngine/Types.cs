// Stand-in for the Unity engine, which can't run here: values, time, settings, and assets as named
// placeholders with no sound or pixels. Sounds, effects and animations print what a player would notice.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero => new Vector2(0, 0);

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString() => $"({x:0.00}, {y:0.00})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 back => new Vector3(0, 0, -1);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target + current * -1;
			float length = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			return length <= maxDistanceDelta || length == 0 ? target : current + d * (maxDistanceDelta / length);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color green => new Color { g = 1, a = 1 };
		public static Color red => new Color { r = 1, a = 1 };
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class Mathf
	{
		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
		/// <summary>
		/// NextDouble stays below 1, so unlike Unity's float Range this never returns maxInclusive
		/// itself.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Debug
	{
		/// <summary>
		/// Unlike Unity, a null message throws here, and nothing is printed while a scene is being
		/// built.
		/// </summary>
		public static void Log(object message)
		{
			Engine.Print(message.ToString());
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int value ? value : 0;
		public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Application
	{
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		public static void OpenURL(string url) => Engine.Print("open " + url);

		public static void Quit()
		{
			Engine.Print("quit");
			Engine.quitting = true;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) => this.name = name;
	}

	public class Texture2D : Object
	{
		public int width, height;
	}

	public class Sprite : Object
	{
		public Rect rect;

		public Sprite(string name) => this.name = name;

		/// <summary>
		/// The pivot is ignored here; in Unity it sets the sprite's origin.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite(texture.name) { rect = rect };
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioSource : Component
	{
		AudioClip current;
		bool muted;
		public bool loop;
		public bool isPlaying { get; private set; }

		// A new clip stops the old one and does not start by itself.
		public AudioClip clip
		{
			get => current;
			set
			{
				current = value;
				isPlaying = false;
			}
		}

		public bool mute
		{
			get => muted;
			set
			{
				if (muted != value) Engine.Print(gameObject.name + (value ? " muted " : " unmuted ") + current);
				muted = value;
			}
		}

		/// <summary>
		/// isPlaying stays true until the clip changes; in Unity it turns false when a clip that
		/// does not loop ends.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
			Engine.Print(gameObject.name + " plays " + current + (muted ? " (muted)" : ""));
		}
	}

	public class Animator : Component
	{
		public string state;
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			Engine.Print(gameObject.name + " animation " + stateName);
		}

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
			Engine.Print(gameObject.name + " " + name + " " + value);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Engine.Print(gameObject.name + " effect started");
		}

		public void Stop()
		{
			isPlaying = false;
			Engine.Print(gameObject.name + " effect stopped");
		}
	}

	// Reads a local file:// url at once; a PNG's width and height stand big-endian at bytes 16 and 20.
	public class WWW : IDisposable
	{
		public Texture2D texture;

		public WWW(string url)
		{
			byte[] png = File.ReadAllBytes(new Uri(url).LocalPath);
			texture = new Texture2D { name = Path.GetFileName(url), width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)) };
		}

		// Nothing is held open here: the file is read whole.
		public void Dispose()
		{
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class SerializeField : Attribute
	{
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}
}
