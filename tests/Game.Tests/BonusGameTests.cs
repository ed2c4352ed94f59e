using UnityEngine;
using Xunit;

/// The two bonus games: sorting the tools, and the lawn (sweep the leaves, mow the grass), opened on their own
/// and drawn by the Loader for a delivery, after which the fruit's own game follows.
public class BonusGameTests {

	private static readonly string[] tools = { "rake", "shovel", "hoe", "fork" };

	/// Drags a tool from the floor into its outline and holds it there a second.
	private static void Place(string tool) {
		Pointer.Down("step1/Tools/" + tool);
		Pointer.Move("step1/Targets/" + tool + "target");
		Engine.RunSeconds(1f);
		Pointer.Up();
	}

	private static Vector3 PlacedScale(string tool) {
		return World.Find("step1/Targets/" + tool + "target/tool").transform.localScale;
	}

	/// Takes the broom from the hand and sets its head down on a grid over the leaves, a tenth of a second at
	/// each point; every leaf it lands by slides off into a wall.
	private static void Sweep() {
		Pointer.Down("0.85 -0.65");
		foreach (float y in new float[] { -0.2f, 0.1f, 0.4f }) {
			for (float x = -0.75f; x < 0.8f; x += 0.3f) {
				World.MoveTo(x, y + 0.15f);
				Engine.RunSeconds(0.1f);
			}
		}
		World.MoveTo(0f, -0.9f);
		Engine.RunSeconds(2f);
		Pointer.Up();
	}

	/// Presses the mower in the hand and drives it over the grass in three lanes.
	private static void Mow() {
		Pointer.Down("10.85 -0.65");
		foreach (float y in new float[] { -0.15f, 0.1f, 0.35f }) {
			for (float x = 9.4f; x < 10.65f; x += 0.1f) {
				World.MoveTo(x, y);
			}
		}
		Pointer.Up();
	}

	[Fact]
	public void EachToolDraggedIntoItsOutlineShowsThereAndTheLastClosesTheDoorsAndLoadsTheShop() {
		World.Fresh();
		World.Open(SortingToolsScene.Name);
		Engine.RunSeconds(2f);
		foreach (string tool in tools) {
			Assert.Equal(-0.64f, World.Find("step1/Tools/" + tool).transform.position.y, 2);
		}
		ParticleEmitter stars = World.Find("step1/StarEmiter").particleEmitter;
		foreach (string tool in tools) {
			int emitted = stars.emittedCount;
			Place(tool);
			Assert.Equal(Vector3.one, PlacedScale(tool));
			Assert.Null(World.Find("step1/Tools/" + tool));
			Assert.True(stars.emittedCount > emitted);
			Assert.Equal(World.Find("step1/Targets/" + tool + "target").transform.position, stars.transform.position);
		}
		Animation doors = World.Find("step1/Doors").animation;
		bool closing = false;
		for (int i = 0; i < 150 && !closing; i++) {
			Engine.Step();
			closing = doors.isPlaying;
		}
		Assert.True(closing);
		Assert.Equal(0, Engine.errorCount);
		Engine.RunSeconds(3f);
		Assert.Equal("shop", Application.loadedLevelName);
	}

