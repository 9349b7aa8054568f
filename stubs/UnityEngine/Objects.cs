// Stand-in for the Unity engine (UnityEngine, Unity 4.x era), not the engine itself: objects,
// components and the scripts' base class, with only the members that the game's scripts call and
// what a host needs to build a scene (AddComponent, parenting).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) => !(a == b);
		/// <summary>
		/// Equals is plain reference equality here, so a destroyed object's Equals(null) is false.
		/// In Unity, Equals reports a destroyed object as equal to null, as == does.
		/// </summary>
		public override bool Equals (object other) => ReferenceEquals (this, other);
		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>Removes a GameObject, with its children, at the end of the frame.</summary>
		public static void Destroy (Object obj) { ((GameObject)obj).pendingDestroy = true; }

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy (original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake (copy);
			return copy;
		}

		public static void DontDestroyOnLoad (Object target) { ((target as Component)?.gameObject ?? (GameObject)target).keep = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, keep, pendingDestroy;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			if (value == active)
				return;
			active = value;
			if (value)
				Engine.Wake (this);
			else
				Engine.Sleep (this);
		}

		public T GetComponent<T> () where T : Component => (T)GetComponent (typeof (T));
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);

		/// <summary>Adds the components that the type requires first, as the editor does.</summary>
		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));
		public Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (required.type) is null)
					AddComponent (required.type);
			Component component = (Component)Activator.CreateInstance (type, true);
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour behaviour)
				Engine.Wake (behaviour);
			return component;
		}

		/// <summary>Calls the method on every script of an active object, disabled ones too.</summary>
		public void SendMessage (string methodName, SendMessageOptions options)
		{
			if (!Engine.Send (this, methodName) && options == SendMessageOptions.RequireReceiver)
				Engine.Error (new MissingMethodException ("SendMessage " + methodName + " has no receiver!"));
		}

		/// <summary>
		/// The name is matched whole, so a name containing '/' finds nothing here. Unity's Find
		/// reads such a name as a path down the hierarchy.
		/// </summary>
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		/// <summary>
		/// Any tag is accepted here, and one that is not defined gives an empty array. Unity throws
		/// for a tag that is not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.Where (go => go.tag == tag && go.activeInHierarchy).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
		public Component GetComponent (Type type) => gameObject.GetComponent (type);
		public AudioSource audio => GetComponent<AudioSource> ();
		public Renderer renderer => GetComponent<Renderer> ();
		public Collider2D collider2D => GetComponent<Collider2D> ();
		internal Component Copy () => (Component)MemberwiseClone ();
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled {
			get => isEnabled;
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour behaviour) {
					if (value)
						Engine.Wake (behaviour);
					else
						Engine.Sleep (behaviour);
				}
			}
		}
	}

	/// <summary>The engine sends it its messages by name, as Unity does; see Engine.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		public void Invoke (string methodName, float time) { Engine.timers.Add (new Engine.Timer (this, methodName, time, -1f)); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.timers.Add (new Engine.Timer (this, methodName, time, repeatRate)); }
		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine (this, routine); }
	}

	/// <summary>Position and scale follow the parent; rotation is the object's own.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale (parent.lossyScale, localScale);

		public Vector3 position {
			// The parent's rotation is left out here, while Unity turns the local offset by it, so
			// a child of a rotated parent is placed differently than in Unity.
			get => parent is null ? localPosition : parent.position + Vector3.Scale (parent.lossyScale, localPosition);
			set {
				if (parent is null) {
					localPosition = value;
				} else {
					Vector3 scale = parent.lossyScale, offset = value - parent.position;
					localPosition = new Vector3 (offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
				}
			}
		}

		/// <summary>Keeps the world position, as Unity 4 does.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}
	}
}
