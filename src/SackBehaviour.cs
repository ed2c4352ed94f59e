using UnityEngine;


/// <summary>
/// Handles the seed sack in Game6Step2. The first touch hands the rake back and tilts the sack.
/// While dragged, the sack follows the pointer, emits seeds and loops its sound. Each wheat
/// collider it enters is reported to GrowWheat. MoveTo ends the interaction.
/// </summary>
public class SackBehaviour : MonoBehaviour {
	Game6Step2 step2;
	
	Transform myTrans;
	
	ParticleEmitter seedEmitter;
	
	public GameObject seedPrefab;
	
	AudioSource plantSeedBagSound;
	
	bool isTakeRake=false;
	
	bool isDragging = false;
	// Use this for initialization
	void Start () {
		myTrans = transform;
		
		step2 = (FindObjectOfType(typeof(Game6Step2)) as Game6Step2);
		
		
		plantSeedBagSound = transform.Find("PlantSeedBagSound").GetComponent<AudioSource>();//找到并赋值音效
		
		seedEmitter = GetComponentInChildren<ParticleEmitter>();
		seedEmitter.emit = false;
		// Registers this object with the seedCollider's ColliderEventListener.
		transform.Find("seedCollider").GetComponent<ColliderEventListener>().AddEventListener(gameObject);
	}
	
	void OnTriggerEnter(Collider c) {
		// Builds a path such as "Row1/Wheat3" for GrowWheat. That method ignores wheat that has
		// already grown, so repeated hits do no harm.
		string path = c.transform.parent.name+"/"+c.transform.name;
		step2.GrowWheat(path);
	}
	
	// Update is called once per frame
	void Update () {
		if(isDragging) {
			Vector3 newPosition = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			// Keeps the sack's own depth instead of the camera's.
			newPosition.z = myTrans.position.z;
			
			myTrans.position = newPosition;
			if(!plantSeedBagSound.isPlaying)//若播放一次已完成并且正在拖拉中，那么再次循环播放
			{
				plantSeedBagSound.Play();
			}
		}
	}
	
	void OnTouch(UnityInputDetectorTouch touch) {
		isDragging = true;
		seedEmitter.emit = true;
		// isTakeRake makes the rake handover and the tilt happen only on the first touch.
		if(!isTakeRake) {
			step2.TakedTheRake();
			MoveToCenter();
		}
		isTakeRake=true;
		
	}
	
	void OnTouchReleaseAnywhere (UnityInputDetectorTouch touch) {
		if(isDragging) {
			isDragging = false;
			seedEmitter.emit = false;
			plantSeedBagSound.Stop();//松开后立即停止
		}
	}
	void MoveToCenter() {
		// Rotates to local z 120 degrees over one second.
		iTween.RotateTo(gameObject, iTween.Hash("z", 120f, "time", 1f, "islocal", true));
	}
	void MoveComplete() {
	}
	public void MoveTo(Vector3 position) {
		plantSeedBagSound.Stop();
		seedEmitter.emit = false;
		position.z = transform.position.z;
		isDragging = false;
		// Turning off input handling stops any new touches from starting a drag while the sack
		// leaves.
		GetComponent<UnityInputDetectorBehaviour>().enabled = false;
		iTweenParams par = new iTweenParams();
		par.position = position;
		par.time = 1f;
		par.easeType = iTween.EaseType.easeInCubic;
		
		iTween.MoveTo(gameObject, par.ToHash());
	}
}
