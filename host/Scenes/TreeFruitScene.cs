// "minigame2": the tree game (Apple, Orange: normal tree; Banana, Coconut: palm). Seven steps stacked down the
// y axis, step N centred at (0, -4(N-1)) with its camera there: dig the hole, unwrap the tree, plant it, fill
// the hole, water it, fertilize the ditch, collect the fruit into the basket.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registered by Scenes.RegisterAll through its public static Name and Build.
/// </summary>
public static class TreeFruitScene {

	public const string Name = "minigame2";

	/// <summary>
	/// Each entry is used as an object name and a sprite name, and as the prefix of its grow clip,
	/// e.g. "applegrow".
	/// </summary>
	private static readonly string[] Fruits = { "apple", "orange", "banana", "coconut" };

	public static void Build() {
		// Tester is called with Apple and Bear. Each step then gets its own id and centre, 4 units
		// further down.
		Layout.Tester(FruitType.Apple, AnimalType.Bear);
		Dig(Layout.Step("step1", 1, 0f, 0f));
		Unwrap(Layout.Step("step2", 2, 0f, -4f));
		Plant(Layout.Step("step3", 3, 0f, -8f));
		Fill(Layout.Step("step4", 4, 0f, -12f));
		Water(Layout.Step("step5", 5, 0f, -16f));
		Fertilize(Layout.Step("step6", 6, 0f, -20f));
		Collect(Layout.Step("step7", 7, 0f, -24f));
	}

	private static void Dig(GameObject step) {
		step.AddComponent<Game2Step1>();
		// The hand's spot (0.7, -0.55) matches the shovel's, so the shovel starts in it.
		Layout.PandaHand(step, "pandahand", 0.7f, -0.55f, 0.3f, 0f, 0f);
		GameObject patchGo = Layout.Make("sandpatch", step, -0.3f, -0.1f);
		SandPatch patch = patchGo.AddComponent<SandPatch>();
		Layout.Emitter(patchGo, "piledust");
		Layout.Emitter(patchGo, "holedust");
		Hole(patchGo, 0f, 0f);
		GameObject pile = Layout.Make("pile", patchGo, 0.85f, 0.35f);
		// The pile starts with its renderer off and a scale of (0, 0, 1), which keeps z at 1 while
		// flattening x and y.
		Layout.Sprite(pile, "pile").renderer.enabled = false;
		pile.transform.localScale = new Vector3(0f, 0f, 1f);
		GameObject sequenceGo = Layout.Make("sequence", patchGo, 0f, 0f);
		GameObjectDragSequence sequence = sequenceGo.AddComponent<GameObjectDragSequence>();
		sequence.maxDistance = 0.1f;
		sequence.sequence = new List<GameObject>();
		// The five points run from x -0.4 to 0.4 at y 0, 0.2 apart, with p2 at the patch centre.
		for (int i = 0; i < 5; i++) {
			sequence.sequence.Add(Layout.Make("p" + i, sequenceGo, -0.4f + 0.2f * i, 0f));
		}

		GameObject shovelGo = Layout.Touchable(Layout.Make("shovel", step, 0.7f, -0.55f), 0.25f, 0.4f);
		Shovel shovel = shovelGo.AddComponent<Shovel>();
		// The shovel is handed the drag path and the patch directly.
		shovel.sequence = sequence;
		shovel.patch = patch;
		Layout.Sprite(Layout.Make("sand", shovelGo, 0f, 0.15f), "sand");
		Layout.AnimatedSprite(Layout.Make("AnimatedSprite", shovelGo, 0.1f, 0f), "dump")
			.AddClip("dump", 5, 10f, tk2dSpriteAnimationClip.WrapMode.Once);
		Layout.Sound(shovelGo, "sounddig");
		Layout.Sound(shovelGo, "soundsoil");
		Layout.Make("dumptarget", shovelGo, 0.45f, 0.35f);
		Layout.Emitter(shovelGo, "particles");
		// The sparkle sits on the patch's spot (-0.3, -0.1).
		Sparkle(step, "Step1Sparkle", -0.3f, -0.1f);
	}

