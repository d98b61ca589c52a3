/*
 * Loads an audio clip from Resources when the trigger is built, which happens during level
 * parsing. When the trigger runs, it plays the clip once at the world origin.
 */
using UnityEngine;
public class SoundTrigger : Trigger
{
	public readonly string resourceName;
	
	private AudioClip clip;
	
	public SoundTrigger ( string name )
	{
		this.resourceName = name;
		clip = Resources.Load(name) as AudioClip;
	}

	public override void execute (Enemy entity)
	{
		if(clip == null)
		{
			// A failed load is logged on every execution rather than once at load time.
			Debug.LogError("unable to load sound resource (" + resourceName + ")");
			return;
		}
		
		AudioSource.PlayClipAtPoint(clip, Vector3.zero);
	}
}
