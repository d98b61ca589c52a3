/*
 * Options screen built from combo boxes and checkboxes. Start fills them from the current
 * settings, and each callback writes one setting straight back.
 */
using UnityEngine;

public class OptionsMenuHandler : MonoBehaviour {
	
	public GUIComboBox resolution;
	
	public GUIComboBox quality;
	
	public GUICheckbox music;
	public GUICheckbox fps;
	public GUICheckbox shader;
	 
	void Start() {
		// The list keeps QualitySettings order, so the selected index is a valid quality level.
		quality.items = QualitySettings.names;
		resolution.items = new string[] { Screen.width + "x" + Screen.height };
		 
		quality.SelectedItemIndex = QualitySettings.GetQualityLevel();
		
		// Checked only at exactly full volume, so 0.8 shows unchecked; toggling the box then sets
		// the volume to 1 or 0.
		music.checkValue = GameManager.Instance.GetMusicSource().volume == 1;
		fps.checkValue = GameManager.Instance.FpsCounterEnabled;
		shader.checkValue = GameManager.Instance.HighQualityShaders;
	}
	
	public void changeQuality() {
		QualitySettings.SetQualityLevel(quality.SelectedItemIndex);
	}
	
	public void fpsChecked( ) {
		GameManager.Instance.FpsCounterEnabled = fps.checkValue;
	}
	
	public void shaderChecked() {
		GameManager.Instance.HighQualityShaders = shader.checkValue;
	}
	
	public void musicChecked() {
		if(music.checkValue) {
			GameManager.Instance.GetMusicSource().volume = 1;
		}else{
			GameManager.Instance.GetMusicSource().volume = 0;
		}
	}
	
	public void exit() {
		Application.LoadLevel("main");
	}
}
