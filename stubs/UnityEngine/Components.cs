// Stand-in for the Unity engine (UnityEngine, Unity 4.x era), not the engine itself: the built-in
// components that the game's scripts use. Nothing is drawn; what a renderer would show is kept.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Behaviour
	{
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
	}

	/// <summary>Every collider acts as a trigger; rotation is not taken into account.</summary>
	public class Collider2D : Behaviour
	{
		internal virtual Rect box => new Rect ();

		public bool OverlapPoint (Vector2 point)
		{
			Rect b = box;
			return point.x >= b.x && point.x <= b.x + b.width && point.y >= b.y && point.y <= b.y + b.height;
		}

		internal bool Overlaps (Collider2D other)
		{
			Rect a = box, b = other.box;
			return a.x <= b.x + b.width && b.x <= a.x + a.width && a.y <= b.y + b.height && b.y <= a.y + a.height;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1f, 1f);

		internal override Rect box {
			get {
				Vector3 scale = transform.lossyScale, center = transform.position;
				float width = Mathf.Abs (size.x * scale.x), height = Mathf.Abs (size.y * scale.y);
				return new Rect (center.x - width / 2, center.y - height / 2, width, height);
			}
		}
	}

	/// <summary>An orthographic camera on a 480 x 800 screen.</summary>
	public class Camera : Behaviour
	{
		internal const float ScreenWidth = 480f, ScreenHeight = 800f;
		public float orthographicSize = 5f;

		/// <summary>The first active camera on an object tagged "MainCamera".</summary>
		public static Camera main => GameObject.FindGameObjectsWithTag ("MainCamera").Select (go => go.GetComponent<Camera> ()).FirstOrDefault (camera => camera != null);

		float UnitsPerPixel => 2f * orthographicSize / ScreenHeight;

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			Vector3 at = transform.position;
			return new Vector3 (at.x + (position.x - ScreenWidth / 2) * UnitsPerPixel, at.y + (position.y - ScreenHeight / 2) * UnitsPerPixel, at.z + position.z);
		}

		internal Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 at = transform.position;
			return new Vector3 ((position.x - at.x) / UnitsPerPixel + ScreenWidth / 2, (position.y - at.y) / UnitsPerPixel + ScreenHeight / 2, 0f);
		}
	}

	/// <summary>Plays in real (unscaled) time: isPlaying holds from Play until the clip's length has passed or Stop.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float playedTime;
		bool playing;

		public bool isPlaying => playing;

		public void Play ()
		{
			playing = clip != null;
			playedTime = 0f;
		}

		public void Stop () { playing = false; }

		internal void Advance (float realDelta)
		{
			if (!playing || AudioListener.pause)
				return;
			playedTime += realDelta;
			if (!loop && playedTime >= clip.length)
				playing = false;
		}
	}

	/// <summary>Stand-in only: an event of the playing clip, filled in by the host as a clip would hold it.</summary>
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	/// <summary>
	/// Plays its clip from the start each time it is enabled on an active object and sends the
	/// clip's events to its object's scripts at their times, on scaled time.
	/// </summary>
	public class Animator : Behaviour
	{
		public readonly List<AnimationEvent> events = new List<AnimationEvent> ();
		float playTime = -1f;

		internal void Advance ()
		{
			if (!enabled || !gameObject.activeInHierarchy) {
				playTime = -1f;
				return;
			}
			float from = playTime < 0 ? 0f : playTime;
			playTime = from + Time.deltaTime;
			foreach (AnimationEvent e in events.OrderBy (e => e.time).ToList ())
				if (e.time >= from && e.time < playTime)
					Engine.Send (gameObject, e.functionName);
		}
	}
}
