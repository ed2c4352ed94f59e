/*
 * Plays the wheat scene through Pointer and World.MoveTo, one step after another: rake, sow, rain,
 * harvest, sift, then the basket. The tests see each hand-over as the camera reaching x 10, 20,
 * 30, 40 and 50, checked by CameraAt, which also waits for the camera's iTween to be gone. Step
 * tests open the scene at a step object through OpenAt. The last test loads the game through the
 * Loader and chains the Play helpers, each of which needs the previous step to have handed over
 * first.
 */
using UnityEngine;
using Xunit;

/// The wheat game, "minigame6", played step by step through the pointer, contacts and frames, and as a whole
/// from the Loader to the shop.
public class WheatTests {

	public WheatTests() {
		// xUnit creates a new instance per test, so each test starts from a fresh world.
		World.Fresh();
	}

	/// Opens the scene on its own; its MiniGameTester starts at the given step.
	private static void OpenAt(string step) {
		// The step is the path of the step object, e.g. "step2", "rain" or "sift".
		World.OpenAt(WheatScene.Name, step);
		Engine.RunSeconds(0.5f);
	}

	private static bool At(Transform t, float x, float y) {
		// Compares x and y within 0.001 and ignores z.
		return Mathf.Abs(t.position.x - x) < 1e-3f && Mathf.Abs(t.position.y - y) < 1e-3f;
	}

	/// The step manager's camera has arrived at a step, which has then started.
	private static bool CameraAt(float x, float y) {
		// A camera at the right point that still carries an iTween is mid-move, so the component
		// must also be gone.
		return Camera.main != null && At(Camera.main.transform, x, y) && Camera.main.GetComponent<iTween>() == null;
	}

	private static float Time(string path) {
		// The tests read the growwheat clip time as a growth stage, e.g. 0.2 before sowing and 0.8
		// after.
		return World.Find(path).animation["growwheat"].time;
	}

	/// Drags the held rake along the field in bands at these heights, 0.1 apart, one a frame.
	private static void Rake(params float[] bands) {
		foreach (float y in bands) {
			// Fourteen points per band, from x -0.75 to -0.75 + 0.1 × 13 = 0.55.
			for (int i = 0; i <= 13; i++) {
				World.MoveTo(-0.75f + 0.1f * i, y);
			}
		}
	}

	/// Shakes the held pointer sideways, 0.2 a frame, three frames out and six back, for some cycles or until
	/// the box can no longer be dragged.
	private static void Shake(int cycles) {
		// Starts at x 40, where the sift step's camera is checked.
		float x = 40f;
		int direction = 1;
		// At most cycles × 12 moves; the Drag check ends the shake as soon as the box can no
		// longer be dragged.
		for (int i = 0; i < cycles * 12 && World.Find("SiftBox").GetComponent<Drag>() != null; i++) {
			x += 0.2f * direction;
			World.MoveTo(x, 0f);
			// Direction flips at i = 2, 8, 14 and so on: x runs 40.2, 40.4, 40.6, then down to
			// 39.4 six moves later, then back up to 40.6, so every 12 moves make one full swing.
			if (i % 6 == 2) {
				direction = -direction;
			}
		}
	}

	private static void PlayRake() {
		Pointer.Down("Rake");
		// All three bands are needed; after the first two, the field still holds between 5 and 50
		// percent.
		Rake(0.3f, 0.1f, -0.1f);
		Pointer.Up();
	}

	private static void PlaySow() {
		Pointer.Down("Sack");
		for (int r = 1; r <= 2; r++) {
			for (int i = 1; i <= 7; i++) {
				// Passes over all 14 wheats, seven in each of rows 1 and 2, without letting go.
				Pointer.Move("step2/Wheats/Row" + r + "/Wheat" + i);
			}
		}
		Pointer.Up();
	}

	private static void PlayRain() {
		// Waits 2.5 seconds before tapping, as the rain test also does.
		Engine.RunSeconds(2.5f);
		for (int i = 1; i <= 3; i++) {
			Pointer.Tap("rain/Clouds/Cloud" + i);
		}
	}

	private static void PlayHarvest() {
		// Holds at (28.6, 0.3) until the harvester reaches (28.8, -0.4), for up to 10 seconds,
		// then presses at (31.6, -0.4) and leaves that press held for the caller to release.
		Pointer.Command("down 28.6 0.3");
		Assert.True(World.Until(() => At(World.Find("step4/Harvester").transform, 28.8f, -0.4f), 10f));
		Pointer.Up();
		Pointer.Command("down 31.6 -0.4");
	}

