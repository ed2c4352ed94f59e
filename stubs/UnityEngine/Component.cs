// Stand-in for Unity's Component and Behaviour (UnityEngine): the owner object, its shortcuts, lookups and
// messages, and the enabled flag with OnEnable/OnDisable.
using System;

namespace UnityEngine {

	public class Component : Object {

		private GameObject owner;

		internal bool awakened;

		internal void Attach(GameObject go) {
			owner = go;
		}

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }
		public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }

		public T GetComponent<T>() where T : Component {
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return owner.GetComponent(type);
		}

		public T GetComponentInChildren<T>() where T : Component {
			return owner.GetComponentInChildren<T>();
		}

		public Component GetComponentInChildren(Type type) {
			return owner.GetComponentInChildren(type);
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return owner.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName) {
			owner.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			owner.SendMessage(methodName, value, options);
		}

		/// Called by the frame loop once a frame, after the scripts' Update, for engine components that
		/// advance on their own (animations, particles).
		internal virtual void EngineUpdate() {
		}

		/// Called when the component is copied by Instantiate, after its fields were copied, so an engine
		/// component can give the copy state of its own.
		internal virtual void EngineCopied(Component original) {
		}
	}

	public class Behaviour : Component {

		private bool enabledFlag = true;

		public bool enabled {
			get { return enabledFlag; }
			set {
				if (value == enabledFlag) {
					return;
				}
				enabledFlag = value;
				if (awakened && gameObject.activeInHierarchy) {
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public bool isActiveAndEnabled {
			get { return enabledFlag && gameObject.activeInHierarchy; }
		}
	}
}
