/*
 * Shows an expansion-file status message. Start returns straight away while NeedOBBDownload
 * returns false.
 */
using UnityEngine;

public class OBBStatus : MonoBehaviour {
	private tk2dTextMesh text;

	void Start () {
		if(!NeedOBBDownload()) return;
		Debug.Log("OBBStatus start, obb needed");
		LanguageManager.Load(Application.systemLanguage);
		
		text = transform.Find("text").GetComponent<tk2dTextMesh>();
		
		string storageDirectory = null;
		
		string textToShow = LanguageManager.GetSnippet("obbdownloading");
		
		
		// Because storageDirectory stays null, the no-external-storage snippet replaces the
		// downloading text.
		if(storageDirectory == null) {
			textToShow = LanguageManager.GetSnippet("obbnoextstorage");
		} else {
			
			Debug.Log("OBBStatus calling fetchOBB");
		}
		
		text.text = textToShow;
		text.Commit();
	}
	
	public static bool NeedOBBDownload() {
		return false;
	}
}
