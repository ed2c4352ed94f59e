// "minigame6": the wheat game. Rake the field, sow two rows of wheat with the seed sack, make it rain, harvest the
// two rows with the harvester, shake the chaff out of the sift box, and the basket goes to the end sequence.
// Each step has its own area, step i around x = 10 * (i - 1).
using UnityEngine;

public static class WheatScene {

	public const string Name = "minigame6";

	private const int PieceLayer = 8;

	public static void Build() {
		foreach (string sound in new string[] { "SoundStorm", "SoundSmallRain", "SoundMediumRain", "SoundAfterRain", "WheatGrowUpSound" }) {
			Layout.Sound(null, sound).gameObject.AddComponent<AudioVolumeControl>();
		}
		Layout.Make("CloudManager").AddComponent<CloudManagerBehavior>();
		Rake(Layout.Step("step1", 1, 0f, 0f));
		Sow(Layout.Step("step2", 2, 10f, 0f));
		Rain(Layout.Step("rain", 3, 20f, 0f));
		Harvest(Layout.Step("step4", 4, 30f, 0f));
		Sift(Layout.Step("sift", 5, 40f, 0f));
		Basket(Layout.Step("step5", 6, 50f, 0f));
		Layout.Tester(FruitType.Wheat, AnimalType.Bear);
	}

	private static void Rake(GameObject step) {
		step.AddComponent<Game6Step1>();
		Layout.FieldAndRake(step);
		Layout.Make("rakeoutpoint", step, 2f, -0.6f);
		Sparkle(step, 0f, 0.1f);
	}

	// Two rows of seven sown wheats; the sack is given in the hand at the bottom right, below the rows.
	private static void Sow(GameObject step) {
		step.AddComponent<Game6Step2>();
		Sparkle(step, 0f, 0f);
		Layout.PandaHand(step, "PandaHand", 1f, -0.75f, 0.5f, -0.15f, 0.1f);
		Layout.Make("sackoutpoint", step, 2f, -0.65f);
		GameObject sack = Layout.Make("Sack", step, 0.85f, -0.65f);
		Layout.Sprite(sack, "sack");
		Layout.Touchable(sack, 0.25f, 0.25f);
		Layout.Body(sack, true);
		sack.AddComponent<SackBehaviour>();
		Layout.Sound(sack, "PlantSeedBagSound");
		Layout.Emitter(sack, "seeds");
		GameObject seeds = Layout.Make("seedCollider", sack, 0f, 0f);
		Layout.Trigger(seeds, 0.15f, 0.15f);
		seeds.AddComponent<ColliderEventListener>();
		GameObject wheats = Layout.Make("Wheats", step, 0f, 0f);
		for (int r = 1; r <= 2; r++) {
			GameObject row = Layout.Make("Row" + r, wheats, 0f, r == 1 ? 0.35f : -0.15f);
			for (int i = 1; i <= 7; i++) {
				GameObject wheat = Layout.Make("Wheat" + i, row, -0.9f + 0.3f * (i - 1), 0f);
				Layout.Animate(wheat, false, Layout.Clip("growwheat", 2f, 0.2f, "AnimationPlaceholder", 0.3f, "LittleWheatGrowUp", 0.8f, "AnimationPlaceholder"));
				wheat.AddComponent<AnimationStepPlayer>().animationName = "growwheat";
				wheat.AddComponent<WheatColliderBehaviour>();
				Layout.Trigger(wheat, 0.1f, 0.2f);
				Sparkle(wheat, 0f, 0f);
			}
		}
	}

