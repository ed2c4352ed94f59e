/*
 * Plays the "prototypes" steps one at a time, opening the scene at a step with World.OpenAt and
 * driving it with pointer moves and timed frames. A step's hand-over shows as the main camera
 * reaching the next multiple of 10 on x, from 20 up to 60, and the last step's hand-over as the
 * shop loading. InHand treats a parent named "anchor" as the tool being held. Each test requires
 * Engine.errorCount to be zero.
 */
using UnityEngine;
using Xunit;

/// The steps no game scene uses, "prototypes", each played through the pointer and frames up to the hand-over,
/// and the ChoiceBox of its extras.
public class PrototypesTests {

	public PrototypesTests() {
		World.Fresh();
	}

	/// Opens the scene on its own; its MiniGameTester starts at the given step.
	private static void OpenAt(string step) {
		World.OpenAt(PrototypesScene.Name, step);
		Engine.RunSeconds(0.1f);
	}

	private static bool InHand(string path) {
		return World.Find(path).transform.parent.name == "anchor";
	}

	/// <summary>
	/// Counts OnChoiceBox messages once it is registered with addExternalListener.
	/// </summary>
	public class ChoiceListener : MonoBehaviour {
		public int told;

		private void OnChoiceBox(ChoiceBox box) {
			told++;
		}
	}

