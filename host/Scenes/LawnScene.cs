// "minigame8lawn": the bonus game of the lawn. Step 1 (around (0, 0)): the panda hands over the broom, twenty
// leaves lie on the lawn, and the broom sweeps them into the walls around it until two are left. Step 2 (around
// (10, 0)): the panda hands over the mower, which is driven over the grass until a tenth of it is left.
using UnityEngine;

public static class LawnScene {

	public const string Name = "minigame8lawn";

	public static void Build() {
		foreach (string sound in new string[] { "Sswipe", "Sstar", "Scut", "SoundMowerStopped" }) {
			Layout.Sound(null, sound);
		}
		SweepStep(Step("step1", 1, 0f));
		MowStep(Step("step2", 2, 10f));
		Layout.Tester(FruitType.None, AnimalType.None);
	}

	// The lawn is x -1..1, y -0.55..0.75, walled all round; the leaves lie inside it, away from the walls.
	private static void SweepStep(GameObject step) {
		step.AddComponent<Game8Step1>();
		Layout.Sprite(Layout.Make("lawn", step, 0f, 0.1f), "lawn");
		// Walls that only meet at the lawn's corners, on the "Ignore Raycast" layer under the hand.
		float[] walls = { -1.15f, 0.1f, 0.3f, 1.9f, 1.15f, 0.1f, 0.3f, 1.9f, 0f, 0.9f, 2f, 0.3f, 0f, -0.7f, 2f, 0.3f };
		for (int i = 0; i < walls.Length; i += 4) {
			GameObject wall = Layout.Make("wall" + i / 4, step, walls[i], walls[i + 1]);
			wall.tag = "wall";
			wall.layer = 2;
			Layout.Trigger(wall, walls[i + 2], walls[i + 3]);
		}
		GameObject hand = Layout.PandaHand(step, "PandaHand", 1f, -0.75f, 0.5f, -0.15f, 0.1f).gameObject;
		// The broom's box is on the leaves' layer, which does not collide with itself, so only its head pushes.
		GameObject broom = Layout.Make("Broom", step, 0.85f, -0.65f);
		broom.layer = 31;
		Layout.Sprite(broom, "broom");
		Layout.Touchable(broom, 0.2f, 0.5f);
		broom.AddComponent<Drag>();
		broom.AddComponent<Broom>().pandaHand = hand;
		GameObject head = Layout.Make("Sphere", broom, 0f, -0.15f);
		head.AddComponent<SphereCollider>().radius = 0.1f;
		head.AddComponent<Sweep>();
		Layout.Make("broomoutposition", step, 2f, -0.75f);
		Sparkle(step);
		GameObject mess = Layout.Make("Mess", step, 0f, 0.1f);
		Layout.Box(mess, 1.6f, 0.9f);
		Mess leaves = mess.AddComponent<Mess>();
		leaves.leaves = Leaf();
		leaves.totalleaves = 20;
	}

	// A leaf lying on the lawn: no gravity, turned by nothing; a push slides it on until it reaches a wall.
	private static GameObject Leaf() {
		GameObject leaf = Layout.Make("leaf", null, 0f, 50f);
		leaf.AddComponent<Leaves>();
		Rigidbody body = Layout.Body(leaf, false);
		body.useGravity = false;
		body.mass = 0.2f;
		body.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		leaf.AddComponent<SphereCollider>().radius = 0.05f;
		GameObject sprite = Layout.Make("Sprite", leaf, 0f, 0f);
		Layout.Sprite(sprite, "Defoliation 0", "Defoliation 1", "Defoliation 2");
		Layout.Animate(sprite, false, Layout.Clip("fadeout", 0.5f));
		Engine.MakePrefab(leaf);
		return leaf;
	}

	// The grass is x -0.6..0.6, y -0.3..0.5 around the step; the mower cuts where its centre goes.
	private static void MowStep(GameObject step) {
		step.AddComponent<Game8Step2>();
		Layout.Sprite(Layout.Make("lawn", step, 0f, 0.1f), "lawncut");
		GameObject grass = Layout.Make("grass", step, 0f, 0.1f);
		Layout.Sprite(grass, "grass");
		grass.transform.localScale = new Vector3(1.2f, 0.8f, 1f);
		grass.AddComponent<CutOutImage>().brushRadius = 0.2f;
		Layout.PandaHand(step, "pandahand", 1f, -0.75f, 0.5f, -0.15f, 0.1f);
		GameObject mower = Layout.Make("mower", step, 0.85f, -0.65f);
		Layout.Sprite(mower, "mower");
		Layout.Touchable(mower, 0.3f, 0.3f);
		mower.AddComponent<Drag>();
		Layout.Animate(mower, false, Layout.Clip("mowerin", 1f));
		mower.AddComponent<LawnMower>();
		Layout.Make("mowpoint", mower, 0f, 0f);
		Layout.Emitter(mower, "clippings");
		Layout.Make("moweroutposition", step, 2f, -0.75f);
		Sparkle(step);
	}

	private static GameObject Step(string name, int id, float x) {
		GameObject step = Layout.Step(name, id, x, 0f);
		step.GetComponent<GameStepInfo>().camera.name = "camera";
		return step;
	}

	private static void Sparkle(GameObject step) {
		Layout.Emitter(step, "sparkle").gameObject.AddComponent<AreaSparkle>();
	}
}
