// "minigame5cron": the corn game. Step 1 (x 10): tap the clouds, each darkens the sky and grows the corn a
// stage; step 2 (x 20): tap the ravens, the flying ones once they have landed and pecked; step 3 (x 30): tap
// each stalk's cut zone, the ear falls into the basket; step 4 (x 40): swipe down twice, release, swipe down
// twice on each cob, which drops into the basket; then the end sequence.
using UnityEngine;

public static class CornScene {

	/// <summary>
	/// Scene name that the scene registry and Application.LoadLevel use; Program loads a scene by
	/// this string.
	/// </summary>
	public const string Name = "minigame5cron";

	/// <summary>
	/// Builds the shared top-level objects first (sounds, CloudManager, the raven fly points, the
	/// peel target and the spider spawner), then the four steps in play order.
	/// </summary>
	public static void Build() {
		Layout.Tester(FruitType.Corn, AnimalType.Raccoon);
		// These five sounds have no parent, and each gets its own AudioVolumeControl.
		foreach (string name in new string[] { "SoundStorm", "SoundSmallRain", "SoundMediumRain", "SoundAfterRain", "WheatGrowUpSound" }) {
			Layout.Sound(null, name).gameObject.AddComponent<AudioVolumeControl>();
		}
		Layout.Make("CloudManager").AddComponent<CloudManagerBehavior>();
		// Fly points sit at height 1.6, two left of step2's x 20 (17.5 and 18) and two right of it
		// (22 and 22.5). They are top-level objects, not children of step2.
		float[] flyX = { 17.5f, 18f, 22f, 22.5f };
		for (int i = 0; i < 4; i++) {
			Layout.Make("RavenFlyPos" + (i + 1), null, flyX[i], 1.6f);
		}
		// Uses the same x as step4's area (40) and the same height as the cobs (0.05).
		Layout.Make("PeelCornMovePos", null, 40f, 0.05f);
		// Builds the spider template once and hands it to the spawner as its Spiders.
		Layout.Make("SpiderSpawner").AddComponent<spiderspawner>().Spiders = Spider();
		Rain();
		Ravens();
		Cut();
		Peel();
	}

	private static void Rain() {
		GameObject step = Layout.Step("step1", 1, 10f, 0f);
		CloudsStep clouds = step.AddComponent<CloudsStep>();
		clouds.plantType = CloudsStep.PlantType.Corn;
		Layout.Sound(step, "SoundRainbow");
		// With 3 stops, the placeholder events fall at 0.3, 0.6 and 0.9 s of the 1.6 s
		// "fielddarken" clip. "fieldbright" is added as a second clip.
		Stages(Layout.Make("background-1", step, 0f, 0f), "fielddarken", 1.6f, 3, "fieldbright");
		Stages(Layout.Make("dark-bg", step, 0f, 0.6f), "darkclouds", 1.6f, 3, "darkcloudsfadeout");
		Layout.Emitter(step, "StarsEmiter");
		GameObject rainbow = Layout.Make("rainbow", step, 0f, 0.3f);
		// The rainbow's renderer starts hidden; "rainbowfadein" is the only clip on it.
		Layout.Sprite(rainbow, "rainbow").renderer.enabled = false;
		rainbow.AddComponent<tk2dPropertyAnimator>();
		Layout.Animate(rainbow, false, Layout.Clip("rainbowfadein", 1f));
		for (int i = 1; i <= 2; i++) {
			// border-1 and border-2 are 0.1 × 2 boxes at x ±1.45, just outside the outermost
			// clouds at ±1.05.
			GameObject border = Layout.Make("border-" + i, step, i == 1 ? -1.45f : 1.45f, 0f);
			Layout.Box(border, 0.1f, 2f);
		}
		GameObject group = Layout.Make("Clouds", step, 0f, 0f);
		for (int i = 1; i <= 4; i++) {
			// Spaces the clouds 0.7 apart: i = 1 gives -1.05, i = 4 gives 1.05.
			float x = -1.05f + 0.7f * (i - 1);
			GameObject cloud = Layout.Make("Cloud" + i, group, x, 0.6f);
			clouds c = cloud.AddComponent<clouds>();
			// Cloud1 and Cloud2 (x < 0) get a start point at -2.2, the others at 2.2. Start points
			// are siblings in the group, so they stay put when a cloud moves.
			c.startPosition = Layout.Make("Start" + i, group, x < 0f ? -2.2f : 2.2f, 0.6f).transform;
			cloud.AddComponent<HoverMovement>();
			Layout.Touchable(cloud, 0.5f, 0.35f);
			// Gravity off, rotation and z frozen, so the cloud's body moves only in the x–y plane.
			Rigidbody body = Layout.Body(cloud, false);
			body.useGravity = false;
			body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
			// A single 0.5 s clip whose CloudBecameDark event fires at its very end.
			Layout.Animate(cloud, false, Layout.Clip("cloudfadeout", 0.5f, 0.5f, "CloudBecameDark"));
			Layout.Sprite(Layout.Make("eyes", cloud, 0f, 0.05f), "cloud-eye", "dark cloud-eye-2");
			Layout.Sprite(Layout.Make("mouth", cloud, 0f, -0.05f), "cloud-mouth", "dark cloud-mouth-2");
			Layout.Emitter(cloud, "rain");
		}
		GameObject corns = Layout.Make("Corns", step, 0f, -0.5f);
		for (int i = 1; i <= 3; i++) {
			GameObject corn = Layout.Make("Corn" + i, corns, -0.8f + 0.8f * (i - 1), 0f);
			corn.AddComponent<Corn>();
			// Five stops at 0.3 … 1.5 s inside a 1.8 s clip; there is no second clip.
			Stages(corn, "corngrow", 1.8f, 5, null);
		}
	}

