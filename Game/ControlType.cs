/*
 * Input schemes the player can use: keyboard, joystick or touch dragging.
 */
using UnityEngine;

public enum ControlType 
{
	KEYBOARD,
	JOYSTICK,
	TOUCH_DRAG
}