	private static void Unwrap(GameObject step) {
		step.AddComponent<Game2Step2>();
		Layout.PandaHand(step, "pandahand", 0.5f, -0.75f, 0.3f, 0f, 0f);
		GameObject tree = Layout.Make("treeandwraps", step, 0.5f, -0.6f);
		// The apple and palm sprites share one spot.
		Layout.Sprite(Layout.Make("apple", tree, 0f, 0.1f), "appletree");
		Layout.Sprite(Layout.Make("palm", tree, 0f, 0.1f), "palmtree");
		// The 0.25-tall boxes at y -0.15 and 0.2 span -0.275 to -0.025 and 0.075 to 0.325. The
		// endpoints lie 0.6 to the right and left.
		Wrap(tree, "frontwrap", -0.15f, 0.6f);
		Wrap(tree, "backwrap", 0.2f, -0.6f);
	}

	/// A wrap the finger pulls off toward its endpoint; front and back lie apart so their boxes don't overlap.
	private static void Wrap(GameObject tree, string name, float y, float endX) {
		GameObject wrap = Layout.Touchable(Layout.Make(name, tree, 0f, y), 0.5f, 0.25f);
		wrap.AddComponent<Wrap>();
		Layout.Make("endpoint", wrap, endX, 0f);
		Layout.Sprite(Layout.Make("closed", wrap, 0f, 0f), name);
		GameObject open = Layout.Make("open", wrap, 0f, 0f);
		Layout.Sprite(open, name + "open");
		Layout.Animate(open, false, Layout.Clip("fadeout", 0.5f));
		Layout.Emitter(wrap, "dust");
		Layout.Sound(wrap, "wrapsound");
	}

	private static void Plant(GameObject step) {
		step.AddComponent<Game2Step3>();
		Layout.PandaHand(step, "pandahand", 0.7f, -0.6f, 0.3f, 0f, 0f);
		// The hole is at (-0.4, -0.3). The trees sit 0.2 above it, and each tree's soil, at local
		// -0.25, reaches y -0.35.
		Hole(step, -0.4f, -0.3f);
		GameObject trees = Layout.Make("trees", step, 0f, 0f);
		// Both a normal and a palm tree are built at the same spot.
		foreach (string name in new string[] { "normal", "palm" }) {
			GameObject tree = Layout.Touchable(Layout.Make(name, trees, -0.4f, -0.1f), 0.4f, 0.6f);
			Layout.Sprite(tree, name + "tree");
			tree.AddComponent<DraggingTree>();
			Layout.Sound(tree, "sound");
			Layout.Sprite(Layout.Make("soil", tree, 0f, -0.25f), "soil");
		}
		// The dust is moved onto the hole's spot.
		Layout.Emitter(step, "step3dust").transform.localPosition = new Vector3(-0.4f, -0.3f, 0f);
		Sparkle(step, "Step2Sparkle", -0.4f, -0.1f);
	}

	private static void Fill(GameObject step) {
		step.AddComponent<Game2Step4>();
		Hole(step, -0.4f, -0.3f);
		GameObject trees = Layout.Make("trees", step, 0f, 0f);
		Layout.Sprite(Layout.Make("normal", trees, -0.4f, -0.1f), "normaltree");
		Layout.Sprite(Layout.Make("palm", trees, -0.4f, -0.1f), "palmtree");
		GameObject pile = Layout.Touchable(Layout.Make("sandpile", step, 0.5f, -0.4f), 0.5f, 0.4f);
		pile.AddComponent<DraggingSandPile>();
		Layout.Sound(pile, "CoverMudSound");
		Layout.Emitter(pile, "Particle System");
		Layout.Sprite(Layout.Make("sprite", pile, 0f, 0f), "sandpile");
		// The small pile sits 0.3 left of the big one and has its own 0.5-long clip.
		GameObject small = Layout.Make("smallpile", pile, -0.3f, 0f);
		Layout.Sprite(small, "smallpile");
		Layout.Animate(small, false, Layout.Clip("smallpile", 0.5f));
		Sparkle(step, "Step3Sparkle", -0.4f, -0.2f);
	}

