/*
 * Starts the named music through GameManager when the trigger executes.
 */
using UnityEngine;

public class MusicTrigger : Trigger
{
	public readonly string resourceName;
	
	public MusicTrigger( string name )
	{
		this.resourceName = name;
	}
	
	
	public override void execute (Enemy entity)
	{
		GameManager.Instance.playMusic( resourceName );
	}
}
