/*
 * Options widget whose sliders change music and effects volume as they move, and whose two buttons
 * pick joystick or drag control. WidgetStart loads the current settings and remembers the starting
 * volumes. WidgetUpdate pushes slider changes to GameManager each frame.
 */
using UnityEngine;

public class OptionsMenu : Widget {
	
	public SliderWidget musicSlider;
	public SliderWidget soundSlider;
	
	public Widget joystick;
	public Widget drag;
	
	private ControlType initialType;
	private float initialMusic;
	private float initialSound;

	/// <summary>
	/// The control type is written only on save, so cancel needs to restore just the volumes.
	/// </summary>
	public void OnCancelButton() {
		GameManager.Instance.GetMusicSource().volume = initialMusic;
		GameManager.Instance.SetSoundFxVolume(initialSound);
		Application.LoadLevel("main");
	}
	
	 /// <summary>
	 /// Save and cancel both go back to "main". Volume changes are applied live in WidgetUpdate:
	 /// save keeps them and sets the chosen control type, cancel restores the volumes.
	 /// </summary>
	 public void OnSaveButton() {
		GameManager.Instance.controlType = joystick.widgetEnabled ? ControlType.JOYSTICK : ControlType.TOUCH_DRAG;
		Application.LoadLevel("main");
	}
	/// <summary>
	/// Joystick and drag are kept mutually exclusive, and save reads joystick's state to choose the
	/// type.
	/// </summary>
	public void OnDragButton() {
		joystick.widgetEnabled = false;
		drag.widgetEnabled = true;
	}
	
	public void OnJoystickButton() {
		joystick.widgetEnabled = true;
		drag.widgetEnabled = false;
	}
	
	public override void WidgetAwake() {
	
	 }
	 
	 /// <summary>
	 /// These are the last values pushed; WidgetStart overwrites the -1 with the current slider
	 /// values.
	 /// </summary>
	 private float lastValue = -1;
	 private float lastSfxValue = -1;
	 
	 public override void WidgetStart() {
		Debug.LogWarning("OPTIONS MENU START");
		initialType = GameManager.Instance.controlType;
		musicSlider.sliderValue = GameManager.Instance.GetMusicSource().volume;
		soundSlider.sliderValue = GameManager.Instance.GetSoundFxVolume();
		lastValue = musicSlider.sliderValue;
		lastSfxValue = soundSlider.sliderValue;
		
		initialMusic = lastValue;
		initialSound = lastSfxValue;
		
		if(initialType == ControlType.JOYSTICK) {
			joystick.widgetEnabled = true;
			drag.widgetEnabled = false;
		}else{
			joystick.widgetEnabled = false;
			drag.widgetEnabled = true;
		}
	}
	
	public override void WidgetUpdate() {
       	GUI.DrawTexture(bounds, texture);
       	
       	// Comparing with the last pushed value sets the volume only on frames where the slider
       	// moved.
       	if(musicSlider.sliderValue != lastValue) {
       		lastValue = musicSlider.sliderValue;
       		GameManager.Instance.GetMusicSource().volume = lastValue;
       	}
       	
       	if(soundSlider.sliderValue != lastSfxValue) {
       		lastSfxValue = soundSlider.sliderValue;
       		GameManager.Instance.SetSoundFxVolume(lastSfxValue);
       	}
	 }
}
