using UnityEngine;

public class AnimatedGui : MonoBehaviour
{
    public delegate void ScreenFunction();

    private bool inTransition = false;

    private ScreenFunction currentScreen;
    private ScreenFunction nextScreen;

    private Vector3 currentPos = Vector3.zero;
    private Vector3 targetPos = Vector3.zero;

    private float interp = 2.0f;

    public void Awake()
    {
        currentScreen = null;
        nextScreen = null;

        this.currentPos = Vector3.zero;
        this.targetPos = Vector3.zero;

        this.inTransition = false;
    }

    /// <summary>
    /// The first screen slides in from x = -500. Later calls slide the current screen out to +500
    /// and then slide the new one in. A call during a transition replaces the pending screen.
    /// </summary>
    public void SetScreen(ScreenFunction func)
    {
        if (this.currentScreen == null)
        {
            this.currentScreen = func;
            this.nextScreen = null;
            this.currentPos = new Vector3(-500, 0, 0);
            this.targetPos = new Vector3(0, 0, 0);
        }
        else
        {
            this.nextScreen = func;
            this.currentPos = new Vector3(0, 0, 0);
            this.targetPos = new Vector3(500, 0, 0);
        }

        this.inTransition = true;
    }
        
    public void OnGUI()
    {
        // Transition to next...
        if (this.inTransition)
        {
            // Each frame moves a share of the remaining distance, so motion eases out. The 0.5
            // margin ends the slide. The >= test works because the target always lies to the
            // right.
            // OnGUI runs for several events a frame, so the step is taken on the repaint alone.
            if (Event.current.type == EventType.Repaint)
                currentPos.x = Mathf.Lerp(currentPos.x, targetPos.x, Time.deltaTime * interp);
            if (currentPos.x >= targetPos.x - 0.5f) // arbitrary.
            {
                // Finish animation:
                this.inTransition = false;
                if (nextScreen != null)
                {
                    this.inTransition = true;
                    this.currentScreen = nextScreen;
                    this.nextScreen = null;
                    this.currentPos = new Vector3(-500, 0, 0);
                    this.targetPos = new Vector3(0, 0, 0);
                }
            }

            GUI.matrix = Matrix4x4.TRS(currentPos, Quaternion.identity, new Vector3(1, 1, 1));
        }

        if (currentScreen != null)
        {
            currentScreen();
        }
    }
}
