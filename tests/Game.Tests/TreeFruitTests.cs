using UnityEngine;
using Xunit;

/// The tree game, "minigame2", played step by step through the pointer, contacts and frames, and as a whole to
/// the shop: an Apple game opened on its own (normal tree), a Banana game brought in by the Loader (palm).
public class TreeFruitTests {

	public TreeFruitTests() {
		World.Fresh();
	}

	/// Opens the scene on its own for this fruit; its MiniGameTester starts at the given step.
	private static void OpenAt(FruitType fruit, int step) {
		Layout.testerFruit = fruit;
		World.OpenAt(TreeFruitScene.Name, "step" + step);
		Engine.RunSeconds(0.2f);
	}

	/// The step manager's camera has come to the step's camera.
	private static bool At(int step) {
		Camera main = Camera.main;
		return main != null && main.transform.position == World.Find("step" + step).GetComponent<GameStepInfo>().camera.transform.position;
	}

	private static void Stroke(int last) {
		Pointer.Down("shovel");
		Engine.RunSeconds(0.1f);
		for (int i = 1; i <= last; i++) {
			Pointer.Move("step1/sandpatch/sequence/p" + i);
		}
		Engine.RunSeconds(0.1f);
		Pointer.Up();
		Engine.RunSeconds(2f);
	}

	private static void Dig() {
		Pointer.Tap("shovel");
		Engine.RunSeconds(1.5f);
		for (int i = 0; i < 3; i++) {
			Stroke(4);
		}
	}

	/// Pulls a wrap toward its endpoint; the first touch takes the tree off the hand and slides it to the middle.
	private static void Pull(string from, string wrap) {
		Pointer.Down(from + wrap);
		Engine.RunSeconds(1.1f);
		Pointer.Move("treeandwraps/" + wrap + "/endpoint");
		Engine.RunSeconds(0.1f);
		Pointer.Up();
	}

	private static void Unwrap() {
		Pull("step2/pandahand/Sprite/anchor/treeandwraps/", "frontwrap");
		Pull("treeandwraps/", "backwrap");
	}

	private static void Plant(string tree) {
		Pointer.Down("step3/pandahand/Sprite/anchor/" + tree);
		Pointer.Move("-0.4 -8.1");
		Engine.RunSeconds(0.1f);
		Pointer.Up();
	}

	private static void Fill() {
		for (int i = 0; i < 3; i++) {
			Pointer.Tap("step4/sandpile");
			Engine.RunSeconds(0.6f);
		}
	}

	private static void Water() {
		Pointer.Down("hose");
		Pointer.Move("-0.4 -16.55");
		Engine.RunSeconds(2.5f);
		Pointer.Up();
	}

	private static void Fertilize() {
		string ditch = null;
		foreach (string shape in new string[] { "ditchcircle", "ditchup", "ditchdown", "ditchsquare" }) {
			ditch = GameObject.Find(shape) != null ? "step6/" + shape : ditch;
		}
		Pointer.Down("fertilizer");
		for (int i = 1; i <= 9; i++) {
			Pointer.Move(ditch + "/pile" + i);
			Engine.RunSeconds(0.7f);
		}
		Pointer.Up();
	}

	/// Drops the first fruits over the basket and lets the last one miss it.
	private static void Collect(string fruit) {
		for (int i = 1; i <= 3; i++) {
			Pointer.Down("step7/tree/" + fruit + "/fruit" + i);
			Pointer.Move(i < 3 ? "0.75 -24" : "-0.2 -24.2");
			Engine.RunSeconds(0.1f);
			Pointer.Up();
			Engine.RunSeconds(1f);
		}
	}

	/// The manager has moved on to the step, which has had a moment to start.
	private static void Reach(int step, float seconds) {
		Assert.True(World.Until(() => At(step), seconds));
		Engine.RunSeconds(0.2f);
	}

	private static void PlayToShop(string tree, string fruit) {
		Reach(1, 3f);
		Dig();
		Reach(2, 4f);
		Unwrap();
		Reach(3, 4f);
		Plant(tree);
		Reach(4, 4f);
		Fill();
		Reach(5, 4f);
		Water();
		Reach(6, 4f);
		Fertilize();
		Reach(7, 7f);
		Collect(fruit);
		Assert.True(World.Until(() => Application.loadedLevelName == "shop", 15f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void DiggingTakesThreeWholeStrokes() {
		OpenAt(FruitType.Apple, 1);
		Pointer.Tap("shovel");
		Engine.RunSeconds(1.5f);
		Stroke(2);
		Stroke(4);
		Stroke(4);
		Engine.RunSeconds(3f);
		Assert.True(At(1));
		Stroke(4);
		Assert.True(World.Until(() => At(2), 4f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void BothWrapsComeOff() {
		OpenAt(FruitType.Apple, 2);
		Unwrap();
		Assert.Null(World.Find("treeandwraps/palm"));
		Assert.True(World.Until(() => At(3), 4f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TheTreeSnapsIntoTheHole() {
		OpenAt(FruitType.Coconut, 3);
		GameObject palm = World.Find("step3/pandahand/Sprite/anchor/palm");
		Plant("palm");
		Assert.Equal(new Vector3(-0.4f, -8.1f, 0f), palm.transform.position);
		Assert.True(World.Until(() => At(4), 4f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void ThreeTapsFillTheHole() {
		OpenAt(FruitType.Orange, 4);
		Fill();
		Assert.True(World.Until(() => At(5), 4f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void WateringGrowsTheTreeOnceAndTheHoseLeaves() {
		OpenAt(FruitType.Banana, 5);
		Water();
		Assert.True(World.Until(() => At(6), 5f));
		Assert.False(World.Find("step5/rainbow").animation.isPlaying);
		Assert.False(World.Find("hose/sprite").renderer.enabled);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TheStepsOwnHandLetsGoOfTheBag() {
		OpenAt(FruitType.Apple, 6);
		Pointer.Down("fertilizer");
		Assert.Null(World.Find("fertilizer").transform.parent);
		Pointer.Up();
		Fertilize();
		Assert.True(World.Until(() => At(7), 7f));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void CaughtAndMissedFruitHandTheBasketToTheEndSequence() {
		OpenAt(FruitType.Orange, 7);
		Engine.RunSeconds(2f);
		GameObject basket = World.Find("step7/Basket");
		Drag caught = World.Find("step7/tree/orange/fruit1").GetComponent<Drag>();
		Drag missed = World.Find("step7/tree/orange/fruit3").GetComponent<Drag>();
		Collect("orange");
		Assert.True(World.Until(() => basket.transform.parent != null && basket.transform.parent.name == "animal", 3f));
		Assert.False(caught.enabled);
		Assert.True(missed.enabled);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void AnAppleGameOpenedOnItsOwnEndsInTheShop() {
		Layout.testerFruit = FruitType.Apple;
		World.Open(TreeFruitScene.Name);
		PlayToShop("normal", "apple");
	}

	[Fact]
	public void ABananaGameFromTheLoaderEndsInTheShop() {
		World.Open("empty");
		Loader.LoadGameForFruit(FruitType.Banana, AnimalType.Cow, false);
		PlayToShop("palm", "banana");
	}
}
