/*
 * Plays the tomato scene through Pointer presses, moves and taps and Engine time, with one helper
 * per step in the order dig, sow, cover, water, snails, leaves, harvest. Each step test opens the
 * scene at one step through OpenAt, plays all or part of it, and checks the hand-over by the
 * camera height (Shown), by a shown renderer or by where an object now hangs. The Play helpers end
 * with waits long enough for the camera to reach the next step, so the whole-game test can chain
 * them in that order. Every test starts from World.Fresh, and most require Engine.errorCount to
 * stay at zero.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// The tomato game, "minigame3", played step by step through the pointer, contacts and frames, and as a whole
/// from the Loader back to the shop.
public class TomatoTests {

	public TomatoTests() {
		// xUnit builds a new instance for each test, so the world and the game's static state are
		// reset before every Fact.
		World.Fresh();
	}

	/// Opens the scene on its own; its MiniGameTester starts at the given step.
	private static void OpenAt(int step) {
		// Step 1 needs no override; any higher number selects the step object named with a capital
		// S, e.g. 3 gives "Step3".
		if (step > 1) {
			World.OpenAt(TomatoScene.Name, "Step" + step);
		} else {
			World.Open(TomatoScene.Name);
		}
		// Half a second lets the scene and its tester start before the first input.
		Engine.RunSeconds(0.5f);
	}

	/// The step the main camera shows, from its height (step N at y -4·(N-1)).
	private static int Shown() {
		// Worked example: a camera at y -8 gives 8 / 4 = 2, plus 1, so step 3; rounding absorbs a
		// camera that is still slightly off its mark.
		return Mathf.RoundToInt(-Camera.main.transform.position.y / 4f) + 1;
	}

	private static bool Shows(string path) {
		// Visibility is read from the renderer being enabled, not from whether the object exists.
		return World.Find(path).renderer.enabled;
	}

	/// Presses the shovel at the path start and moves along the hole's path; the last point is held a while.
	private static void Stroke(string hole, int last) {
		Pointer.Down("shovel");
		// The stroke runs from p1 to p{last}; p0 is where the shovel rests, and the off-path test
		// shows that a stroke with last 2 digs nothing.
		for (int p = 1; p <= last; p++) {
			Pointer.Move("Step1/Holes/" + hole + "/shovelsequence/p" + p);
		}
		Engine.RunSeconds(0.3f);
		Pointer.Up();
	}

	private static void PlayDig() {
		// The shovel is tapped and given 0.8 seconds before any stroke, as the off-path test also
		// does.
		Pointer.Tap("shovel");
		Engine.RunSeconds(0.8f);
		Stroke("hole2", 4);
		Engine.RunSeconds(1.5f);
		Stroke("hole1", 4);
		Engine.RunSeconds(3.5f);
	}

	private static void Sow(string sprout) {
		Pointer.Down("Seed");
		Pointer.Move("Step2/Sprouts/" + sprout + "/Collider2");
		Engine.RunSeconds(0.5f);
		Pointer.Up();
	}

	private static void PlaySow() {
		Sow("sprout1");
		Sow("sprout2");
		Engine.RunSeconds(3f);
	}

	private static void Scoop(string pile) {
		Pointer.Tap("Step3/Piles/" + pile);
		Engine.RunSeconds(0.6f);
	}

	private static void PlayCover() {
		// Three scoops per pile; each Scoop waits 0.6 seconds because taps made while the mud
		// flies do not count.
		foreach (string pile in new string[] { "pile1", "pile1", "pile1", "pile2", "pile2", "pile2" }) {
			Scoop(pile);
		}
		Engine.RunSeconds(2.5f);
	}

	/// Holds the can with its spout over sprout1 or sprout2 for the given seconds.
	private static void Pour(int sprout, float seconds) {
		// Pour only moves the pointer; the caller must already hold the jug down.
		Pointer.Command(sprout == 1 ? "move -0.4 -12.2" : "move 0.7 -12.2");
		Engine.RunSeconds(seconds);
	}

	private static void PlayWater() {
		// The jug stays held across both pours and is let go only afterwards; the 6 seconds then
		// cover the growth and the camera move to step 5.
		Pointer.Down("jug");
		Pour(1, 2.6f);
		Pour(2, 2.6f);
		Pointer.Up();
		Engine.RunSeconds(6f);
	}

	private static List<string> Living<T>(System.Func<T, string> path) where T : Component {
		List<string> paths = new List<string>();
		// The list is built once from every live T at call time, in FindObjectsOfType order, so
		// later reparenting does not change it.
		foreach (T found in Object.FindObjectsOfType(typeof(T))) {
			paths.Add(path(found));
		}
		return paths;
	}

	private static void Catch(string snail) {
		Pointer.Down("Snails/" + snail);
		Pointer.Move("Step5/Glass");
		Engine.RunSeconds(0.6f);
		Pointer.Up();
		Engine.RunSeconds(0.3f);
	}

	private static void PlaySnails() {
		// Names are collected before the first catch, and each snail is looked up again under
		// "Snails/".
		foreach (string snail in Living<SnailBehaviour>(s => s.name)) {
			Catch(snail);
		}
		Engine.RunSeconds(3.5f);
	}

	private static void PlayLeaves() {
		Pointer.Tap("Step6/TomatoTree1/BadLeaf/CutLine");
		Pointer.Tap("Step6/TomatoTree2/BadLeaf/CutLine");
		Engine.RunSeconds(3.5f);
	}

	private static List<string> Tomatoes() {
		// The path is rebuilt from the piece's parents: a piece under slot B of tree A gives
		// "Trees/A/leaf/B/RedTomato"; the "leaf" segment is fixed, not read.
		return Living<EndSequenceFruitPiece>(t => "Trees/" + t.transform.parent.parent.parent.name + "/leaf/" + t.transform.parent.name + "/RedTomato");
	}

	private static void Pick(string tomato, string to) {
		Pointer.Down(tomato);
		Pointer.Move(to);
		Engine.RunSeconds(0.5f);
		Pointer.Up();
	}

	private static void PlayHarvest() {
		// One second passes before the tomatoes are listed; the drop test waits the same before
		// calling Tomatoes.
		Engine.RunSeconds(1f);
		foreach (string tomato in Tomatoes()) {
			Pick(tomato, "Step7/EndSequenceBasket");
		}
	}

	private static bool EndSequenceHasBasket() {
		// The basket counts as handed over only when it is gone from Step7 and is found under
		// endsequence/animal.
		return World.Find("Step7/EndSequenceBasket") == null && World.Find("endsequence/animal/EndSequenceBasket") != null;
	}

	[Fact]
	public void DiggingBothHolesHandsTheSeedToTheHandOfStepTwo() {
		OpenAt(1);
		PlayDig();
		Assert.True(Shows("Step1/Holes/hole1/pile") && Shows("Step1/Holes/hole2/pile"));
		Assert.Equal(2, Shown());
		Assert.NotNull(World.Find("Step2/PandaHand/Sprite/anchor/Seed"));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void AStrokeOffThePathOrLetGoEarlyDigsNothingAndTheShovelGoesBackToTheStart() {
		OpenAt(1);
		Pointer.Tap("shovel");
		Engine.RunSeconds(0.8f);
		Pointer.Down("shovel");
		Pointer.Move("Step1/Holes/hole2/shovelsequence/p1");
		// Jumping from hole2's first point to hole1's last leaves the path while still pressed;
		// the shovel is then expected back at hole2's p0.
		Pointer.Move("Step1/Holes/hole1/shovelsequence/p4");
		Engine.RunSeconds(0.8f);
		Assert.True(World.Find("Step1/Holes/hole2/shovelsequence/p0").transform.position == World.Find("shovel").transform.position);
		Pointer.Up();
		// Two points and then letting go is an early release, so no pile shows.
		Stroke("hole2", 2);
		Engine.RunSeconds(0.8f);
		Assert.False(Shows("Step1/Holes/hole2/pile"));
		// A full stroke after the failed ones still digs hole2.
		Stroke("hole2", 4);
		Engine.RunSeconds(0.5f);
		Assert.True(Shows("Step1/Holes/hole2/pile"));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void SowingBothSproutsHandsOverToCovering() {
		OpenAt(2);
		Sow("sprout1");
		Engine.RunSeconds(0.5f);
		Assert.True(Shows("Step2/Sprouts/sprout1/tree"));
		Assert.NotNull(World.Find("Step2/PandaHand/Sprite/anchor/Seed"));
		Sow("sprout2");
		Engine.RunSeconds(3f);
		Assert.True(Shows("Step2/Sprouts/sprout2/tree"));
		Assert.Equal(3, Shown());
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void ThreeScoopsFromEachPilePlantBothSproutsAndHandTheCanToTheHand() {
		OpenAt(3);
		PlayCover();
		Assert.True(Shows("Step3/Sprouts/sprout1/treeYoung") && Shows("Step3/Sprouts/sprout2/treeYoung"));
		Assert.Equal(4, Shown());
		Assert.NotNull(World.Find("Step4/PandaHand/Sprite/anchor/jug"));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TapsWhileTheMudFliesAreNotScoops() {
		OpenAt(3);
		// Three taps with no wait between count as one scoop here: two more Scoops then plant
		// sprout1, where PlayCover needs three per pile.
		for (int i = 0; i < 3; i++) {
			Pointer.Tap("Step3/Piles/pile1");
		}
		Engine.RunSeconds(0.6f);
		Assert.True(Shows("Step3/Piles/pile1"));
		Assert.False(Shows("Step3/Sprouts/sprout1/treeYoung"));
		Scoop("pile1");
		Scoop("pile1");
		Assert.True(Shows("Step3/Sprouts/sprout1/treeYoung"));
	}

	[Fact]
	public void WateringBothSproutsGrowsTheTreesAndHandsOverToTheSnails() {
		OpenAt(4);
		PlayWater();
		Assert.Equal(5, Shown());
		Assert.Equal(-0.662f, World.Find("Step5/Glass").transform.localPosition.y, 3);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void ATreeGrowsOnlyWhileWateredAndCountsOnce() {
		OpenAt(4);
		Pointer.Down("jug");
		Pour(1, 1.6f);
		Pointer.Up();
		// The grow state's time is read after the jug is let go; one second later it must be
		// unchanged, so the tree grows only while water falls on it.
		AnimationState grow = World.Find("Step4/Sprouts/sprout1").animation["TomatoTreeAnimation"];
		float time = grow.time;
		Engine.RunSeconds(1f);
		Assert.True(time > 0f && grow.time == time);
		Pointer.Down("jug");
		// Six more seconds on sprout1 alone leave step 4 shown: a finished tree counts once, and
		// step 5 comes only after sprout2 is watered.
		Pour(1, 6f);
		Pointer.Up();
		Engine.RunSeconds(4.5f);
		Assert.Equal(4, Shown());
		Pointer.Down("jug");
		Pour(2, 2.6f);
		Pointer.Up();
		Engine.RunSeconds(4.5f);
		Assert.Equal(5, Shown());
	}

	[Fact]
	public void EverySnailInTheGlassHandsOverToTheLeaves() {
		OpenAt(5);
		Engine.RunSeconds(1f);
		PlaySnails();
		Assert.Equal(6, Shown());
		// Every snail still in the scene must now hang under Glass.
		Assert.All(Living<SnailBehaviour>(s => s.transform.parent.name), parent => Assert.Equal("Glass", parent));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void ASnailIsCaughtOnlyOnceLetGoOverTheGlassAndAMissedOneCrawlsBack() {
		OpenAt(5);
		Engine.RunSeconds(1f);
		List<string> snails = Living<SnailBehaviour>(s => s.name);
		Pointer.Down("Snails/" + snails[0]);
		Pointer.Move("Step5/Glass");
		Engine.RunSeconds(1f);
		// Held over the glass, the snail stays under Snails; only letting go moves it into the
		// glass.
		Assert.Equal("Snails", World.Find(snails[0]).transform.parent.name);
		Pointer.Up();
		Engine.RunSeconds(0.1f);
		Assert.Equal("Glass", World.Find(snails[0]).transform.parent.name);
		float row = World.Find("Snails/" + snails[1]).transform.position.y;
		Pointer.Down("Snails/" + snails[1]);
		// Let go at a world point off the glass, the snail returns to its row height and is
		// kinematic again.
		Pointer.Command("move 1.1 -15.5");
		Engine.RunSeconds(0.6f);
		Pointer.Up();
		Engine.RunSeconds(1.5f);
		Assert.Equal("Snails", World.Find(snails[1]).transform.parent.name);
		Assert.Equal(row, World.Find(snails[1]).transform.position.y, 4);
		Assert.True(World.Find(snails[1]).rigidbody.isKinematic);
		// Starts at 1 because snails[0] is already in the glass.
		for (int i = 1; i < snails.Count; i++) {
			Catch(snails[i]);
		}
		Engine.RunSeconds(3.5f);
		Assert.Equal(6, Shown());
	}

	[Fact]
	public void CuttingBothYellowLeavesHandsOverToThePicking() {
		OpenAt(6);
		Pointer.Tap("Step6/TomatoTree1/BadLeaf/CutLine");
		Engine.RunSeconds(3.5f);
		Assert.Equal(6, Shown());
		Pointer.Tap("Step6/TomatoTree2/BadLeaf/CutLine");
		Engine.RunSeconds(4.5f);
		Assert.Equal(7, Shown());
		Assert.Equal(-0.7f, World.Find("Step7/EndSequenceBasket").transform.localPosition.y, 3);
		// RandomSpider01 must exist once step 7 is shown.
		Assert.NotNull(World.Find("RandomSpider01"));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void EveryTomatoInTheBasketHandsTheBasketToTheEndSequence() {
		OpenAt(7);
		PlayHarvest();
		Engine.RunSeconds(1f);
		Assert.True(EndSequenceHasBasket());
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void ATomatoDroppedBesideTheBasketFallsOutOfTheGame() {
		OpenAt(7);
		Engine.RunSeconds(1f);
		List<string> tomatoes = Tomatoes();
		// The first tomato is let go at a world point beside the basket; the basket stays in Step7
		// until the other tomatoes land.
		Pick(tomatoes[0], "1.2 -24.4");
		Engine.RunSeconds(1f);
		Assert.False(EndSequenceHasBasket());
		for (int i = 1; i < tomatoes.Count; i++) {
			Pick(tomatoes[i], "Step7/EndSequenceBasket");
		}
		Engine.RunSeconds(1f);
		Assert.True(EndSequenceHasBasket());
		// The dropped tomato never ends up under the basket.
		Assert.NotEqual("EndSequenceBasket", World.Find(tomatoes[0]).transform.parent.name);
	}

	[Fact]
	public void TheWholeGameFromTheShopThroughTheLoaderEndsBackInTheShop() {
		World.Open("shop");
		Loader.LoadGameForFruit(FruitType.Tomato, AnimalType.Monkey, false);
		Engine.RunSeconds(3f);
		Assert.Equal(TomatoScene.Name, Application.loadedLevelName);
		// Loaded through the Loader, the scene has no minigametester, and the play below starts
		// from digging.
		Assert.Null(World.Find("minigametester"));
		PlayDig();
		PlaySow();
		PlayCover();
		PlayWater();
		PlaySnails();
		PlayLeaves();
		PlayHarvest();
		// Ten seconds cover the end sequence and the return to the shop.
		Engine.RunSeconds(10f);
		Assert.Equal("shop", Application.loadedLevelName);
		Assert.Equal(0, Engine.errorCount);
	}
}
