using UnityEngine;

/// <summary>
/// isFadedOut is never changed, so IsFadedOut always returns false.
/// </summary>
public class Seedling : MonoBehaviour {
	private bool isFadedOut = false;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public bool IsFadedOut() {
		return isFadedOut;
	}
}
