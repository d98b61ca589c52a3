/*
 * Shows the active profile's name, highest difficulty and campaign progress. A local profile is
 * shown at once. Otherwise Start asks the server for the profile data and picture, and the replies
 * reach getProfileAction and getProfilePicture, which update the stored profile and refill the
 * labels.
 */
using UnityEngine;

public class ProfileMenuHandler : MonoBehaviour {
	public GUILabel username;
	public GUILabel difficulty;
	public GUIProgressBar campaign;
	
	public GUILoopingImage loading;
	 
	public GUIButton profilePicture;
	
	public GameObject takePhotoMenu;
	
	public GameObject mainProfileMenu;
	
	
	private ProfileResponse response ;
	 
	private string[] difficulties = new string[] {
		"NORMAL", "HARD", "EXPERT"
	};

	public void takePhoto() {
	}
	
	public void management() {
		Application.OpenURL("http://account.example");
	}
	
	public void getProfilePicture( WWW www ) {
		if(www.error != null && www.error.Length > 0) {
			return;
		}
		if(www.texture == null) {
			return;
		}
		www.LoadImageIntoTexture(ProfileManager.ActiveProfile.profileImage);
	}
	
	public void getProfileAction( WWW www ) {
		// Hidden before parsing, so the spinner stops even when the reply is rejected below.
		loading.enabled = false;
		 
		response = new ProfileResponse();
		response.Load(www.text);
		 
		// A negative code leaves the stored profile and the labels unchanged.
		if(response.ResponseCode < 0) {
			return;
		}
		
		ProfileManager.ActiveProfile.setProfile(response);
		 
		populateProfile();
	}
	 
	 void Start() {
	 	if(!ProfileManager.ActiveProfile.LocalProfile) {
	 		profilePicture.icon = ProfileManager.ActiveProfile.profileImage;
	 		
			HttpServiceAction.getProfileAction( ProfileManager.ActiveProfile.session, gameObject, "getProfileAction");			
			HttpServiceAction.getProfilePicture( ProfileManager.ActiveProfile.userid, gameObject, "getProfilePicture");	 		
	 	}else{
	 		populateProfile();
	 	}
	 }

	 private void populateProfile() {
	 	Profile profile = ProfileManager.ActiveProfile;
	 	
	 	username.text = profile.name;
	 	// Difficulty must be 0 to 2 to index the table; 1 shows "HARD".
	 	difficulty.text = "HIGHEST DIFFICULTY: " + difficulties[profile.Difficulty];
	 	// Ten levels fill the bar, so level 7 gives 0.7.
	 	campaign.progressValue = profile.CampaignLevel / 10f;
	 }
	 
	 public void onBackClicked() {
	 	Application.LoadLevel("main");
	 }
}
