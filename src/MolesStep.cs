/*
 * Runs the whack-a-mole step on a timer that fires at random intervals of 0.1 to 1.7 seconds. Each
 * tick either finishes the step once enough moles are caught or pops out another mole while there
 * is room on the field. Mole objects report back through MoleTouched and MoleWentBackToHole to
 * keep the field count right. Finishing hides all moles, plays each hole's animation, sparkles and
 * tells GameStepManager after three seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class MolesStep : MonoBehaviour {
	private const float CastingTimeMin = 0.1f;
	private const float CastingTimeMax = 1.7f;

	public int molesToKill;
	public int maxMolesOnField;
	
	private List<GameObject> moles;
	private List<GameObject> holes;
	
	private int molesKilled;
	private int molesOnField;
	
	private enum GameState { NotRunning, Running, Complited };
	private GameState state;
	
	private Timer timer;
	private ParticleEmitter emiter;
	
	private AreaSparkle areaSparkle;
	
	void Start() {
		timer = FindObjectOfType(typeof(Timer)) as Timer;
		emiter = transform.Find("MoleStar").GetComponent<ParticleEmitter>();
		areaSparkle = GetComponentInChildren<AreaSparkle>();
		// Both lists come from the children of "holes" in the same order; every hole needs a
		// "Mole" child.
		moles = FindMolesFromHoles("holes");
		holes = GetChildsFrom("holes");
	}
	
	void PrepareStep() {
		
	}
	
	void StartStep() {
		state = GameState.Running;
		Invoke("OnTimerTimout", Random.Range(CastingTimeMin, CastingTimeMax));
	}
		
	void Update () {
	}
	
	private List<GameObject> FindMolesFromHoles(string gameObjectName) {
		List<GameObject> foundMoles = new List<GameObject>();
		
		Transform parentObject = transform.Find(gameObjectName);
		foreach (Transform hole in parentObject) {
			GameObject mole = hole.FindChild("Mole").gameObject;
			foundMoles.Add(mole);
		}
		return foundMoles;
	}
	
	private List<GameObject> GetChildsFrom(string parentObjectName) {
		List<GameObject> childs = new List<GameObject>();
		Transform parentObject = transform.FindChild(parentObjectName).transform;
		foreach (Transform child in parentObject) {
			childs.Add(child.gameObject);
		}
		return childs;
	}
	
	void OnTimerTimout() {
		if (state != GameState.Running) {
			return;
		}
		
		if (molesKilled >= molesToKill) {
			StepComplited();
		}
		else if (molesOnField < maxMolesOnField && molesKilled+molesOnField < molesToKill) {
			PopMoleOut();
		}
		
		// After StepComplited, the state check above returns before this line is reached, which
		// ends the timer chain.
		Invoke("OnTimerTimout", Random.Range(CastingTimeMin, CastingTimeMax));
	}
	
	void PopMoleOut() {
		int randomMole = 0;
		Mole mole;
		
		// This draws again until it lands on a mole that is not outside.
		do {
			randomMole = RandomMoleIndex();
			mole = moles[randomMole].transform.GetComponent<Mole>();
		} while (mole.IsMoleOutside());
		
		// A dizzy mole refuses to jump, and then the field count stays unchanged.
		if (mole.JumpOut()) {
			molesOnField += 1;
		}
	}
	
	int RandomMoleIndex () {
		return Mathf2.BetterRandomInt(0, moles.Count-1);
	}
	
	public void MoleTouched(GameObject mole) {
		Debug.Log("Decrease moles count");
		molesOnField -= 1;
		molesKilled += 1;
		
		EmitStars(mole.transform.position);
	}
	
	void EmitStars(Vector3 pos) {
		pos.z = emiter.transform.position.z;
		// Stars appear 0.4 units above the caught mole.
		pos.y += 0.4f;
		emiter.transform.position = pos;
		emiter.Emit();
	}
	
	public void MoleWentBackToHole() {
		molesOnField -= 1;
	}
	
	void StepComplited() {
		Debug.Log("Step finished!");
		state = GameState.Complited;

		HideTheMoles();
		
		EmitEndStar();
		
		Invoke("ToNextStep", 3.0f);
	}
	
	private void HideTheMoles() {
		foreach (GameObject hole in holes) {
			hole.transform.Find("Mole").localScale = Vector3.zero;
			hole.animation.Play();
		}
	}
	
	void ToNextStep () {
        GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		manager.StepComplete();
    }
	
	void EmitEndStar () {
		areaSparkle.Sparkle();
	}
}
