using UnityEngine;

/// <summary>
/// Keyboard or joystick: the Horizontal and Vertical axes move, Fire1 and Fire2 fire.
/// </summary>
public class PcInput : MonoBehaviour, PlatformInput {
	public float GetXAxis() {
		return Input.GetAxis("Horizontal");
	}
	
	public float GetYAxis() {
		return Input.GetAxis("Vertical");
	}
	
	public bool PrimaryWeapon() {
		return Input.GetButton("Fire1");
	}
	
	public bool SecondaryWeapon() {
		return Input.GetButton("Fire2");
	}
}
