using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUIFunctions : MonoBehaviour {
	private SelectionFunctions selectionFunctionsReference;
	private VisibilityFunctions visibilityFunctionsReference;
	private XMLFunctions xmlFunctionsReference;
	private TimelineManagerFunctions timelineManagerFunctionsReference;
	private ObjectInspectionCamera objectInspectionScript;
	private Vector3 startTarget;
	private float startDistance;

	public virtual void Awake()
	{
		selectionFunctionsReference = (SelectionFunctions)GetComponent("SelectionFunctions");
		visibilityFunctionsReference = (VisibilityFunctions)GetComponent("VisibilityFunctions");
		xmlFunctionsReference = (XMLFunctions)GetComponent("XMLFunctions");
		timelineManagerFunctionsReference = (TimelineManagerFunctions)GetComponent("TimelineManagerFunctions");
		objectInspectionScript = (ObjectInspectionCamera)GameObject.Find("Main Camera").GetComponent("ObjectInspectionCamera");
		startTarget = objectInspectionScript.target;
		startDistance = objectInspectionScript.distance;
	}

	/// <summary>
	/// Rotates the inspection camera about the model, as the arrow buttons do.
	/// </summary>
	public virtual void dragBody(float xAmount, float yAmount)
	{
		objectInspectionScript.x += xAmount;
		objectInspectionScript.y += yAmount;
	}

	/// <summary>
	/// Puts the camera back where the scene or view started it.
	/// </summary>
	public virtual void resetView(string inValue)
	{
		objectInspectionScript.target = startTarget;
		objectInspectionScript.distance = startDistance;
		objectInspectionScript.x = 0;
		objectInspectionScript.y = 0;
		if (timelineManagerFunctionsReference.viewDistance > 0) objectInspectionScript.distance = timelineManagerFunctionsReference.viewDistance;
	}

	/// <summary>
	/// Resets the camera and the visibility of the model to those of the current view.
	/// </summary>
	public virtual void resetAll(string inValue)
	{
		timelineManagerFunctionsReference.applyView(timelineManagerFunctionsReference.currentView);
		resetView(inValue);
	}

	public virtual void showAllActive(string inValue)
	{
		forAllObjects("show");
		forAllObjects("solid");
	}

	public virtual void transparentOthers(string inValue) { forOthers("fade"); }
	public virtual void hideOthers(string inValue) { forOthers("hide"); }

	/// <summary>
	/// Acts on every structure with a renderer that is not in the selection.
	/// </summary>
	public virtual void forOthers(string action)
	{
		foreach (DictionaryEntry entry in xmlFunctionsReference.gamObjHash)
		{
			GameObject obj = (GameObject)entry.Value;
			if (obj != null && obj.renderer != null && !inSelection(obj)) visibilityFunctionsReference.setGroup(obj, action);
		}
	}

	/// <summary>
	/// Solid is the shown, opaque state, so a hidden selection is shown as well.
	/// </summary>
	public virtual void solidSelectedObjects()
	{
		forSelection("show");
		forSelection("solid");
	}

	public virtual void transparentSelectedObjects() { forSelection("fade"); }
	public virtual void hideSelectedObjects() { forSelection("hide"); }
	public virtual void showSelectedObjects() { forSelection("show"); }

	public virtual void forSelection(string action)
	{
		foreach (object selected in selectionFunctionsReference.selectedObjects)
		{
			if ((GameObject)selected != null) visibilityFunctionsReference.setGroup((GameObject)selected, action);
		}
	}

	public virtual void forAllObjects(string action)
	{
		foreach (DictionaryEntry entry in xmlFunctionsReference.gamObjHash)
		{
			if ((GameObject)entry.Value != null) visibilityFunctionsReference.setGroup((GameObject)entry.Value, action);
		}
	}

	/// <summary>
	/// True when the object or one of its parents is selected.
	/// </summary>
	public virtual bool inSelection(GameObject obj)
	{
		for (Transform current = obj.transform; current != null; current = current.parent)
		{
			if (selectionFunctionsReference.isSelected(current.gameObject)) return true;
		}
		return false;
	}
}
