/*
 * Routes every scene change through a loading screen. Static Load methods store the target in
 * nextScene and additively load the loader scene, whose Loader plays a cover animation that calls
 * back into OnAnimatedIn and OnAnimatedOut. Between those callbacks, Update steps through a state
 * machine: load an empty scene, then the target, then the back button and end sequence overlays
 * for game scenes, then wait for tk2d texture loaders. The static fields hold the request, the
 * shared step manager and the fruit to continue to after a special game, so they outlive each
 * loader instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Loader : MonoBehaviour
{
	private enum State{
		AnimatingIn, LoadingEmpty, LoadingScene, LoadingAtlases, LoadingOverlay, AnimatingOut
	};
	private const int AmountNormalGames = 6;
	
	
	
	private State state = State.AnimatingIn;
	private GameObject animationGO;
	
	/// <summary>
	/// Set only by game-scene loads and cleared in OnAnimatedOut; while it is set, further game
	/// loads return at once.
	/// </summary>
	private static bool loading;
	private tk2dTextureLoader atlasLoader;
	private List<AudioVolumeControl> musics;
	
	private static string nextScene = null;
	private static GameStepManager stepManager;
	private static bool loadingGameScene = false;
	
	private static RandomList<SpecialGame> specialGameList;
	
	public static void LoadOBB()
	{
		nextScene = "obb";
		LoadScene();
	}
	
	public static void LoadEndScene()
	{

		LoadShop(true);
	}
	
	public static void LoadIntro()
	{
		nextScene = "intro";
		
		LoadScene();
	}
	public static void LoadParentsPage()
	{
		nextScene = "CsParentsPageLandscape";
		LoadScene();
	}
	
	/// <summary>
	/// Remembered when a special game takes a fruit game's place, so the next LoadShop(true) sends
	/// the player on to that fruit game instead of the shop.
	/// </summary>
	private static FruitType continueToFruit = FruitType.None;
	private static AnimalType continueToAnimal = AnimalType.None;
	public static void LoadShop(bool allowSpecialRedirect)
	{
		// With a pending fruit and a redirect allowed, the fruit game loads with specials turned
		// off, so it cannot redirect again; in both cases the pending values are cleared.
		if(continueToFruit != FruitType.None){
			if(allowSpecialRedirect)
			LoadGameForFruit(continueToFruit, continueToAnimal, false);
			
			continueToFruit = FruitType.None;
			continueToAnimal = AnimalType.None;
			
			if(!allowSpecialRedirect)
			{
			nextScene = "shop";
			LoadScene();
			}
		}
		else{
			nextScene = "shop";
			LoadScene();
		}
	}
	private static void CreateStepManager(){
		if(stepManager == null){
			GameObject go = new GameObject();
			go.name = "stepmanager";
			
			stepManager = go.AddComponent<GameStepManager>();
			DontDestroyOnLoad(go);
		}
	}
	public static void LoadToolGame()
	{
		if (loading) return;
		
		CreateStepManager();
		loadingGameScene = true;
		loading = true;
		stepManager.fruitType = FruitType.None;
		
		nextScene = "minigame10sortingtools";
		LoadScene();
	}
	public static void LoadLawnGame()
	{
		if (loading) return;

		CreateStepManager();
		loadingGameScene = true;
		loading = true;
		stepManager.fruitType = FruitType.None;
		
		nextScene = "minigame8lawn";
		LoadScene();
	}
	
	public static void LoadGameForFruit(FruitType fruitType, AnimalType animal, bool allowSpecial)
	{
		if (loading) return;
		
		
		
		// Built once from Lawn and Tools, padded with None up to AmountNormalGames, so it has six
		// entries and four of them are None.
		if(specialGameList == null)
		{
			List<SpecialGame> gamesList = new List<SpecialGame>();
			
			gamesList.Add(SpecialGame.Lawn);
			gamesList.Add(SpecialGame.Tools);
			
			while(gamesList.Count < AmountNormalGames)gamesList.Add(SpecialGame.None);
			specialGameList = new RandomList<SpecialGame>(gamesList);
		}
		
		SpecialGame specialGame = SpecialGame.None;
		
		if(allowSpecial)
			specialGame = specialGameList.GetAny();
		if(specialGame != SpecialGame.None)
		{
			switch(specialGame)
			{
				case SpecialGame.Lawn:
					LoadLawnGame();
					break;
				case SpecialGame.Tools:
					LoadToolGame();
					break;
			}
			// Stored after the special load so that LoadShop can continue to this fruit once the
			// special game ends.
			continueToFruit = fruitType;
			continueToAnimal = animal;
		}
		else
		{
			CreateStepManager();
			loadingGameScene = true;
			loading = true;
			stepManager.animalType = animal;
			stepManager.fruitType = fruitType;
		
		
			nextScene = GetSceneForFruit(fruitType);
			LoadScene();
		}
	}
	

	/// <summary>
	/// Any fruit without a mapped scene, None included, gives an empty string.
	/// </summary>
	public static string GetSceneForFruit(FruitType fruitType)
	{
		string result = string.Empty;
		switch(fruitType)
		{
			case FruitType.Banana:
			case FruitType.Coconut:
			case FruitType.Apple:
			case FruitType.Orange:
				result = "minigame2";
				break;
			case FruitType.Tomato:
				result = "minigame3";
				break;
			case FruitType.BlueBerry:
			case FruitType.RaspBerry:
			case FruitType.StrawBerry:
				result = "minigame1fetchseeds";
				break;
			case FruitType.Carrot:
			case FruitType.Potato:
				result = "minigame4carrots";
				break;
			case FruitType.Corn:
				result = "minigame5cron";
				break;
			case FruitType.Wheat:
				result = "minigame6";
				break;
			default:
				result = string.Empty;
				break;
		}
		return result;
	}
	
	public static int GetNumberOfNormalFruitGames()
	{
		return 5;
	}
	
	
	/// <summary>
	/// The loader scene is added on top of the current one, and its Loader's Start carries on the
	/// sequence.
	/// </summary>
	private static void LoadScene()
	{
		
		Application.LoadLevelAdditive("loader");
   
	}
	
	private void Start()
	{
		Camera camera = this.transform.Find("loadercamera").camera;
		UnityInputDetectorBehaviour.SetCamera(camera);
		DontDestroyOnLoad(this.gameObject);
		
		state = State.AnimatingIn;
		animationGO = this.transform.Find("LoadingScreen").gameObject;
		
		
		
		animationGO.animation.Play();
		animationGO.animation.Sample();
	}

	
	private void OnAnimatedIn()
	{
		// Freezing the animation keeps the screen covered during loading. Music for the target
		// starts here, and loading the empty scene non-additively drops the old scene while this
		// object survives.
		AnimationHelper.SetPlaySpeed(animationGO.animation, 0f);
		state = State.LoadingEmpty;
		MusicManager.StartMusicFor(nextScene);
		
		Application.LoadLevel("empty");
	}
	
	
	private void OnAnimatedOut()
	{
		// Clearing the flags lets the next game load get past the loading guard.
		Destroy(this.gameObject);
		loading = false; 
		loadingGameScene = false;
	}
	

	
	private void Update()
	{
		switch(state)
		{
		// Once the empty scene is in, the target is requested. The step manager's view is turned
		// off for any target, but it is reset and moved to its first step only for game scenes.
		case State.LoadingEmpty:
					if(!Application.isLoadingLevel) {
						state = State.LoadingScene;
						Application.LoadLevel(nextScene);
						
						if(stepManager != null)
						{
							stepManager.DisableView();
						
							if(loadingGameScene)
							{
								stepManager.Reset();
								stepManager.StepComplete();
							}
						}
					}
			break;
		case State.LoadingScene:
			if(!Application.isLoadingLevel) {
					state = State.LoadingOverlay;
					if(loadingGameScene){
						Application.LoadLevelAdditive("backbutton");
						Application.LoadLevelAdditive("endsequence");
						
					}
			}
			break;
		case State.LoadingOverlay:
			if(!Application.isLoadingLevel) {
				state = State.LoadingAtlases;
			}
			break;
		case State.LoadingAtlases:
			// Only the first loader found is cached; after that, every loader in the scene must
			// report done. If there is none, the screen animates out at once.
			if(atlasLoader == null){
				atlasLoader = FindObjectOfType(typeof(tk2dTextureLoader)) as tk2dTextureLoader;
				if (atlasLoader == null) {
					state = State.AnimatingOut;
					AnimationHelper.SetPlaySpeed(animationGO.animation, 1f);
				}
			}
			else{
				tk2dTextureLoader[] atlasLoaders = FindObjectsOfType(typeof(tk2dTextureLoader)) as tk2dTextureLoader[];
				bool loaded = true;
				foreach (var loader in atlasLoaders)
				{
					if (!loader.isDoneLoading())
					{
						loaded = false;
					}
				}
				if (loaded)
				{
					state = State.AnimatingOut;
					AnimationHelper.SetPlaySpeed(animationGO.animation, 1f);
				}
			}
				break;
		}
	}
	
	/// <summary>
	/// True from a game-scene request until the loading screen has animated out.
	/// </summary>
	public static bool isLoading()
	{
		return loading;
	}
	
	public static string GetCurrentScene()
	{
	
		return nextScene;
	}
}
