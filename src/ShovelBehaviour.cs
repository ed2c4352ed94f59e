/*
 * Drives a shovel that digs two holes in turn. The first touch tweens it to the start of the
 * current hole's drag sequence and shows the panda hand; later touches begin a drag in which
 * Update moves the shovel with the pointer while the GameObjectDragSequence judges the path. A
 * failed path or a release resets the dig and tweens back. A completed path tweens to the dump
 * target and plays the dump animation, whose completion leads to End, which advances theHoleIndex
 * and either sets up the next hole or finishes with DigFinished.
 */
using UnityEngine;

public class ShovelBehaviour : MonoBehaviour
{

	Game3Step1 game3Step1;
	/// <summary>
	/// Starts at 1, and SetSequence only handles 1 and 2; End adds one after each dump, so 3 means
	/// both holes are done.
	/// </summary>
	int theHoleIndex = 1;						//哪一个holeSequence的输入
	const int HOLECOUNT = 2;					//共有0、1两个洞
	const int SHOWSANDINDEX = 3;				//sand显示开始的图片位置（index以0为起始）

	GameObjectDragSequence sequence, sequence1, sequence2;

	HoleBehaviour hole;
	GameObject hole1, hole2;
	PandaHand pandaHand;
	Transform scoopSand;
	ParticleEmitter mudEmitter;
	AudioSource digHoleSound;

	bool isTakeShovel = false;
	/// <summary>
	/// Cleared on the first touch, so pandaHand.Take runs at most once.
	/// </summary>
	bool pandaHandCanShow = true;

	bool isDragging;

	tk2dAnimatedSprite animatedSprite;
	// Use this for initialization
	void Start ()
	{	
		game3Step1 = GameObject.FindObjectOfType(typeof(Game3Step1)) as Game3Step1;
		hole1 = GameObject.Find ("Step1/Holes/hole1");
		hole2 = GameObject.Find ("Step1/Holes/hole2");
		sequence1 = hole1.transform.Find ("shovelsequence").GetComponent<GameObjectDragSequence>();
		sequence2 = hole2.transform.Find ("shovelsequence").GetComponent<GameObjectDragSequence>();
		pandaHand = GameObject.Find ("Step1/PandaHand").GetComponent<PandaHand>();
		animatedSprite = transform.Find ("AnimatedSprite").GetComponent<tk2dAnimatedSprite>();
		animatedSprite.renderer.enabled = false;
		scoopSand = transform.Find ("sand");
		digHoleSound = transform.Find ("DigHoleSound").GetComponent<AudioSource>();
		scoopSand.renderer.enabled = false;
		mudEmitter = GetComponentInChildren<ParticleEmitter>();
		mudEmitter.emit = false;
		// Has to follow the hole1 and hole2 lookups above, since it reads both.
		SetSequence ();
	}

	void SetSequence(){
		if(theHoleIndex == 1){			//1
			sequence = sequence1;
			hole = hole1.GetComponent<HoleBehaviour>();
		}else if(theHoleIndex == 2){	//2
			sequence = sequence2;
			hole = hole2.GetComponent<HoleBehaviour>();
		}
	}
		
