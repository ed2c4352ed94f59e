// "prototypes": the step scripts no game scene uses, as the steps of one scene, step i around x = 10 * i.
// snail (1): touch each of the five snails, move the finger off its leaf and hold until it dangles, let go; it
// falls and fades. Step1 (2): scrub the soil sideways, fast, for over a second; the hole shows. Step2 (3): drag
// the sprout from the hand into its hole (dropped elsewhere it falls to the ground and the hand brings it back).
// ravens (4): tap the ravens back until their attacks are spent. digging (5): press the shovel and trace the line
// to its end; the four holes open. harrowing (6): rake the field until a quarter is left; then the shop.
// "extras" (0, 100, own camera, top of the view): the ChoiceBox, a Linesparks on a touchable line, and the spider
// whose touch plays ZenleTixLogo's animation. DraggingSprout finds "Step2", so the step keeps that name.
using System.Collections.Generic;
using UnityEngine;

public static class PrototypesScene {

	public const string Name = "prototypes";

	public static void Build() {
		Layout.Tester(FruitType.Tomato, AnimalType.Monkey);
		Snails();
		DigHole();
		PutInHole();
		Ravens();
		Digging();
		Harrowing();
		Extras();
	}

	private static readonly float[] LeafX = { -0.8f, 0f, 0.8f, -0.5f, 0.5f };
	private static readonly float[] LeafY = { 0.3f, 0.45f, 0.3f, -0.3f, -0.3f };

	/// Five leaves (triggers out of the rays), each with a SnailSpot in its middle; the snail template has the
	/// trail drawer its Awake copies into the inner drawer.
	private static void Snails() {
		GameObject step = Layout.Step("snail", 1, 10f, 0f);
		step.AddComponent<SnailStep>();
		GameObject plant = Layout.Make("plant", step, 0f, 0f);
		for (int i = 0; i < 5; i++) {
			GameObject leaf = Layout.Make("leaf" + (i + 1), plant, LeafX[i], LeafY[i]);
			Layout.Sprite(leaf, "leaf");
			Layout.Trigger(leaf, 0.45f, 0.3f);
			leaf.layer = 2;
			leaf.AddComponent<SnailLeaf>();
			GameObject spot = Layout.Make("spot", leaf, 0f, 0f);
			Layout.AnimatedSprite(spot, "leafhole").AddClip("leafholes", 4, 10f, tk2dSpriteAnimationClip.WrapMode.Once);
			Layout.Animate(spot, false, Layout.Clip("leavesdisappear", 0.5f));
			Layout.Emitter(spot, "sparkle");
			spot.AddComponent<SnailSpot>();
		}
		GameObject snail = Layout.Make("Snail");
		Layout.Sprite(snail, "snail");
		Layout.Touchable(snail, 0.12f, 0.12f);
		Layout.Body(snail, true);
		snail.AddComponent<VectrosityGameObjectLineDrawer>().lineWidth = 4f;
		snail.AddComponent<Snail>();
		Engine.MakePrefab(snail);
		plant.AddComponent<SnailPlant>().monsterPrefab = snail;
	}

	private static void DigHole() {
		GameObject step = Layout.Step("Step1", 2, 20f, 0f);
		step.AddComponent<DigHoleStep>();
		Layout.Sprite(Layout.Make("Step1PandaHand", step, 1f, -0.75f), "pandahand");
		Layout.Sprite(Layout.Make("Step1Sprout", step, 0.85f, -0.65f), "sprout");
		Layout.Sprite(Layout.Make("Step1Hole", step, 0f, -0.1f), "hole").renderer.enabled = false;
		GameObject soil = Layout.Make("soil", step, 0f, -0.1f);
		Layout.Sprite(soil, "soil");
		Layout.Touchable(soil, 0.8f, 0.5f);
		soil.AddComponent<DigAHoleBehaviour>();
	}

	/// The sprout waits at its hole (where DraggingSprout's Awake takes its target) until StartStep puts it in
	/// the hand; the ground below the view catches a sprout dropped elsewhere.
	private static void PutInHole() {
		GameObject step = Layout.Step("Step2", 3, 30f, 0f);
		step.AddComponent<PutInHoleStepRandom>();
		Layout.Sprite(Layout.Make("plantinghole", step, 0f, -0.1f), "hole");
		GameObject sprout = Layout.Make("Sprout", step, 0f, -0.1f);
		Layout.Sprite(Layout.Make("seeds", sprout, 0f, 0f), "seeds", "bule seeds", "Red seeds", "Green seeds", "Orange Seeds", "Purple seeds");
		Layout.Touchable(sprout, 0.2f, 0.25f);
		sprout.AddComponent<Rigidbody>().isKinematic = true;
		sprout.AddComponent<DraggingSprout>().hand = Layout.PandaHand(step, "PandaHand", 1f, -0.75f, 0.5f, -0.15f, 0.1f);
		GameObject ground = Layout.Make("ground", step, 0f, -1.3f);
		Layout.Trigger(ground, 3f, 0.2f);
		ground.layer = 2;
		Layout.Emitter(step, "SmallSparkle").transform.localPosition = new Vector3(0f, -0.1f, 0f);
	}

