// Stand-in for Vectrosity's VectorManager: only the switch that says whether lines follow 3D objects.
// Global namespace, as VectorLine.
public static class VectorManager {
	public static bool useDraw3D = false;
}
