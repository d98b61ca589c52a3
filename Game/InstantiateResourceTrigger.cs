using UnityEngine;

/// <summary>
/// Places an instance of the named resource at its position and rotation.
/// </summary>
public class InstantiateResourceTrigger : Trigger {
	private string name;
	private Vector3 position;
	private Vector3 rotation;
	
	public InstantiateResourceTrigger(string name, Vector3 position, Vector3 rotation) {
		this.name = name;
		this.position = position;
		this.rotation = rotation;
	}
	
	public override void execute(Enemy entity) {
		Object.Instantiate(Resources.Load(name), position, Quaternion.Euler(rotation.x, rotation.y, rotation.z));
	}
}
