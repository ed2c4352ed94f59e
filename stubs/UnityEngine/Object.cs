// Stand-in for Unity's Object (UnityEngine): names, Unity's "destroyed equals null" rule, deferred Destroy,
// DontDestroyOnLoad, FindObject(s)OfType over active objects and Instantiate (fields copied, then Awake).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		private string objectName = "";

		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// Gives the short type name, as "Cube (GameObject)", where Unity gives the full one, as
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() {
			return name + " (" + GetType().Name + ")";
		}

		public override bool Equals(object other) {
			return ReferenceEquals(this, other) || (other == null && destroyed);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		private static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public static void Destroy(Object obj) {
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t) {
			if (!IsNull(obj)) {
				Engine.ScheduleDestroy(obj, Engine.now + t);
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if (go == null && target is Component) {
				go = ((Component)target).gameObject;
			}
			if (go != null) {
				go.transform.root.gameObject.dontDestroyOnLoad = true;
			}
		}

		public static Object FindObjectOfType(Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.LiveObjects()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				if (type.IsInstanceOfType(go)) {
					found.Add(go);
				}
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType(c) && !c.destroyed) {
						found.Add(c);
					}
				}
			}
			Array typed = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) {
				typed.SetValue(found[i], i);
			}
			return (Object[])typed;
		}

		public static Object Instantiate(Object original) {
			GameObject go = original as GameObject;
			Component component = original as Component;
			if (component != null) {
				go = component.gameObject;
			}
			// An Object that is neither a GameObject nor a Component is returned itself in this
			// stub, unlike Unity, which makes a clone of it.
			if (go == null) {
				return original;
			}
			GameObject copy = Engine.Copy(go);
			if (component != null) {
				return copy.components[go.components.IndexOf(component)];
			}
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
	}
}
