/// <summary>
/// The game's connector to the parents' and promotion pages. CsVeggieConnector implements it, and
/// nothing calls through it, so it declares no members.
/// </summary>
public interface ICsConnector {
}
