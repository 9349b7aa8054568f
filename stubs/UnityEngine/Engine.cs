// Stand-in for the Unity engine's player loop, not the engine itself. Unity has no such class: this
// is the host's side (what a built game and its scene files would do), driven by steps of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Each Step is one frame: Start for new scripts, the 2D physics steps (OnTriggerStay2D between
	/// overlapping colliders, every 0.02 s of scaled time), the pointer's OnMouse messages, Update,
	/// Invoke timers, coroutines, animator events, audio, then the objects destroyed in the frame go.
	/// A script's exception is kept in errors and printed, and the frame goes on, as in Unity.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Timer> timers = new List<Timer> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();
		public static readonly List<Exception> errors = new List<Exception> ();
		internal static double clock;
		static double physicsClock;
		static int frame;
		static bool loading;
		static GameObject pressed;

		internal class Timer
		{
			public readonly MonoBehaviour owner;
			public readonly string method;
			public readonly float repeat;
			public double due;
			public Timer (MonoBehaviour owner, string method, float delay, float repeat) { this.owner = owner; this.method = method; this.repeat = repeat; due = clock + delay; }
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
		}

		/// <summary>Builds a scene as Unity loads one: every field is set before the first Awake.</summary>
		public static void LoadScene (Action build)
		{
			loading = true;
			try {
				build ();
			} finally {
				loading = false;
			}
			foreach (GameObject go in objects.Where (go => go.transform.parent is null).ToList ())
				Wake (go);
		}

		/// <summary>Makes the object an asset, out of the scene, to be used with Instantiate.</summary>
		public static void Prefab (GameObject go)
		{
			objects.Remove (go);
			foreach (Transform child in go.transform.children)
				Prefab (child.gameObject);
		}

		/// <summary>Starts anew: no objects, timers, prefs, input or recorded application state.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.ToList ())
				Remove (go);
			timers.Clear ();
			routines.Clear ();
			errors.Clear ();
			clock = physicsClock = 0;
			Time.timeScale = 1f;
			Input.down = Input.up = Input.held = false;
			pressed = null;
			PlayerPrefs.DeleteAll ();
			Application.openedURLs.Clear ();
			Application.quitRequested = false;
			Application.loadedLevelName = "";
			AudioListener.pause = false;
		}

		public static void PointerDown (Vector2 world)
		{
			PointerMove (world);
			Input.down = Input.held = true;
		}

		public static void PointerMove (Vector2 world) { Input.mousePosition = Camera.main.WorldToScreenPoint (world); }

		public static void PointerUp ()
		{
			Input.held = false;
			Input.up = true;
		}

		public static void Run (float seconds, float delta = 0.02f)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += delta)
				Step (delta);
		}

		public static void Step (float delta = 0.02f)
		{
			frame++;
			// Unity caps Time.deltaTime at Time.maximumDeltaTime; this stub takes delta times the
			// time scale as given, however large.
			Time.deltaTime = delta * Time.timeScale;
			clock += Time.deltaTime;
			foreach (MonoBehaviour b in Scripts ())
				if (!b.started && Running (b)) {
					b.started = true;
					Call (b, "Start");
				}
			for (physicsClock += Time.deltaTime; physicsClock >= 0.02 - 1e-4; physicsClock -= 0.02)
				Physics ();
			Pointer ();
			foreach (MonoBehaviour b in Scripts ())
				if (b.started && Running (b))
					Call (b, "Update");
			foreach (Timer t in timers.ToList ())
				if (t.owner.destroyed)
					timers.Remove (t);
				else if (clock + 1e-4 >= t.due) {
					if (t.repeat < 0)
						timers.Remove (t);
					t.due += t.repeat;
					Call (t.owner, t.method);
				}
			foreach (Routine r in routines.ToList ())
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
					routines.Remove (r);
				else if (r.frame != frame && !(r.steps.Current is WWW www && !www.isDone) && !Advance (r.owner, r.steps))
					routines.Remove (r);
			foreach (GameObject go in Active ())
				foreach (Component c in go.components.ToList ()) {
					(c as Animator)?.Advance ();
					(c as AudioSource)?.Advance (delta);
				}
			foreach (GameObject go in objects.Where (go => go.pendingDestroy).ToList ())
				Remove (go);
			Input.down = Input.up = false;
		}

		static List<GameObject> Active () => objects.Where (go => go.activeInHierarchy && !go.destroyed).ToList ();
		static List<MonoBehaviour> Scripts () => Active ().SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ();
		static bool Running (MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

		static IEnumerable<Collider2D> Colliders () => Active ().SelectMany (go => go.components.OfType<Collider2D> ()).Where (c => c.enabled && !c.gameObject.pendingDestroy);

		/// <summary>
		/// Unity sends trigger messages only where one collider is a trigger and one of the two
		/// objects has a Rigidbody2D, and it also sends OnTriggerEnter2D and OnTriggerExit2D; this
		/// stub needs no Rigidbody2D and sends only OnTriggerStay2D, once per physics step, to both
		/// objects of every overlapping pair.
		/// </summary>
		static void Physics ()
		{
			List<Collider2D> colliders = Colliders ().ToList ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					if (a.gameObject == b.gameObject || !Usable (a) || !Usable (b) || !a.Overlaps (b))
						continue;
					Send (a.gameObject, "OnTriggerStay2D", b);
					Send (b.gameObject, "OnTriggerStay2D", a);
				}
		}

		static bool Usable (Collider2D c) => c.enabled && !c.gameObject.pendingDestroy && c.gameObject.activeInHierarchy;

		/// <summary>OnMouse messages go to the nearest object whose enabled collider lies under the pointer.</summary>
		static void Pointer ()
		{
			Camera camera = Camera.main;
			if (camera == null)
				return;
			Vector2 at = camera.ScreenToWorldPoint (Input.mousePosition);
			GameObject under = Colliders ().Reverse ().Where (c => c.OverlapPoint (at)).OrderBy (c => c.transform.position.z).Select (c => c.gameObject).FirstOrDefault ();
			if (Input.down) {
				pressed = under;
				if (under != null)
					Send (under, "OnMouseDown");
			} else if (Input.held && pressed != null) {
				Send (pressed, "OnMouseDrag");
			}
			if (Input.up && pressed != null) {
				GameObject released = pressed;
				pressed = null;
				Send (released, "OnMouseUp");
				if (under == released)
					Send (released, "OnMouseUpAsButton");
			}
		}

		/// <summary>Awake once, then OnEnable, for each script that is now active and enabled.</summary>
		internal static void Wake (GameObject go)
		{
			if (loading || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToList ())
				Wake (b);
			foreach (Transform child in go.transform.children.ToList ())
				Wake (child.gameObject);
		}

		internal static void Wake (MonoBehaviour b)
		{
			if (loading || b.destroyed || !b.gameObject.activeInHierarchy)
				return;
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
			}
			if (b.enabled && !b.live && b.gameObject.activeInHierarchy) {
				b.live = true;
				Call (b, "OnEnable");
			}
		}

		internal static void Sleep (GameObject go)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToList ())
				Sleep (b);
			foreach (Transform child in go.transform.children.ToList ())
				Sleep (child.gameObject);
		}

		internal static void Sleep (MonoBehaviour b)
		{
			if (b.live) {
				b.live = false;
				Call (b, "OnDisable");
			}
		}

		static void Remove (GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			objects.Remove (go);
			foreach (Transform child in go.transform.children.ToList ())
				Remove (child.gameObject);
		}

		internal static GameObject Copy (GameObject original, Transform parent)
		{
			GameObject go = new GameObject (original.name) { tag = original.tag, active = original.active };
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components.Where (c => !(c is Transform))) {
				Component copy = c.Copy ();
				copy.gameObject = go;
				if (copy is MonoBehaviour b)
					b.awoken = b.live = b.started = false;
				go.components.Add (copy);
			}
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, go.transform);
			return go;
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps)
		{
			if (Advance (owner, steps))
				routines.Add (new Routine { owner = owner, steps = steps, frame = frame });
		}

		static bool Advance (MonoBehaviour owner, IEnumerator steps)
		{
			try {
				return steps.MoveNext ();
			} catch (Exception e) {
				Error (e);
				return false;
			}
		}

		/// <summary>SendMessage: every script of an active object, disabled ones too; true if one had the method.</summary>
		internal static bool Send (GameObject go, string method, object argument = null)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToList ())
					received |= argument == null ? Call (b, method) : Call (b, method, argument);
			return received;
		}

		static bool Call (MonoBehaviour b, string name, params object[] arguments)
		{
			var key = (b.GetType (), name, arguments.Length);
			if (!methods.TryGetValue (key, out MethodInfo method)) {
				for (Type t = b.GetType (); method == null && t != typeof (MonoBehaviour); t = t.BaseType)
					method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == arguments.Length);
				methods [key] = method;
			}
			if (method == null)
				return false;
			try {
				method.Invoke (b, arguments);
			} catch (TargetInvocationException e) {
				Error (e.InnerException);
			}
			return true;
		}

		internal static void Error (Exception e)
		{
			errors.Add (e);
			Console.Error.WriteLine (e);
		}
	}
}