	// Three clouds fly in over the sky and field; seven wheats below grow a stage with each.
	private static void Rain(GameObject step) {
		CloudsStep rain = step.AddComponent<CloudsStep>();
		rain.plantType = CloudsStep.PlantType.Wheat;
		Layout.Sound(step, "SoundRainbow");
		Sky(step, "background-1", "fielddarken", "fieldbright");
		Sky(step, "dark-bg", "darkclouds", "darkcloudsfadeout");
		Layout.Emitter(step, "StarsEmiter");
		GameObject rainbow = Layout.Make("rainbow", step, 0f, 0.3f);
		Layout.Sprite(rainbow, "rainbow");
		rainbow.renderer.enabled = false;
		rainbow.AddComponent<tk2dPropertyAnimator>();
		Layout.Animate(rainbow, false, Layout.Clip("rainbowfadein", 1f));
		for (int i = 1; i <= 2; i++) {
			Layout.Box(Layout.Make("border-" + i, step, i == 1 ? -1.4f : 1.4f, 0f), 0.1f, 2f);
		}
		GameObject clouds = Layout.Make("Clouds", step, 0f, 0f);
		for (int i = 1; i <= 3; i++) {
			float x = -0.8f + 0.8f * (i - 1);
			GameObject cloud = Layout.Make("Cloud" + i, clouds, x, 0.6f);
			Layout.Touchable(cloud, 0.5f, 0.3f);
			Rigidbody body = Layout.Body(cloud, false);
			body.useGravity = false;
			body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
			cloud.AddComponent<HoverMovement>();
			Layout.Animate(cloud, false, Layout.Clip("cloudfadeout", 1f, 1f, "CloudBecameDark"));
			Layout.Sprite(Layout.Make("eyes", cloud, 0f, 0.05f), "dark cloud-eye-1", "dark cloud-eye-2");
			Layout.Sprite(Layout.Make("mouth", cloud, 0f, -0.05f), "dark cloud-mouth-1", "dark cloud-mouth-2");
			Layout.Emitter(cloud, "rain");
			cloud.AddComponent<clouds>().startPosition = Layout.Make("Start" + i, clouds, x < 0f ? -2.5f : 2.5f, 0.6f).transform;
		}
		GameObject wheats = Layout.Make("Wheats", step, 0f, -0.5f);
		for (int i = 1; i <= 7; i++) {
			GameObject wheat = Layout.Make("Wheat" + i, wheats, -0.9f + 0.3f * (i - 1), 0f);
			wheat.AddComponent<Wheat>();
			Layout.Animate(wheat, false, Layout.Clip("growwheat", 2f, 0.3f, "AnimationPlaceholder", 0.8f, "AnimationPlaceholder", 1.3f, "AnimationPlaceholder", 1.8f, "AnimationPlaceholder"));
			wheat.AddComponent<AnimationStepPlayer>().animationName = "growwheat";
		}
	}

	// A sky layer that darkens a stage per cloud (the last cloud plays it to its end), with its way back.
	private static void Sky(GameObject step, string name, string clip, string back) {
		GameObject sky = Layout.Make(name, step, 0f, 0f);
		Layout.Animate(sky, false, Layout.Clip(clip, 3f, 1f, "AnimationPlaceholder", 2f, "AnimationPlaceholder"), Layout.Clip(back, 1f));
		sky.AddComponent<AnimationStepPlayer>().animationName = clip;
	}

	// Two rows of seven grown wheats, 0.7 apart, numbered along the drive (row 1 leftward, row 2 rightward); the
	// harvester waits right of row 1, with in and out points each side.
	private static void Harvest(GameObject step) {
		Game6Step4 harvest = step.AddComponent<Game6Step4>();
		harvest.animationClip = Layout.Clip("harvestwheatanimation", 1f);
		harvest.animationClipRight = Layout.Clip("harvestwheatanimationright2", 1f);
		step.AddComponent<Game6Step3>();
		Sparkle(step, 0f, 0f);
		GameObject wheats = Layout.Make("Wheats", step, 0f, 0f);
		for (int r = 1; r <= 2; r++) {
			GameObject row = Layout.Make("Row" + r, wheats, 0f, r == 1 ? 0.3f : -0.4f);
			for (int i = 1; i <= 7; i++) {
				// Game6Step4 takes each row's height from its Wheat1 when the row starts.
				float x = (r == 1 ? -0.9f : 0.9f) + (r == 1 ? 0.3f : -0.3f) * (i - 1);
				GameObject wheat = Layout.Make("Wheat" + i, row, x, 0f);
				wheat.AddComponent<Wheat>();
				Layout.Animate(wheat, false, Layout.Clip("growwheat", 2f), Layout.Clip("shakeplant", 1f));
				wheat.AddComponent<AnimationStepPlayer>().animationName = "growwheat";
				Layout.Trigger(wheat, 0.1f, 0.3f);
			}
		}
		Layout.Make("harvesterleftinpoint", step, -1.2f, 0f);
		Layout.Make("harvesterrightinpoint", step, 1.2f, 0f);
		Layout.Make("harvesterleftpoint", step, -2f, 0f);
		Layout.Make("harvesterrightpoint", step, 2f, 0f);
		GameObject harvester = Layout.Make("Harvester", step, 1.2f, 0.3f);
		Layout.Trigger(harvester, 0.3f, 0.3f);
		Layout.Body(harvester, true);
		AnimationClip wheels = Layout.Clip("wheels", 1f);
		wheels.wrapMode = WrapMode.Loop;
		Layout.Animate(harvester, false, wheels);
		harvester.AddComponent<Harvester>();
		Layout.Sound(harvester, "CutWheatDefaltSound");
		Layout.Sound(harvester, "CutedWheatSound");
		Layout.Make("harvestpoint", harvester, -0.1f, 0f);
		GameObject sprite = Layout.Make("mainsprite", harvester, 0f, 0f);
		Layout.Sprite(sprite, "harvester");
		Layout.AnimatedSprite(Layout.Make("pile", sprite, 0.1f, 0.1f), "pile1", "pile2", "pile3")
			.AddClip("pile", 3, 1f, tk2dSpriteAnimationClip.WrapMode.Once);
		Layout.Emitter(harvester, "chaff").localVelocity = new Vector3(0.5f, 0.2f, 0f);
	}

