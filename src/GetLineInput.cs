using UnityEngine;

/// <summary>
/// Gives a line drawer the next point of its line, in world space.
/// </summary>
public delegate Vector3 GetLineInput();
