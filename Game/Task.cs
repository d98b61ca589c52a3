/*
 * Calls a named method on a GameObject through SendMessage after a delay, either once or every
 * frame for a span of time. Create builds the holder object and Start fixes the start time. Update
 * then invokes the method and destroys the holder when finished.
 */
using UnityEngine;

public class Task : MonoBehaviour {
	public GameObject scriptWithMethod;
	public string methodName;
	public float delayBeforeInvoke;
	public float duration;
	public bool isOneShot;
	
	private float startTime;
	private float currentDuration;
	
	public static GameObject Create( GameObject script, string method, float delay ) {
		return Create( script, method, delay, 0, true);
	}
	
	public static GameObject Create( GameObject script, string method, float delay, float duration, bool oneShot ) {
		GameObject obj = new GameObject();
		obj.name = "Task";
		Task task = obj.AddComponent<Task>();
		task.scriptWithMethod = script;
		task.methodName = method;
		task.delayBeforeInvoke = delay;
		task.isOneShot = oneShot;
		task.duration = duration;
		
		return obj;
	}
	
	void Start() {
		startTime = Time.time + delayBeforeInvoke;
		currentDuration = 0;
	}
	
	void Update() {
		if ( Time.time > startTime ) {
			currentDuration += Time.deltaTime;
			
			if ( scriptWithMethod != null ) {
				scriptWithMethod.SendMessage( methodName );
			}
			
			// With duration 0 and isOneShot false, the first frame's deltaTime already exceeds the
			// duration, so the method still runs only once. Destroy takes effect after the current
			// frame.
			if ( isOneShot || currentDuration > duration ) {
				Destroy(gameObject);
			}
		}
	}
}
