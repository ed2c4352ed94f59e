/*
 * A one-shot timer. StartTimer sets a deadline seconds after Time.time and is ignored while
 * already counting. On the first frame past that deadline, Update sends OnTimerTimout to
 * timeoutReceiver and stops counting; StopTimer cancels without sending.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	public GameObject timeoutReceiver;
	
	Time startTime;
	float timeoutTime;
	
	bool isCounting = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void StartTimer (float seconds) {
		if (isCounting) {
			return;
		}
		
		timeoutTime = Time.time + seconds;
		
		isCounting = true;
	}
	
	public void StopTimer () {
		isCounting = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!isCounting) {
			return;
		}
		
		if (Time.time > timeoutTime) {
			isCounting = false;
			timeoutReceiver.SendMessage("OnTimerTimout");
		}
	}
}
