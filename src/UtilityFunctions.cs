using UnityEngine;

[System.Serializable]
public class UtilityFunctions : MonoBehaviour {
	private Main_VB mainScriptReference;

	public virtual void Awake()
	{
		mainScriptReference = (Main_VB)GetComponent("Main_VB");
	}

	/// <summary>
	/// The ID is the part of the name after "~", for example "000697" for
	/// "Heart, front (sternocostal surface)#dummyHeart~000697"; a name without "~" has none.
	/// </summary>
	public virtual string getID(GameObject obj)
	{
		int idx = obj.name.IndexOf("~");
		if (idx == -1) return string.Empty;
		return obj.name.Substring(idx + 1);
	}

	/// <summary>
	/// Counts the shown renderers in the group: the object and everything below it.
	/// </summary>
	public virtual int findGroupVisibility(GameObject obj)
	{
		int visibleCount = 0;
		if (obj.renderer != null && obj.renderer.enabled) visibleCount++;
		foreach (Transform child in obj.transform)
		{
			visibleCount += findGroupVisibility(child.gameObject);
		}
		return visibleCount;
	}

	/// <summary>
	/// True when ancestor is the object itself or one of its parents.
	/// </summary>
	public virtual bool isAncestor(Transform obj, Transform ancestor)
	{
		if (ancestor == null) return false;
		for (Transform current = obj; current != null; current = current.parent)
		{
			if (current == ancestor) return true;
		}
		return false;
	}

	public virtual void disableControls(string inValue)
	{
		mainScriptReference.joystick.renderer.enabled = false;
		mainScriptReference.wheel.guiTexture.enabled = false;
	}

	public virtual void enableControls(string inValue)
	{
		mainScriptReference.joystick.renderer.enabled = true;
		mainScriptReference.wheel.guiTexture.enabled = true;
	}

	/// <summary>
	/// The first object with a renderer in the group, searched depth first, or null.
	/// </summary>
	public virtual GameObject findRendererInGroup(GameObject obj)
	{
		if (obj.renderer != null) return obj;
		foreach (Transform child in obj.transform)
		{
			GameObject found = findRendererInGroup(child.gameObject);
			if (found != null) return found;
		}
		return null;
	}

	public virtual void setLayer(GameObject obj, int layer)
	{
		obj.layer = layer;
		foreach (Transform child in obj.transform)
		{
			setLayer(child.gameObject, layer);
		}
	}
}
