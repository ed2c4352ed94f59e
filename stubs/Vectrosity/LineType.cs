// Stand-in for Vectrosity's LineType: how a line joins its points. Global namespace, as VectorLine.
public enum LineType {
	Continuous
}
