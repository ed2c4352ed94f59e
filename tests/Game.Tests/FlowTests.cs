/*
 * Drives the whole program through World, Engine and Pointer: each test starts from World.Fresh,
 * opens the intro with StartToShop, then taps objects by path and runs timed frames before
 * checking the loaded scene, PersistentStorageManager.data and the saved "data" string. Send and
 * EndGame chain into a loop of shop, game and shop again. Their five-second waits assume the
 * Loader has finished by then. Each test ends by requiring Engine.errorCount to be zero.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// The program's flow from the host's start: intro, loader and shop, a delivery sent off to its game with
/// the overlays, bonus games, the home button, and the parents' page settings across a restart.
public class FlowTests {

	/// <summary>
	/// Used both as the tap target and to find the ShopFruitPile whose fruitType must match the
	/// saved delivery.
	/// </summary>
	private const string Pile = "delivery/pandabarrow/pile";

	/// Starts as the host does and waits until the panda has brought the delivery.
	private static void StartToShop() {
		World.Open("intro");
		Engine.RunSeconds(4f);
	}

	/// Touches the pile and waits until the vehicle has left and the Loader has brought the next scene in.
	private static FruitType Send() {
		// Read before the tap, so the value returned is the fruit of the delivery this tap sends.
		FruitType fruit = PersistentStorageManager.data.vehicleFruitType;
		Pointer.Tap(Pile);
		Engine.RunSeconds(5f);
		return fruit;
	}

	/// What the end of a game does: LoadEndScene, which may lead on to a pending fruit's game.
	private static void EndGame() {
		Loader.LoadEndScene();
		Engine.RunSeconds(5f);
	}

	private static bool IsBonus(string scene) {
		return scene == "minigame8lawn" || scene == "minigame10sortingtools";
	}

	/// The music MusicManager started last (objects are found in creation order).
	private static AudioSource NewestMusic() {
		AudioSource newest = null;
		// The last music control found wins, so the result depends on creation order; it stays
		// null if no control has isMusic set.
		foreach (AudioVolumeControl control in (AudioVolumeControl[])Object.FindObjectsOfType(typeof(AudioVolumeControl))) {
			if (control.isMusic) {
				newest = control.audio;
			}
		}
		return newest;
	}

	[Fact]
	public void TheStartReachesTheShopWithTheBeginMusicAndADelivery() {
		World.Fresh();
		StartToShop();

		Assert.Equal("shop", Application.loadedLevelName);
		// The Loader that brought the shop in must be gone once the shop is showing.
		Assert.Null(Object.FindObjectOfType(typeof(Loader)));
		AudioSource music = NewestMusic();
		Assert.Equal("begin", music.clip.name);
		Assert.True(music.isPlaying);
		PersistentData data = PersistentStorageManager.data;
		Assert.True(data.deliveryWaiting);
		Assert.Contains("vehicleFruitType=" + data.vehicleFruitType, PlayerPrefs.GetString("data"));
		Assert.Equal(data.vehicleFruitType, World.Find(Pile).GetComponent<ShopFruitPile>().fruitType);
		// A barrow animation speed of 0 is what the test takes as the panda having stopped with
		// the delivery.
		Assert.Equal(0f, World.Find("delivery/pandabarrow").animation["barrow"].speed);
		Assert.True(World.Find("vehicle/" + data.vehicleAnimalType).activeSelf);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void ADeliverySentOffLoadsItsFruitsGameWithBothOverlaysAndStartsStepOne() {
		World.Fresh();
		StartToShop();
		FruitType fruit = PersistentStorageManager.data.vehicleFruitType;
		AnimalType animal = PersistentStorageManager.data.vehicleAnimalType;

		Pointer.Tap(Pile);
		// One second after the tap the vehicle is loaded but the shop is still the scene; the
		// further four seconds make the same five seconds Send waits.
		Engine.RunSeconds(1f);
		Assert.NotNull(World.Find("vehicle/load/sprite"));
		Assert.Equal("shop", Application.loadedLevelName);
		Engine.RunSeconds(4f);

		// A fresh start always delivers Banana first, which is why minigame2 is the scene expected
		// here.
		Assert.Equal(FruitType.Banana, fruit);
		Assert.Equal("minigame2", Application.loadedLevelName);
		Assert.False(PersistentStorageManager.data.deliveryWaiting);
		Assert.NotNull(GameObject.Find("backbutton/homebutton"));
		Assert.NotNull(Object.FindObjectOfType(typeof(EndSequence)));
		Assert.Null(Object.FindObjectOfType(typeof(Loader)));
		GameStepManager manager = (GameStepManager)Object.FindObjectOfType(typeof(GameStepManager));
		Assert.Equal(fruit, manager.fruitType);
		Assert.Equal(animal, manager.animalType);
		// Picks the GameStepInfo with the lowest id; the main camera standing at that step's
		// camera position shows step one has started.
		GameStepInfo first = null;
		foreach (GameStepInfo step in (GameStepInfo[])Object.FindObjectsOfType(typeof(GameStepInfo))) {
			if (first == null || step.id < first.id) {
				first = step;
			}
		}
		Assert.True(manager.IsReady());
		Assert.Same(manager.camera, Camera.main);
		Assert.Equal(first.camera.transform.position, Camera.main.transform.position);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void OverSixSendsTwoBonusGamesComeEachFollowedByItsFruitsGame() {
		World.Fresh();
		StartToShop();
		List<string> bonus = new List<string>();
		// Six sends; when a bonus scene comes up, one EndGame leads on to the sent fruit's game
		// and a second EndGame returns to the shop.
		for (int i = 0; i < 6; i++) {
			FruitType fruit = Send();
			if (IsBonus(Application.loadedLevelName)) {
				bonus.Add(Application.loadedLevelName);
				EndGame();
			}
			Assert.Equal(Loader.GetSceneForFruit(fruit), Application.loadedLevelName);
			EndGame();
			Assert.Equal("shop", Application.loadedLevelName);
		}
		// Exactly two bonus games must appear, lawn before sorting tools.
		Assert.Equal(new string[] { "minigame8lawn", "minigame10sortingtools" }, bonus);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TheHomeButtonReturnsToTheShopAndDropsThePendingFruit() {
		World.Fresh();
		StartToShop();
		Send();
		// Keeps playing deliveries until one leads to a bonus game, so a fruit is pending when the
		// home button is tapped.
		while (!IsBonus(Application.loadedLevelName)) {
			EndGame();
			Send();
		}

		Pointer.Tap("backbutton/homebutton");
		Engine.RunSeconds(5f);
		Assert.Equal("shop", Application.loadedLevelName);
		// EndGame still ending in the shop shows the pending fruit was dropped rather than loaded.
		EndGame();
		Assert.Equal("shop", Application.loadedLevelName);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TheParentsTogglesSaveAndApplyAtOnceAndAgainAtTheNextStart() {
		World.Fresh();
		StartToShop();
		Pointer.Tap("parentbutton");
		Engine.RunSeconds(3f);
		Assert.Equal("CsParentsPageLandscape", Application.loadedLevelName);
		Assert.Equal("main_scene_banjo", NewestMusic().clip.name);

		// One tap on each toggle turns it off, since all three flags are asserted false right
		// after.
		foreach (string toggle in new string[] { "promotiontoggle", "soundtoggle", "musictoggle" }) {
			Pointer.Tap("parentspage/" + toggle);
		}
		PersistentData data = PersistentStorageManager.data;
		Assert.False(data.showPromotion || data.playSound || data.playMusic);
		// The three settings are saved at once, in this order within the "data" string.
		Assert.Contains("showPromotion=False&showPurchase=True&playSound=False&playMusic=False", PlayerPrefs.GetString("data"));
		Assert.Equal(0f, NewestMusic().volume);
		Pointer.Tap("parentspage/homebutton");
		Engine.RunSeconds(4f);
		Assert.Equal(0f, World.Find("mailbox/Squirrel").audio.volume);

		// After World.Restart the saved settings must be applied without touching the parents'
		// page again.
		World.Restart();
		StartToShop();
		Assert.Equal(0f, NewestMusic().volume);
		Assert.Equal(0f, World.Find("mailbox/Squirrel").audio.volume);
		Pointer.Tap("parentbutton");
		Engine.RunSeconds(3f);
		foreach (string toggle in new string[] { "promotiontoggle", "soundtoggle", "musictoggle" }) {
			GameObject go = World.Find("parentspage/" + toggle);
			Assert.False(go.GetComponent<OptionToggleButton>().isOn());
			// Each toggle's label must show the language snippet for "off", not only its state.
			Assert.Equal(LanguageManager.GetSnippet("off"), go.transform.Find("text").GetComponent<tk2dTextMesh>().text);
		}
		Assert.Equal(0, Engine.errorCount);
	}
}
