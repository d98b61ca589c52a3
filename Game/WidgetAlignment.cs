using UnityEngine;

/// <summary>
/// Horizontal and vertical alignment options for positioning widgets.
/// </summary>
public enum WidgetHorizontalAlignment
{
	CENTER,
	LEFT,
	RIGHT
};

public enum WidgetVerticalAlignment
{
	TOP,
	CENTER,
	BOTTOM
};
