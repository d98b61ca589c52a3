/*
 * Keeps a selection flag and an empty virtual OnSelect hook for subclasses to override.
 */
using UnityEngine;
public class SelectableGameObject : MonoBehaviour
{
    private bool selected = false;
    public bool Selected { 
        get {return selected;} 
        set 
        { 
            selected = value; 
        }
    }

    public virtual void OnSelect()
    {
    }
}
