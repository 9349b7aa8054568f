using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the game on the engine stand-in, with a main camera; a test builds its
/// objects with the game's components as a scene would and drives them with the pointer and time.
/// A script that threw during the test fails it.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected SceneTest ()
	{
		Engine.Reset ();
		MyAdsManager.bannerRequests = 0;
		foreach (FieldInfo field in typeof (AppInAppGetter).GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			field.SetValue (null, field.FieldType.IsValueType ? Activator.CreateInstance (field.FieldType) : null);
		new GameObject ("Main Camera") { tag = "MainCamera" }.AddComponent<Camera> ();
	}

	public void Dispose ()
	{
		Assert.Empty (Engine.errors);
	}

	protected static GameObject Obj (string name, float x = 0f, float y = 0f, GameObject parent = null)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent?.transform;
		go.transform.position = new Vector3 (x, y, 0f);
		return go;
	}

	protected static GameObject Prefab (string name)
	{
		GameObject go = new GameObject (name);
		Engine.Prefab (go);
		return go;
	}

	protected static AudioClip Clip (string name, float length = 1f) => new AudioClip (name, length);

	protected static AudioSource Source (GameObject go, string clip, float length = 1f)
	{
		AudioSource source = go.AddComponent<AudioSource> ();
		source.clip = Clip (clip, length);
		return source;
	}

	/// <summary>A dragged tool at its home, with the collider that touches and triggers.</summary>
	protected static T Tool<T> (string name, float x, float y, float moveTime = 0.3f) where T : MonoBehaviour
	{
		GameObject go = Obj (name, x, y);
		go.AddComponent<BoxCollider2D> ();
		go.AddComponent<DrapItem> ();
		go.GetComponent<TweenManager> ().TimeMove = moveTime;
		return go.GetComponent<T> () ?? go.AddComponent<T> ();
	}

	/// <summary>A sprite with a collider, at the given alpha.</summary>
	protected static GameObject Patch (string name, float x, float y, float alpha, float size = 0.5f)
	{
		GameObject go = Obj (name, x, y);
		go.AddComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, alpha);
		go.AddComponent<BoxCollider2D> ().size = new Vector2 (size, size);
		return go;
	}

	protected static float Alpha (GameObject go) => go.GetComponent<SpriteRenderer> ().color.a;

	protected static EffDoneAction Effects (string prefab = "Star")
	{
		EffDoneAction effects = Obj ("Effects").AddComponent<EffDoneAction> ();
		effects.eff = Prefab (prefab);
		return effects;
	}

	protected static SoundEffect Sounds (string name = "BGScreen")
	{
		SoundEffect sound = Obj (name).AddComponent<SoundEffect> ();
		sound.audio_DoneAction = new[] { Clip ("done") };
		return sound;
	}

	protected static void Event (GameObject go, float time, string functionName)
	{
		(go.GetComponent<Animator> () ?? go.AddComponent<Animator> ()).events.Add (new AnimationEvent { time = time, functionName = functionName });
	}

	protected static void Tap (float x, float y)
	{
		Engine.PointerDown (new Vector2 (x, y));
		Engine.Step ();
		Engine.PointerUp ();
		Engine.Step ();
	}

	/// <summary>Presses at from, moves to to and holds there for the given time, still pressed.</summary>
	protected static void Drag (float fromX, float fromY, float toX, float toY, float hold)
	{
		Engine.PointerDown (new Vector2 (fromX, fromY));
		Engine.Step ();
		Engine.PointerMove (new Vector2 (toX, toY));
		Engine.Run (hold);
	}

	protected static void Release ()
	{
		Engine.PointerUp ();
		Engine.Step ();
	}
}
