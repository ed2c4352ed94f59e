using UnityEngine;

/// <summary>
/// The delivery vehicle. The pile lands on its "load" child; Leave drives it off and then tells
/// ShopManager.
/// </summary>
public class ShopVehicle : MonoBehaviour {
	public Transform GetLoadTransform(){
		return transform.Find("load");
	}
	
	public void Leave(){
		iTweenParams param = new iTweenParams();
		param.position = transform.position + new Vector3(20f, 0f, 0f);
		param.time = 2f;
		param.easeType = iTween.EaseType.easeInQuad;
		param.onComplete = "OnLeft";
		param.onCompleteTarget = gameObject;
		iTween.MoveTo(gameObject, param.ToHash());
	}
	
	void OnLeft(){
		UnityObjectHelper.FindObjectByType<ShopManager>().VehicleLeft();
	}
}