	/// An AnimationStepPlayer whose default clip is its animationName clip, with `stops` AnimationPlaceholder
	/// events 0.3 s apart and the rest of the clip after them.
	private static void Stages(GameObject go, string clip, float length, int stops, string other) {
		// Events alternate time and name. For stops = 3: {0.3, "AnimationPlaceholder", 0.6, …,
		// 0.9, …}. The last stop, at 0.3 × stops, must stay below length; both callers keep it
		// there (0.9 < 1.6, 1.5 < 1.8).
		object[] events = new object[stops * 2];
		for (int i = 0; i < stops; i++) {
			events[2 * i] = 0.3f * (i + 1);
			events[2 * i + 1] = "AnimationPlaceholder";
		}
		if (other != null) {
			Layout.Animate(go, false, Layout.Clip(clip, length, events), Layout.Clip(other, 1f));
		} else {
			Layout.Animate(go, false, Layout.Clip(clip, length, events));
		}
		go.AddComponent<AnimationStepPlayer>().animationName = clip;
	}

	private static void Ravens() {
		GameObject step = Layout.Step("step2", 2, 20f, 0f);
		step.AddComponent<Game5Step2>();
		GameObject flyIn = Layout.Make("FlyIn", step, 0f, 0f);
		Transform pos1 = Layout.Make("Pos1", flyIn, -0.4f, 0.1f).transform;
		Transform pos2 = Layout.Make("Pos2", flyIn, 0.4f, 0.1f).transform;
		GameObject ravens = Layout.Make("Ravens", step, 0f, 0f);
		// Ravens 1 and 2 sit beside the field at y 0.1; only raven 2 starts with corn in its
		// mouth. Ravens 3 and 4 wait at ±2.1 and land on Pos1 and Pos2.
		Raven(ravens, 1, -0.9f, 0.1f, RavenBehavior.Direction.Left, null, false);
		Raven(ravens, 2, 0.9f, 0.1f, RavenBehavior.Direction.Right, null, true);
		Raven(ravens, 3, -2.1f, 0.6f, RavenBehavior.Direction.Left, pos1, false);
		Raven(ravens, 4, 2.1f, 0.6f, RavenBehavior.Direction.Right, pos2, false);
		GameObject plants = Layout.Make("CornPlants", step, 0f, -0.55f);
		for (int i = 1; i <= 3; i++) {
			GameObject plant = Layout.Make("Plant" + i, plants, -0.9f + 0.9f * (i - 1), 0f);
			plant.AddComponent<CornChaseravenBehavior>();
			Layout.Sprite(Layout.Make("CornSprite", plant, 0f, 0f), "corn-unripe");
			// Each plant shows its unripe sprite; the ripe sprite stays hidden.
			Layout.Sprite(Layout.Make("GrownCornSprite", plant, 0f, 0f), "corn-ripe").renderer.enabled = false;
		}
		GameObject specials = Layout.Make("SpecialCorns", step, 0f, -0.2f);
		for (int i = 1; i <= 2; i++) {
			GameObject special = Layout.Make("Special" + i, specials, i == 1 ? -0.4f : 0.4f, 0f);
			// Ids become 3 and 4, matching the ravens that fly in. Special1 at x -0.4 lies under
			// Pos1, where raven 3 lands, and Special2 under Pos2.
			special.AddComponent<SpecialCornBehavior>().specialCornId = 2 + i;
			Layout.Body(special, true);
			Layout.Sprite(Layout.Make("CornSprite", special, 0f, 0f), "corn");
			Layout.Sprite(Layout.Make("PeckedSprite", special, 0f, 0f), "corn-pecked").renderer.enabled = false;
		}
	}

