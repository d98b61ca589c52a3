using UnityEngine;

/// <summary>
/// Keeps the shield and special weapon bars at the player's figures.
/// </summary>
public class InGameHUD : MonoBehaviour {
	public ShieldsProgressBar shields;
	public SpecialWeaponProgressBar special;
	
	void Update() {
		Player player = GameManager.Instance.Player;
		if (player == null) return;
		shields.progressValue = player.ShieldEnergy / player.MaxShieldEnergy;
		special.progressValue = player.SpecialEnergy;
	}
}
