// "intro": the first scene; its IntroManager starts the game by loading the shop.
using UnityEngine;

public static class IntroScene {

	public const string Name = "intro";

	public static void Build() {
		GameObject intro = Layout.Make("intro");
		intro.AddComponent<IntroManager>();
		Layout.Camera(intro, "camera", 0f, 0f, 1f, 0f).tag = "MainCamera";
	}
}
