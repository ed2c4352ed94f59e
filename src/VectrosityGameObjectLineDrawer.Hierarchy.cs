using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Draws one Vectrosity line through the positions of every descendant and then this object,
/// skipping descendants that carry their own drawer.
/// </summary>
public partial class VectrosityGameObjectLineDrawer : MonoBehaviour {
	public bool pauseDrawing = false;
	public bool drawImmediately = false;
	public bool looped = true;
	public Color color = Color.green;
	
	private VectorLine vectorLine;

	// Use this for initialization
	void Start () {
		UpdateLine();
		if (drawImmediately) {
			StartHierarchyLine();
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (vectorLine != null) {
			int linePointIndex = 0;
			
			// Draw my children lines
			List<Transform> transformList = new List<Transform>();
			GetAllChildTransforms(gameObject, ref transformList);
			foreach (Transform child in transformList) {
				// Every transform here is a descendant, so a subtree holding another drawer is
				// skipped and the point count stays in step with GetNumberOfChildTransforms.
				if (child.gameObject == this.gameObject || child.gameObject.GetComponentInChildren<VectrosityGameObjectLineDrawer>() != null) { // Exception: GetAllChildTransforms() accidentally returns this.gameObject as one of children, so it needs to be cancelled
					continue;
				}
				if (child.gameObject.GetComponent<VectrosityGameObjectLineDrawer>() != null) { // If the child corresponding to the transform has a line,
					child.gameObject.GetComponent<VectrosityGameObjectLineDrawer>().pauseDrawing = false; // the child will have responsibility to draw its line. So the attempt to control it from this class is canceled.
					continue;
				}
				
				// Points are only refreshed each frame; the array is sized when the line is
				// created, so children added later need StartHierarchyLine to rebuild it.
				vectorLine.points3[linePointIndex] = child.position;
				linePointIndex++;
			}
			
			// Draw the line from me to my children when needed
			if (!pauseDrawing) {
				VectorLineDrawBeforeStarting(false);
			}
		}
	}
	
	public void SetHierarchyColor(Color newColor) {
		vectorLine.SetColor(newColor);
	}
	
	public void UpdateLine() {
		if (vectorLine != null) {
			// Runs before any line exists when called from Start, so there it does nothing.
			vectorLine.points3 = new Vector3[10];
		}
	}
	
	// Stop the Vectrosity line
	public void StopHierarchyLine() {
		if (vectorLine != null) {
			VectorLineStop();
		}
		UpdateLine();
	}
	
	// Initiate the Vectrosity line
	// NOTE: Updates the line
	public void StartHierarchyLine() {
		VectorLineDrawBeforeStarting(true);
	}
	
	void VectorLineStop() {
		VectorLine.Destroy(ref vectorLine);
	}
	
	void VectorLineDrawBeforeStarting(bool needsStopping) {
		// A rebuild resizes the point array to the current count of descendants plus one slot for
		// this object.
		if (vectorLine == null || needsStopping) {
			VectorLineStop(); // Stop the line
		
			// Create a new line
			int countChild = GetNumberOfChildTransforms(gameObject) + 1; // +1: Add the number of mine and all my children
			vectorLine = new VectorLine("GameObjectLine", new Vector3[countChild], null, 3.0F);
		}
		
		// For each child, draw a line from me to the child
		int linePointIndex = 0;
		List<Transform> transformList = new List<Transform>();
		GetAllChildTransforms(gameObject, ref transformList);
		foreach (Transform child in transformList) {
			if (child.gameObject == this.gameObject || child.gameObject.GetComponentInChildren<VectrosityGameObjectLineDrawer>() != null) { // Exception: GetAllChildTransforms() accidentally returns this.gameObject as one of children, so it needs to be cancelled
				continue;
			}
			if (child.gameObject.GetComponent<VectrosityGameObjectLineDrawer>() != null) { // If the child corresponding to the transform has a line,
				child.gameObject.GetComponent<VectrosityGameObjectLineDrawer>().pauseDrawing = false; // the child will have responsibility to draw its line. So the attempt to control it from this class is canceled.
				continue;
			}
			
			vectorLine.points3[linePointIndex] = child.position;
			linePointIndex++;
		}
		
		// Update the line
		vectorLine.points3[linePointIndex] = gameObject.transform.position; // Add mine
		vectorLine.color = color;
		vectorLine.Draw3D(); // Draw the updated line
	}
	
	// Retrieve the number of children
	int GetNumberOfChildTransforms(GameObject gameObject) {
		// Obtain all the children from the specified GameObject
		List<Transform> transformList = new List<Transform>();
		GetAllChildTransforms(gameObject, ref transformList);
		
		// Return the number of children
		int countChild = 0;
		foreach (Transform child in transformList) {
			if (child.gameObject == this.gameObject || child.gameObject.GetComponentInChildren<VectrosityGameObjectLineDrawer>() != null) { // Exception: GetAllChildTransforms() accidentally returns this.gameObject as one of children, so it needs to be cancelled
				continue;
			}
			
			countChild++;
		}
		return countChild;
	}
	
	// Find all the children from the specified GameObject, through the recursive method
	void GetAllChildTransforms(GameObject gameObject, ref List<Transform> transformList) {
		if (gameObject == null) {
			return;
		}
		
		// Add children as separate lists to the argument
		foreach (Transform transform in gameObject.GetComponentsInChildren<Transform>().Where(x => (x.transform.parent == gameObject.transform))) { // Cancel the child grandchildren by dividing them into lists
			transformList.Add(transform);
			GetAllChildTransforms(transform.gameObject, ref transformList);
		}
	}
}
