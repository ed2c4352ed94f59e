// Stand-in for Vectrosity's VectorLine: a named line through 3D points, with one colour or a colour
// a segment. Nothing is drawn; the line keeps its points and colours. In the global namespace, as
// in the Vectrosity the game was written against (its files import no Vectrosity namespace).
using UnityEngine;

public class VectorLine {
	public string name;

	private Vector3[] m_points3;
	private Color m_color = Color.white;
	private Color[] m_lineColors;

	public VectorLine(string name, Vector3[] points, Material material, float width)
		: this(name, points, material, width, LineType.Continuous, Joins.Fill) {
	}

	public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType, Joins joins) {
		this.name = name;
		m_points3 = points;
	}

	public Vector3[] points3 {
		get { return m_points3; }
		set { m_points3 = value; }
	}

	// Setting it colours every segment.
	public Color color {
		get { return m_color; }
		set { SetColor(value); }
	}

	// One colour a segment.
	public Color[] lineColors {
		get { return m_lineColors; }
		set { m_lineColors = value; }
	}

	public void SetColor(Color newColor) {
		m_color = newColor;
		if (m_lineColors != null) {
			for (int i = 0; i < m_lineColors.Length; i++) m_lineColors[i] = newColor;
		}
	}

	// The line now runs through these points.
	public void Resize(Vector3[] newPoints) {
		m_points3 = newPoints;
	}

	// Draws the line in world space in Vectrosity; nothing is drawn here.
	public void Draw3D() {
	}

	// Removes the line; the reference is set to null. A null line is allowed.
	public static void Destroy(ref VectorLine line) {
		line = null;
	}
}
