using UnityEngine;

[System.Serializable]
public class SelectionFunctions : MonoBehaviour {
	public GameObject lastSelectedObject;
	public UnityScript.Lang.Array selectedObjects = new UnityScript.Lang.Array();
	// Selected structures are drawn in this colour until they are deselected.
	public Color highlightColor = new Color(1f, 0.8f, 0f);
	private XMLFunctions xmlFunctionsReference;

	public virtual void Awake()
	{
		xmlFunctionsReference = (XMLFunctions)GetComponent("XMLFunctions");
	}

	/// <summary>
	/// Adds the object to the selection and highlights every renderer in its group.
	/// </summary>
	public virtual void selectObject(GameObject obj)
	{
		if (isSelected(obj)) return;
		selectedObjects.Push(obj);
		highlightGroup(obj, true, false);
		lastSelectedObject = obj;
	}

	public virtual void selectObjectByID(string id)
	{
		GameObject obj = xmlFunctionsReference.gamObjHash[id] as GameObject;
		if (obj != null) selectObject(obj);
	}

	/// <summary>
	/// Like selectObjectByID, but only the shown parts of the group are highlighted.
	/// </summary>
	public virtual void selectVisibleObjectByID(string id)
	{
		GameObject obj = xmlFunctionsReference.gamObjHash[id] as GameObject;
		if (obj == null) return;
		deselectObject(obj);
		selectedObjects.Push(obj);
		highlightGroup(obj, true, true);
		lastSelectedObject = obj;
	}

	public virtual void deselectObject(GameObject obj)
	{
		selectedObjects.Remove(obj);
		highlightGroup(obj, false, false);
	}

	public virtual void deselectAll(string inValue)
	{
		foreach (object selected in selectedObjects)
		{
			if ((GameObject)selected != null) highlightGroup((GameObject)selected, false, false);
		}
		selectedObjects.Clear();
		lastSelectedObject = null;
	}

	public virtual bool isSelected(GameObject obj)
	{
		foreach (object selected in selectedObjects)
		{
			if ((GameObject)selected == obj) return true;
		}
		return false;
	}

	/// <summary>
	/// The original colour is kept in _OrigColor when the picking colours are given out, so turning
	/// the highlight off restores it.
	/// </summary>
	public virtual void highlightGroup(GameObject obj, bool on, bool visibleOnly)
	{
		if (obj.renderer != null && (!visibleOnly || obj.renderer.enabled))
		{
			foreach (Material material in obj.renderer.materials)
			{
				material.color = on ? highlightColor : material.GetColor("_OrigColor");
			}
		}
		foreach (Transform child in obj.transform)
		{
			highlightGroup(child.gameObject, on, visibleOnly);
		}
	}
}
