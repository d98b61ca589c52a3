/*
 * Gates entry to the login menu on a license flag stored in PlayerPrefs. A stored flag, or a call
 * to setValidLicense, goes straight to login. Otherwise a status label is shown and timeout is
 * scheduled after 6 seconds. checkCompleted makes the first outcome final, so a late timeout or
 * failure does nothing once login or genuineFailed has run.
 */
using UnityEngine;

public class GenuineCheckMenu : MonoBehaviour {
	
	public LoginMenuHandler loginMenu;
	
	public GUILoopingImage animation;
	public GUILabel label;
	public GUIButton btn;
	
	private bool checkCompleted = false;
	
	public bool ValidLicense { get { return PlayerPrefs.GetInt("ge_valid_license", 0) == 1; } }
	
	public void setValidLicense()
	{
		// Saves at once so the next launch skips the check even if the app closes abnormally.
		PlayerPrefs.SetInt("ge_valid_license", 1);
		PlayerPrefs.Save();
		
		login();
	}
	
	void Start()
	{
		if(ValidLicense)
		{
			login();
			return;
		}
		
		label.text = "checking license";
		label.enabled = true;
		Task.Create(gameObject, "timeout", 6.0f);
	}
	
	public void onContinueButton()
	{
		gameObject.SetActiveRecursively(false);
		loginMenu.gameObject.SetActiveRecursively(true);
	}
	
	public void timeout()
	{
		if(checkCompleted) return;
		
		genuineFailed();
	}
	
	public void genuineFailed()
	{
		if(checkCompleted) return;
		// Set before any UI change so a second call, or the pending timeout, returns immediately.
		checkCompleted = true;
		
		loginMenu.genuine = true;
		
		animation.enabled = false;
		label.text = "failed to vaildate license from google play.";
		label.enabled = true;
		btn.enabled = true;
	}
	
	public void login()
	{
		checkCompleted = true;
		
		loginMenu.genuine = true;
		gameObject.SetActiveRecursively(false);
		loginMenu.gameObject.SetActiveRecursively(true);
	}
}
