/*
 * Draws a vertical two-colour gradient, in edit mode as well as play mode. Start builds a quad 200
 * units wide and 2.4 tall, with topColor on the upper vertices and bottomColor on the lower ones.
 * The quad uses a vertex-colour, alpha-blended material. Update rewrites the vertex colours
 * whenever either colour differs from the one captured at Start.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class GradientBackground : MonoBehaviour
{
	
	public const float Height = 1.2f;

	public Color topColor = Color.blue;
	public Color bottomColor = Color.white;
	
	private Color prevTopColor;
	private Color prevBottomColor;
	private MeshFilter filter;

	void Start()
	{
		// Any exception thrown while adding the mesh components is ignored, and the MeshFilter
		// found below is used.
		try {
			gameObject.AddComponent<MeshFilter>();
			gameObject.AddComponent<MeshRenderer>();
		} catch (System.Exception) {
			
		}
		this.prevTopColor = this.topColor;
		this.prevBottomColor = this.bottomColor;
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] {
				new Vector3(-100, Height, 1), 
				new Vector3(100, Height, 1), 
				new Vector3(-100, -Height, 1), 
				new Vector3(100, -Height, 1)
			};
		mesh.colors = new Color[] {
				topColor, 
				topColor, 
				bottomColor, 
				bottomColor
			};
		// Two triangles cover the quad: top-left, top-right, bottom-left, then top-right,
		// bottom-right, bottom-left.
		mesh.triangles = new int[] {0, 1, 2, 1, 3, 2};
		Material mtl = new Material ("Shader \"Vertex Color Only\"{Subshader{Blend SrcAlpha OneMinusSrcAlpha \n" + 
				"BindChannels{Bind \"vertex\", vertex Bind \"color\", color}Pass{}}}");
		this.filter = this.GetComponent<MeshFilter> ();
		this.filter.mesh = mesh;
		this.renderer.material = mtl;
	}

	void Update()
	{
	
		// The stored previous colours are never updated here, so after any change the colours are
		// rewritten every frame.
		if (this.prevTopColor != this.topColor || this.prevBottomColor != this.bottomColor) {
			// Update the mesh
			Mesh mesh = this.filter.sharedMesh;
			mesh.colors = new Color[] {
				topColor,
				topColor,
				bottomColor,
				bottomColor
			};
			this.filter.sharedMesh = mesh;
		}
	}
}
