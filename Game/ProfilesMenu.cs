/*
 * Immediate-mode list of saved profiles. Each row has a gender-styled button that makes that
 * profile active and opens the main scene, a delete button, and the name. A non-null confirmDelete
 * swaps the whole list for a confirmation window until either of its buttons clears it.
 * WidgetStart must size everything from the skin before WidgetUpdate draws.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ProfilesMenu : BaseWidget {
	 public MainMenuGUI mainMenu;
	 
	 public Texture2D header;
	 public Texture2D footer;
	 
	 private int spaceBetweenItems;
	 
	 private Vector2 scrollPosition = new Vector2();
	 
	 private Vector2 itemSize;
	 private Vector2 deleteSize;
	 
	 private Rect viewPosition;
	 
	 private GUIStyle male;
	 private GUIStyle female;
	 private GUIStyle delete;
	 private GUIStyle newProfile;

	 private Profile confirmDelete = null;

	 private Rect confirmDeleteRect;

	 public override void WidgetStart(){
	 	male = skin.GetStyle("male");
	 	female = skin.GetStyle("female");
	 	delete = skin.GetStyle("delete");
	 	newProfile = skin.GetStyle("new profile");
	 	
	 	// Sizes come from the style's background texture, scaled for aspect. A 400x80 background
	 	// at factor 1.5 gives 600x120, so rows sit 130 apart.
	 	itemSize = new Vector2(male.normal.background.width, male.normal.background.height);
	 	itemSize.x *= KeepAspectScaleFactor;
	 	itemSize.y *= KeepAspectScaleFactor;
	 	 
	 	deleteSize = new Vector2(delete.normal.background.width, delete.normal.background.height);
	 	deleteSize.x *= KeepAspectScaleFactor;
	 	deleteSize.y *= KeepAspectScaleFactor;
	 	
	 	spaceBetweenItems = 10 + (int)itemSize.y;
	 	 
	 	// The scroll view starts below the header and fills the rest of the screen.
	 	viewPosition = new Rect(0, header.height * KeepAspectScaleFactor, Screen.width, Screen.height - header.height * KeepAspectScaleFactor);
	 	 
	 	// Integer division centres the 250x150 window; on a 1280x720 screen it sits at 515, 285.
	 	confirmDeleteRect = new Rect( (Screen.width - 250 ) / 2, (Screen.height - 150) / 2, 250, 150);
	 }

	 public override void WidgetUpdate() {
	 	if(confirmDelete != null) {
	 		GUI.Window(0, confirmDeleteRect, confirmDeleteFunc, string.Empty);
	 		return;
	 	}
	 	
		int size = ProfileManager.Instance.Profiles.Length;
		// One spare row of height is added, so three profiles at 130 give 520.
		Rect scrollSize = new Rect(0,0, Screen.width - 50, (size + 1) * spaceBetweenItems);
		scrollPosition = GUI.BeginScrollView( viewPosition, scrollPosition, scrollSize);
		
		// Centres the pair of profile and delete buttons: a 1280-wide screen with a 600-wide item
		// and a 60-wide delete button gives x 310.
		int x = (int)(Screen.width - (itemSize.x + deleteSize.x)) / 2;
		int y = 0;
		foreach(Profile profile in ProfileManager.Instance.Profiles) {
			if(profile.gender == ProfileGender.MALE) {
				if(GUI.Button(new Rect(x,y,itemSize.x,itemSize.y), string.Empty, male)) {
					ProfileManager.ActiveProfile = profile;
					Application.LoadLevel("main");
				}
			}else{
				if(GUI.Button(new Rect(x,y,itemSize.x,itemSize.y), string.Empty, female)) {
					ProfileManager.ActiveProfile = profile;
					Application.LoadLevel("main");
				}
			}
			
			// Choosing delete only records the profile; the window opens on the next GUI pass.
			if(GUI.Button(new Rect(x + itemSize.x + 5.0f,y,deleteSize.x,deleteSize.y), string.Empty, delete)) {
				confirmDelete = profile;
			}
		 	
			GUI.Label( new Rect(x + (150.0f * KeepAspectScaleFactor),y + 15.0f * KeepAspectScaleFactor,itemSize.x,itemSize.y), profile.name);
			
			y += spaceBetweenItems;
		 }
		
		GUI.EndScrollView();
	 }
	 
	 	 
	 private void confirmDeleteFunc(int id) {
		// Keeps the dialog focused and in front of other GUI windows.
		GUI.FocusWindow(id);
		GUI.BringWindowToFront(id);
		
		GUI.Label(new Rect(10, 10, 225, 130), "Delete " + confirmDelete.name + " ?");
		
	    // Either button clears confirmDelete, which closes the dialog on the next frame. The list
	    // holds only the active profile, so ok deletes that one.
	    if(GUI.Button(new Rect(10, 100, 45,35), "ok")) {
	    	ProfileManager.DeleteLoginProfile();
	    	confirmDelete = null;
	    }
	    
        if(GUI.Button(new Rect(60, 100, 100,35), "cancel")) {
			confirmDelete = null;
        }
   }
}
