/*
 * Draws a line that follows the mouse cursor by feeding its world-space position to a
 * VectrosityLineDrawer added in Awake. Settings are copied in Start, so changes made before then
 * still apply.
 */
using UnityEngine;
using System.Collections.Generic;

public class VectrosityMouseLineDrawer : MonoBehaviour
{

	//Public  variables
	public Material material;
	public float lineWidth = 15f;
	public float drawInterval = .1f; //time in seconds between draw calls

	//Private variables
	private VectrosityLineDrawer drawer;
	

	private void Awake() {
		drawer = gameObject.AddComponent<VectrosityLineDrawer>();
	}

	private void Start() {
		drawer.lineInput = new GetLineInput(lineInput);
		drawer.lineWidth = lineWidth;
		drawer.drawInterval = drawInterval;
		drawer.material = material;
	}

	public void SetColor(Color _color) {
		drawer.SetColor(_color);
	}

	private Vector3 lineInput() {
		Vector3 mouseVector = Camera.mainCamera.ScreenToWorldPoint( Input.mousePosition );
		// Pins each point to this object's depth so the line stays in one plane.
		mouseVector.z = transform.position.z;
		return mouseVector;
	}

	public bool IsDrawing() {
		return drawer.IsDrawing();
	}

	public void StartDrawing() {
		drawer.StartDrawing();
	}

	/// <summary>
	/// Returns a copy, or an empty list before any StartDrawing.
	/// </summary>
	public List<Vector3> GetPoints() {
		return drawer.GetPoints();
	}

	public void StopDrawing() {
		drawer.StopDrawing();
	}

	public void Clear() {
		drawer.Clear();
	}

}
