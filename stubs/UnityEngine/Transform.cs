// Stand-in for Unity's Transform (UnityEngine): a parent and ordered children, local and world position,
// rotation and scale, lookups by name and path, and the moves the scripts make.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public enum Space {
		World = 0,
		Self = 1
	}

	public class Transform : Component, IEnumerable {

		internal Transform parentTransform;

		internal readonly List<Transform> children = new List<Transform>();

		internal Vector3 pose = Vector3.zero;

		internal Quaternion turn = Quaternion.identity;

		internal Vector3 size = Vector3.one;

		public Vector3 localPosition {
			get { return pose; }
			set { pose = value; }
		}

		public Quaternion localRotation {
			get { return turn; }
			set { turn = value; }
		}

		public Vector3 localScale {
			get { return size; }
			set { size = value; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
		}

		private static float Divide(float a, float b) {
			return b == 0f ? 0f : a / b;
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public IEnumerator GetEnumerator() {
			// Enumerates a copy of the child list, so children that are reparented during the loop
			// are still visited. Unity walks the live children by index instead.
			return new List<Transform>(children).GetEnumerator();
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>
		/// Multiplies the parents' scales axis by axis and ignores their rotations. Unity derives
		/// lossyScale from the world matrix, so under a rotated parent with uneven scale the two
		/// can give different results.
		/// </summary>
		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 inParent = localRotation * Vector3.Scale(localScale, point) + localPosition;
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			Vector3 unrotated = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(Divide(unrotated.x, localScale.x), Divide(unrotated.y, localScale.y), Divide(unrotated.z, localScale.z));
		}

		public void Translate(Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Translate(float x, float y, float z) {
			Translate(new Vector3(x, y, z), Space.Self);
		}

		public void Rotate(Vector3 eulerAngles) {
			Rotate(eulerAngles, Space.Self);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo) {
			Quaternion change = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) {
				localRotation = localRotation * change;
			} else {
				rotation = change * rotation;
			}
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion change = Quaternion.AngleAxis(angle, axis);
			position = point + change * (position - point);
			rotation = change * rotation;
		}

		public Transform Find(string name) {
			Transform current = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform child in current.children) {
					if (child.name == part) {
						next = child;
						break;
					}
				}
				if (next == null) {
					return null;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name) {
			return Find(name);
		}

		public void DetachChildren() {
			foreach (Transform child in new List<Transform>(children)) {
				child.parent = null;
			}
		}
	}
}
