using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public abstract class BaseWidget : MonoBehaviour {

	/// <summary>
	/// The expected screen size for this widget.
	/// Set by the Widget Manager
	/// </summary>
	public Vector2 expectedScreenSize;

	[SerializeField]
	public bool widgetEnabled = true;

	[SerializeField]
	public BaseWidget parentWidget;
	public BaseWidget ParentWidget { get { return parentWidget; } }

	private Vector2 scaleFactors = Vector2.zero;
	public Vector2 ScaleFactors { get { return scaleFactors; } }

	private float keepAspectScaleFactor = 1;
	public float KeepAspectScaleFactor { get { return keepAspectScaleFactor; } }

	/// <summary>
	/// The skin for this widget.
	/// Assign this in the editor if you want to use something other than the
	/// active skin.
	/// </summary>
	public GUISkin skin;

	public BaseWidget[] children;


	public abstract void WidgetStart();
	public abstract void WidgetUpdate();
	public virtual void WidgetAwake() { }

	public GUIStyle GetStyle (string name) {
		return skin.GetStyle (name);
	}

	private void Awake () {

		//Initialize our parent widget, if we have one.
		if (transform.parent != null && transform.parent.gameObject.GetComponent<BaseWidget> () != null) {
			parentWidget = transform.parent.gameObject.GetComponent<BaseWidget> ();
		} else {
			parentWidget = null;
		}


		//initialize a list of child widgets
		//a separate list is built instead of using the array directly, because the array contains this widget itself
		List<BaseWidget> l = new List<BaseWidget> ();
		// This collects every descendant widget, not only direct children, so each one's
		// WidgetUpdate is called from here.
		foreach(BaseWidget bw in gameObject.GetComponentsInChildren<BaseWidget>()){
			if(bw != this) l.Add(bw);
		}
		children = l.ToArray ();

	}

	private void Start () {

		WidgetManager widgetManager = WidgetManager.Instance;

		// Without a manager the scale factors stay zero and WidgetStart never runs.
		if (widgetManager == null) {
			Debug.LogError ("Missing Widget Manager!");
			return;
		}


		expectedScreenSize = widgetManager.ExpectedScreenSize;

		scaleFactors = new Vector2 ();
		// A zero expected size gives an infinite or NaN factor.
		scaleFactors.x = Screen.width / expectedScreenSize.x;
		scaleFactors.y = Screen.height / expectedScreenSize.y;

		// The smaller factor keeps the aspect ratio while fitting both axes: screen 2048x768 over
		// expected 1024x768 gives 2 and 1, so 1.
		if (scaleFactors.x < scaleFactors.y) {
			keepAspectScaleFactor = scaleFactors.x;
		} else {
			keepAspectScaleFactor = scaleFactors.y;
		}

		//called here rather than in Awake, since Awake is prone to order issues
		WidgetAwake ();
		WidgetComputeBounds ();
		WidgetStart ();
	}

	private void InitSkin () {
		if (skin != null) {
			// GUI.skin is global, so it stays set for whatever draws after this widget.
			GUI.skin = skin;
		}
	}

	public virtual Rect GetBounds () {
		return new Rect (0, 0, Screen.width, Screen.height);
	}

	public virtual void WidgetComputeBounds () {
		Debug.LogWarning ("BASE WIDGET COMPUTE BOUNDS: " + name);
	}

	private void ProcessOnGUIChildren () {
		foreach (BaseWidget bw in children) {
			if(bw.widgetEnabled) bw.WidgetUpdate ();
		}
	}

	public void DrawGUIComponent () {
		if(!widgetEnabled) return;

		InitSkin ();

		WidgetUpdate ();

		ProcessOnGUIChildren ();
	}

	public virtual bool HitTest (Vector3 pos) {
		return false;
	}

	private void OnMouseDown () {
		if(!widgetEnabled) return;
		Debug.Log ("Widget Pressed! " + name);
		OnWidgetClicked();
	}

	public virtual void OnWidgetClicked () {
		Debug.Log ("Clicked base widget " + name); 
	}
	
	
	
	private void OnGUI () {
		// With manualDraw set, another caller must invoke DrawGUIComponent.
		if (!manualDraw) {
			DrawGUIComponent ();
		}
	}
	
	public bool manualDraw = false;
	
	protected void DrawProgressBar (float progress, float x, float y, float width, float height, Texture2D empty, Texture2D full) {
		// The group clips the full texture to width * progress, so with width 200 and progress
		// 0.25 only its left 50 pixels show.
		GUI.BeginGroup (new Rect (x, y, width * progress, height));
		GUI.DrawTexture (new Rect (0, 0, width, height), full);
		GUI.EndGroup ();

		GUI.BeginGroup (new Rect (x, y, width, height));
        GUI.DrawTexture(new Rect(0, 0, width, height), empty);
		GUI.EndGroup ();
	}
	
}
