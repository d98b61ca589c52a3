[System.Serializable]
public partial class DragTransform : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Tint shown while the cursor is over the object; defaults to blue.
    /// </summary>
    public UnityEngine.Color mouseOverColor;
    public UnityEngine.Color originalColor;
    public DragTransform() {
        mouseOverColor = UnityEngine.Color.blue;
    }
    public void Start() {
        // Taken from the shared material at start so that leaving the object restores the untinted
        // colour.
        originalColor = this.renderer.sharedMaterial.color;
    }
    public void OnMouseEnter() {
        this.renderer.material.color = mouseOverColor;
    }
    public void OnMouseExit() {
        this.renderer.material.color = originalColor;
    }
    public System.Collections.IEnumerator OnMouseDown() {
        UnityEngine.Vector3 screenSpace = UnityEngine.Camera.main.WorldToScreenPoint(this.transform.position);
        // The grab offset from the cursor's world point to the object keeps the object where it
        // was relative to the cursor instead of jumping onto it.
        UnityEngine.Vector3 offset = this.transform.position - UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, screenSpace.z));
        // Runs as a coroutine while the left button stays held, keeping the starting camera depth.
        while (UnityEngine.Input.GetMouseButton(0)) {
            UnityEngine.Vector3 curScreenSpace = new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, screenSpace.z);
            UnityEngine.Vector3 curPosition = UnityEngine.Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
            this.transform.position = curPosition;
            yield return null;
        }
    }
}
