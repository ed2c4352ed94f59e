using UnityEngine;

/// <summary>
/// An image that a tool wipes away, like grass under the mower or a field under the rake. A grid
/// of cells covers the renderer's world bounds in x and y, read at each cut so the grid moves with
/// the object; a cut clears the cells under a round brush.
/// </summary>
public class CutOutImage : MonoBehaviour {
	private const int Columns = 32;
	private const int Rows = 32;
	/// <summary>
	/// Brush radius in world units.
	/// </summary>
	public float brushRadius = 0.15f;

	private bool[,] cleared = new bool[Columns, Rows];
	private int clearedCount = 0;

	/// <summary>
	/// Clears the cells whose centre lies within the brush around the point, and the cell the
	/// point is in. Returns how many were cleared now; 0 when the point is off the image or
	/// everything there is already gone.
	/// </summary>
	public int CutOutAt(Vector3 world) {
		Bounds bounds = renderer.bounds;
		float cellWidth = bounds.size.x / Columns;
		float cellHeight = bounds.size.y / Rows;
		int pointColumn = Mathf.FloorToInt((world.x - bounds.min.x) / cellWidth);
		int pointRow = Mathf.FloorToInt((world.y - bounds.min.y) / cellHeight);

		int count = 0;
		for (int column = 0; column < Columns; column++) {
			for (int row = 0; row < Rows; row++) {
				if (cleared[column, row]) continue;
				float dx = bounds.min.x + (column + 0.5f) * cellWidth - world.x;
				float dy = bounds.min.y + (row + 0.5f) * cellHeight - world.y;
				bool underBrush = dx * dx + dy * dy <= brushRadius * brushRadius;
				if (underBrush || (column == pointColumn && row == pointRow)) {
					cleared[column, row] = true;
					count++;
				}
			}
		}
		clearedCount += count;
		return count;
	}

	/// <summary>
	/// The share of the image left, from 1 (untouched) to 0 (all cut).
	/// </summary>
	public float GetRemainingPercentage() {
		return 1f - (float)clearedCount / (Columns * Rows);
	}
}
