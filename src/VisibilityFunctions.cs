using UnityEngine;
using System.Collections;

[System.Serializable]
public class VisibilityFunctions : MonoBehaviour {
	// Transform instance ID -> object shown on request (search "Add", breadcrumb).
	public Hashtable addedObjects = new Hashtable();
	private Main_VB mainScriptReference;
	private XMLFunctions xmlFunctionsReference;
	private ObjectInspectionCamera objectInspectionScript;

	public virtual void Awake()
	{
		mainScriptReference = (Main_VB)GetComponent("Main_VB");
		xmlFunctionsReference = (XMLFunctions)GetComponent("XMLFunctions");
		objectInspectionScript = (ObjectInspectionCamera)GameObject.Find("Main Camera").GetComponent("ObjectInspectionCamera");
	}

	public virtual void showObjectByID(string id)
	{
		GameObject obj = xmlFunctionsReference.gamObjHash[id] as GameObject;
		if (obj == null) return;
		showObject(obj);
		addedObjects[obj.transform.GetInstanceID()] = obj;
	}

	/// <summary>
	/// Shown objects are also made solid, so one shown among faded ones stands out.
	/// </summary>
	public virtual void showObject(GameObject obj)
	{
		setGroup(obj, "show");
		setGroup(obj, "solid");
	}

	/// <summary>
	/// show and hide switch the renderers of the group; fade puts the trans shader on their
	/// materials and solid gives them back the shader xmlGen recorded under the material's name.
	/// </summary>
	public virtual void setGroup(GameObject obj, string action)
	{
		if (obj.renderer != null)
		{
			if (action == "show") obj.renderer.enabled = true;
			if (action == "hide") obj.renderer.enabled = false;
			foreach (Material material in obj.renderer.materials)
			{
				if (action == "fade") material.shader = mainScriptReference.transSecretShader;
				if (action == "solid" && xmlFunctionsReference.shaderHash[material.name] != null) material.shader = (Shader)xmlFunctionsReference.shaderHash[material.name];
			}
		}
		foreach (Transform child in obj.transform)
		{
			setGroup(child.gameObject, action);
		}
	}

	public virtual void transparentAllVisible()
	{
		foreach (DictionaryEntry entry in xmlFunctionsReference.gamObjHash)
		{
			GameObject obj = (GameObject)entry.Value;
			if (obj != null && obj.renderer != null && obj.renderer.enabled)
			{
				foreach (Material material in obj.renderer.materials) material.shader = mainScriptReference.transSecretShader;
			}
		}
	}

	/// <summary>
	/// Before a Go To the rest of the model is faded, so the structure zoomed to stands out.
	/// </summary>
	public virtual void setZoomVisibility()
	{
		transparentAllVisible();
	}

	/// <summary>
	/// Centres the inspection camera on the object and brings it to its nearest distance.
	/// </summary>
	public virtual void zoomObjectByID(string id)
	{
		GameObject obj = xmlFunctionsReference.gamObjHash[id] as GameObject;
		if (obj == null) return;
		objectInspectionScript.target = obj.transform.position;
		objectInspectionScript.distance = objectInspectionScript.distanceMin;
	}
}
