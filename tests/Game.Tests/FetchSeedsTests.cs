using System;
using System.Globalization;
using UnityEngine;
using Xunit;

/// The berry game "minigame1fetchseeds" played with the pointer: each step from its start until it hands over
/// to the next, and whole games from the Loader back to the shop.
public class FetchSeedsTests {

	/// Opens the scene on its own (MiniGameTester), at the given step.
	private static void Open(int step, FruitType fruit) {
		World.Fresh();
		Layout.testerFruit = fruit;
		World.OpenAt(FetchSeedsScene.Name, "step" + step);
		Assert.True(Reach(step));
	}

	/// Runs until the main camera shows the step (its StartStep has run), then a little more.
	private static bool Reach(int step) {
		for (int i = 0; i < 1000; i++) {
			Camera main = Camera.main;
			if (main != null && Mathf.Abs(main.transform.position.x - 10f * step) < 0.001f) {
				Engine.RunSeconds(0.6f);
				return true;
			}
			Engine.Step();
		}
		return false;
	}

	private static void At(string verb, float x, float y) {
		Assert.Null(Pointer.Command(verb + " " + x.ToString(CultureInfo.InvariantCulture) + " " + y.ToString(CultureInfo.InvariantCulture)));
	}

	/// Presses at (x, y) and moves the pointer counter-clockwise around the pivot at radius 0.5, to `degrees`.
	private static void Turn(float px, float py, float x, float y, int degrees) {
		At("down", x, y);
		Engine.Step();
		for (int a = 0; a <= degrees; a += 4) {
			At("move", px + 0.5f * Mathf.Cos(a * Mathf.Deg2Rad), py + 0.5f * Mathf.Sin(a * Mathf.Deg2Rad));
		}
		Pointer.Up();
	}

	private static void Cut(bool leftToRight) {
		float x = leftToRight ? 9.1f : 10.9f;
		float by = leftToRight ? 0.3f : -0.3f;
		At("down", x, 0.4f);
		Engine.Step();
		for (int i = 1; i <= 6; i++) {
			At("move", x + by * i, 0.4f);
		}
		Engine.RunFrames(5);
		Pointer.Up();
	}

	private static void Pour() {
		Turn(20f, 0f, 20.3f, 0f, 120);
	}

	private static void Plant() {
		for (int i = 1; i <= 5; i++) {
			Pointer.Down("handseed" + i);
			Engine.Step();
			Pointer.Move("step3/containers/container" + i);
			Engine.RunFrames(5);
			Pointer.Up();
		}
	}

	/// Holds the jug's spout over each container in turn, from the given one on.
	private static void Water(int from) {
		Pointer.Down("jug");
		Engine.Step();
		for (int i = from; i <= 5; i++) {
			At("move", 39f + 0.5f * (i - 1) - 0.3f, -0.05f);
			Engine.RunSeconds(2.4f);
		}
		Pointer.Up();
	}

	private static void Bugs() {
		for (int i = 1; i <= 4; i++) {
			if (World.Find("bug" + i) != null) {
				Pointer.Tap("bug" + i);
			}
		}
	}

	private static void Ripen() {
		for (int i = 0; i < 5; i++) {
			float x = 59f + 0.5f * i;
			Turn(x, -0.5f, x + 0.1f, -0.5f, 80);
		}
	}

	private static void Pick(string berry) {
		Pointer.Down("step7/containers/" + berry);
		Engine.Step();
		Pointer.Move("EndSequenceBasket");
		Engine.RunSeconds(1f);
		Pointer.Up();
	}

	/// The basket has gone to the end sequence's animal.
	private static bool Handed() {
		Transform parent = World.Find("EndSequenceBasket").transform.parent;
		return parent != null && parent.name == "animal";
	}

