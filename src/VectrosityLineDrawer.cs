using UnityEngine;
using System.Collections.Generic;

public class VectrosityLineDrawer : MonoBehaviour
{
	
	//Public  variables
	public GetLineInput lineInput;
	public float lineWidth = 15f;
	public float drawInterval = .1f; //time in seconds between draw calls
	public Material material;

	//Private variables
	private bool drawing;
	private float minDrawDistance = 0.01f; //Every cycle a check is done to see whether it has overstepped the drawInterval. To make sure that when the player is standing still the line doesnt become to long, some distance checks are required.
	private float lastDrawTime;
	
	List<Vector3> points;
	VectorLine lineGraphic;
	Color color = Color.white;

	void Start() {
	}
	
	void Update()
	{
		if( drawing )
		{
			// Uses unscaled real time, so points keep being sampled while Time.timeScale is zero.
			if(Time.realtimeSinceStartup - lastDrawTime  > drawInterval)
			{
				lastDrawTime = Time.realtimeSinceStartup;
				
				Vector3 newVector = lineInput();
				// Every point is flattened onto this object's z, so distances and the line ignore
				// the input's depth.
				newVector.z = transform.position.z;
				
				// The first point is always kept; later ones only when at least minDrawDistance
				// from the last.
				if(points.Count == 0)
					AddPoint(newVector);
				else{
					Vector3 lastVector = points[points.Count-1];
					if(Vector3.Distance(newVector, lastVector) >= minDrawDistance)
						AddPoint(newVector);
				}
			}
		}
	}

	public List<Vector3> GetPoints() {
		if (points == null) {
			return new List<Vector3>();
		} else {
			// Returns a copy, so callers cannot alter the live point list.
			return new List<Vector3>(points);
		}
	}
	public bool IsDrawing() {
		return drawing;
	}

	public void StartDrawing() {
		// Restarting discards the previous point list; the previous line graphic stays until the
		// next second point replaces it.
		points = new List<Vector3>();
		drawing = true;
	}
	public void StopDrawing() {
		drawing = false;
	}

	public void Clear() {
		if( lineGraphic != null )
			Vector.DestroyLine(ref lineGraphic);
	}

	public void DrawPoints(List<Vector3> points) {
		// Nothing is drawn until at least two points exist and the line graphic has been created.
		if( points != null && points.Count > 1 )
		if( lineGraphic != null )
		{
			List<Vector3> drawPoints = new List<Vector3>(points);
			Color[] colors = new Color[drawPoints.Count];
			for( int i = 0; i < colors.Length; i++ ) {
				colors[i] = color;
			}
			lineGraphic.lineColors = colors;
			lineGraphic.Resize(drawPoints.ToArray());
			Vector.SetTextureScale(lineGraphic, 1);
			Vector.DrawLine3D(lineGraphic);
		}
	}

	public void SetColor(Color _color) {
		color = _color;
		DrawPoints(points);
	}

	void AddPoint(Vector3 point) {
		points.Add(point);
		// The line graphic needs two points, so it is built only when the second point arrives.
		if( points.Count == 2 ) {
			Clear();
			lineGraphic = new VectorLine(string.Empty, points.ToArray(), material, lineWidth, LineType.Continuous, Joins.Fill);
		}
		DrawPoints(points);
	}

	void OnDestroy() {
		Vector.DestroyLine(ref lineGraphic);
	}

}
