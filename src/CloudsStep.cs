/*
 * Runs the rain-cloud step of the farm scene. Start gathers the clouds, plants and scenery
 * children, hides the rainbow, turns off the border colliders and moves each plant of the chosen
 * type to its first placeholder. PrepareStep parks the clouds at their start x, and StartStep
 * flies them to the field. Each cloud that turns dark darkens the farm by one animation segment
 * and grows the plants 1.2 s later. Once every cloud has done so, a timed chain sends the clouds
 * away, brightens the field, shows stars and the rainbow, and finally reports the step complete to
 * GameStepManager.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CloudsStep : MonoBehaviour
{
	private bool stepactive;
	private List<clouds> clouds;
	
	public enum PlantType
	{
		Wheat,
		Corn
	};
	
	public PlantType plantType;
	
	private GameObject background;
	private GameObject darkClouds;
	private int darkcloudsCount;
	private ParticleEmitter starEmiter;
	private GameObject butterfly;
	private List<Wheat> wheats;
	private List<Corn> corns;
	private CloudManagerBehavior cloudManager;
	private GameObject rainbow;

	private AudioSource soundRainBow;
	
	
	void Start()
	{
		cloudManager = FindObjectOfType(typeof(CloudManagerBehavior)) as CloudManagerBehavior;
		this.clouds = new List<clouds>(GetComponentsInChildren<clouds>());
		
		soundRainBow = transform.FindChild("SoundRainbow").audio;
		
		background = transform.Find("background-1").gameObject;
		darkClouds = transform.Find("dark-bg").gameObject;
		starEmiter = transform.Find("StarsEmiter").GetComponent<ParticleEmitter>();
		wheats = new List<Wheat>(GetComponentsInChildren<Wheat>());
		corns = new List<Corn>(GetComponentsInChildren<Corn>());
		rainbow = transform.Find("rainbow").gameObject;
		// An alpha of 0 makes the rainbow start out invisible.
		rainbow.GetComponent<tk2dPropertyAnimator>().color = new Color(255,255,255,0);
		DisableBorders(true);
		PreparePlantType();
	}

	void Update()
	{
	
	}
	
	private void PrepareStep()
	{ 
			foreach (var cloud in clouds) {
				// The cloud's position in the scene becomes its field target. The cloud then moves
				// sideways to its startPosition's x, keeping y and z, so that GoToField can fly it
				// back.
				cloud.SetOnFieldPosition(cloud.transform.position);
				Vector3 tempPos = new Vector3(cloud.startPosition.position.x, cloud.transform.position.y, cloud.transform.position.z);
				cloud.transform.position = tempPos;
			}
			// The borders stay off for 1.5 s while the clouds are being placed, then come back on.
			Invoke("EnableBorders",1.5f);
	}
	
	private void StartStep()
	{
		MoveCloudsToField();
	}
	
	/// <summary>
	/// Only the plants of the selected type are moved to their first placeholder; GrowPlants moves
	/// them the same way one segment further.
	/// </summary>
	private void PreparePlantType()
	{
		if (plantType == PlantType.Wheat)
		{
			
			foreach (var wheat in wheats) {
				
				AnimationStepPlayer animationStepPlayer = wheat.gameObject.GetComponent<AnimationStepPlayer>();
				
				animationStepPlayer.stopAtPlaceholder = true;
				animationStepPlayer.PlayToNextPlaceholder();
				
			}
		}
		else if (plantType == PlantType.Corn)
		{
			foreach (var corn in corns) {
				
				AnimationStepPlayer animationStepPlayer = corn.gameObject.GetComponent<AnimationStepPlayer>();
				
				animationStepPlayer.stopAtPlaceholder = true;
				animationStepPlayer.PlayToNextPlaceholder();
			}
		}
	}
	
	private List<GameObject> GetChildsFrom(string parentObject)
	{
		List<GameObject> result = new List<GameObject>();
		Transform parent = transform.Find(parentObject);
		foreach (Transform child in parent) {
			result.Add(child.gameObject);
		}
		
		return result;
	}
	
	private void MoveCloudsToField()
	{
		foreach (var cloud in clouds) {
			
			cloud.GoToField();
		}
	}
	
	private void EnableBorders()
	{
		DisableBorders(false);
	}
	
	private void DisableBorders(bool disable)
	{
		GameObject border1 = transform.Find("border-1").gameObject;
		GameObject border2 = transform.Find("border-2").gameObject;
		border1.collider.enabled = !disable;
		border2.collider.enabled = !disable;
	}
	
	private void GrowPlants()
	{
		if (plantType == PlantType.Wheat)
		{
			foreach (var wheat in wheats) {
				
				AnimationStepPlayer animationStepPlayer = wheat.gameObject.GetComponent<AnimationStepPlayer>();
				
				animationStepPlayer.stopAtPlaceholder = true;
				animationStepPlayer.PlayToNextPlaceholder();
				
			}
		}
		else if (plantType == PlantType.Corn)
		{
			foreach (var corn in corns) {
				
				AnimationStepPlayer animationStepPlayer = corn.gameObject.GetComponent<AnimationStepPlayer>();
				
				animationStepPlayer.stopAtPlaceholder = true;
				animationStepPlayer.PlayToNextPlaceholder();
			}
		}
	}
	
	public void CloudBecameDark()
	{
		DarkenTheFarm();
		
		// The darkening runs on every call before the count is checked. With 3 clouds, the third
		// call reaches 3 and ends the rain phase; any later call triggers it again.
		darkcloudsCount++;

		if(darkcloudsCount >= clouds.Count)
		{
			OnAllCloudsRaining();
		}
	}
	
	private void OnAllCloudsRaining()
	{
		// Timeline from here: clouds leave at 3 s, the field brightens at 6 s, EndStep runs at 7
		// s, stars stop at 8.5 s and the step completes at 10.5 s.
		Invoke("MoveCloudsAway", 3f);
		// With stopAtPlaceholder cleared, their AnimationPlaceholder calls do nothing, so the
		// segments now playing run on to the end of the clip.
		darkClouds.GetComponent<AnimationStepPlayer>().stopAtPlaceholder = false;
		background.GetComponent<AnimationStepPlayer>().stopAtPlaceholder = false;
		Invoke("EndStep", 7f);
	}
	
	private void DarkenTheFarm()
	{
		darkClouds.GetComponent<AnimationStepPlayer>().PlayToNextPlaceholder();
		background.GetComponent<AnimationStepPlayer>().PlayToNextPlaceholder();
		// Every darkened cloud moves each plant one segment further, so the plants go through as
		// many growth stages as there are clouds.
		Invoke("GrowPlants", 1.2f);
	}

	private void EndStep()
	{
		cloudManager.AfterRain();
		
		starEmiter.emit = true;
		
		ShowRainbow();

		// Stars are emitted for 1.5 s, and the step completes 2 s after they stop.
		Invoke("StopEmitStars", 1.5f);
		Invoke("ToNextStep", 3.5f);
	}
	
	private void ShowRainbow()
	{
		soundRainBow.Play();
		rainbow.animation.Play();
		rainbow.renderer.enabled = true;
	}
	
	private void ToNextStep()
	{
		starEmiter.emit = false;
		// The step manager is looked up at completion time, not cached.
		GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		manager.StepComplete();
	}
	
	private void MoveCloudsAway()
	{
		foreach (var cloud in clouds) {
			
			cloud.MoveAway();
		}
		// The field brightens 3 s after the clouds start leaving, which is when their 3 s exit
		// tween ends.
		Invoke("MakeFarmSunny", 3f);
	}
	
	private void MakeFarmSunny()
	{
		background.animation.Play("fieldbright");
		darkClouds.animation.Play("darkcloudsfadeout");
	}
	
	private void StopEmitStars()
	{
		starEmiter.emit = false;
	}
}
