using UnityEngine;

namespace RealmGames {
	/// <summary>
	/// The hangar's first screen: the primary weapon, then the secondary one, each among the
	/// profile's purchased weapons; then the fighter's StatsWidget screen shows. reset starts the
	/// choice again.
	/// </summary>
	public class WeaponSelectHandler : MonoBehaviour {
		public StatsWidget statsScreen;
		
		private bool choosingSecondary = false;
		
		public void reset() {
			choosingSecondary = false;
		}
		
		void OnGUI() {
			Profile profile = ProfileManager.ActiveProfile;
			WeaponProfile[] weapons = { profile.laser, profile.machine, profile.plasma, profile.missile, profile.beam, profile.pulse };
			bool secondary = choosingSecondary;
			int y = 100;
			foreach (WeaponProfile weapon in weapons) {
				// The weapons that spend special energy are the secondary ones.
				if (!weapon.purchased || (weapon.specialEnergy > 0) != secondary) continue;
				if (GUI.Button(new Rect((Screen.width - 200) / 2, y, 200, 45), weapon.className)) choose(profile, weapon);
				y += 50;
			}
		}
		
		private void choose(Profile profile, WeaponProfile weapon) {
			if (!choosingSecondary) {
				profile.primaryWeapon = weapon.className;
				choosingSecondary = true;
				return;
			}
			profile.secondaryWeapon = weapon.className;
			gameObject.SetActiveRecursively(false);
			statsScreen.gameObject.SetActiveRecursively(true);
			statsScreen.reset();
		}
	}
}
