// Stand-in for the Unity engine (UnityEngine, Unity 4.x era), not the engine itself: the value
// types, settings and services that the game's scripts call, with only those members.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0f);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3 (1f, 1f, 1f);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		public static float Distance (Vector3 a, Vector3 b) => (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}

	/// <summary>Holds its Euler angles as given (the stand-in does no quaternion maths).</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion ();
		public static Quaternion Euler (Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color (1f, 1f, 1f, 1f);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();
		public static int seed { set { generator = new System.Random (value); } }
		public static int Range (int min, int max) => generator.Next (min, max);
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent (Type requiredComponent) { type = requiredComponent; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time => (float)Engine.clock;
	}

	/// <summary>The pointer as mouse button 0; the host sets it through Engine.PointerDown/Move/Up.</summary>
	public static class Input
	{
		internal static bool down, up, held;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown (int button) => button == 0 && down;
		public static bool GetMouseButtonUp (int button) => button == 0 && up;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) => ints.TryGetValue (key, out int value) ? value : 0;
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	/// <summary>Keeps what a person would see: the URLs opened, the level loaded, that quit was asked.</summary>
	public static class Application
	{
		public static readonly List<string> openedURLs = new List<string> ();
		public static bool quitRequested;
		public static string loadedLevelName { get; internal set; } = "";
		public static void OpenURL (string url) { openedURLs.Add (url); }
		public static void Quit () { quitRequested = true; }

		/// <summary>At the end of this frame every object not kept by DontDestroyOnLoad is removed.</summary>
		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			foreach (GameObject go in Engine.objects)
				if (go.transform.parent is null && !go.keep)
					go.pendingDestroy = true;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
	}

	public class AudioClip : Object
	{
		public float length;
		/// <summary>Stand-in only: a clip that lasts length seconds.</summary>
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>
	/// Loads for real: file:// from the file system (a relative path is taken from the program's
	/// folder), http:// through HttpClient. A coroutine that yields it waits until isDone.
	/// </summary>
	public class WWW
	{
		byte[] data;
		readonly Task loading;
		public string error { get; private set; }
		public bool isDone => loading == null || loading.IsCompleted;

		public WWW (string url)
		{
			if (url != null && url.StartsWith ("file://"))
				Load (() => Task.FromResult (File.ReadAllBytes (Path.Combine (AppContext.BaseDirectory, url.Substring (7))))).Wait ();
			else
				loading = Load (async () => {
					using (HttpClient client = new HttpClient ())
						return await client.GetByteArrayAsync (url);
				});
		}

		async Task Load (Func<Task<byte[]>> read)
		{
			try {
				data = await read ();
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public string text => Encoding.UTF8.GetString (data ?? new byte[0]);

		/// <summary>A PNG's size comes from its header; other bytes give Unity's small 8x8 texture.</summary>
		public Texture2D texture {
			get {
				if (data == null || data.Length < 24 || data [1] != 'P' || data [2] != 'N' || data [3] != 'G')
					return new Texture2D (8, 8);
				return new Texture2D (BigEndian (16), BigEndian (20));
			}
		}

		int BigEndian (int at) => data [at] << 24 | data [at + 1] << 16 | data [at + 2] << 8 | data [at + 3];
	}
}
