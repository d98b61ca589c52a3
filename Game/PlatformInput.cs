using UnityEngine;

/// <summary>
/// Per-platform input source: two movement axes and primary and secondary weapon buttons.
/// </summary>
public interface PlatformInput 
{
 	float GetXAxis();
	float GetYAxis();
	bool PrimaryWeapon();
	bool SecondaryWeapon();
}
