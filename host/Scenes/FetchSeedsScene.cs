// "minigame1fetchseeds": the berry game (BlueBerry, RaspBerry, StrawBerry), step i in its own area at x = 10*i.
// 1: cut the packet along its line (open-1..3 from left to right or back); 2: turn the packet counter-clockwise
// until the seeds pour; 3: drag each seed from the hand onto its container; 4: drag the jug so its spout is over
// each container until the plant has grown; 5: tap the bugs; 6: turn each container counter-clockwise until its
// berries reach the sun's rays; 7: drag berries into the basket on the right while spiders come and go.
// Non-touch colliders sit on layer 2 (Ignore Raycast). The packet's Timer lives on the packet, so it stops with it.
using System.Collections.Generic;
using UnityEngine;

public static class FetchSeedsScene {

	public const string Name = "minigame1fetchseeds";

	public static void Build() {
		Layout.Tester(FruitType.BlueBerry, AnimalType.Bear);
		GameObject sounds = Layout.Make("sounds");
		foreach (string name in new string[] { "sound02", "sound03", "sound04", "sound05", "sound09", "sound10", "sound11",
				"sound12", "sound14", "sound15", "sound61", "scream1", "scream2", "scream3", "HandInSound" }) {
			Layout.Sound(sounds, name);
		}
		sounds.transform.Find("sound03").gameObject.AddComponent<AudioVolumeControl>();
		AnimationClip[] grow = {
			Layout.Clip("growstrawberry", 3f, 1.337402f, "FirstAnimationPartComplited", 3f, "EndOfAnimationReached"),
			Layout.Clip("growblueberry", 3f, 1.358717f, "FirstAnimationPartComplited", 3f, "EndOfAnimationReached")
		};
		Cut();
		Pour();
		Plant(grow);
		Water(grow);
		Bugs(grow);
		Ripen(grow);
		Pick(grow);
	}

	/// The sprite names for every berry: prefix + fruit + suffix.
	private static string[] Names(string prefix, string suffix) {
		return new string[] { prefix + "BlueBerry" + suffix, prefix + "RaspBerry" + suffix, prefix + "StrawBerry" + suffix };
	}

	private static string[] BerryNames() {
		List<string> names = new List<string>(Names("Berry", ""));
		names.AddRange(Names("Berry", "Unripe"));
		return names.ToArray();
	}

	private static void Sparkle(GameObject parent) {
		GameObject sparkle = Layout.Make("sparkle", parent, 0f, 0f);
		sparkle.AddComponent<AreaSparkle>();
		Layout.Emitter(sparkle, "stars");
	}

	private static void Cut() {
		GameObject step = Layout.Step("step1", 1, 10f, 0f);
		Game1Step1 game = step.AddComponent<Game1Step1>();
		GameObject package = Layout.Make("seedspackage", step, 0f, 0f);
		Layout.Animate(package, false, Layout.Clip("packageopen", 1f));
		Layout.Sprite(Layout.Make("berrylogo", package, 0f, -0.1f), Names("sack-", ""));
		string[] open = new string[7];
		for (int i = 0; i < 7; i++) {
			open[i] = "sackopen-" + (i + 1);
		}
		Layout.Sprite(Layout.Make("topsprite", Layout.Make("top", package, 0f, 0.55f), 0f, 0f), open);
		Layout.Make("topsprite2-placeholder", package, -0.3f, 0.7f);
		GameObject line = Layout.Make("cutline", step, 0f, 0.4f);
		Layout.Touchable(line, 2f, 0.2f);
		line.AddComponent<CutLine>().step = game;
		line.AddComponent<MeshRenderer>();
		GameObjectDragSequence sequence = line.AddComponent<GameObjectDragSequence>();
		sequence.sequence = new List<GameObject>();
		for (int i = 1; i <= 3; i++) {
			GameObject mark = Layout.Make("open-" + i, line, -0.9f + 0.9f * (i - 1), 0f);
			Layout.Box(mark, 0.2f, 0.2f);
			mark.layer = 2;
			sequence.sequence.Add(mark);
		}
		GameObject trigger = Layout.Make("trigger", line, -1.25f, 0f);
		trigger.AddComponent<OpenerTrigger>();
		Layout.Trigger(trigger, 0.1f, 0.1f);
		Layout.Body(trigger, true);
		trigger.layer = 2;
		Sparkle(trigger);
	}

