// Stand-in for Vectrosity's Joins: how segments of a line meet. Global namespace, as VectorLine.
public enum Joins {
	Fill
}
