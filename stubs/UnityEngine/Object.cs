// Plain stand-in for the engine (UnityEngine): objects, components and the transform tree.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool alive { get { return !destroyed; } }

		// As in the engine, a destroyed object equals null and is false.
		public static bool operator == (Object a, Object b)
		{
			bool aGone = a is null || !a.alive, bGone = b is null || !b.alive;
			return aGone || bGone ? aGone && bGone : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return o != null; }

		public override bool Equals (object o) { return base.Equals (o); }

		public override int GetHashCode () { return base.GetHashCode (); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Clone (original as GameObject ?? ((Component)original).gameObject, null);
			copy.name += "(Clone)";
			copy.SetActive (true);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			return original is Component ? copy.GetComponent (original.GetType ().Name) : copy;
		}

		static GameObject Clone (GameObject original, Transform parent)
		{
			GameObject copy = new GameObject (original.name) { tag = original.tag };
			copy.SetActive (original.activeSelf);
			copy.components.Clear ();
			foreach (Component c in original.components) {
				// The shallow copy keeps references to the original's objects; Unity remaps
				// references that point inside the copied hierarchy.
				Component part = (Component)c.MemberwiseClone ();
				part.gameObject = copy;
				part.awoke = part.started = false;
				copy.components.Add (part);
			}
			copy.transform = (Transform)copy.components [0];
			copy.transform.children = new List<Transform> ();
			copy.transform.parentTransform = null;
			copy.transform.parent = parent;
			foreach (Transform child in original.transform.children)
				Clone (child.gameObject, copy.transform);
			return copy;
		}

		public static void Destroy (Object obj, float t = 0)
		{
			Engine.destroys.Add (new KeyValuePair<Object, float> (obj, Time.time + t));
		}

		public static T[] FindObjectsOfType<T> ()
		{
			return Engine.Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public Transform transform;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject gameObject { get { return this; } }

		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new ()
		{
			// Awake waits for the next Engine.Frame here; Unity calls it at once on an active
			// object, as with Instantiate.
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public Component GetComponent (string type) { return components.FirstOrDefault (c => c.GetType ().Name == type); }

		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> ();
			if (activeInHierarchy)
				Collect (found);
			return found.ToArray ();
		}

		void Collect<T> (List<T> found)
		{
			found.AddRange (components.OfType<T> ());
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf)
					child.gameObject.Collect (found);
		}

		// Calls the method on every script of the object; false when none has it.
		public bool SendMessage (string method, object arg = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray ())
				received |= Engine.Call (c, method, arg == null ? new object[0] : new [] { arg });
			return received;
		}

		public static GameObject Find (string name)
		{
			return Engine.Objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.Objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}

		// Marks the object and its children destroyed and takes them out of the scene.
		internal void Remove ()
		{
			destroyed = true;
			Engine.Objects.Remove (this);
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.Remove ();
			transform.parent = null;
		}
	}

	public class Component : Object
	{
		internal bool awoke, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool alive { get { return gameObject.alive; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine (this, routine); }
	}

	public class Camera : Behaviour { }

	public class Animator : Behaviour { }

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		// Children keep the order in which they were given; local values stay as they are.
		public Transform parent {
			get { return parentTransform; }
			// Unity's parent setter instead keeps the world position and changes the local values.
			set {
				if (parentTransform is object)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value is object)
					value.children.Add (this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) { return children [index]; }

		/// <summary>
		/// Unity also accepts a path such as "a/b"; here only a direct child's name matches.
		/// </summary>
		public Transform Find (string name) { return children.FirstOrDefault (c => c.name == name); }

		public Transform FindChild (string name) { return Find (name); }

		public Vector3 position {
			// localScale is ignored here, while Unity scales child positions by it.
			get { return parent is null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent is null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent is null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent is null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt (Transform target) { LookAt (target.position); }

		public void LookAt (Vector3 point)
		{
			Vector3 direction = point - position;
			if (direction.sqrMagnitude > 0)
				rotation = Quaternion.LookRotation (direction);
		}

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }

		public void Translate (float x, float y, float z) { position += rotation * new Vector3 (x, y, z); }

		public void Rotate (float x, float y, float z) { localRotation = localRotation * Quaternion.Euler (x, y, z); }
	}
}
