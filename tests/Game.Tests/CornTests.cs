/*
 * Plays the corn minigame through its steps: tapping rain clouds, chasing ravens, cutting the
 * stalks, and peeling the cobs. It also plays a whole delivery from the Loader back to the shop.
 * Step tests open the scene at a named step and run the frames they need themselves. The camera's
 * x of 20, 30 and 40 marks the ravens, cutting and peeling steps. The Play helpers hold the
 * timings, which the whole-game test chains in step order.
 */
using UnityEngine;
using Xunit;

/// The corn game, "minigame5cron", played step by step through the pointer and frames, and as a whole from
/// the Loader to the shop.
public class CornTests {

	public CornTests() {
		World.Fresh();
	}

	/// Opens the scene on its own; its MiniGameTester starts at the given step.
	private static void OpenAt(string step) {
		World.OpenAt(CornScene.Name, step);
	}

	/// <summary>
	/// Inside this class, a simple Time resolves to this method, so frame time would need the name
	/// UnityEngine.Time here.
	/// </summary>
	private static float Time(string path, string clip) {
		return World.Find(path).animation[clip].time;
	}

	private static float CameraX() {
		return Camera.main.transform.position.x;
	}

	private static bool Landed(string raven, string spot) {
		// Unity's Vector3 == allows only a tiny tolerance, so a raven counts as landed only when
		// it sits on the spot.
		return World.Find("step2/Ravens/" + raven).transform.position == World.Find("step2/FlyIn/" + spot).transform.position;
	}

	private static void Swipe(string cob) {
		Pointer.Down(cob);
		// This is one downward stroke at x 40, from y -0.2 to -0.45. Two swipes peel a whole cob.
		Pointer.Command("move 40 -0.2");
		Pointer.Command("move 40 -0.45");
		Pointer.Up();
	}

	private static void PlayRain() {
		for (int i = 1; i <= 4; i++) {
			Pointer.Tap("step1/Clouds/Cloud" + i);
			Engine.RunSeconds(0.6f);
		}
		// The 12 seconds cover the rainbow and the move on to the ravens.
		Engine.RunSeconds(12f);
	}

	private static void PlayRavens() {
		Pointer.Tap("step2/Ravens/Raven1");
		Pointer.Tap("step2/Ravens/Raven2");
		// The 7 seconds let Raven3 and Raven4 land and peck, since a tap before pecking chases
		// nothing. The 4.5 seconds then cover the ripening and the move on.
		Engine.RunSeconds(7f);
		Pointer.Tap("step2/Ravens/Raven3");
		Pointer.Tap("step2/Ravens/Raven4");
		Engine.RunSeconds(4.5f);
	}

	private static void PlayCut() {
		// The basket arrives 1.6 seconds into the step. A cut before that leaves the corn on its
		// pole.
		Engine.RunSeconds(1.6f);
		for (int i = 1; i <= 3; i++) {
			Pointer.Tap("step3/Poles/Pole" + i + "/Corn/CutZone");
			Engine.RunSeconds(2f);
		}
		Engine.RunSeconds(2f);
	}

	private static void PlayPeel() {
		// After 5 seconds the first cob stands at the peeling position.
		Engine.RunSeconds(5f);
		for (int i = 1; i <= 3; i++) {
			Swipe("step4/Cobs/Cob" + i);
			Swipe("step4/Cobs/Cob" + i);
			Engine.RunSeconds(3.5f);
		}
	}

