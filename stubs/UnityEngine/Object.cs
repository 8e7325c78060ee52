// Stand-in for the Unity engine's scene graph: Object with Unity's null semantics, GameObject, Component,
// Behaviour and MonoBehaviour. The frame loop and messages live in Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Dead (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		public static bool operator == (Object a, Object b) { return Dead (a) ? Dead (b) : !Dead (b) && ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !Dead (o); }
		public override bool Equals (object o) { return o == null ? destroyed : ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static void Destroy (Object obj, float t = 0f) { Host.Destroy (obj, t); }
		public static void DestroyImmediate (Object obj) { Host.DestroyNow (obj); }
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			go.transform.root.gameObject.keep = true;
		}
		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = new List<Object> ();
			foreach (GameObject go in Host.all.ToArray ())
				if (go.inScene && go.activeInHierarchy)
					found.AddRange (go.components.FindAll (c => type.IsInstanceOfType (c)));
			return found.ToArray ();
		}

		/// <summary>Active objects of the scene only, not assets.</summary>
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			List<T> found = new List<T> ();
			foreach (GameObject go in Host.all.ToArray ())
				if (go.inScene && go.activeInHierarchy)
					found.AddRange (go.GetComponents<T> ());
			return found.ToArray ();
		}
		public static Object Instantiate (Object original) { return Host.Clone (original); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Host.Clone (original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, keep, asset;
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name)
		{
			this.name = name;
			components.Add (new Transform { go = this });
			Host.all.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool inScene { get { return !destroyed && !transform.root.gameObject.asset; } }

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Host.ActivationChanged (this, !was);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		public Component AddComponent (Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes (typeof(RequireComponent), true))
				if (GetComponent (req.m_Type0) == null)
					AddComponent (req.m_Type0);
			Component c = (Component)Activator.CreateInstance (type, true);
			c.go = this;
			Host.InitSerialized (c);
			components.Add (c);
			if (inScene && activeInHierarchy)
				Host.Wake (c);
			return c;
		}

		public Component GetComponent (Type type) { return components.Find (c => type.IsInstanceOfType (c)); }
		public T GetComponent<T> () { return (T)(object)GetComponent (typeof(T)); }
		public T[] GetComponents<T> () { return components.FindAll (c => c is T).ConvertAll (c => (T)(object)c).ToArray (); }
		public T GetComponentInChildren<T> () { T[] all = GetComponentsInChildren<T> (); return all.Length > 0 ? all [0] : default(T); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			List<T> found = new List<T> ();
			Collect (transform, found, includeInactive);
			return found.ToArray ();
		}
		static void Collect<T> (Transform t, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy)
				return;
			found.AddRange (t.gameObject.GetComponents<T> ());
			foreach (Transform child in t)
				Collect (child, found, includeInactive);
		}

		/// <summary>
		/// The options argument is never passed on, so RequireReceiver and DontRequireReceiver act
		/// alike in this stub, whereas Unity reports an error under RequireReceiver when no
		/// component has the method.
		/// </summary>
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour)
					Host.Call (c, methodName, value);
		}
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage (methodName, null, options); }

		/// <summary>Active scene objects only; a name with slashes is a path of names ending at the object.</summary>
		public static GameObject Find (string path)
		{
			string[] names = path.Trim ('/').Split ('/');
			foreach (GameObject go in Host.all.ToArray ()) {
				if (!go.inScene || !go.activeInHierarchy)
					continue;
				Transform t = go.transform;
				int i = names.Length - 1;
				while (i >= 0 && t != null && t.name == names [i]) {
					t = t.parent;
					i--;
				}
				if (i < 0 && (!path.StartsWith ("/") || t == null))
					return go;
			}
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag (string tag) { return go.tag == tag; }

		public Component GetComponent (Type type) { return go.GetComponent (type); }
		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public T[] GetComponents<T> () { return go.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return go.GetComponentsInChildren<T> (includeInactive); }
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage (methodName, value, options); }

		// The Unity 4 shortcuts.
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (awoken && go.inScene && go.activeInHierarchy)
					Host.Call (this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time) { Host.invokes.Add (new Host.Pending { target = this, method = methodName, due = Time.time + time }); }
		public void CancelInvoke (string methodName) { Host.invokes.RemoveAll (p => p.target == this && p.method == methodName); }
		public void CancelInvoke () { Host.invokes.RemoveAll (p => p.target == this); }
		public bool IsInvoking (string methodName) { return Host.invokes.Exists (p => p.target == this && p.method == methodName); }

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add (co);
			Host.Resume (co);
			return co;
		}
		public void StopCoroutine (Coroutine co) { co.done = true; }
		public void StopAllCoroutines () { Host.coroutines.ForEach (co => co.done |= co.owner == this); }
		public static void print (object message) { Debug.Log (message); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float resumeAt;
		internal int steppedFrame = -1;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }
	[AttributeUsage (AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// min and max are dropped in this stub, whereas Unity's RangeAttribute keeps them in its
	/// public min and max fields.
	/// </summary>
	[AttributeUsage (AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute (float min, float max) { } }
}
