using UnityEngine;

[AddComponentMenu("GUI/Animated Widget")]
[ExecuteInEditMode]
public class AnimatedWidget : Widget {
    public float      animationFps = 30;
 
    public Texture2D[] frames;
    private int         currentFrame;
    private float         currentDelta;

	public override void WidgetUpdate ()
	{
		GUI.DrawTexture(this.bounds, texture);
		// OnGUI runs for several events a frame, so the frame's time counts on its repaint alone.
		if(Event.current.type != EventType.Repaint)
			return;
		currentDelta += Time.deltaTime;
		
		// Advances by whole frames elapsed and drops the leftover time. At 30 fps, a frame changes
		// after about 0.033 s.
		int advance = (int)(currentDelta * animationFps);
		if(advance < 1)
			return;
		if(advance>1)
			Debug.LogError("ADVANCE: " + advance);
		currentDelta = 0;
		currentFrame += advance;
		// Past the last frame it restarts at 0 instead of wrapping, and frames must not be empty.
		if(currentFrame > frames.Length-1)
		{
			currentFrame = 0;
		}
		texture = frames[currentFrame];
	}
}
