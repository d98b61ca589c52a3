using System.Collections.Generic;
using UnityEngine;

namespace RG.CGUI {
	/// <summary>
	/// A button for each level that the game ships. A level that the active profile has not unlocked
	/// shows locked; picking an unlocked one selects it and starts it.
	/// </summary>
	public class LevelSelect : MonoBehaviour {
		private List<Level> levels;
		
		public void Draw() {
			if (levels == null) loadLevels();
			
			for (int i = 0; i < levels.Count; i++) {
				Level level = levels[i];
				bool unlocked = ProfileManager.ActiveProfile.IsLevelUnlocked(level);
				Rect rect = new Rect((Screen.width - 300) / 2, 100 + i * 50, 300, 45);
				if (GUI.Button(rect, unlocked ? level.Name : level.Name + " (locked)") && unlocked) {
					GameManager.Instance.SelectedLevel = level;
					Application.LoadLevel("level");
				}
			}
		}
		
		private void loadLevels() {
			levels = new List<Level>();
			TextAsset text;
			while ((text = Resources.Load(GameManager.LevelResource(levels.Count)) as TextAsset) != null) {
				Level level = new Level(levels.Count);
				level.Load(text.text);
				levels.Add(level);
			}
		}
	}
}
