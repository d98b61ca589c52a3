using UnityEngine;

namespace RG.CGUI {
	/// <summary>
	/// The new pilot's name: OK makes a local profile of that name and gender the active one, saves
	/// the profiles and goes to the main menu.
	/// </summary>
	public class EnterNameMenu : BaseWidget {
		public MainMenuGUI mainMenu;
		public ProfileGender gender;
		
		private string profileName = string.Empty;
		
		public override void WidgetStart() {
		}
		
		public override void WidgetUpdate() {
			profileName = GUI.TextField(new Rect((Screen.width - 300) / 2, Screen.height / 2 - 50, 300, 40), profileName);
			if (GUI.Button(new Rect((Screen.width - 100) / 2, Screen.height / 2 + 10, 100, 40), "OK")) {
				Profile profile = new Profile(profileName, true);
				profile.gender = gender;
				ProfileManager.ActiveProfile = profile;
				ProfileManager.SaveProfiles();
				mainMenu.setMenuState(MainMenuGUI.MainMenuState.MAIN_MENU);
			}
		}
	}
}
