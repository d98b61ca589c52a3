using UnityEngine;

/// <summary>
/// Removes every enemy, without counting kills or running their triggers.
/// </summary>
public class ClearEnemyTrigger : Trigger {
	public override void execute(Enemy entity) {
		foreach (Enemy enemy in Object.FindObjectsOfType(typeof(Enemy))) {
			Object.Destroy(enemy.gameObject);
		}
	}
}