	/// Three ravens, three perches off the view to come from and four on the field to fly to.
	private static void Ravens() {
		GameObject step = Layout.Step("ravens", 4, 40f, 0f);
		step.AddComponent<RavensStep>().maxAttacksTries = 6;
		GameObject spawns = Layout.Make("spawnpositions", step, 0f, 0f);
		GameObject targets = Layout.Make("targetpositions", step, 0f, 0f);
		GameObject birds = Layout.Make("birds", step, 0f, 0f);
		for (int i = 0; i < 4; i++) {
			Layout.Make("target" + (i + 1), targets, -0.75f + 0.5f * i, i % 2 == 0 ? -0.3f : 0.2f).AddComponent<BirdPosition>();
		}
		for (int i = 0; i < 3; i++) {
			Layout.Make("spawn" + (i + 1), spawns, i == 1 ? 1.7f : -1.7f, 0.5f - 0.4f * i).AddComponent<BirdPosition>();
			GameObject raven = Layout.Make("raven" + (i + 1), birds, -1.7f, 0.5f);
			Layout.Sprite(raven, "raven");
			Layout.Touchable(raven, 0.25f, 0.25f);
			raven.AddComponent<Raven>();
		}
		Layout.Emitter(step, "feathers");
	}

	/// The shovel sits on the line's first point; the sequence runs along the line, 0.2 apart. The step's
	/// PrepareStep and StartStep go to the empty DigHoleStep, as digging has none.
	private static void Digging() {
		GameObject step = Layout.Step("digging", 5, 50f, 0f);
		step.AddComponent<DigHoleStep>();
		Layout.Sprite(Layout.Make("line", step, 0f, 0f), "dig-line");
		GameObject sequence = Layout.Make("sequence", step, 0f, 0f);
		GameObjectDragSequence drag = sequence.AddComponent<GameObjectDragSequence>();
		drag.sequence = new List<GameObject>();
		for (int i = 0; i <= 8; i++) {
			drag.sequence.Add(Layout.Make("p" + i, sequence, -0.8f + 0.2f * i, 0f));
		}
		for (int i = 0; i < 4; i++) {
			Layout.Sprite(Layout.Make("hole" + i, step, -0.6f + 0.4f * i, 0f), "hole").renderer.enabled = false;
		}
		GameObject shovel = Layout.Make("shovel", step, -0.8f, 0f);
		Layout.Sprite(shovel, "shovel");
		Layout.Touchable(shovel, 0.2f, 0.2f);
		shovel.AddComponent<digging>().sequence = drag;
	}

	private static void Harrowing() {
		GameObject step = Layout.Step("harrowing", 6, 60f, 0f);
		step.AddComponent<HarrowingStep>();
		Layout.FieldAndRake(step);
	}

	private static void Extras() {
		GameObject root = Layout.Make("extras", null, 0f, 100f);
		Layout.Camera(root, "camera", 0f, 0f, 1f, 1f);
		GameObject box = Layout.Make("choicebox", root, -0.8f, 0.85f);
		box.AddComponent<ChoiceBox>().choices = new List<string> { "English", "Deutsch", "Francais" };
		Layout.Make("text", box, 0f, 0f).AddComponent<tk2dTextMesh>();
		Layout.Sprite(Layout.Touchable(Layout.Make("leftbutton", box, -0.3f, 0f), 0.15f, 0.15f), "arrow-left");
		Layout.Sprite(Layout.Touchable(Layout.Make("rightbutton", box, 0.3f, 0f), 0.15f, 0.15f), "arrow-right");
		GameObject line = Layout.Make("sparkline", root, 0.2f, 0.85f);
		Layout.Sprite(line, "line");
		Layout.Touchable(line, 0.6f, 0.08f);
		line.AddComponent<ParticleEmitter>().emit = false;
		line.AddComponent<ParticleRenderer>();
		line.AddComponent<Linesparks>().enabled = true;
		GameObject spider = Layout.Make("spider", root, 0.75f, 0.85f);
		Layout.Sprite(spider, "spider");
		Layout.Touchable(spider, 0.2f, 0.2f);
		spider.AddComponent<spidertest>();
		GameObject logo = Layout.Make("ZenleTixLogo", root, 1.1f, 0.85f);
		Layout.Sprite(logo, "logo");
		Layout.Animate(logo, false, Layout.Clip("logoanim", 1f));
	}
}