	private static void Water(GameObject step) {
		step.AddComponent<Game2Step5>();
		GameObject rainbow = Layout.Make("rainbow", step, 0f, 0.5f);
		Layout.Sprite(rainbow, "rainbow");
		Layout.Animate(rainbow, false, Layout.Clip("rainbow", 1f));
		GameObject pile = Layout.Make("finishedpile", step, -0.4f, -0.45f);
		// 8 frames at 10 fps, so the hole clip plays for 0.8.
		Layout.AnimatedSprite(pile, "finishedpile").AddClip("hole", 8, 10f, tk2dSpriteAnimationClip.WrapMode.Once);
		Layout.Animate(pile, false, Layout.Clip("finishedpile", 1f));
		Sparkle(step, "AreaSparkle", -0.4f, 0f);
		// The hand is at (0.7, -0.75), 0.3 below the hose, and the WaterHose holds this hand.
		PandaHand hand = Layout.PandaHand(step, "pandahand", 0.7f, -0.75f, 0.3f, 0f, 0f);

		GameObject hose = Layout.Touchable(Layout.Make("hose", step, 0.7f, -0.45f), 0.2f, 0.4f);
		hose.AddComponent<WaterHose>().hand = hand;
		// The Drag component is added switched off.
		hose.AddComponent<Drag>().enabled = false;
		Layout.Sprite(Layout.Make("sprite", hose, 0f, 0f), "hose");
		// The spray particles and the sprayarea marker both sit 0.25 above the hose.
		Layout.Emitter(hose, "particles").transform.localPosition = new Vector3(0f, 0.25f, 0f);
		Layout.Make("sprayarea", hose, 0f, 0.25f);
		Layout.Sound(hose, "watersound");
		Layout.Make("barrier", step, 0f, 0f);

		GameObject tree = Layout.Make("growtree", step, -0.4f, -0.1f);
		tree.AddComponent<WaterHoseTree>();
		// A 0.8 by 1.2 box on the growing tree, with its targetarea marker 0.2 below its centre.
		Layout.Box(tree, 0.8f, 1.2f);
		Layout.Make("targetarea", tree, 0f, -0.2f);
		foreach (string name in new string[] { "normaltree", "palmtree" }) {
			GameObject trunk = Layout.Make(name, tree, 0f, 0.1f);
			Layout.Sprite(trunk, name);
			Layout.Animate(trunk, false, Layout.Clip("grow", 2f));
		}
		FruitClips(tree, 1f);
		GameObject grow = Layout.Make("SoundBiggrow", step, 0f, 0f);
		Layout.SoundOn(grow);
		grow.AddComponent<AudioVolumeControl>();
	}

