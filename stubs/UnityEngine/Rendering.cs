// Stand-in for Unity's rendering classes (UnityEngine): Renderer, MeshRenderer, ParticleRenderer, Material,
// Texture, Texture2D, TextureFormat, Mesh and MeshFilter. State only: nothing is drawn. A renderer
// keeps its enabled flag and materials, and its bounds come from its transform (position and lossy scale).
using System;

namespace UnityEngine {

	public class Renderer : Component {

		private bool enabledFlag = true;
		private Material shared;
		// True once `material` handed out (or was given) a material of this renderer's own.
		private bool ownMaterial;

		public bool enabled {
			get { return enabledFlag; }
			set { enabledFlag = value; }
		}

		/// The renderer's own material: the first read copies the shared one, as in Unity.
		public Material material {
			get {
				if (!ownMaterial) {
					shared = shared == null ? new Material("Default-Diffuse") : new Material(shared);
					shared.name = shared.name + " (Instance)";
					ownMaterial = true;
				}
				return shared;
			}
			set {
				shared = value;
				ownMaterial = true;
			}
		}

		public Material sharedMaterial {
			get { return shared; }
			set {
				shared = value;
				ownMaterial = false;
			}
		}

		/// An axis-aligned box at the transform's position, as large as its lossy scale (a unit quad).
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		internal override void EngineCopied(Component original) {
			// A copy shares the material asset until it asks for its own.
			ownMaterial = false;
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class ParticleRenderer : Renderer {
	}

	public class Material : Object {

		private Vector2 scale = Vector2.one;

		public Color color { get; set; }
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }

		public Vector2 mainTextureScale {
			get { return scale; }
			set { scale = value; }
		}

		/// Unity 4 makes a material from shader source; here the source is only kept as the name.
		public Material(string contents) {
			name = contents;
			color = Color.white;
		}

		public Material(Material source) {
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}
	}

	public class Texture : Object {

		internal int w;

		public virtual int width {
			get { return w; }
		}
	}

	public enum TextureFormat {
		RGBA32 = 4
	}

	public class Texture2D : Texture {

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			w = width;
		}
	}

	public class Mesh : Object {

		public Vector3[] vertices { get; set; }
		public Color[] colors { get; set; }
		public int[] triangles { get; set; }

		public Mesh() {
			vertices = new Vector3[0];
			colors = new Color[0];
			triangles = new int[0];
		}

		internal Mesh Copy() {
			Mesh copy = new Mesh();
			copy.name = name;
			copy.vertices = (Vector3[])vertices.Clone();
			copy.colors = (Color[])colors.Clone();
			copy.triangles = (int[])triangles.Clone();
			return copy;
		}
	}

	public class MeshFilter : Component {

		private Mesh shared;
		// True once `mesh` handed out (or was given) a mesh of this filter's own.
		private bool ownMesh;

		/// The filter's own mesh: the first read copies the shared one, as in Unity.
		public Mesh mesh {
			get {
				if (!ownMesh) {
					shared = shared == null ? new Mesh() : shared.Copy();
					ownMesh = true;
				}
				return shared;
			}
			set {
				shared = value;
				ownMesh = true;
			}
		}

		public Mesh sharedMesh {
			get { return shared; }
			set {
				shared = value;
				ownMesh = false;
			}
		}

		internal override void EngineCopied(Component original) {
			ownMesh = false;
		}
	}
}
