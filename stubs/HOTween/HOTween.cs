// Stand-in for Holoville.HOTween (the HOTween tween library), not the library itself: a small
// working replacement with only what the game calls. Like HOTween, it runs its tweens from a
// script on an object of its own, so they move on the engine's scaled clock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback ();
	}
}

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseOutQuad, EaseOutBounce }

	public enum CallbackType { OnComplete }

	public class TweenParms
	{
		internal readonly List<(string name, Vector3 end, bool relative)> props = new List<(string, Vector3, bool)> ();
		internal EaseType ease = EaseType.EaseOutQuad;

		public TweenParms Prop (string p_propName, object p_endVal) => Prop (p_propName, p_endVal, false);

		/// <summary>A Vector3 end value; for a Quaternion property it holds Euler angles.</summary>
		public TweenParms Prop (string p_propName, object p_endVal, bool p_isRelative)
		{
			// Only a Vector3 end value is taken. A float, Color or other value throws
			// InvalidCastException on this cast, whereas HOTween tweens those types too.
			props.Add ((p_propName, (Vector3)p_endVal, p_isRelative));
			return this;
		}

		public TweenParms Ease (EaseType p_easeType)
		{
			ease = p_easeType;
			return this;
		}
	}

	public class Tweener
	{
		internal readonly List<(PropertyInfo property, Vector3 from, Vector3 to)> values = new List<(PropertyInfo, Vector3, Vector3)> ();
		internal UnityEngine.Object target;
		internal float duration, elapsed;
		internal EaseType ease;
		internal TweenDelegate.TweenCallback onComplete;

		public Tweener ApplyCallback (CallbackType p_callbackType, TweenDelegate.TweenCallback p_callback)
		{
			onComplete = p_callback;
			return this;
		}

		internal void Set (PropertyInfo property, Vector3 value) => property.SetValue (target, property.PropertyType == typeof (Quaternion) ? Quaternion.Euler (value) : (object)value);
	}

	public static class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener> ();
		static GameObject runner;

		/// <summary>Starts from the property's value now; a later tween on the same property runs beside it.</summary>
		public static Tweener To (object p_target, float p_duration, TweenParms p_parms)
		{
			Tweener tween = new Tweener { target = (UnityEngine.Object)p_target, duration = p_duration, ease = p_parms.ease };
			foreach ((string name, Vector3 end, bool relative) in p_parms.props) {
				// Only properties are looked up, so the name of a public field gives null and the
				// next line throws. HOTween tweens fields as well as properties.
				PropertyInfo property = p_target.GetType ().GetProperty (name);
				object value = property.GetValue (p_target);
				Vector3 from = value is Quaternion q ? q.eulerAngles : (Vector3)value;
				tween.values.Add ((property, from, relative ? from + end : end));
			}
			tweens.Add (tween);
			if (runner == null) {
				runner = new GameObject ("HOTween");
				runner.AddComponent<HOTweenRunner> ();
				UnityEngine.Object.DontDestroyOnLoad (runner);
			}
			return tween;
		}

		internal static void Update ()
		{
			foreach (Tweener tween in tweens.ToList ()) {
				if (tween.target == null) {
					tweens.Remove (tween);
					continue;
				}
				tween.elapsed += Time.deltaTime;
				float t = tween.duration <= 0 ? 1f : Math.Min (1f, tween.elapsed / tween.duration), e = Eased (tween.ease, t);
				foreach ((PropertyInfo property, Vector3 from, Vector3 to) in tween.values)
					tween.Set (property, from + (to - from) * e);
				if (t >= 1f) {
					tweens.Remove (tween);
					tween.onComplete?.Invoke ();
				}
			}
		}

		static float Eased (EaseType ease, float t)
		{
			if (ease == EaseType.Linear)
				return t;
			if (ease == EaseType.EaseOutQuad)
				return t * (2f - t);
			if (t < 1f / 2.75f)
				return 7.5625f * t * t;
			if (t < 2f / 2.75f)
				return 7.5625f * (t -= 1.5f / 2.75f) * t + .75f;
			if (t < 2.5f / 2.75f)
				return 7.5625f * (t -= 2.25f / 2.75f) * t + .9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + .984375f;
		}
	}

	class HOTweenRunner : MonoBehaviour
	{
		void Update () => HOTween.Update ();
	}
}
