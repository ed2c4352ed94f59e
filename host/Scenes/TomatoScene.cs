// "minigame3": the tomato game, step N around (0, -4·(N-1)). Step 1: take the shovel from the hand and dig
// hole2, then hole1, along each hole's p0..p4; step 2: drag the seed from the hand into each sprout's Collider2;
// step 3: tap each pile three times, once each fly-mud clip has landed; step 4: take the can and hold it with
// its spout over each sprout (can at local (-0.4, -0.2), then (0.7, -0.2)) until the tree has grown; step 5:
// drag each snail into the glass and let go; step 6: tap each tree's BadLeaf/CutLine; step 7: drag each red
// tomato into the basket (spiders come and go, tap to kill); then the end sequence.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registered by Scenes.RegisterAll through the public static Name and Build, as for every *Scene
/// class.
/// </summary>
public static class TomatoScene {

	public const string Name = "minigame3";

	/// <summary>
	/// A short alias for the WrapMode used by most of the one-shot sprite clips in this class.
	/// </summary>
	private const tk2dSpriteAnimationClip.WrapMode Once = tk2dSpriteAnimationClip.WrapMode.Once;

	public static void Build() {
		// Tester is called first with Tomato and Monkey. Then the seven steps are built, each 4
		// units lower than the last.
		Layout.Tester(FruitType.Tomato, AnimalType.Monkey);
		Dig();
		Sow();
		Cover();
		Water();
		Snails();
		Leaves();
		Harvest();
	}

	private static void Dig() {
		GameObject step = Layout.Step("Step1", 1, 0f, 0f);
		step.AddComponent<Game3Step1>();
		// The hand and the shovel share the spot (0.85, -0.55), so the shovel begins in the hand.
		Layout.PandaHand(step, "PandaHand", 0.85f, -0.55f, 0.5f, 0f, 0f);
		GameObject shovel = Layout.Make("shovel", step, 0.85f, -0.55f);
		shovel.AddComponent<NewShovelBehaviour>();
		Layout.Touchable(shovel, 0.3f, 0.3f);
		Picture(shovel, "sand", 0f, 0.05f);
		Layout.Emitter(shovel, "Particle System");
		Layout.AnimatedSprite(Layout.Make("AnimatedSprite", shovel, 0f, 0f), "dump").AddClip("dump", 4, 8f, Once);
		Layout.Sound(shovel, "DigHoleSound");
		Layout.Sound(shovel, "SoilSound");
		GameObject holes = Layout.Make("Holes", step, 0f, 0f);
		for (int i = 1; i <= 2; i++) {
			// hole1 sits at x -0.7 and hole2 at x 0.3, both at y -0.1. Each gets its own pile,
			// mud, sparkle and drag path.
			GameObject hole = Layout.Make("hole" + i, holes, i == 1 ? -0.7f : 0.3f, -0.1f);
			hole.AddComponent<HoleBehaviour>();
			Layout.AnimatedSprite(hole, "ground", "hole").AddClip("dig", 2, 1f, Once);
			Layout.Animate(hole, false, Layout.Clip("pilegrow", 0.5f));
			Picture(hole, "pile", 0.35f, 0.05f);
			Layout.Emitter(hole, "Mud");
			Sparkle(hole, "AreaSparkle");
			Layout.Make("dumptarget", hole, 0.35f, 0.2f);
			GameObject path = Layout.Make("shovelsequence", hole, 0f, 0f);
			GameObjectDragSequence sequence = path.AddComponent<GameObjectDragSequence>();
			sequence.maxDistance = 0.1f;
			sequence.sequence = new List<GameObject>();
			// The path runs p0 (-0.3, 0.05) to p4 (0.3, -0.05), and p2 falls at the hole's centre
			// (0, 0). The points are 0.15 apart in x, against a maxDistance of 0.1.
			for (int p = 0; p < 5; p++) {
				sequence.sequence.Add(Layout.Make("p" + p, path, -0.3f + 0.15f * p, 0.05f - 0.025f * p));
			}
		}
	}