	private static void Pour() {
		GameObject step = Layout.Step("step2", 2, 20f, 0f);
		step.AddComponent<Game1Step2>();
		GameObject hand = Layout.Make("pandahand", step, 0.5f, -1.3f);
		Layout.Sprite(hand, "pandahand");
		Sparkle(hand);
		GameObject package = Layout.Make("seedspackage2", step, 0f, 0f);
		package.AddComponent<SeedsPackage>();
		package.AddComponent<DragRotate>();
		Layout.Touchable(package, 0.8f, 0.9f);
		Layout.Animate(package, false, Layout.Clip("wiggle", 1f), Layout.Clip("seedsdropping", 1f));
		Layout.Sprite(Layout.Make("berrylogo", package, 0f, 0f), Names("sack-", ""));
		GameObject seeds = Layout.Make("Seeds", package, 0f, 0.3f);
		for (int i = 1; i <= 5; i++) {
			GameObject seed = Layout.Make(i == 1 ? "seed" : "seed" + i, seeds, -0.2f + 0.1f * (i - 1), 0f);
			Layout.Sprite(seed, Names("seed-", ""));
			seed.AddComponent<SphereCollider>().radius = 0.03f;
			seed.layer = 2;
			Layout.Body(seed, true).useGravity = true;
		}
		Layout.Make("timer", package, 0f, 0f).AddComponent<Timer>().timeoutReceiver = package;
		Layout.Make("placeholderOffScreen", step, 2.5f, 0f);
	}

	private static void Plant(AnimationClip[] grow) {
		GameObject step = Layout.Step("step3", 3, 30f, 0f);
		SeedsInHolesStep game = step.AddComponent<SeedsInHolesStep>();
		Containers(step, grow, 0, -1f, 0.5f, -0.5f);
		GameObject hand = Layout.Make("pandahand2", step, 0f, 0.45f);
		game.hand = hand.AddComponent<PandaHand2>();
		Layout.Animate(hand, false, Layout.Clip("pandahandup", 1f));
		Layout.HandSpriteAndSounds(hand, 0f, 0f);
		GameObject seeds = Layout.Make("Seeds", step, 0f, 0.45f);
		for (int i = 1; i <= 5; i++) {
			GameObject seed = Layout.Make("handseed" + i, seeds, -0.3f + 0.15f * (i - 1), 0f);
			seed.AddComponent<SeedOnHand>().step = game;
			SphereCollider ball = seed.AddComponent<SphereCollider>();
			ball.radius = 0.05f;
			ball.isTrigger = true;
			seed.AddComponent<UnityInputDetectorBehaviour>();
			Layout.Body(seed, true);
			Layout.Sprite(Layout.Make("seedsprite", seed, 0f, 0f), Names("seed-", ""));
		}
	}

	private static void Water(AnimationClip[] grow) {
		GameObject step = Layout.Step("step4", 4, 40f, 0f);
		Game1Step4 game = step.AddComponent<Game1Step4>();
		Containers(step, grow, 0, -1f, 0.5f, -0.5f);
		game.hand = Layout.PandaHand(step, "pandahand", 0.8f, 0.4f, 1f, 0f, 0f);
		GameObject jug = Layout.Make("jug", step, 0.8f, 0.4f);
		WateringJug watering = jug.AddComponent<WateringJug>();
		watering.hand = game.hand;
		watering.step = game;
		jug.AddComponent<Drag>();
		Layout.Touchable(jug, 0.3f, 0.3f);
		Layout.Body(jug, true);
		Layout.Animate(jug, false, Layout.Clip("rotatejug", 0.5f, 0.5f, "JugRotatedEnd"));
		GameObject water = Layout.Make("water", jug, 0.3f, -0.35f);
		water.AddComponent<ParticleEmitter>().emit = false;
		water.AddComponent<ParticleRenderer>();
		water.AddComponent<JugWaterCollider>();
		Layout.Trigger(water, 0.1f, 0.3f);
		water.layer = 2;
		GameObject area = Layout.Make("area-collider", jug, 0.3f, -0.35f);
		area.AddComponent<JugAreaCollider>();
		Layout.Trigger(area, 0.3f, 0.4f);
		area.layer = 2;
		Layout.Make("jugoutposition", step, 2f, 0.4f);
	}

	private static void Bugs(AnimationClip[] grow) {
		GameObject step = Layout.Step("step5", 5, 50f, 0f);
		step.AddComponent<BugStep>();
		Containers(step, grow, 0, -1f, 0.5f, -0.5f);
		Layout.Sound(step, "BugInSound").gameObject.AddComponent<AudioVolumeControl>();
		Layout.Emitter(step, "BugLight");
		Sparkle(step);
		Bug.BugTypes[] types = { Bug.BugTypes.Ladybug, Bug.BugTypes.Catepillar, Bug.BugTypes.Insect, Bug.BugTypes.Ladybug };
		float[] x = { -0.9f, -0.3f, 0.3f, 0.9f };
		float[] y = { -0.1f, -0.2f, 0.3f, -0.1f };
		for (int i = 0; i < 4; i++) {
			GameObject bug = Layout.Make("bug" + (i + 1), step, x[i], y[i]);
			bug.AddComponent<Bug>().bugType = types[i];
			Layout.Touchable(bug, 0.2f, 0.2f);
			Layout.AnimatedSprite(Layout.Make("sprite", bug, 0f, 0f), "bug").AddClip("Move", 4, 10f, tk2dSpriteAnimationClip.WrapMode.Loop);
		}
		for (int i = 0; i < 3; i++) {
			Layout.Make("flytarget" + (i + 1), step, -0.8f + 0.8f * i, 0.65f).AddComponent<FlyTarget>();
		}
	}

