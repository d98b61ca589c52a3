using UnityEngine;

namespace RG.CGUI {
	/// <summary>
	/// The first step of a new pilot: male or female, then the name.
	/// </summary>
	public class ChoosePilotMenu : BaseWidget {
		public MainMenuGUI mainMenu;
		public EnterNameMenu enterNameMenu;
		
		public override void WidgetStart() {
		}
		
		public override void WidgetUpdate() {
			if (GUI.Button(new Rect(Screen.width / 2 - 210, Screen.height / 2 - 50, 200, 100), "Male")) choose(ProfileGender.MALE);
			if (GUI.Button(new Rect(Screen.width / 2 + 10, Screen.height / 2 - 50, 200, 100), "Female")) choose(ProfileGender.FEMALE);
		}
		
		private void choose(ProfileGender gender) {
			enterNameMenu.gender = gender;
			mainMenu.setMenuState(MainMenuGUI.MainMenuState.ENTER_NAME);
		}
	}
}
