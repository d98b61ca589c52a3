/// <summary>
/// After all updates each frame, turns this object toward the main camera's position.
/// </summary>
[System.Serializable]
public class BillboardScript : UnityEngine.MonoBehaviour {
    public BillboardScript() {}
    public void LateUpdate() {
        this.transform.LookAt(UnityEngine.Camera.main.transform.position, this.transform.up);
    }
}
