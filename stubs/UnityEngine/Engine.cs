// Stand-in only (no such class in Unity): the frame loop and world of the UnityEngine stand-in. It keeps the
// live objects in creation order, calls the scripts' messages, runs Invoke and coroutines on simulated time,
// carries out deferred Destroy and level loads at the end of a frame, and builds scenes from the layouts the
// host registers. The host and the tests drive it: RegisterScene, Step/RunFrames/RunSeconds, Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {

		/// Simulated seconds a frame lasts; the fixed step is the same.
		public const float FrameTime = 0.02f;

		/// Messages the scripts threw, or errors they logged, since the last Reset.
		public static int errorCount;

		/// Called with the name of each scene once it is built.
		public static event Action<string> LevelLoaded;

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Component> engineComponents = new List<Component>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		private static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		private static readonly List<Invocation> invokes = new List<Invocation>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static List<Component> pendingAwake;
		private static int serials;

		internal static int frameCount;
		internal static double now;
		internal static string loadedLevel = "";

		private class Invocation {
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
		}

		// ---- the host's and tests' calls ----

		public static void RegisterScene(string name, Action build) {
			scenes[name] = build;
		}

		/// Makes a resource that Resources.Load returns; a GameObject is taken out of the world first.
		public static void RegisterResource(string path, Object resource) {
			if (resource is GameObject) {
				MakePrefab((GameObject)resource);
			}
			resources[path] = resource;
		}

		internal static Object LoadResource(string path) {
			Object found;
			return resources.TryGetValue(path, out found) ? found : null;
		}

		/// Takes a hierarchy out of the world, as a prefab asset: it is neither found, updated nor woken, and
		/// Instantiate copies it into the world.
		public static void MakePrefab(GameObject root) {
			Visit(root, go => go.inWorld = false);
			if (pendingAwake != null) {
				pendingAwake.RemoveAll(c => !c.gameObject.inWorld);
			}
		}

		/// Clears the world, time, input and resources; the registered scenes stay.
		public static void Reset() {
			objects.Clear();
			behaviours.Clear();
			engineComponents.Clear();
			pendingLoads.Clear();
			pendingDestroys.Clear();
			invokes.Clear();
			coroutines.Clear();
			resources.Clear();
			pendingAwake = null;
			frameCount = 0;
			now = 0;
			errorCount = 0;
			loadedLevel = "";
			Input.Reset();
			Physics.Reset();
		}

		public static void RunFrames(int count) {
			for (int i = 0; i < count; i++) {
				Step();
			}
		}

		public static void RunSeconds(float seconds) {
			RunFrames(Mathf.CeilToInt(seconds / FrameTime - 0.001f));
		}

		/// One frame: Start, FixedUpdate with physics, Update, coroutines, Invoke, engine components (animation
		/// events), LateUpdate, then deferred destruction and level loads.
		public static void Step() {
			frameCount++;
			// Time advances by exactly FrameTime each frame, so frame 50 is at 1.0 s. Unity's time
			// follows the real length of each frame.
			now = frameCount * (double)FrameTime;
			Input.BeginFrame();
			RunStarts();
			// FixedUpdate and the physics step run exactly once per frame, with a step equal to
			// the frame time. Unity runs them zero or more times a frame, as many times as the
			// elapsed time calls for.
			CallAll("FixedUpdate");
			Physics.Step(FrameTime);
			RunStarts();
			CallAll("Update");
			RunStarts();
			RunCoroutines();
			RunInvokes();
			RunStarts();
			foreach (Component c in engineComponents.ToArray()) {
				if (!c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled)) {
					Guard(c.EngineUpdate);
				}
			}
			RunStarts();
			CallAll("LateUpdate");
			EndOfFrame();
		}

		// ---- objects ----

		internal static int Register(GameObject go) {
			objects.Add(go);
			return ++serials;
		}

		internal static IEnumerable<GameObject> LiveObjects() {
			objects.RemoveAll(go => go.destroyed);
			return objects.ToArray();
		}

		internal static void ComponentAdded(Component c) {
			if (c is MonoBehaviour) {
				behaviours.Add((MonoBehaviour)c);
			} else if (c.GetType().GetMethod("EngineUpdate", BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(Component)) {
				engineComponents.Add(c);
			}
			if (pendingAwake != null) {
				pendingAwake.Add(c);
			} else if (c.gameObject.activeInHierarchy) {
				Wake(c);
			}
		}

		private static void Wake(Component c) {
			c.awakened = true;
			Call(c, "Awake");
			if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed && c.gameObject.activeInHierarchy) {
				Call(c, "OnEnable");
			}
		}

		private static void Visit(GameObject go, Action<GameObject> action) {
			action(go);
			foreach (Transform child in go.transform.children.ToArray()) {
				Visit(child.gameObject, action);
			}
		}

		internal static void ActivationChanged(GameObject go, bool wasActive) {
			bool isActive = go.activeInHierarchy;
			if (isActive == wasActive || pendingAwake != null) {
				return;
			}
			ActivateTree(go, isActive);
		}

		private static void ActivateTree(GameObject go, bool active) {
			foreach (Component c in go.components.ToArray()) {
				if (c.destroyed) {
					continue;
				}
				if (active && !c.awakened) {
					Wake(c);
				} else if (c is Behaviour && ((Behaviour)c).enabled && c.awakened) {
					Call(c, active ? "OnEnable" : "OnDisable");
				}
				if (!active && c is MonoBehaviour) {
					StopCoroutines((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelfFlag) {
					ActivateTree(child.gameObject, active);
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, double due) {
			pendingDestroys.Add(new KeyValuePair<Object, double>(obj, due));
		}

		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null) {
				bool active = go.activeInHierarchy;
				foreach (Transform child in go.transform.children.ToArray()) {
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components.ToArray()) {
					Retire(c, active);
				}
				if (go.transform.parentTransform != null) {
					go.transform.parentTransform.children.Remove(go.transform);
				}
				go.destroyed = true;
				return;
			}
			Component component = obj as Component;
			if (component != null && !(component is Transform)) {
				Retire(component, component.gameObject.activeInHierarchy);
				component.gameObject.components.Remove(component);
				return;
			}
			obj.destroyed = true;
		}

		private static void Retire(Component c, bool active) {
			if (c.destroyed) {
				return;
			}
			if (c.awakened) {
				if (active && c is Behaviour && ((Behaviour)c).enabled) {
					Call(c, "OnDisable");
				}
				Call(c, "OnDestroy");
			}
			c.destroyed = true;
		}

		/// Instantiate: copies the hierarchy with its components' fields, references inside it pointing into
		/// the copy, then wakes the copy.
		internal static GameObject Copy(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> outer = pendingAwake;
			pendingAwake = new List<Component>();
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, map);
					((Component)pair.Value).EngineCopied((Component)pair.Key);
				}
			}
			List<Component> woken = pendingAwake;
			pendingAwake = outer;
			if (outer != null) {
				outer.AddRange(woken);
			} else {
				WakeAll(woken);
			}
			return copy;
		}

		private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name);
			copy.activeSelfFlag = original.activeSelfFlag;
			copy.tag = original.tag;
			copy.layer = original.layer;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.pose = original.transform.pose;
			copy.transform.turn = original.transform.turn;
			copy.transform.size = original.transform.size;
			if (parent != null) {
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			foreach (Component c in original.components) {
				if (c is Transform || c.destroyed) {
					continue;
				}
				Component added = (Component)Activator.CreateInstance(c.GetType(), true);
				added.Attach(copy);
				copy.components.Add(added);
				if (c is Behaviour) {
					((Behaviour)added).enabled = ((Behaviour)c).enabled;
				}
				ComponentAdded(added);
				map[c] = added;
			}
			foreach (Transform child in original.transform.children) {
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
			bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), true);
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(IDictionary).IsAssignableFrom(f.FieldType)) {
						continue;
					}
					// Every public or SerializeField field is copied whatever its type, except
					// delegates and dictionaries. Objects that are not Unity objects, such as
					// instances of serializable classes, are shared with the original rather than
					// duplicated. Unity's Instantiate copies only fields it can serialize and
					// gives the copy new instances of serializable classes.
					if (serialized || engineType || t.Assembly == typeof(Engine).Assembly) {
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) {
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			return value;
		}

		// ---- messages ----

		private static MethodInfo FindMethod(Type type, string name, int arguments) {
			string key = type.FullName + ":" + name + ":" + arguments;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType) {
				MethodInfo fallback = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) {
						continue;
					}
					if (m.GetParameters().Length == arguments) {
						found = m;
						break;
					}
					fallback = fallback ?? m;
				}
				found = found ?? fallback;
			}
			methods[key] = found;
			return found;
		}

		internal static void Call(Component c, string name) {
			CallWithResult(c, name, null, false);
		}

		internal static object CallWithResult(Component c, string name, object value, bool hasValue) {
			MethodInfo m = FindMethod(c.GetType(), name, hasValue ? 1 : 0);
			if (m == null) {
				return null;
			}
			return Invoke(c, m, value);
		}

		private static object Invoke(Component c, MethodInfo m, object value) {
			object[] args = new object[m.GetParameters().Length];
			if (args.Length == 1) {
				Type p = m.GetParameters()[0].ParameterType;
				args[0] = value != null && p.IsInstanceOfType(value) ? value : (p.IsValueType ? Activator.CreateInstance(p) : null);
				if (value != null && !p.IsInstanceOfType(value)) {
					args[0] = Convert.ChangeType(value, p);
				}
			}
			object result = null;
			Guard(() => result = m.Invoke(c, args));
			IEnumerator routine = result as IEnumerator;
			if (routine != null && c is MonoBehaviour) {
				StartCoroutine((MonoBehaviour)c, routine);
			}
			return result;
		}

		private static void Guard(Action action) {
			try {
				action();
			} catch (TargetInvocationException e) {
				Report(e.InnerException ?? e);
			} catch (Exception e) {
				Report(e);
			}
		}

		private static void Report(Exception e) {
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// SendMessage to every script on an active object; true when one had the method.
		internal static bool Deliver(GameObject go, string name, object value) {
			if (!go.activeInHierarchy) {
				return false;
			}
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				if (!(c is MonoBehaviour) || c.destroyed) {
					continue;
				}
				MethodInfo m = FindMethod(c.GetType(), name, value != null ? 1 : 0);
				if (m != null) {
					received = true;
					Invoke(c, m, value);
				}
			}
			return received;
		}

		private static void CallAll(string name) {
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.started && Runs(b)) {
					MethodInfo m = FindMethod(b.GetType(), name, 0);
					if (m != null) {
						Invoke(b, m, null);
					}
				}
			}
		}

		private static bool Runs(MonoBehaviour b) {
			return !b.destroyed && b.awakened && b.enabled && b.gameObject.activeInHierarchy;
		}

		private static void RunStarts() {
			behaviours.RemoveAll(b => b.destroyed);
			engineComponents.RemoveAll(c => c.destroyed);
			bool any = true;
			while (any) {
				any = false;
				foreach (MonoBehaviour b in behaviours.ToArray()) {
					if (!b.started && Runs(b)) {
						b.started = true;
						any = true;
						Call(b, "Start");
					}
				}
			}
		}

		private static void WakeAll(List<Component> components) {
			foreach (Component c in components) {
				if (!c.awakened && !c.destroyed && c.gameObject.activeInHierarchy) {
					Wake(c);
				}
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat) {
			Invocation call = new Invocation();
			call.target = target;
			call.method = method;
			call.due = now + delay;
			call.repeat = repeat;
			invokes.Add(call);
		}

		internal static void CancelInvokes(MonoBehaviour target, string method) {
			invokes.RemoveAll(i => i.target == target && i.method == method);
		}

		private static void RunInvokes() {
			List<Invocation> due = invokes.FindAll(i => i.due <= now + 1e-6);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Invocation call in due) {
				if (!invokes.Contains(call)) {
					continue;
				}
				if (call.target.destroyed) {
					invokes.Remove(call);
					continue;
				}
				if (call.repeat > 0f) {
					call.due += call.repeat;
				} else {
					invokes.Remove(call);
				}
				Call(call.target, call.method);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine co in coroutines) {
				if (co.owner == owner) {
					co.finished = true;
				}
			}
		}

		private static void Advance(Coroutine co) {
			bool more = false;
			Guard(() => more = co.routine.MoveNext());
			if (!more) {
				co.finished = true;
				return;
			}
			co.waitingFor = co.routine.Current;
			co.resumeFrame = frameCount + 1;
		}

		private static bool Ready(Coroutine co) {
			if (co.waitingFor is WWW) {
				return ((WWW)co.waitingFor).isDone;
			}
			if (co.waitingFor is Coroutine) {
				return ((Coroutine)co.waitingFor).finished;
			}
			// Every other yielded value, null or not, resumes the routine on the next frame. A
			// WaitForSeconds here waits one frame, not its seconds. WaitForFixedUpdate and
			// WaitForEndOfFrame resume a frame later, whereas Unity resumes them later in the same
			// frame.
			return frameCount >= co.resumeFrame;
		}

		private static void RunCoroutines() {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.finished || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) {
					co.finished = true;
				} else if (Ready(co)) {
					Advance(co);
				}
			}
			coroutines.RemoveAll(co => co.finished);
		}

		// ---- end of frame: destruction and level loads ----

		internal static void LoadLevel(string name, bool additive) {
			pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
		}

		internal static bool IsLoadingLevel {
			get { return pendingLoads.Count > 0; }
		}

		private static void EndOfFrame() {
			foreach (KeyValuePair<Object, double> pair in pendingDestroys.ToArray()) {
				if (pair.Value <= now + 1e-6) {
					pendingDestroys.Remove(pair);
					DestroyNow(pair.Key);
				}
			}
			foreach (KeyValuePair<string, bool> load in pendingLoads.ToArray()) {
				pendingLoads.Remove(load);
				Action build;
				if (!scenes.TryGetValue(load.Key, out build)) {
					Debug.LogError("Level '" + load.Key + "' (-1) couldn't be loaded because it has not been added to the build settings.");
					continue;
				}
				if (!load.Value) {
					foreach (GameObject go in LiveObjects()) {
						if (go.transform.parentTransform == null && !go.dontDestroyOnLoad && go.inWorld) {
							DestroyNow(go);
						}
					}
					loadedLevel = load.Key;
				}
				Build(build);
				if (LevelLoaded != null) {
					LevelLoaded(load.Key);
				}
			}
		}

		/// Runs a layout builder with Awake held back, so the builder can set the fields first, as a scene
		/// file does; then wakes what it made, in creation order.
		public static void Build(Action build) {
			List<Component> outer = pendingAwake;
			pendingAwake = new List<Component>();
			try {
				build();
			} finally {
				List<Component> made = pendingAwake;
				pendingAwake = outer;
				if (outer != null) {
					outer.AddRange(made);
				} else {
					WakeAll(made);
				}
			}
		}

		// ---- types ----

		internal static Component[] TypedArray(Type type, List<Component> found) {
			Array typed = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) {
				typed.SetValue(found[i], i);
			}
			return (Component[])typed;
		}
	}
}
