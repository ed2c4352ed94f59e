// The host's pointer commands: `wait S`, `down X Y`, `move X Y`, `up` (at world X Y through the main camera, or
// at an object named by its path) and `show PATH`. The tests play scenes through the same calls.
using System;
using System.Globalization;
using UnityEngine;

public static class Pointer {

	/// Plays one command line; returns a message when the line can't be played.
	public static string Command(string line) {
		string[] words = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) {
			return null;
		}
		string target = string.Join(" ", words, 1, words.Length - 1);
		switch (words[0]) {
		case "wait":
			Engine.RunSeconds(float.Parse(target, CultureInfo.InvariantCulture));
			return null;
		case "down":
		case "move":
			Vector3? screen = ScreenPoint(words);
			if (screen == null) {
				return "no such object or point: " + target;
			}
			Input.SetPointer(screen.Value, true);
			Engine.Step();
			return null;
		case "up":
			Input.SetPointer(Input.mousePosition, false);
			Engine.Step();
			return null;
		case "show":
			return Show(target);
		}
		return "unknown command: " + words[0];
	}

	public static void Down(string path) {
		Command("down " + path);
	}

	public static void Move(string path) {
		Command("move " + path);
	}

	public static void Up() {
		Command("up");
	}

	/// Presses on an object and lets go over it.
	public static void Tap(string path) {
		Down(path);
		Up();
	}

	/// Presses on one object, moves to the other in a few steps and lets go there.
	public static void Drag(string from, string to) {
		Down(from);
		Vector3 start = Input.mousePosition;
		Vector3 end = ScreenPoint(("move " + to).Split(' ')) ?? start;
		for (int i = 1; i <= 10; i++) {
			Input.SetPointer(Vector3.Lerp(start, end, i / 10f), true);
			Engine.Step();
		}
		Up();
	}

	private static Vector3? ScreenPoint(string[] words) {
		float x, y;
		if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			Camera main = Camera.main;
			return main == null ? (Vector3?)null : main.WorldToScreenPoint(new Vector3(x, y, 0f));
		}
		GameObject go = GameObject.Find(string.Join(" ", words, 1, words.Length - 1));
		if (go == null) {
			return null;
		}
		return SeenBy(go.transform.position);
	}

	/// The object's place on the screen through the first camera that has it in view: the main camera
	/// first, then the others, highest depth first.
	private static Vector3 SeenBy(Vector3 world) {
		Camera[] cameras = Camera.allCameras;
		Array.Sort(cameras, (a, b) => b.depth.CompareTo(a.depth));
		Camera main = Camera.main;
		if (main != null) {
			Vector3 view = main.WorldToViewportPoint(world);
			if (view.x >= 0f && view.x <= 1f && view.y >= 0f && view.y <= 1f) {
				return main.WorldToScreenPoint(world);
			}
		}
		foreach (Camera camera in cameras) {
			Vector3 view = camera.WorldToViewportPoint(world);
			if (view.x >= 0f && view.x <= 1f && view.y >= 0f && view.y <= 1f) {
				return camera.WorldToScreenPoint(world);
			}
		}
		return main != null ? main.WorldToScreenPoint(world) : Vector3.zero;
	}

	/// The object at a path, active or not: the longest active start of the path, then its children.
	public static GameObject Find(string path) {
		string[] parts = path.Split('/');
		for (int i = parts.Length; i > 0; i--) {
			GameObject start = GameObject.Find(string.Join("/", parts, 0, i));
			if (start != null) {
				Transform rest = i == parts.Length ? start.transform : start.transform.Find(string.Join("/", parts, i, parts.Length - i));
				return rest == null ? null : rest.gameObject;
			}
		}
		return null;
	}

	private static string Show(string path) {
		GameObject go = Find(path);
		if (go == null) {
			return path + ": not found (or inactive)";
		}
		Renderer renderer = go.renderer;
		return path + ": position " + go.transform.position + " active " + go.activeInHierarchy
			+ (renderer != null ? " renderer " + (renderer.enabled ? "enabled" : "disabled") : " no renderer");
	}
}
