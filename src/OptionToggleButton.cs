/*
 * An on/off switch whose knob slides between its scene position (off) and the "onposition" child
 * (on). Touching it flips the state and tweens the knob over 0.7 s. When the tween finishes,
 * UpdateButton swaps the background sprite and the localised on/off text. Every state change is
 * sent as "OnToggleButton" to the listeners, and the button lists itself first. A toggle made
 * before Start skips the tween, and Start then places the knob directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionToggleButton : MonoBehaviour
{
	private bool on;
	
	private GameObject toggleGO;
	private Vector3 onPosition;
	private Vector3 offPosition;
	List<GameObject> listeners;
	private bool active;
	private tk2dSprite buttonBack;
	private tk2dTextMesh buttonText;
	private string buttonTextOn;
	private string buttonTextOff;

	void Awake()
	{
		listeners = new List<GameObject>();
	}
	
	void Start()
	{
		addExternalListener(this.gameObject);
		buttonBack = transform.FindChild("buttonback").GetComponent<tk2dSprite>();
		buttonText = transform.FindChild("text").GetComponent<tk2dTextMesh>();
		toggleGO = transform.Find("switch").gameObject;
		onPosition = transform.Find("onposition").transform.localPosition;
		// The knob's position as placed in the scene is taken as the off position.
		offPosition = toggleGO.transform.localPosition;
		//to move the button immediately
		Vector3 targetPosition = offPosition;
		if (this.on) targetPosition = onPosition;
		toggleGO.transform.localPosition = targetPosition;
		// Until this point, toggle changes state and notifies listeners but does not animate,
		// because the knob positions aren't known yet.
		active = true;
		// Text and sprite are refreshed right away, which also shows any state set before Start.
		OnLanguage();
		LanguageManager.AddListener(OnLanguage);
	}
	
	private void OnLanguage()
	{
		buttonTextOn = LanguageManager.GetSnippet("on");
		buttonTextOff = LanguageManager.GetSnippet("off");
		UpdateButton();
	}

	void Update()
	{
	}

	private void OnTouch(UnityInputDetectorTouch touch)
	{
		toggle(!on);
	}
	
	public bool isOn()
	{
		return on;
	}
	
	public void toggle (bool _on)
	{
		// Setting the current state again does nothing: no tween and no broadcast.
		if (_on != on) {
			on = _on;
			//animate
			Vector3 targetPosition = offPosition;
			if (on) targetPosition = onPosition;
			object[] tweenHash = new object[] {
            "islocal", true, 
            "time", 0.7f,
            "position", targetPosition,
            "easetype", iTween.EaseType.easeOutCubic,
			"oncomplete", "UpdateButton", "oncompletetarget", gameObject
         };
			// UpdateButton runs only when the tween completes, so the sprite and text change after
			// the knob arrives.
			if (active) iTween.MoveTo(toggleGO, iTween.Hash(tweenHash));			
			//broadcast
			foreach (var go in listeners) {
				Debug.Log("dispatching");
				// DontRequireReceiver stops listeners that lack OnToggleButton, this object
				// included, from raising an error.
				go.SendMessage("OnToggleButton", this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	private void UpdateButton()
	{
		UpdateBack();
		UpdateButtonText();
	}
	
	private void UpdateBack()
	{
		// Builds "buttonOn" or "buttonOff" and looks it up in the current collection.
		string spriteName = "button";
		if (on) {
			spriteName += "On";	
		} else {
			spriteName += "Off";
		}
		int id = buttonBack.GetSpriteIdByName(spriteName);
		buttonBack.SwitchCollectionAndSprite(buttonBack.collection, id);
	}
	
	private void UpdateButtonText()
	{
		if (on) {
			buttonText.text = buttonTextOn;
			buttonText.color = Color.white;
		} else {
			buttonText.text = buttonTextOff;
			buttonText.color = Color.gray;
		}
		buttonText.Commit();	
	}
	
	public void addExternalListener(GameObject go)
	{
		listeners.Add(go);
	}
	
	public void removeExternalListener(GameObject go)
	{
		listeners.Remove(go);
	}
	
	private void OnDestroy()
	{
		// The language callback is removed so that a destroyed button isn't called again.
		LanguageManager.RemoveListener(OnLanguage);
	}
}
