/*
 * Records this object's path as a line: Awake adds a VectrosityLineDrawer, copies the settings
 * once and passes it a position callback, and the public methods forward to it.
 */
using UnityEngine;

public partial class VectrosityGameObjectLineDrawer : MonoBehaviour
{

	//Public  variables
	public Material material;
	public float lineWidth = 15f;
	public float drawInterval = .1f; //time in seconds between draw calls

	//Private variables
	private VectrosityLineDrawer drawer;
	

	private void Awake() {
		drawer = gameObject.AddComponent<VectrosityLineDrawer>();

		drawer.lineInput = new GetLineInput(lineInput);
		drawer.lineWidth = lineWidth;
		drawer.drawInterval = drawInterval;
		drawer.material = material;
	}

	public void SetColor(Color _color) {
		drawer.SetColor(_color);
	}

	/// <summary>
	/// Polled only while drawing, once per elapsed drawInterval.
	/// </summary>
	private Vector3 lineInput() {
		return transform.position;
	}

	public void StartDrawing() {
		drawer.StartDrawing();
	}
	public void StopDrawing() {
		drawer.StopDrawing();
	}
	public void Clear() {
		drawer.Clear();
	}

}
