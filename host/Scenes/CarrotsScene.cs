// "minigame4carrots": carrots or potatoes. Dig the six holes (step1), tap the moles while they are up (moles),
// plant a seed from the panda's hand in each drop place (step2), water the seedlings with the hose until every
// vegetable has grown while mice run about (step3, in step2's view), pull each vegetable up into the basket
// (step4). Step objects are named after their scripts: Mouse finds "step3" by name.
using UnityEngine;

public static class CarrotsScene {

	public const string Name = "minigame4carrots";

	// The six places of the rows (step2's seedlings and drop places, step3's vegetables), relative to the view.
	private static readonly float[] SpotX = { -0.6f, 0f, 0.6f, -0.6f, 0f, 0.6f };
	private static readonly float[] SpotY = { 0.55f, 0.55f, 0.55f, 0.1f, 0.1f, 0.1f };

	public static void Build() {
		Layout.Tester(FruitType.Carrot, AnimalType.Bear);
		// The fruit pieces look up PickFruitSound at the scene's start, before the "endsequence" overlay is loaded.
		foreach (string sound in new string[] { "sound02", "sound12", "sound18", "sound61", "PickFruitSound" }) {
			Layout.Sound(null, sound);
		}
		Layout.Sound(null, "sound03").gameObject.AddComponent<AudioVolumeControl>();
		GameObject water = Layout.Make("waterarea", null, 30f, 0.9f);
		Layout.Trigger(water, 1.8f, 0.1f);
		water.layer = 2;
		Layout.Make("barrier", null, 30f, 0.2f);
		Dig();
		Moles();
		GameObject[] seedlings;
		PandaHand hand = Seeds(out seedlings);
		Water(hand, seedlings);
		Harvest();
	}

	private static void Dig() {
		GameObject step = Layout.Step("step1", 1, 10f, 0f);
		step.AddComponent<Game4Step1>();
		Layout.Emitter(step, "Mud");
		GameObject holes = Layout.Make("Holes", step, 0f, 0f);
		for (int i = 0; i < 6; i++) {
			GameObject hole = Layout.Touchable(Layout.Make("Hole" + (i + 1), holes, SpotX[i], SpotY[i] - 0.3f), 0.4f, 0.3f);
			hole.AddComponent<SoilHole>();
			Layout.Sprite(Layout.Make("ditch", hole, 0f, 0f), "ditch");
			Layout.Sprite(Layout.Make("hole", hole, 0f, 0f), "hole");
			Layout.Sound(hole, "sound16");
		}
	}

	/// Each hole has ground in front that takes a press at a mole that is down; Explode sits beside the Mole,
	/// since a hit mole is scaled to nothing.
	private static void Moles() {
		GameObject step = Layout.Step("moles", 2, 20f, 0f);
		MolesStep moles = step.AddComponent<MolesStep>();
		moles.molesToKill = 6;
		moles.maxMolesOnField = 2;
		Layout.Emitter(step, "MoleStar");
		Layout.Emitter(step, "Sparkle").gameObject.AddComponent<AreaSparkle>();
		GameObject holes = Layout.Make("holes", step, 0f, 0f);
		for (int i = 0; i < 4; i++) {
			GameObject hole = Layout.Make("Hole" + (i + 1), holes, i % 2 == 0 ? -0.5f : 0.5f, i < 2 ? 0.3f : -0.5f);
			Layout.Animate(hole, false, Layout.Clip("holeclose", 0.3f));
			Layout.Box(InFront(Layout.Make("ground", hole, 0f, -0.2f)), 0.5f, 0.4f);
			GameObject explode = Layout.Make("Explode", hole, 0f, MoleRise.Up);
			Layout.AnimatedSprite(explode, "explode").AddClip("Explode", 6, 20f, tk2dSpriteAnimationClip.WrapMode.Once);
			GameObject mole = Layout.Touchable(Layout.Make("Mole", hole, 0f, MoleRise.Down), 0.3f, 0.3f);
			mole.AddComponent<Mole>().exploadeAnimation = explode;
			Layout.Animate(mole, false, Layout.Clip("moleup", MoleRise.Length, 0.25f, "HandsOut", MoleRise.Top, "MoleOut", MoleRise.Length, "MoleInHole"));
			mole.AddComponent<MoleRise>();
			foreach (string sound in new string[] { "sound20", "sound76", "sound17" }) {
				Layout.Sound(mole, sound);
			}
			Layout.Sprite(Layout.Make("face", mole, 0f, 0.05f), "mole-face-1", "mole-face-2");
			Layout.AnimatedSprite(Layout.Make("tongue", mole, 0f, -0.05f), "tongue").AddClip("ShowTongue", 4, 10f, tk2dSpriteAnimationClip.WrapMode.Once);
			foreach (string part in new string[] { "hand-1-right", "hand-1-left", "hand-2-right", "hand-2-left" }) {
				Layout.Sprite(Layout.Make(part, mole, part.EndsWith("right") ? 0.12f : -0.12f, -0.1f), "mole-" + part.Substring(0, 6));
			}
		}
	}

