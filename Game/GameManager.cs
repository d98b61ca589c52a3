/*
 * Awake makes this the object behind Instance. Each load of an in-game scene runs startLevel,
 * which rebuilds the selected Level from its text, resets the run's counters and queue, and spawns
 * the fighter with a Player and two launchers. While running, Update advances GameTime, runs the
 * delayed triggers now due, then updates the level with the player. endLevel stops that, freezing
 * GameTime and the queue, while dialogs still count down.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's manager, spawned once from its prefab by SceneManager and kept across scenes. It holds
/// the enemy and fighter prefabs, the weapon definitions, the music and the options, and runs the
/// level being played: when scene "level" loads, it loads the selected level's XML, spawns the chosen
/// fighter and drives the level's triggers.
/// </summary>
public class GameManager : MonoBehaviour {
	private static GameManager instance;
	/// <summary>
	/// Indexed by Difficulty, so only 0 to 2 are valid.
	/// </summary>
	private static readonly string[] difficulties = { "NORMAL", "HARD", "EXPERT" };
	
	public GameObject[] enemies;
	public Fighter[] Fighters;
	public WeaponMetadata[] weapons;
	public AudioSource music;
	public GameObject joystick;
	
	public ControlType controlType;
	public bool FpsCounterEnabled;
	public bool HighQualityShaders;
	
	public Level SelectedLevel;
	public Player Player;
	public int Difficulty;
	public int Kills;
	public float PlayerDamage;
	public int PlayerScore;
	public int PlayerLives;
	public float GameTime;
	
	private Fighter selectedFighter;
	private float soundFxVolume = 1;
	private bool running;
	/// <summary>
	/// Parallel with delayedTimes: a trigger and its due GameTime share an index, and each add and
	/// remove touches both.
	/// </summary>
	private List<LevelTrigger> delayedTriggers = new List<LevelTrigger>();
	private List<float> delayedTimes = new List<float>();
	private string dialog;
	private Rect dialogRect;
	private float dialogTime;
	
	public static GameManager Instance {
		get { return instance; }
	}
	
	public static string LevelResource(int index) {
		return "level" + index;
	}
	
	void Awake() {
		instance = this;
		DontDestroyOnLoad(this);
	}
	
	public string DifficultyString {
		get { return difficulties[Difficulty]; }
	}
	
	public AudioSource GetMusicSource() {
		return music;
	}
	
	public float GetSoundFxVolume() {
		return soundFxVolume;
	}
	
	public void SetSoundFxVolume(float volume) {
		soundFxVolume = volume;
	}
	
	public void playMusic(string resourceName) {
		music.clip = Resources.Load(resourceName) as AudioClip;
		music.Play();
	}
	
	public void SelectFighter(Fighter fighter) {
		selectedFighter = fighter;
	}
	
	public WeaponMetadata GetWeapon(string className, int level) {
		foreach (WeaponMetadata weapon in weapons) {
			if (weapon.className == className && weapon.weaponLevel == level) return weapon;
		}
		// The first match on both class name and level; null when none matches.
		return null;
	}
	
	/// <summary>
	/// An enemy's weapon, by its index in the definitions; none for an index outside them.
	/// </summary>
	public WeaponMetadata GetWeapon(int index) {
		return index >= 0 && index < weapons.Length ? weapons[index] : null;
	}
	
	void OnLevelWasLoaded(int level) {
		if (Levels.InGame) startLevel();
	}
	
	private void startLevel() {
		// Until the player chooses, the first level and the first fighter.
		SelectedLevel = new Level(SelectedLevel == null ? 0 : SelectedLevel.LevelIndex);
		if (selectedFighter == null) selectedFighter = Fighters[0];
		// Rebuilt from the index each time, so a replay starts from the level's text, not from the
		// state the last run left.
		SelectedLevel.Load((Resources.Load(LevelResource(SelectedLevel.LevelIndex)) as TextAsset).text);
		
		Profile profile = ProfileManager.ActiveProfile;
		Difficulty = profile.Difficulty;
		Kills = 0;
		PlayerDamage = 0;
		PlayerScore = 0;
		PlayerLives = 3;
		GameTime = 0;
		// Cleared so triggers queued in an earlier run cannot fire in this one.
		delayedTriggers.Clear();
		delayedTimes.Clear();
		running = true;
		
		Fighter fighter = Instantiate(selectedFighter, SelectedLevel.PlayerStart, Quaternion.identity) as Fighter;
		Player = fighter.gameObject.AddComponent<Player>();
		Player.Fighter = fighter;
		Player.PrimaryWeapon = fighter.gameObject.AddComponent<WeaponLauncher>();
		Player.PrimaryWeapon.init(GetWeapon(profile.Primary.className, profile.Primary.level));
		Player.SecondaryWeapon = fighter.gameObject.AddComponent<WeaponLauncher>();
		Player.SecondaryWeapon.init(GetWeapon(profile.Secondary.className, profile.Secondary.level));
	}
	
	void Update() {
		if (dialogTime > 0) dialogTime -= Time.deltaTime;
		if (!running) return;
		
		GameTime += Time.deltaTime;
		// Walks backwards so RemoveAt leaves unvisited entries in place; a trigger queued during
		// execute lands past i and waits at least a frame.
		for (int i = delayedTriggers.Count - 1; i >= 0; i--) {
			// Queued at GameTime 3 with delay 2, a trigger runs on the first frame with GameTime 5
			// or more.
			if (GameTime < delayedTimes[i]) continue;
			LevelTrigger trigger = delayedTriggers[i];
			delayedTriggers.RemoveAt(i);
			delayedTimes.RemoveAt(i);
			trigger.execute();
		}
		SelectedLevel.update(Player);
	}
	
	void OnGUI() {
		// From the last frame alone: a delta of 0.02 seconds shows 50.
		if (FpsCounterEnabled) GUI.Label(new Rect(10, 10, 100, 20), "FPS: " + Mathf.RoundToInt(1 / Time.deltaTime));
		if (dialogTime > 0) GUI.Label(dialogRect, dialog);
	}
	
	public void executeTrigger(LevelTrigger trigger, float delay) {
		delayedTriggers.Add(trigger);
		delayedTimes.Add(GameTime + delay);
	}
	
	public void showDialog(int width, int height, float duration, string message) {
		dialog = message;
		// Integer centring: a 300-wide box on an 800-wide screen starts at x 250.
		dialogRect = new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height);
		dialogTime = duration;
	}
	
	public void RespawnPlayer() {
		// Only PlayerRespawn is added to the new fighter; the Player field still refers to the old
		// one.
		Fighter fighter = Instantiate(selectedFighter, Player.transform.position, Quaternion.identity) as Fighter;
		fighter.gameObject.AddComponent<PlayerRespawn>();
	}
	
	public void endLevel() {
		running = false;
	}
	
	public void disableJoystick() {
		if (joystick != null) joystick.active = false;
	}
	
	public void destroyWeapons() {
		foreach (Weapon weapon in FindObjectsOfType(typeof(Weapon))) {
			Destroy(weapon.gameObject);
		}
	}
}
