// Stand-in for iTween (third-party tweening library): each static call adds an iTween component to
// the target GameObject that tweens it over simulated time (Time.deltaTime) in its own Update, then
// removes itself. Hash keys are read without regard to case; null values count as absent; int,
// long and double values count as floats. A tween is a component, so it dies with its object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType {
		linear,
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutSine,
		easeOutSine,
		easeInBack,
		easeOutBack,
		easeOutElastic
	}

	// A new tween of one kind (not Value) replaces a running one of the same kind on the object.
	private enum Kind { Move, Scale, Rotate, Shake, Value }

	private Kind kind;
	private string method;		// "to", "by", "add" or "from"
	private Hashtable args;		// lower-case keys, no null values, numbers as float
	private bool isLocal;
	private EaseType ease;
	private float delay, duration, waited, elapsed;
	private bool started, done;
	private Vector3 from3, to3, applied3;
	private Color fromColor, toColor;
	private float fromFloat, toFloat;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, "to", args); }

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.Move, "by", args); }

	public static void MoveAdd(GameObject target, Vector3 amount, float time) {
		Launch(target, Kind.Move, "add", Hash("amount", amount, "time", time));
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) {
		Launch(target, Kind.Scale, "to", Hash("scale", scale, "time", time));
	}

	// Sets the scale at once and tweens back to the scale the object had.
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) {
		Launch(target, Kind.Scale, "from", Hash("scale", scale, "time", time));
	}

	public static void ScaleAdd(GameObject target, Vector3 amount, float time) {
		Launch(target, Kind.Scale, "add", Hash("amount", amount, "time", time));
	}

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, "to", args); }

	public static void RotateTo(GameObject target, Vector3 rotation, float time) {
		RotateTo(target, Hash("rotation", rotation, "time", time));
	}

	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, Kind.Shake, "by", args); }

	// from/to are float, Color or Vector3; onupdate receives the current value every frame.
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, "to", args); }

	public static void Stop(GameObject target) {
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Kill();
	}

	private static void Launch(GameObject target, Kind kind, string method, Hashtable raw) {
		Hashtable args = Normalize(raw);
		if (kind != Kind.Value) {
			foreach (iTween other in target.GetComponents<iTween>()) {
				if (other.done || other.kind != kind) continue;
				// An identical tween already running is kept and the new one dropped.
				if (other.method == method && SameArgs(other.args, args)) return;
				other.Kill();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.Setup(kind, method, args);
	}

	private static Hashtable Normalize(Hashtable raw) {
		Hashtable h = new Hashtable();
		foreach (DictionaryEntry e in raw) {
			object v = e.Value;
			if (v == null) continue;
			if (v is UnityEngine.Object && (UnityEngine.Object)v == null) continue;
			if (v is int) v = (float)(int)v;
			else if (v is long) v = (float)(long)v;
			else if (v is double) v = (float)(double)v;
			h[e.Key.ToString().ToLowerInvariant()] = v;
		}
		return h;
	}

	private static bool SameArgs(Hashtable a, Hashtable b) {
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a) {
			if (!b.ContainsKey(e.Key) || !object.Equals(e.Value, b[e.Key])) return false;
		}
		return true;
	}

	private void Setup(Kind kind, string method, Hashtable args) {
		this.kind = kind;
		this.method = method;
		this.args = args;
		isLocal = args["islocal"] is bool && (bool)args["islocal"];
		delay = GetFloat("delay", 0f);
		ease = EaseType.easeOutCubic;	// the library's default is a steep ease-out
		object e = args["easetype"];
		if (e is EaseType) ease = (EaseType)e;
		EaseType named;
		if (e is string && Enum.TryParse<EaseType>((string)e, true, out named)) ease = named;
		if (kind == Kind.Scale && method == "from") {
			to3 = transform.localScale;
			transform.localScale = GetVector("scale", to3);
		}
	}

	private void Kill() {
		if (done) return;
		done = true;
		if (kind == Kind.Shake && started) SetEuler(from3);
		Destroy(this);
	}

	private void Update() {
		if (done) return;
		if (!started) {
			waited += Time.deltaTime;
			if (waited < delay) return;
			Begin();
			started = true;
			elapsed = waited - delay;
		} else {
			elapsed += Time.deltaTime;
		}
		float t = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
		object value = Apply(t);
		if (t >= 1f) {
			done = true;
			Destroy(this);
		}
		Send("onupdate", value);
		if (t >= 1f) Send("oncomplete", null);
	}

	// Start values are taken when the delay is over; "speed" turns the distance into a time.
	private void Begin() {
		switch (kind) {
		case Kind.Move:
			if (method == "to") {
				// Only "position" and x/y/z are read, so the "scale" and "rotation" that
				// iTweenParams.ToHash always adds do not affect a MoveTo.
				from3 = isLocal ? transform.localPosition : transform.position;
				to3 = Axes(GetVector("position", from3));
			} else {
				to3 = Axes(GetVector("amount", new Vector3(0f, 0f, 0f)));
			}
			break;
		case Kind.Scale:
			if (method == "to") {
				from3 = transform.localScale;
				to3 = Axes(GetVector("scale", from3));
			} else if (method == "from") {
				from3 = transform.localScale;
			} else {
				to3 = GetVector("amount", new Vector3(0f, 0f, 0f));
			}
			break;
		case Kind.Rotate:
			from3 = isLocal ? transform.localEulerAngles : transform.eulerAngles;
			Vector3 goal = Axes(GetVector("rotation", from3));
			to3 = new Vector3(from3.x + DeltaAngle(from3.x, goal.x), from3.y + DeltaAngle(from3.y, goal.y),
				from3.z + DeltaAngle(from3.z, goal.z));
			break;
		case Kind.Shake:
			from3 = isLocal ? transform.localEulerAngles : transform.eulerAngles;
			to3 = Axes(GetVector("amount", new Vector3(0f, 0f, 0f)));
			break;
		case Kind.Value:
			object from = args["from"], to = args["to"];
			if (from is Color) { fromColor = (Color)from; toColor = to is Color ? (Color)to : fromColor; }
			else if (from is Vector3) { from3 = (Vector3)from; to3 = to is Vector3 ? (Vector3)to : from3; }
			else { fromFloat = GetFloat("from", 0f); toFloat = GetFloat("to", fromFloat); }
			break;
		}
		duration = GetFloat("time", 1f);
		float speed = GetFloat("speed", 0f);
		if (speed > 0f) duration = Distance(kind) / speed;
	}

	// Moves the object to progress t; a ValueTo returns its current value instead.
	private object Apply(float t) {
		float e = Ease(ease, t);
		switch (kind) {
		case Kind.Move:
			if (method == "to") {
				if (isLocal) transform.localPosition = Lerp(from3, to3, e);
				else transform.position = Lerp(from3, to3, e);
			} else {
				Vector3 d = Step(e);
				if (isLocal) transform.localPosition = Add(transform.localPosition, d);
				else transform.position = Add(transform.position, d);
			}
			break;
		case Kind.Scale:
			if (method == "add") transform.localScale = Add(transform.localScale, Step(e));
			else transform.localScale = Lerp(from3, to3, e);
			break;
		case Kind.Rotate:
			SetEuler(Lerp(from3, to3, e));
			break;
		case Kind.Shake:
			// Swings around the start rotation, shrinking to nothing at the end.
			float s = t >= 1f ? 0f : (1f - t) * MathF.Sin(elapsed * MathF.PI * 16f);
			SetEuler(new Vector3(from3.x + to3.x * s, from3.y + to3.y * s, from3.z + to3.z * s));
			break;
		case Kind.Value:
			if (args["from"] is Color) return LerpColor(fromColor, toColor, e);
			if (args["from"] is Vector3) return Lerp(from3, to3, e);
			return fromFloat + (toFloat - fromFloat) * e;
		}
		return null;
	}

	private void Send(string key, object value) {
		string message = args[key] as string;
		if (message == null) return;
		object given = args[key + "target"];
		GameObject receiver = given == null ? gameObject : given as GameObject;
		if (receiver == null) return;	// the given target has been destroyed since
		if (value == null) receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		else receiver.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	// For by/add tweens: the part of the amount to add this frame, so other movers still compose.
	private Vector3 Step(float e) {
		Vector3 now = new Vector3(to3.x * e, to3.y * e, to3.z * e);
		Vector3 d = new Vector3(now.x - applied3.x, now.y - applied3.y, now.z - applied3.z);
		applied3 = now;
		return d;
	}

	private void SetEuler(Vector3 euler) {
		if (isLocal) transform.localEulerAngles = euler;
		else transform.eulerAngles = euler;
	}

	// "x", "y" and "z" replace single axes.
	private Vector3 Axes(Vector3 v) {
		return new Vector3(GetFloat("x", v.x), GetFloat("y", v.y), GetFloat("z", v.z));
	}

	private float Distance(Kind kind) {
		if (kind == Kind.Value && args["from"] is Color) {
			return Length(new Vector3(toColor.r - fromColor.r, toColor.g - fromColor.g, toColor.b - fromColor.b));
		}
		if (kind == Kind.Value && !(args["from"] is Vector3)) return Math.Abs(toFloat - fromFloat);
		if (method == "to" || method == "from") return Length(new Vector3(to3.x - from3.x, to3.y - from3.y, to3.z - from3.z));
		return Length(to3);
	}

	private float GetFloat(string key, float fallback) {
		object v = args[key];
		return v is float ? (float)v : fallback;
	}

	private Vector3 GetVector(string key, Vector3 fallback) {
		object v = args[key];
		return v is Vector3 ? (Vector3)v : fallback;
	}

	private static float Length(Vector3 v) {
		return MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
	}

	private static Vector3 Add(Vector3 a, Vector3 b) {
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	// Unclamped, so the back and elastic curves can overshoot.
	private static Vector3 Lerp(Vector3 a, Vector3 b, float e) {
		return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
	}

	private static Color LerpColor(Color a, Color b, float e) {
		return new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
	}

	private static float DeltaAngle(float from, float to) {
		return ((to - from) % 360f + 540f) % 360f - 180f;
	}

	private static float Ease(EaseType type, float t) {
		if (t >= 1f) return 1f;
		float u = 1f - t;
		switch (type) {
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeInCubic: return t * t * t;
		case EaseType.easeOutQuad: return 1f - u * u;
		case EaseType.easeOutCubic: return 1f - u * u * u;
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
		case EaseType.easeInOutSine: return (1f - MathF.Cos(MathF.PI * t)) / 2f;
		case EaseType.easeOutSine: return MathF.Sin(MathF.PI * t / 2f);
		case EaseType.easeInBack: return t * t * (2.7f * t - 1.7f);
		case EaseType.easeOutBack: return 1f - u * u * (2.7f * u - 1.7f);
		case EaseType.easeOutElastic: return 1f - MathF.Pow(2f, -10f * t) * MathF.Cos(t * MathF.PI * 20f / 3f);
		default: return t;
		}
	}
}