	/// The one PandaHand, in front of the rows (the seed and the hose take its depth); it starts one unit left
	/// of where it holds the hose in step3. The seed starts kinematic in the hand's place, away from the
	/// drop places.
	private static PandaHand Seeds(out GameObject[] seedlings) {
		GameObject step = Layout.Step("step2", 3, 30f, 0f);
		step.AddComponent<Game4Step2>();
		Layout.Sprite(Layout.Make("Row1", step, 0f, SpotY[0]), "row");
		Layout.Sprite(Layout.Make("Row2", step, 0f, SpotY[3]), "row");
		Layout.Emitter(step, "StarEmiter");
		Layout.Emitter(step, "StarEmiter2");
		PandaHand panda = Layout.PandaHand(step, "PandaHand", -1.1f, -0.6f, 0.3f, 0f, 0f);
		InFront(panda.gameObject);
		GameObject seed = Layout.Touchable(Layout.Make("Seed", step, -1.1f, -0.6f), 0.15f, 0.15f);
		Layout.Sprite(seed, "seed");
		seed.AddComponent<Seed>().pandaHand = panda;
		seed.AddComponent<Drag>();
		seed.AddComponent<Rigidbody>().isKinematic = true;
		GameObject rows = Layout.Make("Seedlings", step, 0f, 0f);
		GameObject places = Layout.Make("DropPlaces", step, 0f, 0f);
		seedlings = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			GameObject seedling = seedlings[i] = Layout.Make("Seedling" + (i + 1), rows, SpotX[i], SpotY[i]);
			Layout.Sprite(seedling, "seedling");
			Layout.Animate(seedling, false, Layout.Clip("seedlinggrow", 0.5f), Layout.Clip("fadeout", 0.5f));
			GameObject place = Layout.Make("DropPlace" + (i + 1), places, SpotX[i], SpotY[i]);
			Layout.Trigger(place, 0.3f, 0.35f);
			seedtarget target = place.AddComponent<seedtarget>();
			Layout.Make("dropPlace", place, 0f, 0f);
			GameObject piles = Layout.Make("dirtpiles", place, 0f, 0f);
			for (int k = 0; k < 2; k++) {
				GameObject dirt = Layout.Make("dirt" + (k + 1), piles, k == 0 ? -0.08f : 0.08f, -0.05f);
				Layout.Sprite(dirt, "dirt");
				dirt.AddComponent<tk2dPropertyAnimator>();
				Layout.Animate(dirt, false, Layout.Clip("dirtfadeout", 0.5f), Layout.Clip("dirtfadein", 0.5f));
			}
			target.dirtpile = piles;
			target.seedling = seedling;
		}
		return panda;
	}

	/// The hose starts below the view; its spray reaches 0.35 above it, so with the barrier at y 0.2 it reaches
	/// the upper row. The mice run in a walled band at the bottom, clear of the drop places and the rows.
	private static void Water(PandaHand hand, GameObject[] seedlings) {
		GameObject step = Layout.Step("step3", 4, 30f, 0f);
		step.AddComponent<Game4Step3>();
		GameObject hose = Layout.Touchable(Layout.Make("hose", step, 0f, -1.5f), 0.2f, 0.3f);
		Layout.Body(hose, true);
		hose.AddComponent<WateringPipe>().hand = hand;
		Layout.Sprite(Layout.Make("sprite", hose, 0f, 0f), "hose");
		Layout.Emitter(hose, "particles");
		Layout.Sound(hose, "SoundWater");
		GameObject spray = Layout.Make("sprayarea", hose, 0f, 0.35f);
		Layout.Trigger(spray, 0.25f, 0.25f);
		spray.AddComponent<WateringArea>();
		GameObject vegetables = Layout.Make("Vegetables", step, 0f, 0f);
		for (int i = 0; i < 6; i++) {
			GameObject vegetable = Vegetable(vegetables, i, SpotX[i], SpotY[i]);
			Layout.Box(vegetable, 0.25f, 0.2f);
			vegetable.GetComponent<VegetableParent>().seedling = seedlings[i];
			Layout.Animate(vegetable, false,
				Layout.Clip("GrowCarrotStep1", 1f, 1f, "Step1AnimFinished"), Layout.Clip("growcarrot", 3f, 3f, "GrowAnimationFinished"),
				Layout.Clip("GrowPotatoStep1", 1f, 1f, "Step1AnimFinished"), Layout.Clip("growpotato", 3f, 3f, "GrowAnimationFinished"));
		}
		Layout.Make("Seedlings", step, 0f, 0f);
		Layout.Emitter(step, "Sparkle").gameObject.AddComponent<AreaSparkle>();
		GameObject mice = Layout.Make("Mice", step, 0f, 0f);
		for (int i = 0; i < 2; i++) {
			GameObject mouse = Layout.Touchable(Layout.Make("Mouse" + (i + 1), mice, i == 0 ? -0.8f : 0.6f, -0.88f), 0.15f, 0.1f);
			Layout.Body(mouse, true);
			tk2dAnimatedSprite run = Layout.AnimatedSprite(mouse, "mouse");
			run.AddClip("Run", 4, 10f, tk2dSpriteAnimationClip.WrapMode.Loop);
			run.AddClip("Smoke", 4, 10f, tk2dSpriteAnimationClip.WrapMode.Once);
			mouse.AddComponent<Mouse>();
		}
		Wall(mice, "topbot", 0f, -0.72f, 2.6f, 0.04f);
		Wall(mice, "topbot", 0f, -1.04f, 2.6f, 0.04f);
		Wall(mice, "sides", -1.27f, -0.88f, 0.04f, 0.4f);
		Wall(mice, "sides", 1.27f, -0.88f, 0.04f, 0.4f);
	}

	private static GameObject InFront(GameObject go) {
		go.transform.localPosition += new Vector3(0f, 0f, -0.5f);
		return go;
	}

	private static void Wall(GameObject parent, string name, float x, float y, float w, float h) {
		GameObject wall = Layout.Make(name, parent, x, y);
		Layout.Trigger(wall, w, h);
		wall.layer = 2;
	}

	/// step4 has its own grown vegetables; the basket stays at scale 0 until the step starts.
	private static void Harvest() {
		GameObject step = Layout.Step("step4", 5, 40f, 0f);
		step.AddComponent<Game4Step4>();
		GameObject basket = Layout.Make("EndSequenceBasket", step, 0.95f, 0.3f);
		Layout.Trigger(basket, 0.5f, 0.35f);
		Layout.Floor(basket, -0.17f, 0.5f, 1f);
		Layout.Sprite(basket, "basket");
		basket.AddComponent<EndSequenceBasket>();
		Layout.Animate(basket, false, Layout.Clip("basketup", 0.5f));
		Layout.Sound(basket, "FruitInBasketSound");
		Layout.Make("animalpoint", basket, 0f, 0.3f);
		GameObject vegetables = Layout.Make("Vegetables", step, 0f, 0f);
		for (int i = 0; i < 6; i++) {
			GameObject vegetable = Vegetable(vegetables, i, -1.1f + 0.3f * i, -0.6f);
			Layout.Box(vegetable, 0.25f, 0.25f);
			vegetable.GetComponent<VegetableParent>().isGrown = true;
			vegetable.AddComponent<Drag>();
			foreach (Transform piece in vegetable.transform) {
				piece.localPosition = new Vector3(0f, 0.05f, 0f);
				Layout.Box(piece.gameObject, 0.12f, 0.2f).enabled = false;
				piece.gameObject.AddComponent<Rigidbody>().isKinematic = true;
			}
		}
	}

	private static GameObject Vegetable(GameObject parent, int i, float x, float y) {
		GameObject vegetable = Layout.Make("Veg" + (i + 1), parent, x, y);
		vegetable.AddComponent<VegetableParent>();
		Layout.Sprite(Layout.Make("Carrot", vegetable, 0f, 0f), "carrot");
		Layout.Sprite(Layout.Make("Potato", vegetable, 0f, 0f), "potato");
		return vegetable;
	}

	/// The "moleup" clip's curve, which the stand-in's clips do not carry: the mole rises from behind the
	/// ground to the top (where MoleOut holds the clip) and sinks back by the clip's end.
	public class MoleRise : MonoBehaviour {
		public const float Down = -0.2f, Up = 0.17f, Top = 0.3f, Length = 0.6f;

		void LateUpdate() {
			AnimationState state = animation["moleup"];
			float risen = Mathf.Clamp01(Mathf.Min(state.time, Length - state.time) / Top);
			transform.localPosition = new Vector3(0f, Down + (Up - Down) * risen, 0f);
		}
	}
}
