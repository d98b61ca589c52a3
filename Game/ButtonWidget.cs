using UnityEngine;

/// <summary>
/// A widget that, clicked, sends its method name to its target.
/// </summary>
public class ButtonWidget : Widget {
	public GameObject target;
	public string method;
	
	public override void WidgetUpdate() {
		base.WidgetUpdate();
		if (GUI.Button(bounds, string.Empty)) OnWidgetClicked();
	}
	
	public override void OnWidgetClicked() {
		target.SendMessage(method);
	}
}
