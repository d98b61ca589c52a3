using UnityEngine;

/// <summary>
/// A widget that shows a texture. Its size is the texture's times KeepAspectScaleFactor; it is
/// placed on the screen by its alignments and moved by its offset, scaled the same way.
/// </summary>
public class Widget : BaseWidget {
	public Texture2D texture;
	public WidgetHorizontalAlignment horizontalAlignment;
	public WidgetVerticalAlignment verticalAlignment;
	public Vector2 offset;
	public Rect bounds;
	
	public override void WidgetComputeBounds() {
		float width = texture.width * KeepAspectScaleFactor;
		float height = texture.height * KeepAspectScaleFactor;
		float x = offset.x * KeepAspectScaleFactor;
		float y = offset.y * KeepAspectScaleFactor;
		
		if (horizontalAlignment == WidgetHorizontalAlignment.CENTER) {
			x += (Screen.width - width) / 2;
		} else if (horizontalAlignment == WidgetHorizontalAlignment.RIGHT) {
			x += Screen.width - width;
		}
		
		if (verticalAlignment == WidgetVerticalAlignment.CENTER) {
			y += (Screen.height - height) / 2;
		} else if (verticalAlignment == WidgetVerticalAlignment.BOTTOM) {
			y += Screen.height - height;
		}
		
		bounds = new Rect(x, y, width, height);
	}
	
	public override void WidgetStart() {
	}
	
	public override void WidgetUpdate() {
		GUI.DrawTexture(bounds, texture);
	}
}