	/// A raven sitting at (x, y), or, with a landing spot, waiting there off screen to fly in.
	private static void Raven(GameObject parent, int id, float x, float y, RavenBehavior.Direction direction, Transform landing, bool cornInMouth) {
		GameObject go = Layout.Make("Raven" + id, parent, x, y);
		RavenBehavior raven = go.AddComponent<RavenBehavior>();
		raven.ravenId = id;
		raven.flyDirection = direction;
		raven.winkInterval = 4f;
		// canFlyIn is true only when a landing spot is passed.
		raven.canFlyIn = landing != null;
		raven.ravenFlyInPos = landing;
		raven.hasCornInMouth = cornInMouth;
		Layout.Touchable(go, 0.3f, 0.3f);
		GameObject corn = Layout.Make("Corn", go, 0.12f, -0.05f);
		Layout.Body(corn, false).useGravity = false;
		// The small corn is visible only for a raven created with corn in its mouth.
		Layout.Sprite(Layout.Make("sprite", corn, 0f, 0f), "corn-small").renderer.enabled = cornInMouth;
		foreach (string clip in new string[] { "wink", "fly", "pek" }) {
			tk2dAnimatedSprite sprite = Layout.AnimatedSprite(Layout.Make(clip, go, 0f, 0f), "raven-" + clip);
			// "fly" loops, while "wink" and "pek" play once. Of the three, only the wink sprite is
			// shown at start.
			sprite.AddClip(clip, 4, 10f, clip == "fly" ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once);
			sprite.renderer.enabled = clip == "wink";
		}
		Layout.Sprite(Layout.Make("scream", go, 0f, 0f), "raven-scream").renderer.enabled = false;
		foreach (string sound in new string[] { "SoundScream", "SoundFlyAway", "SoundFlyIn", "SoundPek" }) {
			Layout.Sound(go, sound);
		}
		Layout.Emitter(go, "Sparkle").gameObject.AddComponent<AreaSparkle>();
	}

	private static void Cut() {
		GameObject step = Layout.Step("step3", 3, 30f, 0f);
		step.AddComponent<Game5Step3>();
		GameObject poles = Layout.Make("Poles", step, 0f, -0.1f);
		for (int i = 1; i <= 3; i++) {
			// Poles use the same x spacing as step1's corn (-0.8, 0, 0.8).
			GameObject pole = Layout.Make("Pole" + i, poles, -0.8f + 0.8f * (i - 1), 0f);
			pole.AddComponent<CornPoleBehavior>();
			GameObject corn = Layout.Make("Corn", pole, 0f, 0.35f);
			CornBehavior ear = corn.AddComponent<CornBehavior>();
			ear.cornType = CornBehavior.CornType.CutCorn;
			ear.hasLine = true;
			Layout.Box(corn, 0.15f, 0.35f);
			Layout.Body(corn, true);
			Layout.Sound(corn, "SoundCut");
			Layout.Sprite(Layout.Make("line", corn, 0f, -0.4f), "cut-line");
			// The cut zone sits 0.4 below the ear's centre, at the same spot as the cut-line
			// sprite.
			GameObject zone = Layout.Make("CutZone", corn, 0f, -0.4f);
			zone.AddComponent<CutCornBehavior>().touchOffset = 0.05f;
			Layout.Touchable(zone, 0.25f, 0.2f);
		}
		Basket(step, 3);
	}

