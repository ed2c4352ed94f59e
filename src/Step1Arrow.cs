using UnityEngine;

/// <summary>
/// Shows or hides the child named "arrow"; it starts hidden.
/// </summary>
public class Step1Arrow : MonoBehaviour
{
	Transform arrow;
	// Use this for initialization
	void Start ()
	{
		arrow = transform.Find ("arrow");
		RenderArrowFalse ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void RenderArrowTrue ()
	{
		arrow.renderer.enabled = true;
	}

	public void RenderArrowFalse ()
	{
		arrow.renderer.enabled = false;
	}
}
