/*
 * Plays the carrot and potato minigame through its steps: digging the holes, tapping moles,
 * planting seeds, watering with the hose, and pulling the vegetables into the basket. Each test
 * drives it with pointer gestures and frame steps, then checks renderer, collider, parent and
 * animation state. Step tests open the scene at a named step. The whole-game tests chain the
 * helpers in the order Dig, Moles, PlantAll, Water, Harvest, and between steps they wait for the
 * camera's x to reach 20, 30 or 40. Every test ends by requiring that no errors were logged.
 */
using UnityEngine;
using Xunit;

/// The carrot and potato game, "minigame4carrots", played step by step through the pointer, contacts and frames,
/// and as a whole: opened on its own with carrots, and from the shop's delivery with potatoes, back to the shop.
public class CarrotsTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so resetting here gives every test an empty world
	/// before any scene opens.
	/// </summary>
	public CarrotsTests() {
		World.Fresh();
	}

	/// Opens the scene on its own; its MiniGameTester starts at the given step.
	private static void OpenAt(string step) {
		World.OpenAt(CarrotsScene.Name, step);
		// A tenth of a second of frames lets the opened step settle before the first gesture;
		// callers rely on this.
		Engine.RunSeconds(0.1f);
	}

	private static bool InHand(string item) {
		// An item counts as held only when its direct parent is the hand's anchor. Deeper nesting
		// does not count.
		return GameObject.Find(item).transform.parent == World.Find("step2/PandaHand/Sprite/anchor").transform;
	}

	/// Plants the six seeds, so that the hose meets no open drop place.
	private static void PlantAll() {
		for (int i = 1; i <= 6; i++) {
			Plant(i);
		}
		// Planting the sixth seed is what hands the hose over, so the wait makes every later step
		// begin with the hose held.
		Assert.True(World.Until(() => InHand("hose"), 4f));
	}

	private static void OpenAtWatering() {
		OpenAt("step2");
		PlantAll();
	}

	/// Plays the game from the holes to the harvest.
	private static void PlayToHarvest() {
		Dig();
		// The camera's x marks each step. It is 20 for the moles after digging, 30 for planting
		// after the moles, and 40 for the harvest after watering; the 7 seconds cover the growth
		// after the last spray.
		Assert.True(World.Until(() => World.CameraAt(20f), 4f));
		Moles();
		PlantAll();
		Water();
		Assert.True(World.Until(() => World.CameraAt(40f), 7f));
	}

	private static void Dig() {
		for (int i = 1; i <= 6; i++) {
			Pointer.Tap("step1/Holes/Hole" + i);
		}
	}

	/// Taps every mole that is up out of the ground until the view moves on.
	private static void Moles() {
		// The loop is capped at 2000 frames so that a run with no moles coming up still ends. It
		// stops earlier once the view reaches x 30.
		for (int n = 0; n < 2000 && !World.CameraAt(30f); n++) {
			for (int i = 1; i <= 4; i++) {
				// A mole counts as up only when its local y is above 0. A tap on a mole still in
				// its hole hits the ground instead and catches nothing.
				if (World.Find("moles/holes/Hole" + i + "/Mole").transform.localPosition.y > 0f) {
					Pointer.Tap("moles/holes/Hole" + i + "/Mole");
				}
			}
			// One frame per pass lets the moles move between checks.
			Engine.Step();
		}
	}

	private static void Plant(int place) {
		Pointer.Down("Seed");
		Pointer.Move("step2/DropPlaces/DropPlace" + place);
		Pointer.Up();
		// The 0.3 seconds let the planting finish and the seed come back to the hand before the
		// next drag.
		Engine.RunSeconds(0.3f);
	}

	/// Holds the hose so that its spray covers the vegetable.
	private static void Spray(int vegetable, float seconds) {
		Vector3 at = World.Find("step3/Vegetables/Veg" + vegetable).transform.position;
		// The pointer goes 0.35 below the vegetable. For example, a vegetable at (31, 0) gives the
		// command "move 31 -0.35".
		Pointer.Command("move " + at.x + " " + (at.y - 0.35f));
		Engine.RunSeconds(seconds);
	}

	private static void Water() {
		Pointer.Down("hose");
		for (int i = 1; i <= 6; i++) {
			// Each vegetable gets 3.5 seconds, a little more than the 3 seconds its grow clip is
			// asserted to reach.
			Spray(i, 3.5f);
		}
		Pointer.Up();
	}

	/// Pulls the vegetable up out of the ground, carries it over the row to (x, y) and lets it go there.
	private static void Pull(int vegetable, float x, float y) {
		float from = World.Find("step4/Vegetables/Veg" + vegetable).transform.position.x;
		Pointer.Down("step4/Vegetables/Veg" + vegetable);
		// A drag that only goes sideways and down leaves the vegetable in the ground. So the path
		// first goes down, then rises to y 0.6 at the vegetable's own x, and only then goes over
		// to (x, y).
		Pointer.Command("move " + from + " -0.2");
		Engine.RunSeconds(0.5f);
		Pointer.Command("move " + from + " 0.6");
		Engine.RunSeconds(0.4f);
		Pointer.Command("move " + x + " " + y);
		Engine.RunSeconds(0.8f);
		Pointer.Up();
		Engine.RunSeconds(0.3f);
	}

	private static void Harvest() {
		Vector3 basket = World.Find("step4/EndSequenceBasket").transform.position;
		for (int i = 1; i <= 6; i++) {
			// Letting go 0.3 above the basket's position leaves each vegetable over it.
			Pull(i, basket.x, basket.y + 0.3f);
		}
	}

	[Fact]
	public void EachHoleDigsOnceAndTheSixthHandsOverToTheMoles() {
		World.Open(CarrotsScene.Name);
		Engine.RunSeconds(0.5f);
		Dig();
		// A second tap on the already dug sixth hole must change nothing: it stays dug and its
		// collider stays off.
		Pointer.Tap("step1/Holes/Hole6");
		Assert.True(World.Find("step1/Holes/Hole6/hole").renderer.enabled);
		Assert.False(World.Find("step1/Holes/Hole6/ditch").renderer.enabled);
		Assert.False(World.Find("step1/Holes/Hole6").collider.enabled);
		// 1.9 seconds after the last hole, the view is at x 10. It must then reach 20 within
		// another 1.5 seconds.
		Engine.RunSeconds(1.9f);
		Assert.True(World.CameraAt(10f));
		Assert.True(World.Until(() => World.CameraAt(20f), 1.5f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void APressOnAMoleInItsHoleHitsTheGroundInFront() {
		OpenAt("moles");
		GameObject mole = World.Find("moles/holes/Hole1/Mole");
		Assert.False(mole.GetComponent<Mole>().IsMoleOutside());
		Pointer.Tap("moles/holes/Hole1/Mole");
		// A tap on a mole that is down hits the ground: the scale stays 1, no explosion shows, and
		// the mole still comes out later.
		Assert.Equal(Vector3.one, mole.transform.localScale);
		Assert.False(World.Find("moles/holes/Hole1/Explode").renderer.enabled);
		Assert.True(World.Until(() => mole.GetComponent<Mole>().IsMoleOutside(), 20f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void MolesTappedWhileUpAreCaughtUntilEnoughAndTheStepHandsOverToTheSeeds() {
		OpenAt("moles");
		GameObject mole = World.Find("moles/holes/Hole1/Mole");
		Assert.True(World.Until(() => mole.transform.localPosition.y > 0f, 20f));
		Pointer.Tap("moles/holes/Hole1/Mole");
		// A mole caught while up shrinks to x scale 0 and shows its explosion.
		Assert.Equal(0f, mole.transform.localScale.x);
		Assert.True(World.Find("moles/holes/Hole1/Explode").renderer.enabled);
		Moles();
		Assert.True(World.CameraAt(30f));
		Assert.True(InHand("Seed"));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void EachSeedDraggedOntoADropPlaceIsPlantedAndTheLastHandsTheHoseToTheHand() {
		OpenAt("step2");
		Assert.True(InHand("Seed"));
		for (int i = 1; i <= 6; i++) {
			Plant(i);
			// Each planted place loses its collider and plays its dirt fade-in.
			Assert.False(World.Find("step2/DropPlaces/DropPlace" + i).collider.enabled);
			Assert.True(World.Find("step2/DropPlaces/DropPlace" + i + "/dirtpiles/dirt1").animation.IsPlaying("dirtfadein"));
		}
		Assert.False(GameObject.Find("Seed").renderer.enabled);
		Assert.True(World.Until(() => InHand("hose"), 3f));
		for (int i = 1; i <= 6; i++) {
			// Once the hose is handed over, every seedling's grow clip stands at 0.5 seconds.
			Assert.Equal(0.5f, World.Find("step2/Seedlings/Seedling" + i).animation["seedlinggrow"].time, 3);
		}
		Assert.Equal(-0.1f, World.Find("step2/PandaHand").transform.localPosition.x, 3);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void ASeedLetGoInTheAirFallsIntoADropPlaceOrElseComesBackToTheHand() {
		OpenAt("step2");
		Vector3 place = World.Find("step2/DropPlaces/DropPlace2").transform.position;
		Pointer.Down("Seed");
		// Letting go 0.3 above drop place 2 makes the seed fall into it. That closes its collider
		// and returns the seed to the hand.
		Pointer.Command("move " + place.x + " " + (place.y + 0.3f));
		Pointer.Up();
		Assert.True(World.Until(() => !World.Find("step2/DropPlaces/DropPlace2").collider.enabled, 1f));
		Assert.True(InHand("Seed"));

		Pointer.Down("Seed");
		// At (29.1, 0.3) there is no drop place below. The seed is away from the hand for 0.3
		// seconds, then must come back kinematic, and drop place 1 stays open.
		Pointer.Command("move 29.1 0.3");
		Pointer.Up();
		Engine.RunSeconds(0.3f);
		Assert.False(InHand("Seed"));
		Assert.True(World.Until(() => InHand("Seed"), 2f));
		Assert.True(GameObject.Find("Seed").rigidbody.isKinematic);
		Assert.True(World.Find("step2/DropPlaces/DropPlace1").collider.enabled);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void SprayingEachVegetableGrowsItAndTheLastSendsTheHoseAwayAndHandsOverToTheHarvest() {
		OpenAtWatering();
		Water();
		Assert.True(World.Until(() => World.CameraAt(40f), 7f));
		for (int i = 1; i <= 6; i++) {
			Assert.True(World.Find("step3/Vegetables/Veg" + i).GetComponent<VegetableParent>().isGrown);
			// Fully grown vegetables hold their grow clip at 3 seconds, and each seedling's
			// fade-out stands at 0.5.
			Assert.Equal(3f, World.Find("step3/Vegetables/Veg" + i).animation["growcarrot"].time, 3);
			Assert.Equal(0.5f, World.Find("step2/Seedlings/Seedling" + i).animation["fadeout"].time, 3);
		}
		Assert.False(GameObject.Find("hose/sprite").renderer.enabled);
		Assert.False(GameObject.Find("hose").GetComponent<UnityInputDetectorBehaviour>().enabled);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void GrowthPausesWhenTheSprayLeavesBeforeThreeQuartersAndGoesOnAloneAfter() {
		OpenAtWatering();
		AnimationState grow = World.Find("step3/Vegetables/Veg1").animation["growcarrot"];
		Pointer.Down("hose");
		Spray(1, 1.6f);
		// Moving the spray away after 1.6 seconds must freeze the clip time for a full second.
		Pointer.Command("move 29.4 -0.7");
		Engine.RunSeconds(0.2f);
		float paused = grow.time;
		Assert.True(paused > 0.3f);
		Engine.RunSeconds(1f);
		Assert.Equal(paused, grow.time);

		// Spraying again resumes the growth. After letting go, the vegetable must be grown within
		// one second.
		Spray(1, 1.9f);
		Pointer.Up();
		Engine.RunSeconds(1f);
		Assert.True(World.Find("step3/Vegetables/Veg1").GetComponent<VegetableParent>().isGrown);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void VegetablesPulledUpGoIntoTheBasketOrFallAndThenTheAnimalTakesTheBasket() {
		OpenAt("step4");
		GameObject basket = World.Find("step4/EndSequenceBasket");
		Assert.Equal(Vector3.one, basket.transform.localScale);
		// In a game opened on its own, Veg6's potato starts hidden at x scale 0.
		Assert.Equal(0f, World.Find("step4/Vegetables/Veg6/Potato").transform.localScale.x);
		Pointer.Down("step4/Vegetables/Veg1");
		Pointer.Command("move 38.5 -0.7");
		Engine.RunSeconds(0.5f);
		Pointer.Up();
		// A sideways and downward drag does not pull the carrot out.
		Assert.NotNull(World.Find("step4/Vegetables/Veg1/Carrot"));

		Pull(1, 38.9f, 0.6f);
		// Dropped at x 38.9, beside the basket, the carrot ends up at the scene root, found by the
		// "/Carrot" path, and falls below y -1.
		Assert.True(World.Until(() => GameObject.Find("/Carrot").transform.position.y < -1f, 2f));
		for (int i = 2; i <= 6; i++) {
			Pull(i, basket.transform.position.x, 0.6f);
			// Because the first carrot fell, the basket holds i - 1 pieces after vegetable i.
			Assert.Equal(i - 1, basket.GetComponentsInChildren<EndSequenceFruitPiece>().Length);
		}
		// After the last vegetable, the basket is reparented under the animal.
		Assert.Equal("animal", basket.transform.parent.name);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void AVegetableLetGoOntoTheGroundBesideTheBasketIsNotCaught() {
		OpenAt("step4");
		// An object named ground is built at (38.9, -0.6), just under the drop point, with a 0.6
		// by 0.06 box. The carrot lands on it, and the basket must still stay empty.
		Layout.Box(Layout.Make("ground", null, 38.9f, -0.6f), 0.6f, 0.06f);
		Pull(1, 38.9f, 0.6f);
		Engine.RunSeconds(1f);
		Assert.Empty(World.Find("step4/EndSequenceBasket").GetComponentsInChildren<EndSequenceFruitPiece>());
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void ACarrotGameOpenedOnItsOwnPlaysThroughToTheShop() {
		World.Open(CarrotsScene.Name);
		Engine.RunSeconds(0.5f);
		PlayToHarvest();
		Harvest();
		Assert.Equal(6, World.Find("endsequence/animal/EndSequenceBasket").GetComponentsInChildren<EndSequenceFruitPiece>().Length);
		Assert.True(World.Until(() => Application.loadedLevelName == "shop", 12f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void APotatoGameFromTheShopDeliveryPlaysBackToTheShop() {
		Loader.LoadGameForFruit(FruitType.Potato, AnimalType.Elephant, false);
		Engine.Step();
		// A game loaded for a delivery must have its scene up and the loader object gone within 5
		// seconds. Then the scene's tester must be absent and a back button present.
		Assert.True(World.Until(() => Application.loadedLevelName == CarrotsScene.Name && GameObject.Find("loader") == null, 5f));
		Assert.Null(GameObject.Find("minigametester"));
		Assert.NotNull(GameObject.Find("backbutton"));
		Engine.RunSeconds(0.5f);
		PlayToHarvest();
		// Veg6 grew through the potato clip, and its carrot clip never ran.
		Assert.Equal(3f, World.Find("step3/Vegetables/Veg6").animation["growpotato"].time, 3);
		Assert.Equal(0f, World.Find("step3/Vegetables/Veg6").animation["growcarrot"].time);
		Harvest();
		foreach (EndSequenceFruitPiece piece in World.Find("endsequence/animal/EndSequenceBasket").GetComponentsInChildren<EndSequenceFruitPiece>()) {
			// Every piece in the basket is a potato.
			Assert.Equal("Potato", piece.name);
		}
		Assert.True(World.Until(() => Application.loadedLevelName == "shop", 12f));
		Assert.Equal(0, Engine.errorCount);
	}
}
