using UnityEngine;

/// <summary>
/// Gender choices for a player profile.
/// </summary>
public enum ProfileGender
{
	MALE,
	FEMALE
}
