// Stand-in for Vectrosity's static Vector class (the older static API for lines). Global
// namespace, as VectorLine.
using UnityEngine;

public static class Vector {
	// Removes the line and sets the reference to null; a null line is allowed.
	public static void DestroyLine(ref VectorLine line) {
		VectorLine.Destroy(ref line);
	}

	// Sets how a line's texture repeats along it; nothing is drawn, so there is nothing to keep.
	public static void SetTextureScale(VectorLine line, float textureScale) {
	}

	public static void DrawLine3D(VectorLine line) {
		line.Draw3D();
	}
}