	[Fact]
	public void TheRakeLeavesTheHandAndClearsTheFieldBandByBandUntilFivePercentIsLeftThenTheSackComes() {
		World.Open(WheatScene.Name);
		Engine.RunSeconds(0.1f);
		// The rake starts in the hand's anchor, and the press unparents it.
		Assert.Equal("anchor", World.Find("Rake").transform.parent.name);
		Pointer.Down("Rake");
		Assert.Null(World.Find("Rake").transform.parent);
		Rake(0.3f, 0.1f);
		CutOutImage field = World.Find("step1/Field").GetComponent<CutOutImage>();
		Assert.InRange(field.GetRemainingPercentage(), 0.05f, 0.5f);

		Rake(-0.1f);
		Engine.Step();
		// The == null check is Unity's destroyed-object test: the field is gone one frame after
		// the last band.
		Assert.True(field == null);
		// The rake also loses its Drag, so it can no longer be moved.
		Assert.Null(World.Find("Rake").GetComponent<Drag>());
		Pointer.Up();
		Assert.True(World.Until(() => CameraAt(10f, 0f), 3.5f));
		Assert.Equal(World.Find("step1/rakeoutpoint").transform.position, World.Find("Rake").transform.position);
		Assert.Equal("anchor", World.Find("Sack").transform.parent.name);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TheSackGrowsEachWheatOneStageOnceAndLeavesAfterTheLastThenTheCloudsComeIn() {
		OpenAt("step2");
		// Every wheat starts at 0.2.
		Assert.Equal(0.2f, Time("step2/Wheats/Row1/Wheat1"), 3);
		Pointer.Down("Sack");
		Assert.Null(World.Find("Sack").transform.parent);
		Pointer.Move("step2/Wheats/Row1/Wheat1");
		Pointer.Move("step2/Wheats/Row1/Wheat2");
		Engine.RunSeconds(1f);
		// Wheat1 has reached 0.8 and its collider is off, so passing over it again does not grow
		// it; Wheat3, which was not passed, is still 0.2.
		Assert.Equal(0.8f, Time("step2/Wheats/Row1/Wheat1"), 3);
		Assert.False(World.Find("step2/Wheats/Row1/Wheat1").collider.enabled);
		Assert.Equal(0.2f, Time("step2/Wheats/Row1/Wheat3"), 3);

		PlaySow();
		// After the last wheat, the sack's input detector is off.
		Assert.False(World.Find("Sack").GetComponent<UnityInputDetectorBehaviour>().enabled);
		Assert.True(World.Until(() => CameraAt(20f, 0f), 3.5f));
		Assert.Equal(World.Find("step2/sackoutpoint").transform.position, World.Find("Sack").transform.position);
		Assert.Equal(0.8f, Time("step2/Wheats/Row2/Wheat7"), 3);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void EachCloudDarkensOnceAndGrowsTheWheatAStageThenTheRainbowHandsOverToTheHarvester() {
		OpenAt("rain");
		Assert.Equal(0.3f, Time("rain/Wheats/Wheat1"), 3);
		Engine.RunSeconds(2.5f);
		Pointer.Tap("rain/Clouds/Cloud1");
		// Tapping Cloud1 twice grows Wheat7 only from 0.3 to 0.8.
		Pointer.Tap("rain/Clouds/Cloud1");
		Engine.RunSeconds(2f);
		Assert.Equal(0.8f, Time("rain/Wheats/Wheat7"), 3);
		Assert.Equal(1, World.Find("rain/Clouds/Cloud1/eyes").GetComponent<tk2dSprite>().spriteId);

		Pointer.Tap("rain/Clouds/Cloud2");
		Pointer.Tap("rain/Clouds/Cloud3");
		Engine.RunSeconds(8f);
		// With all three clouds tapped, each wheat goes from 0.3 to 1.8.
		Assert.Equal(1.8f, Time("rain/Wheats/Wheat4"), 3);
		Assert.True(World.Find("rain/rainbow").renderer.enabled);
		Assert.True(World.Until(() => CameraAt(30f, 0f), 4f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TheHarvesterCutsRowOneLeftwardOnlyWhileHeldThenRowTwoRightwardThenTheSiftBoxComes() {
		OpenAt("step4");
		Transform harvester = World.Find("step4/Harvester").transform;
		Transform row1 = World.Find("step4/Wheats/Row1").transform;
		Transform row2 = World.Find("step4/Wheats/Row2").transform;
		Assert.Equal("harvestwheatanimation", row1.Find("Wheat1").animation.clip.name);
		// Pressed at (28.6, 0.9), the harvester is at y 0.3 after 2 seconds, with 5 of row 1's
		// wheats left.
		Pointer.Command("down 28.6 0.9");
		Engine.RunSeconds(2f);
		Assert.Equal(0.3f, harvester.position.y, 3);
		Assert.Equal(5, row1.childCount);
		Pointer.Up();
		// After the pointer is let go, the harvester's position must stay the same for a second.
		Vector3 stopped = harvester.position;
		Engine.RunSeconds(1f);
		Assert.Equal(stopped, harvester.position);

		PlayHarvest();
		Assert.Equal(0, row1.childCount);
		// Row 1 is empty and row 2 still full when PlayHarvest returns; row 2 is cut afterwards.
		Assert.Equal(7, row2.childCount);
		Assert.True(World.Until(() => row2.childCount == 0, 8f));
		Assert.True(World.Find("step4/Harvester/mainsprite/pile").renderer.enabled);
		Assert.True(World.Until(() => CameraAt(40f, 0f), 5f));
		Assert.Equal(2f, harvester.localPosition.x, 3);
		Assert.Equal(0, Engine.errorCount);
	}

	/// Turned back over row 1's last two wheats, the harvester cuts Wheat1 before the row's last wheat; the row
	/// still ends, row 2 comes in and the step completes.
	[Fact]
	public void TheHarvesterTurnedBackCutsRowOnesWheat1BeforeItsLastWheatAndStillTakesRowTwoThenTheSiftBoxComes() {
		OpenAt("step4");
		Transform row1 = World.Find("step4/Wheats/Row1").transform;
		// Held at (29.25, 0) for 6 seconds, row 1 is left with 2 wheats; a press at 30.5 then cuts
		// Wheat1 within a second while Wheat2 remains.
		Pointer.Command("down 29.25 0.0");
		Engine.RunSeconds(6f);
		Pointer.Up();
		Assert.Equal(2, row1.childCount);
		Pointer.Command("down 30.5 0.0");
		Assert.True(World.Until(() => row1.Find("Wheat1") == null, 1f));
		Assert.NotNull(row1.Find("Wheat2"));

		PlayHarvest();
		// Allows 13 seconds, longer than the plain harvest test does.
		Assert.True(World.Until(() => CameraAt(40f, 0f), 13f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void ShakingTheSiftBoxDropsEveryChaffThenTheBasketComes() {
		OpenAt("sift");
		// The sift step opens with 30 chaff and 30 grain pieces.
		Assert.Equal(30, Object.FindObjectsOfType(typeof(ChaffPiece)).Length);
		Assert.Equal(30, Object.FindObjectsOfType(typeof(GrainPiece)).Length);
		Transform box = World.Find("SiftBox").transform;
		Pointer.Down("SiftBox");
		Shake(40);
		World.MoveTo(40.6f, 0f);
		// The pointer is 0.6 right of x 40, but the box sits 0.2 from (40, 0), so the box does not
		// follow the pointer one to one.
		Assert.Equal(0.2f, Vector3.Distance(box.position, new Vector3(40f, 0f, 0f)), 3);
		int dropped = 0;
		foreach (ChaffPiece chaff in Object.FindObjectsOfType(typeof(ChaffPiece))) {
			// A chaff counts as dropped once its gravity is on; 40 cycles drop some chaff but not
			// all of it.
			dropped += chaff.rigidbody.useGravity ? 1 : 0;
		}
		Assert.InRange(dropped, 1, 29);
		// Let go, the box pushes the pieces no more.
		Pointer.Up();
		Assert.Equal(Vector3.zero, box.GetComponent<SiftBox>().GetForce());

		Pointer.Down("SiftBox");
		// Up to 100 cycles, ending early once the Drag is removed.
		Shake(100);
		Assert.Null(box.GetComponent<Drag>());
		Pointer.Up();
		Assert.True(World.Until(() => CameraAt(50f, 0f), 3.5f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TheBasketFillsOnceAndTheAnimalTakesItToTheShop() {
		OpenAt("step5");
		GameObject basket = World.Find("step5/basket");
		// The basket is animating when the step opens; two seconds later it hangs under animal.
		Assert.True(basket.animation.isPlaying);
		Engine.RunSeconds(2f);
		Assert.Equal("animal", basket.transform.parent.name);
		Assert.True(World.Until(() => Application.loadedLevelName == "shop", 15f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TheWholeGameFromTheShopDeliveryBackToTheShop() {
		Loader.LoadGameForFruit(FruitType.Wheat, AnimalType.Bear, false);
		// One frame lets the Loader start before the wait.
		Engine.Step();
		Assert.True(World.Until(() => Application.loadedLevelName == WheatScene.Name && GameObject.Find("loader") == null, 5f));
		// A missing minigametester and a present home button mark the Loader's way in, unlike
		// OpenAt.
		Assert.Null(GameObject.Find("minigametester"));
		Assert.NotNull(GameObject.Find("homebutton"));
		PlayRake();
		Assert.True(World.Until(() => CameraAt(10f, 0f), 3.5f));
		PlaySow();
		Assert.True(World.Until(() => CameraAt(20f, 0f), 3.5f));
		PlayRain();
		// The rain step gets 13 seconds to hand over.
		Assert.True(World.Until(() => CameraAt(30f, 0f), 13f));
		PlayHarvest();
		// The box is grabbed as soon as its pieces lie in it, while the view still moves in: the pieces then
		// drift back past the harvester.
		Assert.True(World.Until(() => Object.FindObjectsOfType(typeof(GrainPiece)).Length == 30, 13f));
		// Releases the press that PlayHarvest left held before the box is grabbed.
		Pointer.Up();
		Pointer.Down("SiftBox");
		Shake(100);
		Pointer.Up();
		// Twenty seconds cover the sift, the basket and the return to the shop.
		Assert.True(World.Until(() => Application.loadedLevelName == "shop", 20f));
		Assert.Equal(0, Engine.errorCount);
	}
}
