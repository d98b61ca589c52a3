/*
 * Declares a progress bar type that adds nothing to ProgressBar.
 */
using UnityEngine;

public class SpecialWeaponProgressBar : ProgressBar
{
	

}
