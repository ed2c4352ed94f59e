/*
 * Runs the seed-planting step: the panda hand offers a seed, the player drops it, and each planted
 * seed is counted until there is one per seedling. Start gathers the dirt rows, star emitters,
 * seed, seedlings and dirt piles from named children and hides the seedlings. GiveSeed puts the
 * seed back on the hand. SeedPlanted either gives another seed or ends the step, which sweeps the
 * hand away, hides the rows, plays the pile animations and then reports to GameStepManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game4Step2 : MonoBehaviour {
	public bool waiting;
	public List<GameObject> seeds = new List<GameObject>();
	
	private int listCount;
	
	private List<GameObject> seedlings;
    private List<GameObject> dirtrows = new List<GameObject>();
	private List<GameObject> dirtpiles;
	
	private bool stepactive = false;
	private ParticleEmitter starEmiter;
    private ParticleEmitter starEmiter2;
	
    private PandaHand pandaHand;
	
    private GameObject seed;
	private int seedsPlanted = 0;
	
	// Use this for initialization
	void Start () {		
		GameObject row1 = transform.Find("Row1").gameObject;
        GameObject row2 = transform.Find("Row2").gameObject;
        dirtrows.Add(row1);
        dirtrows.Add(row2);
		
		pandaHand = FindObjectOfType(typeof(PandaHand)) as PandaHand;
		
		starEmiter = transform.Find("StarEmiter").GetComponent<ParticleEmitter>();
        starEmiter2 = transform.Find("StarEmiter2").GetComponent<ParticleEmitter>();
	
		seed = transform.Find("Seed").gameObject;
		
		seedlings = GetChildsFrom("Seedlings");
		// Dirt piles are the grandchildren under a "dirtpiles" child of each DropPlaces child; a
		// DropPlaces child without one makes Find return null and Start throw.
		dirtpiles = GetDirtpilesFrom("DropPlaces");
	
        Vector3 scale = new Vector3(0.0f, 0.0f, 1.0f);
		foreach(GameObject seedling in seedlings) {
			seedling.transform.localScale = scale;
		}
		
		// Until this is set, GiveSeed does nothing.
		stepactive = true;
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void PrepareStep() {		
		GiveSeed();
	}
	
	void StartStep() {
		
	}
	
	void EndStep() {		
		// Piles start clearing after 1 s and the manager hears at 2.6 s, which leaves 1.6 s for
		// the hide animations.
		Invoke("HideAllDirtPiles", 1.0f);
		Invoke("ToNextStep", 2.6f);
	}
	
	void ToNextStep () {
        GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		manager.StepComplete();
    }
	
	public void GiveSeed() {
		if (!stepactive) {
			return;
		}
	
		// GiveSeed also runs when a dropped seed falls below y = -6, so it restores the collider
		// and kinematic state each time.
		if (!seed.collider.enabled) {
			seed.collider.enabled = true;
		}
		
		pandaHand.Show(seed);
		seed.GetComponent<Seed>().SetSeedIsOnPandaHand();
	}
	
	private List<GameObject> GetChildsFrom(string parentObjectName) {
		List<GameObject> childs = new List<GameObject>();
		Transform parentObject = transform.Find(parentObjectName).transform;
		foreach (Transform child in parentObject) {
			childs.Add(child.gameObject);
		}
		return childs;
	}
	
	private List<GameObject> GetChildsFromObject(GameObject parentObject) {
		List<GameObject> childs = new List<GameObject>();
		Transform parentTransformObject = parentObject.transform;
		foreach (Transform child in parentTransformObject) {
			childs.Add(child.gameObject);
		}
		return childs;
	}
	
	private List<GameObject> GetDirtpilesFrom(string parentObjectName) {
		List<GameObject> childs = new List<GameObject>();
		Transform parentObject = transform.Find(parentObjectName).transform;
		foreach (Transform child in parentObject) {
			GameObject dirtspiles = child.Find("dirtpiles").gameObject;
			Debug.Log("child: " + dirtspiles.ToString());
			
			List<GameObject> childOfChilds = GetChildsFromObject(dirtspiles);
			childs.AddRange(childOfChilds);
		}
		return childs;
	}
	
	/// <summary>
	/// Sweeps the panda hand one unit to the right over half a second, collapses the dirt rows to
	/// zero scale and plays each pile's default animation.
	/// </summary>
	private void HideAllDirtPiles() {
        PandaHandAway();
        HideDirtRows();
		foreach(GameObject pile in dirtpiles) {
			pile.animation.Play();
		}
	}
	
    private void HideDirtRows() {
        Vector3 scale = new Vector3(0.0f, 0.0f, 1.0f);
        foreach (GameObject row in dirtrows) {
            row.transform.localScale = scale;
        }
    }
    
	public void FadeInDirts(GameObject _pile) {
		Debug.Log("FadeInDirts called");
        List<GameObject> dirts = GetChildsFromObject(_pile);
        foreach (GameObject dirt in dirts) {
            dirt.animation.Play("dirtfadein");
        }
    }
	
    public void PandaHandAway() {
        iTween.MoveBy(pandaHand.gameObject, iTween.Hash("amount", Vector3.right, "time", 0.5f));
    }
    
	public void EmitJumpingStars(Vector3 emiterPosition) {
		emiterPosition.z = starEmiter.transform.position.z;
		starEmiter.transform.position = emiterPosition;
		starEmiter.Emit();
	}
	
	public void EmitStars(Vector3 emiterPosition) {
		emiterPosition.z = starEmiter2.transform.position.z;
		starEmiter2.transform.position = emiterPosition;
		starEmiter2.Emit();
	}
	
	public void SeedPlanted() {
		seedsPlanted += 1;
		// With three seedlings, the third call ends the step; an empty Seedlings parent ends it on
		// the first call.
		if (seedsPlanted >= seedlings.Count) {
			seed.renderer.enabled = false;
			stepactive = false;
            EndStep();
		}
		else {
			GiveSeed();
		}
	}
}
