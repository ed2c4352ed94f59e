/*
 * Handles the lawn mower. MoveIn plays its entry animation. While the mower is touched, Update
 * cuts the CutOutImage at the mowpoint child every frame and throws grass particles. Releasing the
 * touch switches to the stopped sound. MoveTo ends mowing for good and tweens the mower away.
 */
using UnityEngine;

public class LawnMower : MonoBehaviour {
public Texture2D cutMask;

GameObject point;
bool mowing;

CutOutImage field;

ParticleEmitter[] grass;

Vector3 oldposition;
AudioSource Scut;//声明音效变量
AudioSource soundMowerStopped; 
bool allowMow=true;
void Start () {
	oldposition = transform.position;
	point = transform.Find ("mowpoint").gameObject;
	field = FindObjectOfType (typeof(CutOutImage)) as CutOutImage;
	grass = GetComponentsInChildren<ParticleEmitter> ();
	Scut=GameObject.Find("Scut").GetComponent<AudioSource>();//找到并赋值
	soundMowerStopped = GameObject.Find ("SoundMowerStopped").audio;
	foreach (ParticleEmitter p in grass) {
		p.particleEmitter.emit = false;
	}
}

public void MoveIn() {
	animation.Play ();
}

public void MoveTo(Vector3 position) {
	Scut.Stop();//收割完成停止音效
	soundMowerStopped.Stop(); 
	// Clearing allowMow makes later touches ignored, so mowing can't restart.
	allowMow=false;
	GetComponent<Drag> ().enabled = false;
	mowing = false;

	iTweenParams par = new iTweenParams();
	par.time = 1f;
	par.delay = 1f;
	par.easeType = iTween.EaseType.easeInCubic;
	par.position = position;

	iTween.MoveTo (gameObject,par.ToHash());
}

void Update () {
	if(mowing) {
		// CutOutAt returns how many cells were cut. Grass flies only when something was cut, with
		// two particles per emitter each frame.
		int cutCells = field.CutOutAt (point.transform.position);
		
		if(cutCells > 0) {
			foreach(ParticleEmitter grassEmitter in grass) {
				grassEmitter.particleEmitter.Emit (2);
			}
		}
		
		oldposition = transform.position;
	}
}

void OnTouch(UnityInputDetectorTouch touch) {
	if(!allowMow) return;
	// Stops the entry animation so it no longer moves the mower while it is dragged.
	animation.Stop ();
	
	soundMowerStopped.Stop();
	Scut.audio.Play();//收割时音效打开
	mowing = true;
}

void OnTouchRelease(UnityInputDetectorTouch touch) {
	Scut.audio.Pause();//松开时暂停音效
	soundMowerStopped.Play();
	mowing = false;
}
}
