// "CsParentsPageLandscape": the parents' page. ParentsPage with its show clip, ParentsPageManager, the three
// OptionToggleButtons (the knob "switch" sits at its off place, "onposition" marks the other), a HomeButton,
// the only way back to the shop, and the social buttons ReviewUsButton, SubscribeButton and LikeButton.
using UnityEngine;

public static class ParentsPageScene {

	public const string Name = "CsParentsPageLandscape";

	public static void Build() {
		GameObject page = Layout.Make("parentspage");
		page.AddComponent<ParentsPage>();
		page.AddComponent<ParentsPageManager>();
		Layout.Animate(page, false, Layout.Clip("show", 0.5f));
		Layout.Camera(page, "camera", 0f, 0f, 1f, 0f).tag = "MainCamera";
		string[] toggles = { "promotiontoggle", "soundtoggle", "musictoggle" };
		for (int i = 0; i < toggles.Length; i++) {
			GameObject toggle = Layout.Make(toggles[i], page, 0.5f, 0.4f - 0.4f * i);
			Layout.Touchable(toggle, 0.5f, 0.3f);
			toggle.AddComponent<OptionToggleButton>();
			Layout.Sprite(Layout.Make("buttonback", toggle, 0f, 0f), "buttonOff", "buttonOn");
			Layout.Make("text", toggle, 0f, 0f).AddComponent<tk2dTextMesh>();
			Layout.Sprite(Layout.Make("switch", toggle, -0.12f, 0f), "switch");
			Layout.Make("onposition", toggle, 0.12f, 0f);
		}
		Layout.Touchable(Layout.Make("homebutton", page, -1.1f, 0.8f), 0.3f, 0.3f).AddComponent<HomeButton>();
		Layout.Touchable(Layout.Make("reviewbutton", page, -0.5f, 0.3f), 0.5f, 0.3f).AddComponent<ReviewUsButton>();
		Layout.Touchable(Layout.Make("subscribebutton", page, -0.5f, -0.1f), 0.5f, 0.3f).AddComponent<SubscribeButton>();
		Layout.Touchable(Layout.Make("likebutton", page, -0.5f, -0.5f), 0.5f, 0.3f).AddComponent<LikeButton>();
	}
}
