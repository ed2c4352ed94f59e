// "loader": the Loader with its camera above all others and the cover clip, which fires OnAnimatedIn when the
// screen is covered and OnAnimatedOut at its end. A full-screen box in front takes the touches while it covers.
using UnityEngine;

public static class LoaderScene {

	public const string Name = "loader";

	public static void Build() {
		GameObject root = Layout.Make("loader", null, 100f, 100f);
		Loader loader = root.AddComponent<Loader>();
		Layout.Camera(root, "loadercamera", 0f, 0f, 1f, 100f);
		GameObject screen = Layout.Make("LoadingScreen", root, 0f, 0f);
		Layout.Animate(screen, false, Layout.Clip("cover", 1f, 0.5f, "OnAnimatedIn", 1f, "OnAnimatedOut"));
		screen.AddComponent<LoaderAnimation>().loader = loader;
		Layout.Box(screen, 3f, 2.2f);
	}
}
