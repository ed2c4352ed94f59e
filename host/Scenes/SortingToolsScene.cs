// "minigame10sortingtools": the bonus game of sorting the tools. Four tools drop from four places above the
// floor, fall and lie on it; each is dragged up to its outline on the tool wall, where it shows placed with
// stars. When all four are placed the doors close and the game ends. One step, around (0, 0).
using UnityEngine;

public static class SortingToolsScene {

	public const string Name = "minigame10sortingtools";

	// Each tool's size and its outline's place on the wall.
	private static readonly string[] tools = { "rake", "shovel", "hoe", "fork" };
	private static readonly float[] widths = { 0.5f, 0.4f, 0.45f, 0.35f };
	private static readonly float[] targetX = { -0.6f, 0.6f, -0.6f, 0.6f };
	private static readonly float[] targetY = { 0.65f, 0.65f, 0.3f, 0.3f };

	public static void Build() {
		foreach (string sound in new string[] { "soundstar", "soundclick", "soundplace" }) {
			Layout.Sound(null, sound);
		}
		GameObject step = Layout.Make("step1", null, 0f, 0f);
		GameStepInfo info = step.AddComponent<GameStepInfo>();
		info.id = 1;
		info.camera = Layout.Camera(step, "step1Camera", 0f, 0f, 1f, 0f);
		step.AddComponent<Game10Step1>();
		Layout.Emitter(step, "StarEmiter");
		GameObject doors = Layout.Make("Doors", step, 0f, 0f);
		Layout.Sprite(doors, "doors");
		Layout.Animate(doors, false, Layout.Clip("closedoors", 0.5f));
		Layout.Sound(step, "soundclose");
		Layout.Sound(step, "soundfall");
		GameObject floor = Layout.Make("floor", step, 0f, -0.85f);
		Layout.Sprite(floor, "floor");
		Layout.Box(floor, 2.8f, 0.3f);
		GameObject places = Layout.Make("DropPlaces", step, 0f, 0f);
		for (int i = 0; i < 4; i++) {
			Layout.Make("place" + i, places, -0.9f + 0.6f * i, -0.3f);
		}
		GameObject toolParent = Layout.Make("Tools", step, 0f, 0f);
		GameObject targets = Layout.Make("Targets", step, 0f, 0f);
		for (int i = 0; i < tools.Length; i++) {
			GameObject tool = Layout.Make(tools[i], toolParent, 0f, 2f);
			Layout.Sprite(tool, tools[i]);
			Layout.Touchable(tool, widths[i], 0.12f);
			Layout.Body(tool, true);
			tool.AddComponent<GardenTool>();
			// On the "Ignore Raycast" layer: a tool falling past an outline is still pressed, not the outline.
			GameObject target = Layout.Make(tools[i] + "target", targets, targetX[i], targetY[i]);
			target.layer = 2;
			Layout.Sprite(target, tools[i] + "outline");
			Layout.Trigger(target, widths[i], 0.12f);
			target.AddComponent<ToolTarget>().toolToPlace = tool;
			GameObject placed = Layout.Make("tool", target, 0f, 0f);
			Layout.Sprite(placed, tools[i]);
			placed.transform.localScale = Vector3.zero;
		}
		Layout.Tester(FruitType.None, AnimalType.None);
	}
}
