/// <summary>
/// Called once by Harvester when it has arrived at the target of its MoveTo.
/// </summary>
public delegate void HarvesterReachedDestinationCallback();