	// The sift box with the chaff and grain templates behind its touch box; PlacePieces clones 30 of each.
	// The pieces have no walls and keep the box's last force once the last chaff has dropped (SiftBox never
	// clears it), so they drift off; on a layer of their own that the physics settings keep apart from the
	// Default layer, they never reach the harvester's or the sack's trigger, which take any contact for a wheat.
	private static void Sift(GameObject step) {
		Physics.IgnoreLayerCollision(PieceLayer, 0);
		step.AddComponent<SiftStep>();
		GameObject box = Layout.Make("SiftBox", step, 0f, 0f);
		Layout.Sprite(box, "siftbox");
		Layout.Touchable(box, 1.2f, 0.8f);
		box.AddComponent<Drag>();
		SiftBox sift = box.AddComponent<SiftBox>();
		Layout.Make("dropdepth", box, 0f, 0f).transform.localPosition = new Vector3(0f, 0f, 2f);
		Layout.Sound(box, "SiftBoxSound");
		GameObject area = Layout.Make("placearea", box, 0f, 0f);
		Layout.Trigger(area, 1f, 0.6f);
		area.layer = 2;
		Sparkle(box, 0f, 0f);
		Piece(box, "chaffpiece", sift, "Wheat to be (2)", "Wheat to be (3)").AddComponent<ChaffPiece>().box = sift;
		Piece(box, "grainpiece", sift, "Wheat seed (9)", "Wheat seed (10)", "Wheat seed (11)").AddComponent<GrainPiece>();
	}

	private static GameObject Piece(GameObject box, string name, SiftBox sift, params string[] sprites) {
		GameObject piece = Layout.Make(name, box, 0f, 0f);
		piece.layer = PieceLayer;
		piece.transform.localPosition = new Vector3(0f, 0f, 0.6f);
		Layout.Sprite(piece, sprites);
		Rigidbody body = Layout.Body(piece, false);
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezePositionZ;
		Layout.Box(piece, 0.05f, 0.05f);
		piece.AddComponent<Shakable>().box = sift;
		return piece;
	}

	// The basket the wheat flies into, once; the end sequence's animal comes out at its animalpoint.
	private static void Basket(GameObject step) {
		step.AddComponent<Game6Step5>();
		GameObject basket = Layout.Make("basket", step, 0f, -0.3f);
		Layout.Sprite(basket, "basket");
		Layout.Animate(basket, false, Layout.Clip("wheatintobasket", 2f));
		Layout.Make("animalpoint", basket, 0f, 0.2f);
	}

	private static void Sparkle(GameObject parent, float x, float y) {
		ParticleEmitter stars = Layout.Emitter(parent, "Sparkle");
		stars.transform.localPosition = new Vector3(x, y, 0f);
		stars.gameObject.AddComponent<AreaSparkle>();
	}
}