	private static void Sow() {
		GameObject step = Layout.Step("Step2", 2, 0f, -4f);
		step.AddComponent<Game3Step2>();
		Layout.PandaHand(step, "PandaHand", 0.85f, -0.55f, 0.5f, 0f, 0f);
		// The seed starts 0.1 above the hand (-0.45 against -0.55).
		GameObject seed = Layout.Make("Seed", step, 0.85f, -0.45f);
		seed.AddComponent<SeedBehaviour>();
		seed.AddComponent<Drag>();
		Layout.Touchable(seed, 0.15f, 0.15f);
		Layout.Body(seed, true);
		seed.AddComponent<SeedColliderBehaviour>();
		Layout.Sprite(seed, "seed");
		GameObject sprouts = Layout.Make("Sprouts", step, 0f, 0f);
		for (int i = 1; i <= 2; i++) {
			// sprout1 is at x -0.7, as hole1 is, but sprout2 is at x 0.1 rather than hole2's 0.3.
			GameObject sprout = Layout.Make("sprout" + i, sprouts, i == 1 ? -0.7f : 0.1f, -0.1f);
			sprout.AddComponent<Step2SproutBehaviour>();
			Layout.Box(sprout, 0.3f, 0.3f);
			Layout.Emitter(sprout, "Mud");
			Sparkle(sprout, "AreaSparkle");
			foreach (string part in new string[] { "soil", "hole", "tree" }) {
				Picture(sprout, part, 0f, 0f);
			}
			// The 0.2 square trigger lies inside the sprout's 0.3 box and carries its own
			// FallDownSound.
			GameObject target = Layout.Make("Collider2", sprout, 0f, 0f);
			target.AddComponent<Step2Collider2Behaviour>();
			Layout.Trigger(target, 0.2f, 0.2f);
			Layout.Sound(target, "FallDownSound");
		}
	}

	private static void Cover() {
		GameObject step = Layout.Step("Step3", 3, 0f, -8f);
		step.AddComponent<Game3Step3>();
		GameObject piles = Layout.Make("Piles", step, 0f, 0f);
		GameObject sprouts = Layout.Make("Sprouts", step, 0f, 0f);
		for (int i = 1; i <= 2; i++) {
			// The same x is used for the sprout (y -0.4) and its pile (y 0.35), so each pile
			// stands straight above the sprout it is linked to.
			float x = i == 1 ? -0.6f : 0.6f;
			GameObject sprout = Layout.Make("sprout" + i, sprouts, x, -0.4f);
			Step3SproutBehaviour planted = sprout.AddComponent<Step3SproutBehaviour>();
			Layout.Emitter(sprout, "Mud");
			Sparkle(sprout, "AreaSparkle");
			foreach (string part in new string[] { "tree", "treeYoung", "hole", "mudpic" }) {
				Picture(sprout, part, 0f, 0f);
			}
			Layout.AnimatedSprite(Layout.Make("soil", sprout, 0f, 0f), "soil", "soilfilled").AddClip("fill", 2, 1f, Once);
			GameObject pile = Layout.Make("pile" + i, piles, x, 0.35f);
			// Each pile holds the Step3SproutBehaviour of the sprout with the same index i.
			pile.AddComponent<PileBehaviour>().sprout = planted;
			// One frame per pile image, pile0 to pile2, played once at 1 fps.
			Layout.AnimatedSprite(pile, "pile0", "pile1", "pile2").AddClip("scoop", 3, 1f, Once);
			Layout.Touchable(pile, 0.4f, 0.3f);
			// At local y -0.35 under a pile at 0.35, the mud starts at step-local y 0.
			GameObject mud = Layout.Make("FlyMud", pile, 0f, -0.35f);
			mud.AddComponent<FlyMudBehaviour>();
			// GoToEnd is paired with 0.5, the clip's full length.
			Layout.Animate(mud, false, Layout.Clip("flymud", 0.5f, 0.5f, "GoToEnd"));
			Picture(mud, "Sprite", 0f, 0f);
			Layout.Sound(pile, "PickUpSound");
			Layout.Sound(pile, "SoilFallSound");
		}
	}

