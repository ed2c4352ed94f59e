/// <summary>
/// A bonus game the Loader may play before a fruit game; None means no bonus this time.
/// </summary>
public enum SpecialGame {
	None = 0,
	Lawn,
	Tools
}
