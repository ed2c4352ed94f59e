/*
 * Cycles through a list of string choices. The left and right child buttons step the index with
 * wraparound, and the child text mesh shows the current choice, passed through translationFunction
 * when one is set. Every index change is sent as "OnChoiceBox" to each registered listener. A
 * SetChoice made before Start is stored and applied once the children have been found.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChoiceBox : MonoBehaviour
{
	public List<string> choices;
	
	private List<GameObject> listeners;
	private UnityInputDetectorBehaviour leftButton;
	private UnityInputDetectorBehaviour rightButton;
	private tk2dTextMesh text;
	private int currentIndex = 0;
	private bool inited = false;
	private string choiceOnStart;
	
	public TranslationFunction translationFunction;
	
	void Awake()
	{
		listeners = new List<GameObject>();
	}
	
	void Start ()
	{
		text = transform.Find("text").GetComponent<tk2dTextMesh>();
		leftButton = transform.Find("leftbutton").GetComponent<UnityInputDetectorBehaviour>();
		rightButton = transform.Find("rightbutton").GetComponent<UnityInputDetectorBehaviour>();
		leftButton.addExternalListener(gameObject);
		rightButton.addExternalListener(gameObject);
		inited = true;
		// A choice set before Start takes priority; otherwise the first entry is shown, and an
		// empty list leaves the text untouched.
		if (choiceOnStart != null) {
			SetChoice(choiceOnStart);
		} else {
			if (choices.Count > 0) {
				SetChoice(choices[0]);
			}
		}
	}
	
	void Update ()
	{
	
	}
	
	public void addExternalListener(GameObject go)
	{
		listeners.Add(go);
	}
	
	public void removeExternalListener(GameObject go)
	{
		listeners.Remove(go);
	}
	
	public string GetChoice()
	{
		return choices[currentIndex];
	}
	
	public void SetChoice(string val)
	{
		// The text mesh isn't found until Start, so the value is kept for then; only the last call
		// made before Start is applied.
		if (!inited) {
			choiceOnStart = val;
			return; 
		}
		int i = choices.IndexOf(val);
		Debug.Log("set choice "+val+" "+i);
		// A value not in the list is ignored, and the current index stays as it was.
		if (i > -1) {
			SetIndex(i);	
		}		
	}
	
	public void SetIndex(int newIndex)
	{
		if (newIndex > -1) {
			currentIndex = newIndex;
			if (translationFunction == null) {
				text.text = choices[currentIndex];
			} else {
				text.text = translationFunction(choices[currentIndex]);
			}
			
			text.Commit();
			// Listeners are notified even when the index did not change.
			foreach (var item in listeners) {
				item.SendMessage("OnChoiceBox", this);
			}
		}
		
		
	}

	public int GetIndex()
	{
		return currentIndex;
	}
	
	private void OnTouch(UnityInputDetectorTouch touch)
	{
		int step = 1;
		if (touch.source == leftButton) step = -step;
		int newIndex = currentIndex;
		newIndex += step;
		Debug.Log("OnTouch "+currentIndex+"=>"+newIndex);
		// With three choices, stepping right from index 2 gives 3, which wraps to 0; stepping left
		// from 0 gives -1, which wraps to 2.
		if (newIndex >= choices.Count) {
			newIndex = 0;
		} else if (newIndex < 0) {
			newIndex = choices.Count-1;
		}
		Debug.Log("OnTouch2 "+currentIndex+"=>"+newIndex);
		SetIndex(newIndex);
	}
}
