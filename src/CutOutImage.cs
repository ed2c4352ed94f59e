using UnityEngine;

/// <summary>
/// An image that a tool wipes away, like grass under the mower or a field under the rake. A grid
/// of cells covers the object's bounds (its renderer's, else its collider's) in x and y; a cut
/// clears the cells under a round brush.
/// </summary>
public class CutOutImage : MonoBehaviour {
	public int columns = 32;
	public int rows = 32;
	/// <summary>
	/// Brush radius in world units.
	/// </summary>
	public float brushRadius = 0.15f;

	private bool[,] cleared;
	private int clearedCount = 0;

	/// <summary>
	/// Clears the cells whose centre lies within the brush around the point, and the cell the
	/// point is in. Returns how many were cleared now; 0 when the point is off the image or
	/// everything there is already gone.
	/// </summary>
	public int CutOutAt(Vector3 world) {
		Bounds bounds;
		if (!GetBounds(out bounds)) return 0;
		PrepareGrid();

		float cellWidth = bounds.size.x / columns;
		float cellHeight = bounds.size.y / rows;
		int pointColumn = Mathf.FloorToInt((world.x - bounds.min.x) / cellWidth);
		int pointRow = Mathf.FloorToInt((world.y - bounds.min.y) / cellHeight);

		int count = 0;
		for (int column = 0; column < columns; column++) {
			for (int row = 0; row < rows; row++) {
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
		if (cleared == null) return 1f;
		return 1f - (float)clearedCount / (columns * rows);
	}

	private void PrepareGrid() {
		if (cleared != null) return;
		columns = Mathf.Max(1, columns);
		rows = Mathf.Max(1, rows);
		cleared = new bool[columns, rows];
	}

	/// <summary>
	/// The world bounds now, so the grid moves with the object. False when the object has no size
	/// to cut.
	/// </summary>
	private bool GetBounds(out Bounds bounds) {
		if (renderer != null) {
			bounds = renderer.bounds;
		}
		else if (collider != null) {
			bounds = collider.bounds;
		}
		else {
			bounds = new Bounds();
			return false;
		}
		return bounds.size.x > 0f && bounds.size.y > 0f;
	}
}
