/*
 * Draws exactly like ProgressBar; the subclass adds no fields or behaviour.
 */
using UnityEngine;

public class ShieldsProgressBar : ProgressBar
{
	public ShieldsProgressBar() {}
}