	// Update is called once per frame
	void Update ()
	{	
		if (isDragging){			//如果拖动
			if(sequence.IsSequenceFailed()){			//如果失败
				ResetWhileDig();							//复位
				TweenToStart();					
			}else if(sequence.IsSequenceCompleted()){	//如果完成
				isDragging = false;
				hole.AppearHole();								//出现(实际是由尺寸为1变成0.1）
				TweenToTarget();
			}else{
				Vector3 worldpos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);			//通过屏幕坐标到世界坐标的变换决定了物体的位置
				worldpos.z = transform.position.z;
				transform.position = worldpos;
				// Sand shows once the current object sits at index SHOWSANDINDEX (3) or later, the
				// fourth object; comparing with the renderer first makes AppearHole and the mud
				// burst happen only when the state flips, not every frame.
				bool showSand = sequence.sequence.IndexOf(sequence.GetCurrentGameObject()) >= SHOWSANDINDEX;
				if(scoopSand.renderer.enabled != showSand){
					scoopSand.renderer.enabled = showSand;
					hole.AppearHole();
					
					if(showSand){
						mudEmitter.Emit();
					}
				}
			}
		}
	}

	void OnTouch(UnityInputDetectorTouch touch){
		if(!isTakeShovel){
			if(pandaHandCanShow){
				TweenToStart();
				pandaHand.Take();
				pandaHandCanShow = false;
			}
		}else{
			// The shovel already sits at the sequence start here, so checking begins and its
			// collider goes off for the length of the drag.
			sequence.StartChecking();
			collider.enabled = false;
			isDragging = true;
		}
	}

	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch){
		if(isDragging){
			ResetWhileDig();
			TweenToStart();
		}

	}

	void TweenToStart (){		//移动到SEQUENCE的初始位置
		// The collider stays off during the move; iTween calls OnTween when it arrives, which
		// turns it back on, so the shovel can only be touched once in place.
		collider.enabled = false;
		isTakeShovel = true;
		// Target is the sequence's first object, with z kept at the shovel's own depth so the move
		// is only in x and y.
		Vector3 fromPoint = sequence.sequence[0].transform.position;
		//先将 fromPoint 的 Z 设置为与铲子相等
		fromPoint.z = transform.position.z;
		object[] tweenArgs = new object[]{"position", fromPoint, "time", 0.7f, "oncomplete", "OnTween", "oncompletetarget", gameObject};
		iTween.MoveTo(this.gameObject, iTween.Hash(tweenArgs));
	}

	void OnTween(){
		collider.enabled = true;
	}

	void ResetWhileDig (){		//中途拖动错误的时候复位方法
		sequence.StopChecking();
		isDragging = false;
		collider.enabled = false;
		scoopSand.renderer.enabled = false;
		hole.DisAppearHole ();
	}
	
	void TweenToTarget (){		//移动到扔沙子的地方
		Vector3 target = transform.Find ("dumptarget").position;
		target.z = transform.position.z;
		Debug.Log("Tweening to Target");
		
		
		object[] tweenArgs = new object[] {"position", target, "speed", 1.5f, 
				 "easetype", "linear", "oncomplete", "DumpEarth", "oncompletetarget", gameObject};
		iTween.MoveTo (gameObject, iTween.Hash (tweenArgs));
	}

	void DumpEarth(){	//扔沙子
		Debug.Log("1");
		scoopSand.renderer.enabled = false;
		animatedSprite.renderer.enabled = true;
		animatedSprite.Play ();
		Debug.Log ("Dumping Earth");
		animatedSprite.animationCompleteDelegate = PileSize;		//动画到帧数尾端的时候会执行Size方法
	}

	void PileSize (tk2dAnimatedSprite sprite, int clipId){		//扔完沙子后初始化
		animatedSprite.Stop();
		animatedSprite.renderer.enabled = false;
		particleEmitter.emit = false;
		Debug.Log ("theHoleIndex = " + theHoleIndex);

		// End moves on to the next hole (and the shovel to its start) or finishes the dig.
		End();
	}

	/// <summary>
	/// Runs after each dump; once the index passes 2 the shovel slides away and Game3Step1 is told
	/// digging is done.
	/// </summary>
	void End (){			//最后
		digHoleSound.Play();
		isDragging = false;
		isTakeShovel = false;
		sequence.StopChecking();
		hole.AppearPile();
		scoopSand.renderer.enabled = false;
		Debug.Log ("sequence complete");
		Debug.Log("extents " + collider.bounds.extents.x * 2.5f);
		hole.AppearEmitters();
		
		// Example: after the first dump 1 becomes 2, so SetSequence selects hole2's sequence and
		// the shovel returns to its start; after the second, 3 is above HOLECOUNT.
		theHoleIndex ++;
		if(theHoleIndex > HOLECOUNT){
			collider.enabled = false;
			iTween.MoveTo(gameObject, iTween.Hash("x", 3, 
			                                      "islocal", true,
				                                  "easetype", iTween.EaseType.linear,
				                                  "time", 2.0f));
			game3Step1.DigFinished();
			return;
		}
		SetSequence ();
		collider.enabled = true;
		// TweenToStart switches the collider off again until the move ends, so the enable just
		// above holds only until this call.
		TweenToStart ();
	}
}