	private static void Ripen(AnimationClip[] grow) {
		GameObject step = Layout.Step("step6", 6, 60f, 0f);
		step.AddComponent<Game1Step5>().sunMaterial = new Material("sun");
		GameObject rays = Layout.Make("sunrays", Layout.Make("sun", step, 0f, -0.06f), 0f, 0f);
		rays.AddComponent<MeshRenderer>().sharedMaterial = new Material("sunrays");
		Layout.Trigger(rays, 2.6f, 0.4f);
		Layout.Body(rays, true);
		rays.layer = 2;
		Containers(step, grow, 1, -1f, 0.5f, -0.5f);
	}

	private static void Pick(AnimationClip[] grow) {
		GameObject step = Layout.Step("step7", 7, 70f, 0f);
		step.AddComponent<Game1Step6>();
		Containers(step, grow, 2, -1.1f, 0.35f, -0.55f);
		GameObject basket = Layout.Make("EndSequenceBasket", step, 1f, -0.1f);
		basket.AddComponent<EndSequenceBasket>();
		Layout.Trigger(basket, 0.4f, 0.4f);
		Layout.Floor(basket, -0.2f, 0.4f, 1f);
		Layout.Animate(basket, false, Layout.Clip("basketin", 0.5f));
		Layout.Sound(basket, "FruitInBasketSound");
		Layout.Make("animalpoint", basket, 0f, 0.3f);
		Layout.Make("SpiderSpawner", step, 0f, 0f).AddComponent<spiderspawner>().Spiders = Spider();
	}

	/// The spider prefab: it drops in at the top of the view, dangles (LoopAnimation) and leaves; its touch box
	/// hangs 0.7 above the camera's height, clear of the berries.
	private static GameObject Spider() {
		GameObject go = Layout.Spider("spider", Layout.Clip("drop", 3f, 2.4f, "LoopAnimation"), 0.7f, 0.85f);
		go.collider.isTrigger = true;
		return go;
	}

	/// Five SeedContainers container1..5 in a row, each with both plants ("leaves" for strawberries, "blueberry"
	/// for the others) pivoting at the pot and its "areasparkle" emitter. Kind 0: berries without colliders;
	/// 1 (ripen): RipeBerries right of the pivot that rise into the sun's rays when the pot is turned, and the
	/// pot turns (DragRotate); 2 (pick): NormalBerries with sphere colliders, two a strawberry plant.
	private static void Containers(GameObject step, AnimationClip[] grow, int kind, float x, float dx, float y) {
		GameObject row = Layout.Make("containers", step, 0f, 0f);
		for (int i = 0; i < 5; i++) {
			GameObject pot = Layout.Make("container" + (i + 1), row, x + dx * i, y);
			pot.AddComponent<SeedContainer>();
			Layout.Box(pot, 0.3f, 0.3f);
			Layout.Animate(pot, false, grow).clip = null;
			Layout.Emitter(pot, "areasparkle");
			if (kind == 1) {
				pot.AddComponent<DragRotate>().maxAngle = 45f;
			}
			foreach (string plant in new string[] { "leaves", "blueberry" }) {
				GameObject leaves = Layout.Make(plant, pot, 0f, 0f);
				int count = kind == 0 || (kind == 2 && plant == "blueberry") ? 1 : 2;
				for (int b = 0; b < count; b++) {
					GameObject berry = Layout.Make("berry" + (b + 1), leaves, 0f, 0.3f);
					Layout.Sprite(berry, BerryNames());
					if (kind == 1) {
						berry.transform.localPosition = new Vector3(0.35f - 0.05f * b, 0.05f + 0.1f * b, 0f);
						berry.AddComponent<RipeBerry>();
						berry.AddComponent<SphereCollider>().radius = 0.05f;
						berry.layer = 2;
						Layout.Animate(berry, false, Layout.Clip("ripingberry", 0.5f));
						continue;
					}
					berry.AddComponent<NormalBerry>();
					if (kind == 2) {
						berry.transform.localPosition = new Vector3(count == 1 ? 0f : -0.08f + 0.16f * b, 0.3f + 0.1f * b, 0f);
						berry.AddComponent<SphereCollider>().radius = 0.04f;
					}
				}
			}
		}
	}
}
