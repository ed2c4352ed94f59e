using UnityEngine;

/// <summary>
/// Runs the shop: picks the delivery (a saved one first), shows its animal on the vehicle, has
/// ShopDelivery bring the fruit in once the loader's cover is gone, and sends the fruit off to its
/// game when the vehicle has left. Also answers the parents' button and the cross-promotion.
/// </summary>
public class ShopManager : MonoBehaviour {
	private static bool hasBeenRun;
	
	/// <summary>
	/// One for the session, because every FruitSelector starts a new round of fruit.
	/// </summary>
	private static FruitSelector selector;
	
	private FruitType fruit;
	private AnimalType animal;
	private bool delivered;
	private ScreenPromotionScript promotion;
	private CsVeggieConnector connector;
	
	/// <summary>
	/// Static, because the music for the shop is picked before the shop scene exists.
	/// </summary>
	public static bool HasBeenRun(){
		return hasBeenRun;
	}
	
	void Start(){
		hasBeenRun = true;
		connector = new CsVeggieConnector();
		
		ChooseDelivery();
		ShowAnimal(UnityObjectHelper.FindObjectByType<ShopVehicle>());
		
		UnityObjectHelper.FindObjectByType<ParentButton>().AddEventListener(gameObject);
		promotion = UnityObjectHelper.FindObjectByType<ScreenPromotionScript>();
		promotion.AddEventListener(gameObject);
		// The animator itself checks whether promotion is allowed.
		UnityObjectHelper.FindObjectByType<ScreenPromotionAnimator>().AnimateOnceAfterPictureIsLoaded();
	}
	
	void Update(){
		// Delivered from Update, once ShopDelivery.Start has run and the loader's cover is gone.
		if(!delivered && FindObjectOfType(typeof(Loader)) == null){
			delivered = true;
			UnityObjectHelper.FindObjectByType<ShopDelivery>().Deliver(fruit);
		}
	}
	
	/// <summary>
	/// A saved delivery is taken back and dropped from this round; otherwise the next fruit and a
	/// random animal are drawn and saved as waiting.
	/// </summary>
	private void ChooseDelivery(){
		if(selector == null) selector = new FruitSelector();
		PersistentData data = PersistentStorageManager.data;
		if(data.deliveryWaiting){
			fruit = data.vehicleFruitType;
			animal = data.vehicleAnimalType;
			selector.RemoveFromThisRound(fruit);
		}
		else{
			fruit = selector.GetNext();
			animal = (AnimalType)Random.Range((int)AnimalType.Bear, (int)AnimalType.Raccoon + 1);
			data.vehicleFruitType = fruit;
			data.vehicleAnimalType = animal;
			data.deliveryWaiting = true;
			PersistentStorageManager.Save();
		}
	}
	
	/// <summary>
	/// Only the vehicle's ShopAnimal child named after the animal stays active.
	/// </summary>
	private void ShowAnimal(ShopVehicle vehicle){
		foreach(ShopAnimal shopAnimal in vehicle.GetComponentsInChildren<ShopAnimal>(true)){
			shopAnimal.gameObject.SetActive(shopAnimal.name == animal.ToString());
		}
	}
	
	/// <summary>
	/// Called by ShopVehicle when it has driven off: the saved delivery is cleared and the fruit's
	/// game loads, with the bonus-game draw allowed.
	/// </summary>
	public void VehicleLeft(){
		PersistentData data = PersistentStorageManager.data;
		data.deliveryWaiting = false;
		data.vehicleFruitType = FruitType.None;
		data.vehicleAnimalType = AnimalType.None;
		PersistentStorageManager.Save();
		Loader.LoadGameForFruit(fruit, animal, true);
	}
	
	void OnParentsButtonPressed(){
		// Ignored while a loader is still up, so a second loader can't start.
		if(FindObjectOfType(typeof(Loader)) != null) return;
		connector.OpenParentsPageLandscape();
	}
	
	void OnCrosspromotionPressed(){
		promotion.OpenUrlLink();
	}
}
