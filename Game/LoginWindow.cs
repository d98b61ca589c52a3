/*
 * Draws a two-button start menu through the AnimatedGui base and handles touch selection of scene
 * objects. Start passes mainmenu to SetScreen. Each Update recentres the background and, while
 * touches exist, uses getHit to find what lies under a touch, then sets Selected to that object if
 * it has a SelectableGameObject, otherwise to null. A drag with nothing selected pans the camera
 * instead.
 */
using UnityEngine;

public class LoginWindow : AnimatedGui
{

    public GUISkin skin;
    public GUITexture background;

    private SelectableGameObject selected;

    private string username = string.Empty;
    private string password = string.Empty;

    //create screen function
    public void Start()
    {
        SetScreen(mainmenu);

        Debug.Log("APP PATH: " + Application.dataPath);
    }

    public void mainmenu()
    {


        if (skin != null)
        {
            GUI.skin = skin;
        }

        if (GUI.Button(new Rect(75, 200, 200, 75), "Campaign"))
        {
            Application.LoadLevel("level");
        }

        if (GUI.Button(new Rect(100, 300, 200, 75), "Hangar"))
        {
            Application.LoadLevel("hangar");
        }
    }

    public GameObject getHit(Vector3 position)
    {
        // Casts from the main camera through a screen-space point and returns the object of the
        // first collider hit, or null when the ray hits nothing.
        Ray ray = Camera.main.ScreenPointToRay(position);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
            return (hit.transform.gameObject);
        else
            return (null);
    }

    public SelectableGameObject Selected
    {
        get { return selected; }
        // The old object is cleared and notified before the new one is marked and notified, so
        // assigning the same object again fires OnSelect twice; null on either side skips that
        // half.
        set
        {
            if (selected != null)
            {
                selected.Selected = false;
                selected.OnSelect();
            }
            selected = value;
            if (selected != null)
            {
                selected.Selected = true;
                selected.OnSelect();
            }
        }
    }

    private void Update()
    {

        // A zero-size inset at the screen's centre, recomputed every frame so it follows
        // resolution changes.
        background.pixelInset = new Rect(Screen.width / 2, Screen.height / 2, 0, 0);

        if (InputManager.touchCount > 0)
        {
            SelectableGameObject selguiobject;
            Debug.Log("touched ");

            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    GameObject hitd = getHit(touch.position);

                    if (hitd != null)
                    {
                        SelectableGameObject selguiobject2 = hitd.GetComponent(typeof(SelectableGameObject)) as
                        SelectableGameObject;
                        if (selguiobject2 != null)
                        {
                            Selected = selguiobject2;
                        }
                        else
                        {
                            Selected = null;
                        }

                    }
                    else
                    {
                        Selected = null;
                    }
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    // Panning happens only with no selection; a delta of (20, -10) pixels moves
                    // the camera by (2, -1, 0) along its local axes.
                    if (Selected == null)
                        Camera.main.transform.Translate(touch.deltaPosition.x * 0.1f, touch.deltaPosition.y * 0.1f, 0);
                }
            }

            // After the touch loop the selection is taken again from a ray at Input.mousePosition,
            // so this result replaces whatever the touches chose.
            GameObject hit = getHit(Input.mousePosition);
            if (hit != null)
            {
                selguiobject = hit.GetComponent(typeof(SelectableGameObject)) as
                SelectableGameObject;
                if (selguiobject != null)
                {
                    Selected = selguiobject;
                }
                else
                {
                    Selected = null;
                }

            }
            else
            {
                Selected = null;
            }
        }
    }
}