	private static void Fertilize(GameObject step) {
		FertilizerStep fertilizer = step.AddComponent<FertilizerStep>();
		// Four materials built by name, one per powder field.
		fertilizer.powder01 = new Material("powder01");
		fertilizer.powder02 = new Material("powder02");
		fertilizer.powder03 = new Material("powder03");
		fertilizer.powder04 = new Material("powder04");
		Layout.PandaHand(step, "pandahand", 0.95f, -0.75f, 0.3f, 0f, 0f);

		// The bag at (0.7, -0.95) sits 0.25 left of and 0.2 below the hand at (0.95, -0.75).
		GameObject bag = Layout.Touchable(Layout.Make("fertilizer", step, 0.7f, -0.95f), 0.3f, 0.35f);
		bag.AddComponent<FertilizerBag>();
		bag.AddComponent<Drag>();
		Layout.Sound(bag, "sound");
		Layout.Sprite(Layout.Make("sprite", bag, 0f, 0f), "fertilizerbag");
		Layout.Emitter(bag, "powder").transform.localPosition = new Vector3(-0.15f, -0.1f, 0f);
		Layout.Make("tilttarget", step, 0f, 0.3f);

		GameObject tree = Layout.Make("fertilizedtree", step, 0f, 0.2f);
		tree.AddComponent<FertilizedTree>();
		Layout.Sound(tree, "sound");
		foreach (string name in new string[] { "normaltree", "palmtree" }) {
			GameObject trunk = Layout.Make(name, tree, 0f, 0f);
			Layout.Sprite(trunk, name);
			Layout.Animate(trunk, false, Layout.Clip("grown", 1f));
		}
		FruitClips(tree, 1f);

		string[] shapes = { "ditchcircle", "ditchup", "ditchdown", "ditchsquare" };
		// Four shapes of 9 piles each make 36 piles. Each pile takes four Fertilizer sprite names
		// and its own sparkles and sound.
		for (int s = 0; s < shapes.Length; s++) {
			GameObject ditch = Layout.Make(shapes[s], step, 0f, 0f);
			Layout.Animate(ditch, false, Layout.Clip("fade", 1f));
			for (int i = 0; i < 9; i++) {
				Vector2 at = DitchPoint(s, i);
				GameObject pile = Layout.Make("pile" + (i + 1), ditch, at.x, at.y);
				Layout.Sprite(pile, "4-Fertilizer-1", "4-Fertilizer-2", "4-Fertilizer-3", "4-Fertilizer-4");
				pile.AddComponent<Fertilizer>();
				Layout.Animate(pile, false, Layout.Clip("pile", 0.5f));
				Layout.Emitter(pile, "SmallSparkle");
				Layout.Emitter(pile, "AreaSparkle");
				Layout.Sound(pile, "sound");
			}
		}
		Sparkle(step, "AreaSparkle2", 0f, 0f);
	}

	/// Pile i of ditch shape s (circle, U, arch, square) around the tree, all above the bag's place on the hand.
	private static Vector2 DitchPoint(int s, int i) {
		// For i = 0 to 8, x runs from -0.8 to 0.8 in steps of 0.2. Only the U and the arch use it.
		float x = -0.8f + 0.2f * i;
		switch (s) {
		case 0:
			// Each pile is 40 degrees further round a 0.45 circle centred at (0, -0.2), so i = 0
			// gives (0.45, -0.2).
			float a = i * 2f * Mathf.PI / 9f;
			return new Vector2(0.45f * Mathf.Cos(a), -0.2f + 0.45f * Mathf.Sin(a));
		case 1:
			// The U is lowest at x 0, at -0.65, and highest at x ±0.8, at -0.65 + 0.6 = -0.05.
			return new Vector2(x, -0.65f + 0.6f * (x / 0.8f) * (x / 0.8f));
		case 2:
			// The arch is highest at x 0, at 0.05, and lowest at x ±0.8, at -0.55.
			return new Vector2(x, 0.05f - 0.6f * (x / 0.8f) * (x / 0.8f));
		}
		// Any s other than 0 to 2 falls through to the square. t runs 0 to 3.2 along a 3.6
		// perimeter of four 0.9 sides, so side stays within 0 to 3.
		float t = i * 0.4f;
		Vector2[] corners = { new Vector2(-0.45f, -0.65f), new Vector2(0.45f, -0.65f), new Vector2(0.45f, 0.25f), new Vector2(-0.45f, 0.25f) };
		int side = (int)(t / 0.9f);
		// For example, i = 5 gives t 2.0, side 2 and fraction 0.22, so the point is (0.25, 0.25).
		// i = 8 gives side 3, fraction 0.56 and the point (-0.45, -0.25).
		return Vector2.Lerp(corners[side], corners[(side + 1) % 4], (t - side * 0.9f) / 0.9f);
	}