	[Fact]
	public void AToolCountsOnlyWhenDraggedIntoItsOutlineOnceThePlacingIsOn() {
		World.Fresh();
		World.Open(SortingToolsScene.Name);
		Engine.RunSeconds(0.8f);
		// Held in its outline before placing is on, then held on past that: only entering counts.
		Pointer.Down("step1/Tools/rake");
		Pointer.Move("step1/Targets/raketarget");
		Engine.RunSeconds(1.5f);
		Assert.Equal(Vector3.zero, PlacedScale("rake"));
		World.MoveTo(-0.6f, -0.2f);
		Engine.RunSeconds(0.5f);
		Pointer.Move("step1/Targets/raketarget");
		Engine.RunSeconds(0.5f);
		Pointer.Up();
		Assert.Equal(Vector3.one, PlacedScale("rake"));

		// Let go above its outline, the shovel falls through it uncounted and lies on the floor again.
		Pointer.Down("step1/Tools/shovel");
		World.MoveTo(0f, -0.5f);
		Engine.RunSeconds(0.5f);
		World.MoveTo(0f, 0.9f);
		Engine.RunSeconds(0.5f);
		World.MoveTo(0.6f, 0.9f);
		Engine.RunSeconds(0.5f);
		Pointer.Up();
		Engine.RunSeconds(1.5f);
		Assert.Equal(Vector3.zero, PlacedScale("shovel"));
		Assert.Equal(-0.64f, World.Find("step1/Tools/shovel").transform.position.y, 2);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void SweepingAllButTwoLeavesIntoTheWallsSendsTheBroomOffAndHandsTheMowerOver() {
		World.Fresh();
		World.Open(LawnScene.Name);
		Engine.RunSeconds(1f);
		Assert.Equal(20, Object.FindObjectsOfType(typeof(Leaves)).Length);
		Assert.Equal("anchor", World.Find("step1/PandaHand/Sprite/anchor/Broom").transform.parent.name);
		Sweep();
		Assert.True(Object.FindObjectsOfType(typeof(Leaves)).Length <= 2);
		Engine.RunSeconds(3f);
		Assert.Equal(new Vector3(2f, -0.75f, 0f), GameObject.Find("Broom").transform.position);
		Assert.NotNull(World.Find("step2/pandahand/Sprite/anchor/mower"));
		Assert.Equal(10f, Camera.main.transform.position.x, 3);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void MowingTheGrassDownToATenthSendsTheMowerOffAndLoadsTheShop() {
		World.Fresh();
		World.OpenAt(LawnScene.Name, "step2");
		Engine.RunSeconds(1f);
		CutOutImage grass = World.Find("step2/grass").GetComponent<CutOutImage>();
		Mow();
		Assert.True(grass == null);
		Engine.RunSeconds(1f);
		Assert.False(((LawnMower)Object.FindObjectOfType(typeof(LawnMower))).GetComponent<Drag>().enabled);
		Assert.Equal(0, Engine.errorCount);
		Engine.RunSeconds(4f);
		Assert.Equal("shop", Application.loadedLevelName);
	}

	/// A delivery of wheat for the bear whose draw (by the seed) gives the bonus game first.
	private static void Deliver(int seed, string bonus) {
		World.Fresh();
		UnityEngine.Random.seed = seed;
		Loader.LoadGameForFruit(FruitType.Wheat, AnimalType.Bear, true);
		Engine.RunSeconds(3f);
		Assert.Equal(bonus, Application.loadedLevelName);
		// The Loader's step manager runs it; the scene's tester stepped aside.
		Assert.Single(Object.FindObjectsOfType(typeof(GameStepManager)));
	}

	private static void ThenTheWheatGame() {
		Assert.Equal(0, Engine.errorCount);
		Engine.RunSeconds(4f);
		Assert.Equal("minigame6", Application.loadedLevelName);
		GameStepManager manager = (GameStepManager)Object.FindObjectOfType(typeof(GameStepManager));
		Assert.Equal(FruitType.Wheat, manager.fruitType);
	}

	[Fact]
	public void TheLawnDrawnForADeliveryIsPlayedAndThenTheFruitsOwnGameLoads() {
		Deliver(14, LawnScene.Name);
		Sweep();
		Engine.RunSeconds(3f);
		Mow();
		Engine.RunSeconds(2.5f);
		ThenTheWheatGame();
	}

	[Fact]
	public void TheToolsDrawnForADeliveryArePlayedAndThenTheFruitsOwnGameLoads() {
		Deliver(1, SortingToolsScene.Name);
		foreach (string tool in tools) {
			Place(tool);
		}
		Engine.RunSeconds(2.5f);
		ThenTheWheatGame();
	}
}