	private static void Water() {
		GameObject step = Layout.Step("Step4", 4, 0f, -12f);
		step.AddComponent<Game3Step4>();
		// The hand and the jug share (0.9, 0.6), and the jug behaviour keeps a reference to this
		// hand.
		PandaHand hand = Layout.PandaHand(step, "PandaHand", 0.9f, 0.6f, 0.5f, 0f, 0f);
		GameObject jug = Layout.Make("jug", step, 0.9f, 0.6f);
		Step40JugBehaviour can = jug.AddComponent<Step40JugBehaviour>();
		can.hand = hand;
		can.useOffset = true;
		Layout.Touchable(jug, 0.3f, 0.3f);
		Layout.Body(jug, true);
		Layout.Animate(jug, false, Layout.Clip("tilt", 0.3f, 0.3f, "JugRotatedEnd"));
		Layout.Sprite(jug, "jug");
		ParticleEmitter water = Layout.Emitter(jug, "Water");
		// The water moves to (-0.2, -0.3), the same local spot as the "pour" trigger built below.
		water.transform.localPosition = new Vector3(-0.2f, -0.3f, 0f);
		Layout.Sound(jug, "WaterSound");
		GameObject handle = Layout.Make("jugcollider", jug, 0f, 0f);
		handle.AddComponent<Step40JugColliderBehaviour>();
		Layout.Trigger(handle, 0.1f, 0.1f);
		// Layer 2 is Unity's "Ignore Raycast". Here, and on pour, jugArea and the sprouts, it
		// keeps touch raycasts on the jug's own box.
		handle.layer = 2;
		GameObject pour = Layout.Make("pour", jug, -0.2f, -0.3f);
		pour.AddComponent<Step40PlaneTrigerBehaviour>();
		Layout.Trigger(pour, 0.1f, 0.1f);
		pour.layer = 2;
		GameObject area = Layout.Make("jugArea", step, -0.1f, -0.05f);
		// This 2.2-wide area centred at x -0.1 spans x -1.2 to 1.0, covering both sprouts at -0.6
		// and 0.5.
		Layout.Trigger(area, 2.2f, 0.6f);
		area.layer = 2;
		GameObject sprouts = Layout.Make("Sprouts", step, 0f, 0f);
		for (int i = 1; i <= 2; i++) {
			GameObject sprout = Layout.Make("sprout" + i, sprouts, i == 1 ? -0.6f : 0.5f, -0.5f);
			// Both sprouts get the one water emitter on the jug.
			sprout.AddComponent<Step40SproutBehaviour>().waterEmitter = water;
			Layout.Box(sprout, 0.3f, 0.4f);
			sprout.layer = 2;
			// There are two clips, each of length 1, with an event at its end: LibFinished, then
			// AllAnimationFinished.
			Layout.Animate(sprout, false, Layout.Clip("libAnimation", 1f, 1f, "LibFinished"), Layout.Clip("TomatoTreeAnimation", 1f, 1f, "AllAnimationFinished"));
			Picture(sprout, "tree", 0f, 0f);
			// Scaled to zero, the water picture is invisible until something scales it up.
			Picture(sprout, "water", 0f, 0f).transform.localScale = Vector3.zero;
			Sparkle(sprout, "AreaSparkle");
			Layout.Sound(sprout, "TreeGrowBigSound2").gameObject.AddComponent<AudioVolumeControl>();
		}
	}

