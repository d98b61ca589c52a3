using UnityEngine;

/// <summary>
/// Tells the widgets the screen size that their layout was made for.
/// </summary>
public class WidgetManager : MonoBehaviour {
	private static WidgetManager instance;
	
	public Vector2 ExpectedScreenSize = new Vector2(1024, 768);
	
	public static WidgetManager Instance {
		get { return instance; }
	}
	
	void Awake() {
		instance = this;
	}
}
