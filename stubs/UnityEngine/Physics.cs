// Stand-in for Unity's Physics (UnityEngine): fixed gravity, ignored layer pairs, ray casts, and the fixed step the
// Engine runs after FixedUpdate. The step moves the bodies, then finds every pair of live colliders whose world
// bounds overlap (a Rigidbody on at least one side, not both on one Rigidbody, layers not ignored) and sends
// OnTriggerEnter/Stay/Exit (when either is a trigger) or OnCollisionEnter to both objects. The only collision
// response: a moving body's solid collider that sinks into a solid collider without a body is put back on its
// surface, losing its velocity into it. A collider that is disabled, deactivated or destroyed just stops
// pairing, without an Exit.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {

	public sealed class Physics {

		private static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);

		// Unity's built-in "Ignore Raycast" layer, left out of ray casts.
		private const int IgnoreRaycastLayer = 2;

		private static readonly bool[] ignored = new bool[32 * 32];

		// Every collider and body made since the last Reset, in creation order (destroyed ones are dropped).
		private static readonly List<Collider> colliders = new List<Collider>();
		private static readonly List<Rigidbody> bodies = new List<Rigidbody>();

		// Pairs touching at the last step, and the work lists of a step, kept to save allocations.
		private static readonly Dictionary<Pair, Contact> contacts = new Dictionary<Pair, Contact>();
		private static Entry[] entries = new Entry[64];
		private static int entryCount;
		private static readonly List<Contact> ended = new List<Contact>();
		private static readonly List<Message> messages = new List<Message>();
		private static int stepCount;

		// A live collider as the pair loop sees it: world box as plain numbers, its body and layer.
		private struct Entry {
			public Collider collider;
			public Rigidbody body;
			public int layer;
			public float minX, minY, minZ, maxX, maxY, maxZ;
		}

		private struct Pair : IEquatable<Pair> {
			public Collider a;
			public Collider b;

			public bool Equals(Pair other) {
				return ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b);
			}

			public override bool Equals(object other) {
				return other is Pair && Equals((Pair)other);
			}

			public override int GetHashCode() {
				return RuntimeHelpers.GetHashCode(a) * 31 + RuntimeHelpers.GetHashCode(b);
			}
		}

		private class Contact {
			public Pair pair;
			public bool trigger;
			public int seen;
		}

		private struct Message {
			public Collider receiver;
			public string name;
			public object argument;
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
			ignored[(layer1 & 31) * 32 + (layer2 & 31)] = ignore;
			ignored[(layer2 & 31) * 32 + (layer1 & 31)] = ignore;
		}

		/// The nearest hit among live colliders (triggers included, as in Unity 4; the "Ignore Raycast"
		/// layer left out).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity) {
			hitInfo = new RaycastHit();
			bool found = false;
			Prune();
			foreach (Collider c in colliders) {
				RaycastHit hit;
				if (Castable(c) && c.Raycast(ray, out hit, distance) && (!found || hit.distance < hitInfo.distance)) {
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		private static bool Castable(Collider c) {
			return c.Live && c.gameObject.layer != IgnoreRaycastLayer;
		}

		// ---- the Engine's calls ----

		internal static void Register(Collider collider) {
			colliders.Add(collider);
		}

		internal static void Register(Rigidbody body) {
			bodies.Add(body);
		}

		/// Forgets the world, the touching pairs and the ignored layers (and the cameras).
		internal static void Reset() {
			colliders.Clear();
			bodies.Clear();
			contacts.Clear();
			entries = new Entry[64];
			entryCount = 0;
			ended.Clear();
			messages.Clear();
			Array.Clear(ignored, 0, ignored.Length);
			stepCount = 0;
			Camera.Forget();
		}

		internal static void Step(float dt) {
			stepCount++;
			Prune();
			for (int i = 0; i < bodies.Count; i++) {
				Rigidbody body = bodies[i];
				body.Integrate(dt, Gravity, body.gameObject != null && body.gameObject.activeInHierarchy);
			}
			Gather();
			Resolve();
			messages.Clear();
			for (int i = 0; i < entryCount; i++) {
				for (int j = i + 1; j < entryCount; j++) {
					if (Overlap(ref entries[i], ref entries[j])) {
						Touch(ref entries[i], ref entries[j]);
					}
				}
			}
			EndStale();
			for (int i = 0; i < messages.Count; i++) {
				Message m = messages[i];
				if (!m.receiver.destroyed) {
					m.receiver.gameObject.SendMessage(m.name, m.argument, SendMessageOptions.DontRequireReceiver);
				}
			}
			messages.Clear();
		}

		private static void Gather() {
			if (entries.Length < colliders.Count) {
				entries = new Entry[colliders.Count * 2];
			}
			entryCount = 0;
			for (int i = 0; i < colliders.Count; i++) {
				Collider c = colliders[i];
				if (!c.Live) {
					continue;
				}
				Bounds box = c.WorldBounds();
				Vector3 min = box.min;
				Vector3 max = box.max;
				Entry e = new Entry();
				e.collider = c;
				e.body = c.attachedRigidbody;
				e.layer = c.gameObject.layer & 31;
				e.minX = min.x;
				e.minY = min.y;
				e.minZ = min.z;
				e.maxX = max.x;
				e.maxY = max.y;
				e.maxZ = max.z;
				entries[entryCount++] = e;
			}
		}

		// Each non-kinematic body moving into a solid collider without a body goes back out along the axis of
		// least overlap (x, y or z), and its velocity along that axis is dropped; the work list moves with it.
		private static void Resolve() {
			for (int i = 0; i < entryCount; i++) {
				Rigidbody body = entries[i].body;
				if (body == null || body.isKinematic || entries[i].collider.isTrigger) {
					continue;
				}
				for (int j = 0; j < entryCount; j++) {
					if (entries[j].body != null || entries[j].collider.isTrigger || !Overlap(ref entries[i], ref entries[j])) {
						continue;
					}
					Entry a = entries[i];
					Entry b = entries[j];
					Vector3 depth = new Vector3(Math.Min(a.maxX - b.minX, b.maxX - a.minX), Math.Min(a.maxY - b.minY, b.maxY - a.minY),
						Math.Min(a.maxZ - b.minZ, b.maxZ - a.minZ));
					Vector3 side = new Vector3(a.minX + a.maxX - b.minX - b.maxX, a.minY + a.maxY - b.minY - b.maxY, a.minZ + a.maxZ - b.minZ - b.maxZ);
					Vector3 v = body.velocity;
					Vector3 push;
					if (depth.x <= depth.y && depth.x <= depth.z) {
						push = new Vector3(side.x >= 0f ? depth.x : -depth.x, 0f, 0f);
						v.x = v.x * push.x < 0f ? 0f : v.x;
					} else if (depth.y <= depth.z) {
						push = new Vector3(0f, side.y >= 0f ? depth.y : -depth.y, 0f);
						v.y = v.y * push.y < 0f ? 0f : v.y;
					} else {
						push = new Vector3(0f, 0f, side.z >= 0f ? depth.z : -depth.z);
						v.z = v.z * push.z < 0f ? 0f : v.z;
					}
					if (v == body.velocity) {
						// Not moving into it.
						continue;
					}
					body.velocity = v;
					body.transform.position += push;
					for (int k = 0; k < entryCount; k++) {
						if ((object)entries[k].body == (object)body) {
							entries[k].minX += push.x;
							entries[k].maxX += push.x;
							entries[k].minY += push.y;
							entries[k].maxY += push.y;
							entries[k].minZ += push.z;
							entries[k].maxZ += push.z;
						}
					}
				}
			}
		}

		// Boxes that only touch overlap.
		private static bool Overlap(ref Entry a, ref Entry b) {
			if (a.minX > b.maxX || a.maxX < b.minX || a.minY > b.maxY || a.maxY < b.minY || a.minZ > b.maxZ || a.maxZ < b.minZ) {
				return false;
			}
			if ((object)a.body == (object)b.body || ignored[a.layer * 32 + b.layer]) {
				// Both without a body, or both on one body.
				return false;
			}
			return true;
		}

		private static void Touch(ref Entry a, ref Entry b) {
			Pair key = new Pair();
			key.a = a.collider;
			key.b = b.collider;
			bool trigger = a.collider.isTrigger || b.collider.isTrigger;
			Contact contact;
			if (contacts.TryGetValue(key, out contact) && contact.trigger != trigger) {
				// Became or stopped being a trigger while touching: the old contact ends, a new one begins.
				if (contact.trigger) {
					Both(key, "OnTriggerExit");
				}
				contacts.Remove(key);
				contact = null;
			}
			if (contact != null) {
				contact.seen = stepCount;
				if (trigger) {
					Both(key, "OnTriggerStay");
				}
				return;
			}
			contact = new Contact();
			contact.pair = key;
			contact.trigger = trigger;
			contact.seen = stepCount;
			contacts.Add(key, contact);
			if (trigger) {
				Both(key, "OnTriggerEnter");
			} else {
				Send(a.collider, "OnCollisionEnter", new Collision(b.collider, b.body));
				Send(b.collider, "OnCollisionEnter", new Collision(a.collider, a.body));
			}
		}

		// Pairs not touching this step end; trigger pairs whose colliders are both still live get an Exit.
		private static void EndStale() {
			ended.Clear();
			foreach (Contact contact in contacts.Values) {
				if (contact.seen != stepCount) {
					ended.Add(contact);
				}
			}
			for (int i = 0; i < ended.Count; i++) {
				Contact contact = ended[i];
				contacts.Remove(contact.pair);
				if (contact.trigger && contact.pair.a.Live && contact.pair.b.Live) {
					Both(contact.pair, "OnTriggerExit");
				}
			}
			ended.Clear();
		}

		private static void Both(Pair pair, string name) {
			Send(pair.a, name, pair.b);
			Send(pair.b, name, pair.a);
		}

		private static void Send(Collider receiver, string name, object argument) {
			Message m = new Message();
			m.receiver = receiver;
			m.name = name;
			m.argument = argument;
			messages.Add(m);
		}

		private static void Prune() {
			colliders.RemoveAll(IsGone);
			bodies.RemoveAll(IsGone);
		}

		private static readonly Predicate<Component> IsGone = c => c.destroyed;
	}
}
