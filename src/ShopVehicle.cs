using UnityEngine;

/// <summary>
/// The delivery vehicle. The pile lands on its "load" child; Leave drives it off and then tells
/// ShopManager, once.
/// </summary>
public class ShopVehicle : MonoBehaviour {
	public Vector3 leaveOffset = new Vector3(20f, 0f, 0f);
	public float leaveTime = 2f;
	
	private bool leaving;
	
	public Transform GetLoadTransform(){
		return transform.Find("load");
	}
	
	public void Leave(){
		if(leaving) return;
		leaving = true;
		iTweenParams param = new iTweenParams();
		param.position = transform.position + leaveOffset;
		param.time = leaveTime;
		param.easeType = iTween.EaseType.easeInQuad;
		param.onComplete = "OnLeft";
		param.onCompleteTarget = gameObject;
		iTween.MoveTo(gameObject, param.ToHash());
	}
	
	void OnLeft(){
		UnityObjectHelper.FindObjectByType<ShopManager>().VehicleLeft();
	}
}
