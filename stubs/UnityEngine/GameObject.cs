// Stand-in for Unity's GameObject (UnityEngine): components, tags, layers, activation, lookups by name, path
// and tag, and SendMessage through the component's class chain.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum SendMessageOptions {
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object {

		internal readonly List<Component> components = new List<Component>();

		internal bool activeSelfFlag = true;

		internal bool dontDestroyOnLoad;

		internal bool inWorld = true;

		internal readonly int serial;

		/// <summary>
		/// Any string can be assigned as a tag here, while Unity throws when the tag is not defined
		/// in the tag manager.
		/// </summary>
		public string tag = "Untagged";

		/// <summary>
		/// The layer takes any int here, while Unity logs an error and rejects a layer outside 0 to
		/// 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			serial = Engine.Register(this);
			AddComponent(typeof(Transform));
		}

		public GameObject gameObject {
			get { return this; }
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public bool activeSelf {
			get { return activeSelfFlag; }
		}

		public bool activeInHierarchy {
			get {
				if (!activeSelfFlag || destroyed || !inWorld) {
					return false;
				}
				Transform parent = transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		/// Unity 4's obsolete flag: reading it tells whether the object is active in the hierarchy.
		public bool active {
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value) {
			if (value == activeSelfFlag) {
				return;
			}
			bool wasActive = activeInHierarchy;
			activeSelfFlag = value;
			Engine.ActivationChanged(this, wasActive);
		}

		/// <summary>
		/// Only the strings are compared here, while Unity's CompareTag reports an error for a tag
		/// that is not defined.
		/// </summary>
		public bool CompareTag(string value) {
			return tag == value;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			foreach (object attribute in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				// Only the first type of a RequireComponent is added here, while Unity also adds
				// its second and third types.
				Type required = ((RequireComponent)attribute).m_Type0;
				if (GetComponent(required) == null) {
					AddComponent(required);
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.Attach(this);
			components.Add(component);
			Engine.ComponentAdded(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component {
			return (T[])GetComponents(typeof(T));
		}

		public Component[] GetComponents(Type type) {
			List<Component> found = new List<Component>();
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c)) {
					found.Add(c);
				}
			}
			return Engine.TypedArray(type, found);
		}

		public T GetComponentInChildren<T>() where T : Component {
			return GetComponentInChildren(typeof(T)) as T;
		}

		public Component GetComponentInChildren(Type type) {
			if (!activeInHierarchy) {
				return null;
			}
			Component own = GetComponent(type);
			if (own != null) {
				return own;
			}
			foreach (Transform child in transform) {
				Component found = child.gameObject.GetComponentInChildren(type);
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return (T[])GetComponentsInChildren(typeof(T), false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			return (T[])GetComponentsInChildren(typeof(T), includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return Engine.TypedArray(type, found);
		}

		private void CollectInChildren(Type type, bool includeInactive, List<Component> found) {
			if (!includeInactive && !activeInHierarchy) {
				return;
			}
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c)) {
					found.Add(c);
				}
			}
			foreach (Transform child in transform) {
				child.gameObject.CollectInChildren(type, includeInactive, found);
			}
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value) {
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (!Engine.Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
			}
		}

		public static GameObject Find(string name) {
			string[] path = name.Split('/');
			bool fromRoot = name.StartsWith("/");
			foreach (GameObject go in Engine.LiveObjects()) {
				if (go.activeInHierarchy && go.MatchesPath(path, fromRoot)) {
					return go;
				}
			}
			return null;
		}

		private bool MatchesPath(string[] path, bool fromRoot) {
			Transform t = transform;
			int i = path.Length - 1;
			for (; i >= 0 && !(fromRoot && i == 0); i--) {
				if (t == null || t.name != path[i]) {
					return false;
				}
				t = t.parent;
			}
			return !fromRoot || t == null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, while Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.LiveObjects()) {
				if (go.activeInHierarchy && go.tag == tag) {
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}
}