	[Fact]
	public void EachDarkCloudDarkensTheSkyAndGrowsTheCornThenTheRainbowHandsOverToTheRavens() {
		World.Open(CornScene.Name);
		Engine.RunSeconds(3.5f);
		Assert.Equal(0.3f, Time("step1/Corns/Corn1", "corngrow"), 3);

		Pointer.Tap("step1/Clouds/Cloud1");
		// Tapping the same cloud twice counts once. Each cloud adds 0.3 seconds of growth, so
		// Corn2 stands at 0.6 and not 0.9.
		Pointer.Tap("step1/Clouds/Cloud1");
		Engine.RunSeconds(2f);
		Assert.Equal(0.6f, Time("step1/Corns/Corn2", "corngrow"), 3);
		Assert.Equal(0.3f, Time("step1/dark-bg", "darkclouds"), 3);
		Assert.Equal(1, World.Find("step1/Clouds/Cloud1/eyes").GetComponent<tk2dSprite>().spriteId);
		Assert.True(World.Find("step1/Clouds/Cloud1/rain").GetComponent<ParticleEmitter>().emit);
		Engine.RunSeconds(10f);
		// A single cloud brings no rainbow, even after 10 more seconds.
		Assert.False(World.Find("step1/rainbow").renderer.enabled);

		for (int i = 2; i <= 4; i++) {
			Pointer.Tap("step1/Clouds/Cloud" + i);
			Engine.RunSeconds(2f);
			// For example, after cloud 4, Corn3 stands at 0.3 × 5 = 1.5.
			Assert.Equal(0.3f * (i + 1), Time("step1/Corns/Corn3", "corngrow"), 3);
		}
		Assert.Equal(1.6f, Time("step1/background-1", "fielddarken"), 3);
		Engine.RunSeconds(6f);
		Assert.True(World.Find("step1/rainbow").renderer.enabled);
		Assert.Equal(1f, Time("step1/background-1", "fieldbright"), 3);
		Engine.RunSeconds(4f);
		Assert.Equal(20f, CameraX(), 3);
		Assert.True(World.Until(() => Landed("Raven3", "Pos1"), 6f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void FlyingRavensCanBeChasedOnlyOnceTheyHavePeckedAndTheLastOneRipensTheCorn() {
		OpenAt("step2");
		Engine.RunSeconds(0.1f);
		Pointer.Tap("step2/Ravens/Raven1");
		Pointer.Tap("step2/Ravens/Raven2");
		// Chasing the flying ravens shows Raven2's scream and lets the dropped corn fall under
		// gravity.
		Assert.True(World.Find("step2/Ravens/Raven2/scream").renderer.enabled);
		Assert.True(World.Find("step2/Ravens/Corn").rigidbody.useGravity);
		Assert.True(World.Until(() => Landed("Raven3", "Pos1"), 6f));
		Pointer.Tap("step2/Ravens/Raven3");
		Engine.RunSeconds(1f);
		// A tap right after landing leaves Raven3 on its spot until it has pecked.
		Assert.True(Landed("Raven3", "Pos1"));
		Assert.True(World.Find("step2/SpecialCorns/Special1/PeckedSprite").renderer.enabled);

		Pointer.Tap("step2/Ravens/Raven3");
		Assert.True(World.Until(() => Landed("Raven4", "Pos2") && World.Find("step2/Ravens/Raven4/wink").renderer.enabled, 6f));
		Assert.False(World.Find("step2/CornPlants/Plant1/GrownCornSprite").renderer.enabled);
		Pointer.Tap("step2/Ravens/Raven4");
		Engine.RunSeconds(2f);
		Assert.True(World.Find("step2/CornPlants/Plant3/GrownCornSprite").renderer.enabled);
		// The last chased raven flies up above y 0.5, and the last plant ripens.
		Assert.True(World.Find("step2/Ravens/Raven4").transform.position.y > 0.5f);
		Engine.RunSeconds(3f);
		Assert.Equal(30f, CameraX(), 3);
		Engine.RunSeconds(1.6f);
		Assert.Equal(30f, World.Find("step3/Basket").transform.position.x, 3);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void StalksCutOnlyAfterTheBasketIsInAndEachEarFallsIntoIt() {
		OpenAt("step3");
		Engine.RunSeconds(0.5f);
		Pointer.Tap("step3/Poles/Pole1/Corn/CutZone");
		Engine.RunSeconds(1.2f);
		// Cut 0.5 seconds into the step, before the basket is in, the corn stays on Pole1.
		Assert.NotNull(World.Find("step3/Poles/Pole1/Corn"));

		for (int i = 1; i <= 3; i++) {
			Pointer.Tap("step3/Poles/Pole" + i + "/Corn/CutZone");
			// A cut corn sits directly under Poles with its line hidden.
			Assert.False(World.Find("step3/Poles/Corn/line").renderer.enabled);
			Engine.RunSeconds(2f);
			// Each ear lands in the basket within 2 seconds, so the count equals the number of
			// stalks cut.
			Assert.Equal(i, World.Find("step3/Basket").GetComponentsInChildren<CornBehavior>().Length);
		}
		Engine.RunSeconds(2f);
		Assert.Equal(40f, CameraX(), 3);
		Engine.RunSeconds(5f);
		Assert.Equal(40f, World.Find("step4/Basket").transform.position.x, 3);
		Assert.Equal(World.Find("PeelCornMovePos").transform.position, World.Find("step4/Cobs/Cob1").transform.position);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void CobsPeelInTwoDownwardStrokesIntoTheBasketOneAfterAnotherThenTheAnimalTakesIt() {
		OpenAt("step4");
		Engine.RunSeconds(5f);
		// The spider appears during peeling and is gone once all three cobs are done.
		Assert.NotNull(GameObject.Find("RandomSpider01"));
		PeelCornBehavior cob = World.Find("step4/Cobs/Cob1").GetComponent<PeelCornBehavior>();
		GameObject basket = World.Find("step4/Basket");

		Pointer.Down("step4/Cobs/Cob1");
		Pointer.Command("move 40 0.3");
		Pointer.Command("move 40 0.55");
		// Moving up first reveals the first leaf.
		Assert.True(World.Find("step4/Cobs/Cob1/leaf").renderer.enabled);
		Pointer.Command("move 40 0.3");
		Pointer.Command("move 40 0.05");
		Pointer.Command("move 40 -0.2");
		Pointer.Command("move 40 -0.45");
		Pointer.Command("move 40 -0.7");
		Pointer.Up();
		Assert.True(World.Find("step4/Cobs/Cob1/leaf2").renderer.enabled);
		// One long downward stroke reveals leaf2 but not yet leaf3.
		Assert.False(World.Find("step4/Cobs/Cob1/leaf3").renderer.enabled);
		Swipe("step4/Cobs/Cob1");
		Assert.NotNull(World.Find("step4/Cobs/leaf4").rigidbody);
		Engine.RunSeconds(1.5f);
		// Unity's overloaded == reports the cob's destroyed component as null.
		Assert.True(cob == null);
		Assert.NotNull(World.Find("step4/Basket/Corn"));
		Engine.RunSeconds(2f);
		// Two seconds later the next cob stands at the peeling position.
		Assert.Equal(World.Find("PeelCornMovePos").transform.position, World.Find("step4/Cobs/Cob2").transform.position);

		for (int i = 2; i <= 3; i++) {
			Swipe("step4/Cobs/Cob" + i);
			Swipe("step4/Cobs/Cob" + i);
			Engine.RunSeconds(3.5f);
		}
		Assert.Null(GameObject.Find("RandomSpider01"));
		Assert.Equal(3, basket.GetComponentsInChildren<CornBehavior>().Length);
		Engine.RunSeconds(1f);
		Assert.Equal("animal", basket.transform.parent.name);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TheWholeGameFromTheShopDeliveryBackToTheShop() {
		Loader.LoadGameForFruit(FruitType.Corn, AnimalType.Cow, false);
		Engine.Step();
		// The delivery's scene must be up and the loader object gone within 5 seconds, with no
		// tester in the scene.
		Assert.True(World.Until(() => Application.loadedLevelName == CornScene.Name && GameObject.Find("loader") == null, 5f));
		Assert.Null(GameObject.Find("minigametester"));
		PlayRain();
		PlayRavens();
		PlayCut();
		PlayPeel();
		Assert.True(World.Until(() => Application.loadedLevelName == "shop", 20f));
		Assert.Equal(0, Engine.errorCount);
	}
}
