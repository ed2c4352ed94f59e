/*
 * Follows a tear across three trigger points and steps the package-open image as it goes. The
 * first point touched, open-1 or open-3, sets the direction and shows image 2 or 5; open-2 then
 * shows 3 or 6; reaching the opposite end shows 4 or 7 and calls FinishedOpen, which plays the
 * sound, sparkles and tells the CutLine and Game1Step1 that the step is done.
 */
using UnityEngine;

public class OpenerTrigger : MonoBehaviour
{
	private Game1Step1 step;
	private GameObject openPoint1, openPoint2, openPoint3;
	private bool startedToOpen;
	private bool openFromLeftToRight = true;
	private int stepCount;
	private AreaSparkle sparkle;
	private AudioSource ripsound;
	
	void Start()
	{
		sparkle = transform.Find("sparkle").GetComponent<AreaSparkle>();
		step = FindObjectOfType(typeof(Game1Step1)) as Game1Step1;
		ripsound = GameObject.Find("sound09").GetComponent<AudioSource>();
		
		openPoint1 = GameObject.Find("open-1");
		openPoint2 = GameObject.Find("open-2");
		openPoint3 = GameObject.Find("open-3");
	}

	void Update() {}

	void OnTriggerEnter(Collider other)
	{
		// GameObject.ToString gives the object's name and type, so any object with the same name
		// as open-1 matches, not only that instance.
		if (other.gameObject.ToString() == openPoint1.ToString()) {
			if (!startedToOpen) {
				startedToOpen = true;
				openFromLeftToRight = true;
				step.ChangePackageOpenImageStep(2);
				stepCount++;
				
				ripsound.audio.Play();
			}
			else if (startedToOpen && stepCount == 2 && !openFromLeftToRight) {
				step.ChangePackageOpenImageStep(7);
				FinishedOpen();
			}
		}
		
		if (other.gameObject.ToString() == openPoint2.ToString()) {
			if (!startedToOpen) return;
			// The middle point counts only once, while the count is 1; later entries at open-2 are
			// ignored.
			if (stepCount != 1) return;
			
			if (openFromLeftToRight) {
				step.ChangePackageOpenImageStep(3);
				ripsound.audio.Play();
				stepCount++;
			}
			else {
				step.ChangePackageOpenImageStep(6);
				ripsound.audio.Play();
				stepCount++;
			}
		}
		
		if (other.gameObject.ToString() == openPoint3.ToString()) {
			if (!startedToOpen) {
				startedToOpen = true;
				openFromLeftToRight = false;
				step.ChangePackageOpenImageStep(5);
				stepCount++;
				
				ripsound.audio.Play();
			}
			else if (startedToOpen && stepCount >= 2 && openFromLeftToRight) {
				step.ChangePackageOpenImageStep(4);
				FinishedOpen();
			}
		}
	}
	
	void FinishedOpen()
	{
		ripsound.audio.Play();
		Sparkle();
		
		CutLine cl = FindObjectOfType(typeof(CutLine)) as CutLine;
		cl.DragSequenceComplited();
		step.StepComplited();
	}
	
	void Sparkle()
	{
		sparkle.Sparkle();
	}
}
