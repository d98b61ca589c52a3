[System.Serializable]
public partial class PlanetRotateScript : UnityEngine.MonoBehaviour {
    public float speed;
    public PlanetRotateScript() {
        speed = 1;
    }
    public void Update() {
        // Spins about the local up axis at speed degrees per second, independent of frame rate.
        this.transform.Rotate(UnityEngine.Vector3.up * UnityEngine.Time.deltaTime * speed);
    }
}
