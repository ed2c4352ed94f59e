/*
 * Ties the parents-page toggles to saved settings. Start finds each toggle by object name,
 * registers this object as a listener and sets the toggle from the stored value. OnToggleButton
 * writes a changed value back and saves it. For sound and music it also sets the volume to 1 when
 * on and 0 when off.
 */
using UnityEngine;

public class ParentsPageManager: MonoBehaviour
{
	
	private OptionToggleButton showPurchaseToggle;
	private OptionToggleButton showPromotionToggle;
	private OptionToggleButton soundToggle;
	private OptionToggleButton musicToggle;
	private ChoiceBox choiceBox;
	
	void Awake()
	{
		LanguageManager.Load(PersistentStorageManager.data.language);	
	}

	void Start()
	{
		//Prepare the parental settings
		LanguageManager.Load(PersistentStorageManager.data.language);
		showPromotionToggle = prepareToggle("promotiontoggle", PersistentStorageManager.data.showPromotion);
		soundToggle = prepareToggle("soundtoggle", PersistentStorageManager.data.playSound);
		musicToggle = prepareToggle("musictoggle", PersistentStorageManager.data.playMusic);
	}
	
	
	private OptionToggleButton prepareToggle(string goName, bool val)
	{
		OptionToggleButton toggle = GameObject.Find(goName).GetComponent<OptionToggleButton>();
		toggle.addExternalListener(gameObject);
		// The field for this toggle is assigned only after this method returns. So a broadcast
		// from this initial toggle matches no branch in OnToggleButton, and nothing is saved again
		// at startup.
		toggle.toggle(val);
		return toggle;
	}

	void Update()
	{
	}
	
	private void OnToggleButton(OptionToggleButton button)
	{
		Debug.Log("receive dispatch");
		// Each toggle is identified by reference against the stored fields; a button that matches
		// none is ignored.
		if (button == showPurchaseToggle) {
			PersistentStorageManager.data.showPurchase = button.isOn();
			PersistentStorageManager.Save();
		} else if (button == showPromotionToggle) {
			PersistentStorageManager.data.showPromotion = button.isOn();
			PersistentStorageManager.Save();
		} else if (button == soundToggle) {
			PersistentStorageManager.data.playSound = button.isOn();
			PersistentStorageManager.Save();
			AudioVolumeControl.SetSoundVolume((button.isOn()?1:0));
		} else if (button == musicToggle) {
			PersistentStorageManager.data.playMusic = button.isOn();
			PersistentStorageManager.Save();
			AudioVolumeControl.SetMusicVolume((button.isOn()?1:0));
		}
	}
}