	/// A basket off screen at the left that slides in to the step's middle, under the corn; the ears that fall
	/// in come to rest on its floor (out of the touch rays).
	private static GameObject Basket(GameObject step, int stepId) {
		// Starts at x -2.2. Its SlideInPos child is 2.2 to the right, so the slide target is x 0
		// of the step.
		GameObject go = Layout.Make("Basket", step, -2.2f, -0.7f);
		BasketBehavior basket = go.AddComponent<BasketBehavior>();
		basket.stepId = stepId;
		basket.doSparkle = true;
		Layout.Trigger(go, 0.7f, 0.3f);
		Layout.Floor(go, -0.12f, 0.7f, 1f);
		Layout.Sprite(go, "basket");
		Layout.Sound(go, "SoundSlideIn");
		Layout.Sound(go, "SoundFallInBasket");
		Layout.Make("SinkPos", go, 0f, -0.1f);
		Layout.Make("SlideInPos", go, 2.2f, 0f);
		Layout.Emitter(go, "Sparkle").gameObject.AddComponent<AreaSparkle>();
		return go;
	}

	private static void Peel() {
		GameObject step = Layout.Step("step4", 4, 40f, 0f);
		step.AddComponent<Game5Step4>();
		// Only step4's basket gets an animalpoint, 0.2 above it; step3's basket has none.
		Layout.Make("animalpoint", Basket(step, 4), 0f, 0.2f);
		GameObject cobs = Layout.Make("Cobs", step, 0f, 0f);
		for (int i = 1; i <= 3; i++) {
			// All three cobs start at the same spot, 2.2 to the right; cornId 1..3 tells them
			// apart.
			GameObject cob = Layout.Make("Cob" + i, cobs, 2.2f, 0.05f);
			cob.AddComponent<PeelCornBehavior>().cornId = i;
			cob.AddComponent<SweepCorn>().touchOffset = 0.003f;
			Layout.Touchable(cob, 0.4f, 0.8f);
			Layout.Sprite(Layout.Make("leaf", cob, 0f, 0f), "leaf");
			for (int n = 1; n <= 4; n++) {
				// leaf1..leaf4 start hidden, so only "leaf" shows at first.
				Layout.Sprite(Layout.Make("leaf" + n, cob, 0f, 0f), "leaf" + n).renderer.enabled = false;
			}
			Layout.Sound(cob, "SoundPeelCorn");
			Layout.Sound(cob, "SoundMoveIn");
			GameObject corn = Layout.Make("Corn", cob, 0f, 0f);
			// The inner corn is set 0.3 further along z than the cob's sprites.
			corn.transform.localPosition = new Vector3(0f, 0f, 0.3f);
			corn.AddComponent<CornBehavior>().cornType = CornBehavior.CornType.PeelCorn;
			Layout.Box(corn, 0.2f, 0.5f);
			Layout.Sound(corn, "SoundCut");
		}
	}

	/// The spider prefab: it drops on its web (collider on from 30% of the drop, off at 85%), dangles between
	/// 50% and 75%, and is touched high up, at the web's end, above the cobs.
	private static GameObject Spider() {
		// Clip length is 2 s, so the events at 0.6, 1.5 and 1.7 s fall at 30%, 75% and 85%.
		GameObject go = Layout.Spider("SpiderTemplate", Layout.Clip("spiderdrop", 2f, 0.6f, "SetSpiderColliderActive", 1.5f, "LoopAnimation", 1.7f, "SetSpiderColliderInactive"), 0.7f, 0.85f);
		// Starts disabled, so touches miss the spider until SetSpiderColliderActive at 0.6 s.
		go.collider.enabled = false;
		return go;
	}
}
