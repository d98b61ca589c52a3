/*
 * Sets up the main menu from the active profile and sends each button to a scene load or to
 * quitting. On Start, a signed-in profile gets the logout button, its cached image and a picture
 * download whose reply lands in getProfilePicture. Without a valid user id only the login button
 * is enabled.
 */
using UnityEngine;

public class MainMenuHandler : MonoBehaviour {
	public GUIButton profilePicture;
	 
	public GUIButton loginButton;
	public GUIButton logoutButton;
	 
	public void Start() {
	   	
	   	if(ProfileManager.ActiveProfile.userid != Profile.INVALID_PROFILE_ID) {
	   		logoutButton.enabled = true;
	   		loginButton.enabled = false;
	   		profilePicture.icon = ProfileManager.ActiveProfile.profileImage;

			// The string names the handler method below, so keep the two in step.
			HttpServiceAction.getProfilePicture(ProfileManager.ActiveProfile.userid, gameObject, "getProfilePicture");
	   	}else{
	   		logoutButton.enabled = false;
	   		loginButton.enabled = true;
	   	} 
	}
	
	public void getProfilePicture( WWW www ) {
		if(www.error != null && www.error.Length > 0) {
			return;
		}
		if(www.texture == null) {
			return;
		}
		// The button icon holds this same texture, so overwriting it in place updates the picture
		// shown.
		www.LoadImageIntoTexture(ProfileManager.ActiveProfile.profileImage);
	}
	
	 public void onQuitClicked() {
	 	Application.Quit();
	 }
	 
	 public void onCampaignClicked() {
	 	Application.LoadLevel("weapon_select");
	 }
	 
	 public void onOptionsClicked() {
	 	Application.LoadLevel("options");
	 }
	 
	 public void onLeaderboardClicked() {
	 	 Application.LoadLevel("leaderboard");
	 }
	 
	 public void onCreditsClicked() {
	 	Application.LoadLevel("credits");
	 }

	 public void onLogoutClicked() {
	 	ProfileManager.DeleteLoginProfile();
	 	Application.LoadLevel("login");
	 }
	 
	 public void onProfileClicked() {
	 	Application.LoadLevel("profile");
	 }
}
