/*
 * Gives the number of touches the screen reports this frame.
 */
using UnityEngine;

public class InputManager {
	public static int touchCount {
		get { return Input.touchCount; }
	}
}