	[Fact]
	public void EachSnailDrawnOffItsLeafDanglesFallsAndFadesAndTheLastOneHandsOverToTheHole() {
		// The scene is left once with every snail on its leaf (and its step manager); those snails are not
		// waited for.
		World.Open(PrototypesScene.Name);
		Engine.RunSeconds(0.5f);
		Object.Destroy(((GameStepManager)Object.FindObjectOfType(typeof(GameStepManager))).gameObject);
		World.Open(PrototypesScene.Name);
		Engine.RunSeconds(0.5f);
		// A short sideways drag of the first snail leaves it on its spot and not falling, though
		// its drawn line already has more than one point.
		GameObject first = World.Find("snail/plant/leaf1/spot/Snail(Clone)");
		Pointer.Down("snail/plant/leaf1/spot/Snail(Clone)");
		World.MoveTo(9.2f, 0.25f);
		Engine.RunSeconds(0.5f);
		Pointer.Up();
		Assert.False(first.GetComponent<Snail>().IsFalling());
		Assert.Equal("spot", first.transform.parent.name);
		Assert.True(first.GetComponent<VectrosityLineDrawer>().GetPoints().Count > 1);

		for (int i = 1; i <= 5; i++) {
			GameObject snail = World.Find("snail/plant/leaf" + i + "/spot/Snail(Clone)");
			Vector3 at = snail.transform.position;
			Pointer.Down("snail/plant/leaf" + i + "/spot/Snail(Clone)");
			// Dragging a snail 0.25 down and holding for 1.5 seconds makes it fall; on release its
			// rigidbody stops being kinematic and 2.2 seconds later it is destroyed.
			World.MoveTo(at.x, at.y - 0.25f);
			Engine.RunSeconds(1.5f);
			Assert.True(snail.GetComponent<Snail>().IsFalling());
			Pointer.Up();
			Assert.False(snail.rigidbody.isKinematic);
			Engine.RunSeconds(2.2f);
			Assert.True(snail == null);
			// Only the fifth snail moves the camera on to x = 20.
			Assert.Equal(i == 5, World.Until(() => World.CameraAt(20f), 1.5f));
		}
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void OnlyAFastSidewaysScrubOfOverASecondDigsTheHoleThenTheSproutIsInTheHand() {
		OpenAt("Step1");
		Pointer.Down("Step1/soil");
		// Sixty moves swinging 0.005 each side of x = 20 dig nothing; the next 52, swinging 0.1
		// each side, open the hole.
		for (int i = 0; i < 60; i++) {
			World.MoveTo(i % 2 == 0 ? 19.995f : 20.005f, -0.1f);
		}
		Assert.False(World.Find("Step1/Step1Hole").renderer.enabled);
		for (int i = 0; i < 52; i++) {
			World.MoveTo(i % 2 == 0 ? 19.9f : 20.1f, -0.1f);
		}
		Pointer.Up();
		Assert.True(World.Find("Step1/Step1Hole").renderer.enabled);
		Assert.False(World.Find("Step1/soil").collider.enabled);
		Assert.True(World.Until(() => World.CameraAt(30f), 1.5f));
		Assert.True(World.Until(() => InHand("Sprout"), 0.5f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void ASproutDroppedBesideTheHoleComesBackToTheHandAndOneDraggedIntoItHandsOverToTheRavens() {
		OpenAt("Step2");
		Assert.True(InHand("Sprout"));
		Assert.True(World.Find("Sprout/seeds").GetComponent<tk2dSprite>().spriteId > 0);
		Pointer.Down("Sprout");
		// Dropped at (30.3, 0.3), beside the hole, the sprout falls below y = -1, turns kinematic
		// and is back in the hand a second later.
		World.MoveTo(30.3f, 0.3f);
		Pointer.Up();
		Engine.RunSeconds(0.8f);
		Assert.True(World.Find("Sprout").transform.position.y < -1f);
		Assert.True(World.Find("Sprout").rigidbody.isKinematic);
		Engine.RunSeconds(1f);
		Assert.True(InHand("Sprout"));

		Pointer.Drag("Sprout", "Step2/plantinghole");
		// A drag into the hole snaps the sprout onto the hole's position and starts the sparkle.
		Assert.True(Vector3.Distance(World.Find("Step2/plantinghole").transform.position, World.Find("Sprout").transform.position) < 0.001f);
		Assert.True(World.Find("Step2/SmallSparkle").GetComponent<ParticleEmitter>().emittedCount > 0);
		Engine.RunSeconds(1f);
		Assert.True(World.Until(() => World.CameraAt(40f), 1.5f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void RavensTappedBackAttackAgainUntilSixAttacksAreSpentAndTheLastOneHomeHandsOverToTheDigging() {
		OpenAt("ravens");
		Engine.RunSeconds(3.5f);
		// The first three taps send all ravens back, leaving them within 1 of x = 40 after five
		// seconds.
		for (int i = 1; i <= 3; i++) {
			Pointer.Tap("ravens/birds/raven" + i);
		}
		Assert.True(World.Find("ravens/feathers").GetComponent<ParticleEmitter>().emittedCount > 0);
		Engine.RunSeconds(5f);
		for (int i = 1; i <= 3; i++) {
			Assert.True(Mathf.Abs(World.Find("ravens/birds/raven" + i).transform.position.x - 40f) < 1f);
		}
		Pointer.Tap("ravens/birds/raven1");
		Pointer.Tap("ravens/birds/raven2");
		Engine.RunSeconds(3f);
		// With raven3 untapped the camera stays at 40, and raven1 is more than 1.6 away from x =
		// 40, on its way back.
		Assert.True(World.CameraAt(40f));
		Assert.True(Mathf.Abs(World.Find("ravens/birds/raven1").transform.position.x - 40f) > 1.6f);

		Pointer.Tap("ravens/birds/raven3");
		Assert.True(World.Until(() => World.CameraAt(50f), 4f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void ATraceThatLeavesTheLineOpensNothingAndAWholeTraceOpensTheFourHolesThenTheRakeComes() {
		OpenAt("digging");
		Pointer.Down("digging/shovel");
		Assert.False(World.Find("digging/shovel").renderer.enabled);
		// The second move goes 0.4 above the line, so the trace opens no hole and the shovel shows
		// again on release.
		World.MoveTo(49.6f, 0f);
		World.MoveTo(49.4f, 0.4f);
		World.MoveTo(50.8f, 0f);
		Pointer.Up();
		Assert.False(World.Find("digging/hole0").renderer.enabled);
		Assert.True(World.Find("digging/shovel").renderer.enabled);

		Pointer.Down("digging/shovel");
		// Eleven moves 0.15 apart run from x = 49.35 to 50.85 along y = 0.
		for (int i = 1; i <= 11; i++) {
			World.MoveTo(49.2f + 0.15f * i, 0f);
		}
		Engine.Step();
		Pointer.Up();
		for (int i = 0; i < 4; i++) {
			Assert.True(World.Find("digging/hole" + i).renderer.enabled);
		}
		Assert.False(World.Find("digging/line").renderer.enabled);
		Assert.True(World.Until(() => World.CameraAt(60f), 2f));
		Assert.True(World.Until(() => InHand("Rake"), 0.5f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void RakingTheFieldDownToAQuarterEndsTheLastStepAndTheLoaderGoesToTheShop() {
		OpenAt("harrowing");
		Assert.True(InHand("Rake"));
		CutOutImage field = World.Find("harrowing/Field").GetComponent<CutOutImage>();
		Pointer.Down("Rake");
		// Two passes at y = 0.3 and 0.1, each fourteen moves from x = 59.25 to 60.55; the field
		// must stay above a quarter, with the scene still open, before each pass.
		foreach (float y in new float[] { 0.3f, 0.1f }) {
			Assert.True(field.GetRemainingPercentage() > 0.25f);
			Assert.Equal(PrototypesScene.Name, Application.loadedLevelName);
			for (int i = 0; i <= 13; i++) {
				World.MoveTo(59.25f + 0.1f * i, y);
			}
		}
		Pointer.Up();
		Assert.True(field.GetRemainingPercentage() <= 0.25f);
		Assert.True(World.Until(() => Application.loadedLevelName == "shop", 10f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TheChoiceBoxWrapsAroundBothWaysAndTellsItsListenerEachTime() {
		World.Open(PrototypesScene.Name);
		Engine.RunSeconds(0.1f);
		ChoiceBox box = World.Find("extras/choicebox").GetComponent<ChoiceBox>();
		ChoiceListener listener = new GameObject("listener").AddComponent<ChoiceListener>();
		box.addExternalListener(listener.gameObject);
		tk2dTextMesh text = World.Find("extras/choicebox/text").GetComponent<tk2dTextMesh>();
		Assert.Equal("English", text.text);

		// From index 0 the right button goes to 1, 2 and wraps to 0; the left button then wraps
		// from 0 to 2.
		int[] expected = { 1, 2, 0 };
		for (int i = 0; i < 3; i++) {
			Pointer.Tap("extras/choicebox/rightbutton");
			Assert.Equal(expected[i], box.GetIndex());
			Assert.Equal(i + 1, listener.told);
		}
		Assert.Equal("English", text.text);
		Pointer.Tap("extras/choicebox/leftbutton");
		Assert.Equal(2, box.GetIndex());
		Assert.Equal("Francais", text.text);
		Assert.Equal(4, listener.told);
		Assert.Equal(0, Engine.errorCount);
	}
}