	private static void Snails() {
		GameObject step = Layout.Step("Step5", 5, 0f, -16f);
		step.AddComponent<Game3Step5>();
		GameObject glass = Layout.Make("Glass", step, 0f, -1.6f);
		glass.AddComponent<GlassBehaviour>();
		// The depth is set to 3 on the collider Trigger returns. Its half height of 0.225 puts the
		// bottom edge near the floor given at -0.22.
		Layout.Trigger(glass, 0.6f, 0.45f).size = new Vector3(0.6f, 0.45f, 3f);
		Layout.Floor(glass, -0.22f, 0.6f, 3f);
		glass.layer = 2;
		Layout.Sprite(glass, "glass");
		Sparkle(glass, "AreaSparkle");
		Sparkle(step, "endsparkle");
		Layout.Sound(step, "SnailLaughSound");
		GameObject snails = Layout.Make("Snails", step, 0f, 0f);
		float[] x = { -0.9f, -0.35f, 0.35f, 0.9f };
		for (int i = 0; i < x.Length; i++) {
			// Snails 1 and 4, at the outer x ±0.9, sit at y -0.1. Snails 2 and 3 sit at 0.05.
			GameObject snail = Layout.Make("snail" + (i + 1), snails, x[i], i == 0 || i == 3 ? -0.1f : 0.05f);
			snail.AddComponent<SnailBehaviour>().canMove = true;
			Layout.Touchable(snail, 0.25f, 0.15f);
			// With useGravity on, the snail rigidbodies fall under Unity physics.
			Layout.Body(snail, true).useGravity = true;
			Layout.Animate(snail, false, Layout.Clip("SnailFadeAnimation", 0.5f));
			Picture(snail, "Scared", 0f, 0f);
			foreach (string sound in new string[] { "DragSnail", "SnailFall" }) {
				Layout.Sound(snail, sound).gameObject.AddComponent<AudioRandomPitch>();
			}
			tk2dAnimatedSprite crawl = Layout.AnimatedSprite(Layout.Make("sprite", snail, 0f, 0f), "snail-open", "snail-closed");
			// The crawl alternates snail-open and snail-closed at 4 fps, looping.
			crawl.AddClip("crawl", 2, 4f, tk2dSpriteAnimationClip.WrapMode.Loop);
		}
		GameObject trees = Layout.Make("Sprouts", step, 0f, 0f);
		for (int i = 1; i <= 2; i++) {
			// Passing false gives the red tomatoes no box here, so only step 7's trees have
			// pickable ones.
			GameObject tree = Tree(trees, i, 0.55f, false);
			Layout.Animate(tree, false, Layout.Clip("redtomatoes", 1f));
		}
	}

	private static void Leaves() {
		GameObject step = Layout.Step("Step6", 6, 0f, -20f);
		step.AddComponent<Game3Step6>();
		for (int i = 1; i <= 2; i++) {
			GameObject tree = Tree(step, i, 0.1f, false);
			tree.AddComponent<Step6TomatoTreeBehaviour>();
			Layout.Animate(tree, false, Layout.Clip("TomatoGrowUpAnimation", 1f));
			Layout.Sound(tree, "GrowSound");
			Sparkle(tree, "AreaSparkle");
			// Each tree gets one BadLeaf at (0.25, -0.15), with its CutLine 0.1 further left
			// carrying the touch area.
			GameObject leaf = Layout.Make("BadLeaf", tree, 0.25f, -0.15f);
			leaf.AddComponent<BadLeafBehaviour>();
			leaf.AddComponent<RandomLeafRotation>();
			Layout.AnimatedSprite(Layout.Make("YellowLeaf", leaf, 0f, 0f), "yellowleaf").AddClip("yellowgrow", 4, 8f, Once);
			GameObject cut = Layout.Make("CutLine", leaf, -0.1f, 0f);
			Layout.Touchable(cut, 0.2f, 0.15f);
			Layout.Sprite(cut, "cutline");
			Layout.Sound(leaf, "CutLineSound");
		}
	}