	[Fact]
	public void CuttingThePacketFromRightToLeftOpensItAndGoesOnToPouring() {
		Open(1, FruitType.BlueBerry);
		Cut(false);
		GameObject top = World.Find("step1/seedspackage/top/topsprite");
		tk2dSprite sprite = top.GetComponent<tk2dSprite>();
		Assert.Equal(sprite.GetSpriteIdByName("sackopen-7"), sprite.spriteId);
		Assert.Equal(World.Find("topsprite2-placeholder").transform.position, top.transform.position);
		Assert.True(Reach(2));
		Assert.False(World.Find("step1/cutline").activeSelf);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TurningThePacketPoursTheSeedsAndGoesOnToPlanting() {
		Open(2, FruitType.BlueBerry);
		// The finger moving straight away from the packet's pivot does not turn it.
		Transform packet = World.Find("seedspackage2").transform;
		At("down", 20.3f, 0f);
		Engine.Step();
		float angle = packet.rotation.eulerAngles.z;
		At("move", 20.8f, 0f);
		Assert.Equal(angle, packet.rotation.eulerAngles.z, 3);
		Pointer.Up();
		Pour();
		Engine.RunSeconds(1f);
		Assert.True(World.Find("seed3").transform.position.y < -2f);
		Assert.True(Reach(3));
		Assert.False(World.Find("step2/seedspackage2").activeSelf);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void ASeedInEachContainerSproutsThemAndGoesOnToWatering() {
		Open(3, FruitType.RaspBerry);
		Plant();
		Assert.True(Reach(4));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void WateringLetGoHalfwayPausesThePlantAndWateringAllGoesOnToTheBugs() {
		Open(4, FruitType.StrawBerry);
		SeedContainer first = World.Find("step4/containers/container1").GetComponent<SeedContainer>();
		Pointer.Down("jug");
		Engine.Step();
		At("move", 38.7f, -0.05f);
		Engine.RunSeconds(1f);
		Pointer.Up();
		Engine.RunSeconds(0.5f);
		float paused = first.animation["growstrawberry"].time;
		Engine.RunSeconds(1f);
		Assert.Equal(paused, first.animation["growstrawberry"].time);
		Assert.False(first.IsPlantWatered());
		Water(1);
		Assert.True(first.IsPlantWatered());
		Assert.True(Reach(5));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TappingTheBugsThatAreLeftGoesOnToRipening() {
		Open(5, FruitType.BlueBerry);
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType(typeof(Bug)).Length);
		// A ladybug (bug1 or bug4) circles, in the screen's plane, the point 0.17 to the right of where it started.
		Engine.RunSeconds(2f);
		foreach (int i in new int[] { 1, 4 }) {
			GameObject ladybug = World.Find("bug" + i);
			if (ladybug != null) {
				Vector3 start = new Vector3(i == 1 ? 49.1f : 50.9f, -0.1f, 0f);
				Assert.True(Vector3.Distance(ladybug.transform.position, start) > 0.1f);
				Assert.Equal(0.17f, Vector3.Distance(ladybug.transform.position, start + new Vector3(0.17f, 0f, 0f)), 3);
			}
		}
		Bugs();
		Assert.True(Reach(6));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TurningEachContainerIntoTheSunRipensItAndGoesOnToPicking() {
		Open(6, FruitType.StrawBerry);
		Ripen();
		foreach (RipeBerry berry in World.Find("step6/containers").GetComponentsInChildren<RipeBerry>()) {
			Assert.Equal(berry.transform.parent.name == "leaves", berry.IsRipe());
		}
		Assert.True(Reach(7));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void BerriesCaughtOrDroppedBelowTheViewHandTheBasketToTheEndSequence() {
		Open(7, FruitType.BlueBerry);
		for (int i = 1; i <= 4; i++) {
			Pick("container" + i + "/blueberry/berry1");
		}
		Assert.False(Handed());
		Pointer.Down("step7/containers/container5/blueberry/berry1");
		Engine.Step();
		At("move", 70.125f, 0.3f);
		Engine.RunSeconds(1f);
		Pointer.Up();
		Engine.RunSeconds(0.3f);
		Assert.False(Handed());
		Engine.RunSeconds(1f);
		Assert.True(Handed());
		Assert.Equal(0, Engine.errorCount);
	}

	/// From the Loader's LoadGameForFruit (the shop's delivery) through every step to the end and the shop.
	private static void PlayFromLoader(FruitType fruit, string plant, int needed) {
		World.Fresh();
		Loader.LoadGameForFruit(fruit, AnimalType.Monkey, false);
		Assert.True(Reach(1));
		Cut(true);
		Assert.True(Reach(2));
		Pour();
		Assert.True(Reach(3));
		Plant();
		Assert.True(Reach(4));
		Water(1);
		Assert.True(Reach(5));
		Bugs();
		Assert.True(Reach(6));
		Ripen();
		Assert.True(Reach(7));
		for (int i = 1; i <= needed; i++) {
			Assert.False(Handed());
			Pick(plant == "leaves" ? "container" + (i + 1) / 2 + "/leaves/berry" + (2 - i % 2) : "container" + i + "/blueberry/berry1");
		}
		Assert.True(Handed());
		Engine.RunSeconds(12f);
		Assert.Equal("shop", Application.loadedLevelName);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void AStrawberryGameEndsWithSevenBerriesLeftAndReturnsToTheShop() {
		PlayFromLoader(FruitType.StrawBerry, "leaves", 3);
	}

	[Fact]
	public void ABlueberryGameNeedsEveryBerryOfTheBushAndReturnsToTheShop() {
		PlayFromLoader(FruitType.BlueBerry, "blueberry", 5);
	}
}
