// Stand-in for the third-party GUI kit, not its code. Each control is a component that draws itself
// with UnityEngine.GUI while enabled. A pressed button, checkbox or combo-box item sends the
// control's method name to its target (its own object when none is set): that is how the kit
// calls the handler scripts' methods by name.
using UnityEngine;

public abstract class GUIControl : MonoBehaviour {
    public Rect rect;
    public GameObject target;
    public string method;
    protected void Notify() {
        if (!string.IsNullOrEmpty(method)) (target ?? gameObject).SendMessage(method);
    }
}

public class GUILabel : GUIControl {
    public string text = "";
    void OnGUI() => GUI.Label(rect, text);
}

public class GUIButton : GUIControl {
    public string text = "";
    public Texture icon;
    void OnGUI() { if (GUI.Button(rect, text)) Notify(); }
}

public class GUITextField : GUIControl {
    public string text = "";
    void OnGUI() => text = GUI.TextField(rect, text);
}

public class GUICheckbox : GUIControl {
    public string text = "";
    public bool checkValue;
    void OnGUI() {
        if (!GUI.Button(rect, text)) return;
        checkValue = !checkValue;
        Notify();
    }
}

// Its items are listed under its rect, one rect high each; a press picks one.
public class GUIComboBox : GUIControl {
    public string[] items = new string[0];
    public int SelectedItemIndex;
    void OnGUI() {
        for (int i = 0; i < items.Length; i++)
            if (GUI.Button(new Rect(rect.x, rect.y + i * rect.height, rect.width, rect.height), items[i])) {
                SelectedItemIndex = i;
                Notify();
            }
    }
}

// The busy animation: there is nothing to draw here.
public class GUILoopingImage : MonoBehaviour { }

public class GUIProgressBar : MonoBehaviour {
    public float progressValue;
}

namespace GUILib {
    public class GUIWindow : MonoBehaviour { }
}
