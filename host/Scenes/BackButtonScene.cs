// "backbutton": the overlay with the home button, seen through its own camera.
using UnityEngine;

public static class BackButtonScene {

	public const string Name = "backbutton";

	public static void Build() {
		GameObject root = Layout.Make("backbutton", null, -100f, 100f);
		Layout.Camera(root, "camera", 0f, 0f, 1f, 10f);
		GameObject button = Layout.Make("homebutton", root, -1.1f, 0.8f);
		Layout.Touchable(button, 0.3f, 0.3f);
		button.AddComponent<HomeButton>();
	}
}