	private static void Harvest() {
		GameObject step = Layout.Step("Step7", 7, 0f, -24f);
		step.AddComponent<Game3Step7>();
		// The basket sits at y -1.6, the same depth below its step as step 5's Glass.
		GameObject basket = Layout.Make("EndSequenceBasket", step, 0f, -1.6f);
		basket.AddComponent<EndSequenceBasket>();
		Layout.Trigger(basket, 0.6f, 0.4f);
		// The floor at -0.2 matches the bottom edge of the 0.4-tall trigger (half height 0.2). Its
		// depth is 1, against 3 for the Glass.
		Layout.Floor(basket, -0.2f, 0.6f, 1f);
		basket.layer = 2;
		Layout.Sprite(basket, "basket");
		Layout.Sound(basket, "FruitInBasketSound");
		Layout.Make("animalpoint", basket, 0f, 0.2f);
		Layout.Sound(step, "BasketInSound");
		GameObject trees = Layout.Make("Trees", step, 0f, 0f);
		for (int i = 1; i <= 2; i++) {
			GameObject tree = Tree(trees, i, 0.35f, true);
			Layout.Animate(tree, false, Layout.Clip("TomatoGrowUpAnimation", 1f));
			tree.AddComponent<Step5TomatoTreeBehaviour>();
		}
		// The spawner receives the template from Spider(), not a spider already placed in a step.
		Layout.Make("SpiderSpawner").AddComponent<spiderspawner>().Spiders = Spider();
	}

	/// TomatoTree1 or 2 with leaf/tomato1..3 (RandomTomatoRotation, RedTomato and GreenTomato); the red ones
	/// can be picked when `pickable`.
	private static GameObject Tree(GameObject parent, int i, float y, bool pickable) {
		// TomatoTree1 is at x -0.6 and TomatoTree2 at x 0.6, at the y each step chooses.
		GameObject tree = Layout.Make("TomatoTree" + i, parent, i == 1 ? -0.6f : 0.6f, y);
		Picture(tree, "tree", 0f, 0f);
		GameObject leaf = Layout.Make("leaf", tree, 0f, 0f);
		for (int t = 1; t <= 3; t++) {
			// For t = 1, 2, 3 this gives (-0.2, 0.1), (0, 0.3) and (0.2, 0.1), a triangle with the
			// middle tomato highest.
			GameObject tomato = Layout.Make("tomato" + t, leaf, -0.4f + 0.2f * t, t == 2 ? 0.3f : 0.1f);
			tomato.AddComponent<RandomTomatoRotation>();
			GameObject red = Picture(tomato, "RedTomato", 0f, 0f);
			// Only the red picture gets a box, and only when pickable is true. The green one never
			// does.
			if (pickable) {
				Layout.Box(red, 0.15f, 0.15f);
			}
			Picture(tomato, "GreenTomato", 0f, 0f);
		}
		return tree;
	}

	/// The spider the spawner copies: it drops in, dangles (LoopAnimation) while alive and leaves.
	private static GameObject Spider() {
		// The drop clip is 2 long. The collider is turned on at 0.2, LoopAnimation is at 1.5 and
		// the collider is turned off at 1.8.
		GameObject go = Layout.Spider("spider", Layout.Clip("drop", 2f, 0.2f, "SetSpiderColliderActive", 1.5f, "LoopAnimation", 1.8f, "SetSpiderColliderInactive"), 0f, 0.4f);
		// The collider starts disabled, so only the clip's SetSpiderColliderActive event turns it
		// on.
		go.collider.enabled = false;
		return go;
	}

	/// <summary>
	/// The child's name is also its sprite name, so each picture's object name and sprite must stay
	/// equal.
	/// </summary>
	private static GameObject Picture(GameObject parent, string name, float x, float y) {
		GameObject go = Layout.Make(name, parent, x, y);
		Layout.Sprite(go, name);
		return go;
	}

	/// <summary>
	/// The AreaSparkle goes on the emitter's own GameObject, not on a separate holder.
	/// </summary>
	private static void Sparkle(GameObject parent, string name) {
		Layout.Emitter(parent, name).gameObject.AddComponent<AreaSparkle>();
	}
}
