/*
 * Groups triggers that fire together, either at a level position or on request by id. It also
 * counts live spawned enemies so onDestroyTriggers fire once that count returns to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelTrigger {

	public int id;
	
	public float position;
	
	public List<Trigger> triggers = new List<Trigger>();
	
	public List<Trigger> onDestroyTriggers = new List<Trigger>();
	
	private int enemiesSpawned = 0;
	
	public LevelTrigger()
	{
	}
	
	public void notifyEnemySpawned()
	{
		++enemiesSpawned;
	}
	
	/// <summary>
	/// Extra destroy calls beyond the spawned count are logged and ignored, so the count never goes
	/// negative and the destroy triggers never fire twice for one wave.
	/// </summary>
	public void onDestroy(Enemy enemy)
	{
		if(enemiesSpawned <= 0)
		{
			Debug.LogWarning("no enemies has spawned, but onDestroy was called for " + enemy.name);
			return;
		}
		--enemiesSpawned;
		
		if(enemiesSpawned <= 0)
		{
			Debug.LogWarning("ON DESTROY ENEMIES TRIGGER!");
			
			executeTriggers( onDestroyTriggers );
			// Resets the count so the next wave spawned under this trigger can fire the destroy
			// list again.
			enemiesSpawned = 0;
		}
	}
	
	public void Add( Trigger trigger )
	{
		triggers.Add( trigger );
		// Registers this group as the trigger's parent, which is what ties spawned enemies back to
		// this counter.
		trigger.setParent(this);
	}
	
	public void execute()
	{
		executeTriggers( triggers );
		 
	}
	
	private void executeTriggers( List<Trigger> triggers )
	{
		foreach(Trigger t in triggers)
		{
			executeTrigger( t );
		}
	}
	
	private void executeTrigger( Trigger trigger )
	{
		// Group triggers run with no entity; only per-enemy callers supply one.
		trigger.execute (null);
	}
}
