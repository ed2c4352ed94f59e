// "obb": OBBStatus with its "text". Nothing loads this scene, and OBBStatus never leaves it.
using UnityEngine;

public static class ObbScene {

	public const string Name = "obb";

	public static void Build() {
		GameObject obb = Layout.Make("obb");
		obb.AddComponent<OBBStatus>();
		Layout.Make("text", obb, 0f, 0f).AddComponent<tk2dTextMesh>();
		Layout.Camera(obb, "camera", 0f, 0f, 1f, 0f).tag = "MainCamera";
	}
}