	private static void Collect(GameObject step) {
		step.AddComponent<Game2Step7>();
		Layout.Sound(step, "BasketSlideInSound");
		GameObject basket = Layout.Make("Basket", step, 0.75f, -0.55f);
		Layout.Sprite(basket, "basket");
		Layout.Animate(basket, false, Layout.Clip("slidein", 1f));
		// The trigger is 0.1 above the basket and 0.3 tall, so its bottom edge at -0.05 matches
		// the floor given below.
		GameObject trigger = Layout.Make("trigger", basket, 0f, 0.1f);
		trigger.layer = 2;
		Layout.Trigger(trigger, 0.5f, 0.3f).size = new Vector3(0.5f, 0.3f, 3f);
		Layout.Floor(basket, -0.05f, 0.5f, 3f);
		trigger.AddComponent<BasketTrigerBehaviour>();
		Layout.Sound(trigger, "BasketInSound");
		// The animal point sits 0.3 above the basket.
		Layout.Make("animalpoint", basket, 0f, 0.3f);
		Sparkle(step, "AreaSparkle3", 0.75f, -0.3f);

		GameObject tree = Layout.Make("tree", step, -0.5f, 0.1f);
		Layout.Sprite(Layout.Make("normaltree", tree, 0f, 0f), "normaltree");
		Layout.Sprite(Layout.Make("palmtree", tree, 0f, 0f), "palmtree");
		foreach (string name in Fruits) {
			GameObject group = Layout.Make(name, tree, 0f, 0f);
			for (int i = 0; i < 3; i++) {
				// In each fruit group the three fruits sit at (-0.25, 0.3), (0, 0.45) and (0.25,
				// 0.3). All four groups overlap.
				GameObject fruit = Layout.Make("fruit" + (i + 1), group, -0.25f + 0.25f * i, i == 1 ? 0.45f : 0.3f);
				Layout.Sprite(fruit, name);
				Layout.Box(fruit, 0.15f, 0.15f);
				// With Unity gravity off, the fruit rigidbodies do not fall by themselves.
				Layout.Body(fruit, false).useGravity = false;
				fruit.AddComponent<Drag>();
				fruit.AddComponent<collectfruit>();
				Layout.Sound(fruit, "PickUpSound");
				// The 0.3 touch box is twice the fruit's 0.15 box, so a finger can catch the fruit
				// more easily.
				GameObject touch = Layout.Touchable(Layout.Make("dragCollider", fruit, 0f, 0f), 0.3f, 0.3f);
				touch.AddComponent<fruitCollider>();
			}
		}

		GameObject ground = Layout.Make("ground", step, 0f, -1.6f);
		ground.layer = 2;
		// Centred at x 0, the 8-wide trigger spans x -4 to 4 at y -1.6, and its layer is 2.
		Layout.Trigger(ground, 8f, 0.6f).size = new Vector3(8f, 0.6f, 3f);
		ground.AddComponent<DropFruitTrigerBehaviour>();
		Layout.Sound(ground, "DropFruitSound");
	}

	/// The hole sprite with its 8-frame clip: frames 1-3 dug, 4 tree in, 5-7 filled.
	private static void Hole(GameObject parent, float x, float y) {
		// 8 frames at 10 fps, played once, for 0.8 in all.
		Layout.AnimatedSprite(Layout.Make("Hole", parent, x, y), "hole")
			.AddClip("hole", 8, 10f, tk2dSpriteAnimationClip.WrapMode.Once);
	}

	private static void Sparkle(GameObject parent, string name, float x, float y) {
		// Unlike TomatoScene's Sparkle, this makes its own holder at (x, y) and puts the "stars"
		// emitter under it.
		GameObject go = Layout.Make(name, parent, x, y);
		go.AddComponent<AreaSparkle>();
		Layout.Emitter(go, "stars");
	}

	/// The four fruit growths, each an Animation with its default clip.
	private static void FruitClips(GameObject tree, float length) {
		// Each fruit is placed 0.2 above the tree with a grow clip of the given length. Both
		// callers pass 1.
		foreach (string name in Fruits) {
			GameObject fruit = Layout.Make(name, tree, 0f, 0.2f);
			Layout.Sprite(fruit, name);
			Layout.Animate(fruit, false, Layout.Clip(name + "grow", length));
		}
	}
}
