/*
 * Draws a horizontal slider that holds a value from 0 to 1, with an image at each end. WidgetStart
 * builds the bar and thumb styles and lays out three rectangles from the texture sizes, each
 * scaled by KeepAspectScaleFactor. WidgetUpdate then draws the slider and both end images into
 * those rectangles, so WidgetStart has to run first.
 */
using UnityEngine;

[AddComponentMenu("GUI/Slider Widget")]
[ExecuteInEditMode]
public class SliderWidget : Widget 
{
	public float sliderValue = 0.5f;
	public Texture2D sliderBar;
	public Texture2D sliderThumb;
	public Texture2D zeroPercent;
	public Texture2D maxPercent;
	
	private Rect sliderRect;
	private Rect minRect;
	private Rect maxRect;
	
	private GUIStyle slider;
	private GUIStyle thumb;
	
	public override void WidgetStart()
	{
		slider = new GUIStyle();
		slider.normal.background = sliderBar;
		slider.focused.background = sliderBar;
		slider.active.background = sliderBar;
		// Integer division applies here: a bar 20 pixels tall gives a top padding of -10.
		slider.padding.top = -sliderBar.height/2;
		
		thumb = new GUIStyle();
		thumb.normal.background = sliderThumb;
		thumb.focused.background = sliderThumb;
		thumb.active.background = sliderThumb;
		thumb.fixedWidth = sliderThumb.width * KeepAspectScaleFactor;
		thumb.fixedHeight = sliderThumb.height * KeepAspectScaleFactor;;

		sliderRect = new Rect(this.bounds.x, this.bounds.y, sliderBar.width * KeepAspectScaleFactor, sliderBar.height * KeepAspectScaleFactor);
		// The zero-percent image sits flush against the bar's left edge and is raised by half the
		// bar's scaled height. The max image does the same at the bar's right end.
		minRect = new Rect(sliderRect.x - (zeroPercent.width * KeepAspectScaleFactor), sliderRect.y - sliderRect.height / 2, zeroPercent.width * KeepAspectScaleFactor, zeroPercent.height * KeepAspectScaleFactor);
		maxRect = new Rect(sliderRect.x + sliderRect.width, sliderRect.y - sliderRect.height / 2, maxPercent.width * KeepAspectScaleFactor, maxPercent.height * KeepAspectScaleFactor);
	}
	
	public override void WidgetUpdate()
	{
		// Storing the returned value keeps the thumb where the user left it between frames.
		this.sliderValue = GUI.HorizontalSlider(this.sliderRect, this.sliderValue, 0.0f, 1.0f, slider, thumb);
		GUI.DrawTexture(minRect, zeroPercent);
		GUI.DrawTexture(maxRect, maxPercent);
	}
}
