using UnityEngine;

/// <summary>
/// Touch screens: the ship moves by Player's drag handling, so the axes stay at 0, and the primary
/// weapon fires while the screen is touched.
/// </summary>
public class IosInput : MonoBehaviour, PlatformInput {
	public float GetXAxis() {
		return 0;
	}
	
	public float GetYAxis() {
		return 0;
	}
	
	public bool PrimaryWeapon() {
		return Input.touchCount > 0;
	}
	
	public bool SecondaryWeapon() {
		return false;
	}
}
