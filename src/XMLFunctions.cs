using UnityEngine;
using System.Collections;

[System.Serializable]
public class XMLFunctions : MonoBehaviour {
	// Transform instance ID as a string -> GameObject.
	public Hashtable gamObjHash = new Hashtable();
	// Material name -> the shader the material had when the model was read.
	public Hashtable shaderHash = new Hashtable();
	// ID after "~" -> GameObject.
	public Hashtable gameobjectIDHash = new Hashtable();
	private UtilityFunctions utilityFunctionsReference;
	private LoadingFunctions loadingFunctionsReference;

	public virtual void Awake()
	{
		utilityFunctionsReference = (UtilityFunctions)GetComponent("UtilityFunctions");
		loadingFunctionsReference = (LoadingFunctions)GetComponent("LoadingFunctions");
	}

	/// <summary>
	/// Registers every object below root in the three lookups and tags the ones with a renderer
	/// "xmlObject", then gives each of those its picking colour.
	/// </summary>
	public virtual void xmlGen(GameObject root)
	{
		foreach (Transform child in root.transform)
		{
			registerObject(child.gameObject);
		}
		loadingFunctionsReference.initColors();
	}

	public virtual void registerObject(GameObject obj)
	{
		gamObjHash[obj.transform.GetInstanceID().ToString()] = obj;
		string id = utilityFunctionsReference.getID(obj);
		if (id != string.Empty) gameobjectIDHash[id] = obj;
		if (obj.renderer != null)
		{
			foreach (Material material in obj.renderer.materials)
			{
				if (!shaderHash.ContainsKey(material.name)) shaderHash[material.name] = material.shader;
			}
			obj.tag = "xmlObject";
		}
		foreach (Transform child in obj.transform)
		{
			registerObject(child.gameObject);
		}
	}
}
