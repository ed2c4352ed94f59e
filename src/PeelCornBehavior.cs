/*
 * Peels a corn in four sweeps and drops it into the basket. SweepCorn sends DoSweepAction; while
 * peelState is Left, the first two sweeps show leaf1 and leaf2. After a mouse release past stage
 * two, Update switches to Right, so sweeps three and four show leaf3 and leaf4. The fourth sweep
 * detaches leaf4, and one second later the corn falls and shrinks, the corn with the next cornId
 * moves in, the step-4 basket moves under it, and this object is destroyed. When there is no next
 * corn, Game5Step4.NextStep ends the step.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeelCornBehavior : MonoBehaviour {
	private enum PeelState{
		Left,
		Right
	}
	private const int stepId = 4;
	private PeelState peelState;
	private tk2dSprite leaf;
	private tk2dSprite leaf1;
	private tk2dSprite leaf2;
	private tk2dSprite leaf3;
	private tk2dSprite leaf4;
	/// <summary>
	/// Runs from 1 to 5; at 5 the corn is fully peeled and further sweeps match no case.
	/// </summary>
	private int leafStage = 1;
	private tk2dSprite currentVisibleLeaf;
	private Transform leafObj;
	private GameObject corn;
	private List<BasketBehavior> baskets;
	private float miniPeelInterval = 0.001f;
	private Vector3 moveInPos;
	public int cornId;
	private AudioSource soundPeel;
	private AudioSource soundMoveIn;
	// Use this for initialization
	void Start () {
		leaf = transform.FindChild("leaf").GetComponent<tk2dSprite>();
		leaf1 = transform.FindChild("leaf1").GetComponent<tk2dSprite>();
		leaf2 = transform.FindChild("leaf2").GetComponent<tk2dSprite>();
		leaf3 = transform.FindChild("leaf3").GetComponent<tk2dSprite>();
		leaf4 = transform.FindChild("leaf4").GetComponent<tk2dSprite>();
		soundPeel = transform.FindChild("SoundPeelCorn").audio;
		soundMoveIn = transform.FindChild("SoundMoveIn").audio;
		moveInPos = GameObject.Find("PeelCornMovePos").transform.position;
		leafObj = transform.FindChild("leaf4");
		corn = transform.FindChild("Corn").gameObject;
		baskets = new List<BasketBehavior>(FindObjectsOfType( typeof(BasketBehavior) ) as BasketBehavior[]);
		currentVisibleLeaf = leaf;
	}
	
	// Update is called once per frame
	void Update () {
		// The switch to Right needs a release after stage 3 is reached. Until then, a stroke
		// continuing past stage 2 matches no case in the Left branch and does nothing further.
		if(leafStage > 2){
			if(Input.GetMouseButtonUp(0)){
				peelState = PeelState.Right;
			}
		}
	}

	public void DoSweepAction(){
		// Hiding first and re-enabling at the end means a sweep that matches no case leaves the
		// same leaf visible.
		currentVisibleLeaf.renderer.enabled = false;
		if(peelState == PeelState.Left){
			switch(leafStage){
			case 1:
				currentVisibleLeaf = leaf1;
				soundPeel.Play();
				leafStage++;
				break;
			case 2:
				currentVisibleLeaf = leaf2;
				soundPeel.Play();
				leafStage++;
				break;
			}
		}else{
			switch(leafStage){
			case 3:
				currentVisibleLeaf = leaf3;
				soundPeel.Play();
				leafStage++;
				break;
			case 4:
				currentVisibleLeaf = leaf4;
				soundPeel.Play();
				DropLeaf();
				leafStage++;
				break;
			}
		}
		currentVisibleLeaf.renderer.enabled = true;
	}

	private void DropLeaf(){
		// The added Rigidbody lets the leaf fall. Reparenting it to this object's parent keeps it
		// alive when this corn is destroyed one second later; the leaf itself is removed after
		// two.
		leafObj.gameObject.AddComponent<Rigidbody>();
		leafObj.parent = transform.parent;
		Destroy(leafObj.gameObject,2);
		Invoke("DropCornInBasket",1);
	}

	private void DropCornInBasket(){
		corn.AddComponent<Rigidbody>();
		// Reparented so the corn outlives the Destroy at the end of this method.
		corn.transform.parent = transform.parent;
		ChangeCornSmall();
		// Calling this before the Destroy chains the corns by consecutive cornId; for example,
		// corn 2 moves in as corn 1 drops.
		ShowNextCorn(cornId+1);
		// Only the basket whose stepId equals this class's stepId of 4 is moved, to this corn's x.
		BasketBehavior basket = baskets.Find(b => b.stepId == stepId);
		if(basket != null){
			basket.MoveBasketBelowCorn(transform.position.x);
		}
		Destroy(gameObject);
	}

	private void ChangeCornSmall(){
		Vector3 smallScale = new Vector3(0.4f,0.4f,0.4f);
		iTween.ScaleTo(corn, smallScale, 2);
	}

	public void ShowNextCorn(int nextCornId){
		List<PeelCornBehavior> corns = new List<PeelCornBehavior>(FindObjectsOfType( typeof(PeelCornBehavior) ) as PeelCornBehavior[]);
		PeelCornBehavior nextPeelCorn = corns.Find(corn => corn.cornId == nextCornId);
		if(nextPeelCorn != null){
			nextPeelCorn.CornMoveIn();
		}else{
			Game5Step4 step4 = FindObjectOfType( typeof(Game5Step4) ) as Game5Step4;
			step4.NextStep();
		}
	}

	public void CornMoveIn(){
		soundMoveIn.Play();
		iTween.MoveTo(gameObject, moveInPos, 2);
	}
}
