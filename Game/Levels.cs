/*
 * Answers which scene is loaded by comparing Application.loadedLevelName with fixed scene names.
 * InMain counts both "main" and "profile" as the main menu.
 */
using UnityEngine;

public class Levels {
	
	public const string MAIN_MENU = "main";
	
	public static bool InIntro { get { return Application.loadedLevelName.Equals("intro"); } }
	public static bool InMain { get { return Application.loadedLevelName.Equals(MAIN_MENU) || Application.loadedLevelName.Equals("profile"); }}
	public static bool InLogin { get { return Application.loadedLevelName.Equals("login"); }}
	public static bool InHangar { get { return Application.loadedLevelName.Equals("hangar"); }}
	public static bool InGame { get { return Application.loadedLevelName.Equals("level"); } }
}
