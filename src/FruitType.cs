/// <summary>
/// Every fruit the game grows. FruitSelector enumerates all values, and the names are saved and
/// used in sprite names, so members are only added together with their scene and sprites.
/// </summary>
public enum FruitType {
	None = 0,
	BlueBerry,
	RaspBerry,
	StrawBerry,
	Banana,
	Coconut,
	Apple,
	Orange,
	Tomato,
	Carrot,
	Potato,
	Corn,
	Wheat
}
