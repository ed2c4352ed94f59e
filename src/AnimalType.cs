/// <summary>
/// The animal that drives the delivery vehicle; the lower-case name picks its sprites.
/// </summary>
public enum AnimalType {
	None = 0,
	Bear,
	Cow,
	Elephant,
	Monkey,
	Raccoon
}
