using System;
using UnityEngine;

[AddComponentMenu("GUI/Progress Bar")]
[ExecuteInEditMode]
public class ProgressBar : MonoBehaviour {
	
	public Texture textureEmpty;
	public Texture textureFull;
	
	public bool enablePulsing;
	
	public int x;
	public int y;
	
	public float progressValue = 1f;
	public float pulsingSpeed = 0.1f;
	
	private Color fadeColor = new Color(1,1,1,0.5f);
	private float fadeDirection = -1;

	/// <summary>
	/// Draws the full texture clipped to progressValue of its width, tinted when pulsing. The empty
	/// texture then goes on top at full size with the original colour.
	/// </summary>
	public virtual void OnGUI () {
		Color backupColor = GUI.color;
		if(enablePulsing) {
			GUI.color = fadeColor;
			// Alpha moves pulsingSpeed per second and reverses at 0 and 1, so at 0.1 one sweep
			// takes 10 s.
			// OnGUI runs for several events a frame, so alpha steps on the repaint alone.
			if(Event.current.type == EventType.Repaint)
				fadeColor.a += fadeDirection * Time.deltaTime * pulsingSpeed;
			
			if(fadeColor.a <= 0) {
				fadeDirection = 1;
			}else if(fadeColor.a >= 1) {
				fadeDirection = -1;
			}
		}
		
		// The group clips the texture, e.g. progressValue 0.5 shows its left half.
		GUI.BeginGroup(new Rect(x, y, textureFull.width * progressValue, textureFull.height));
		GUI.DrawTexture(new Rect(0,0,textureFull.width, textureFull.height), textureFull);
		GUI.EndGroup();
		
		GUI.color = backupColor;
		
		GUI.BeginGroup(new Rect(x, y, textureEmpty.width, textureEmpty.height));
		GUI.DrawTexture(new Rect(0,0,textureEmpty.width, textureEmpty.height), textureEmpty);
		GUI.EndGroup();
	}
}
