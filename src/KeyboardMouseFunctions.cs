using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A click on the model, not on the interface, selects the structure under the pointer: the scene
/// is drawn once with every material on the reveal shader, and the picking colour read there is
/// looked up in colorHash. Shift (or Multiple Select) adds to the selection.
/// </summary>
[System.Serializable]
public class KeyboardMouseFunctions : MonoBehaviour {
	private Main_VB mainScriptReference;
	private guiMenu guiMenuReference;
	private SelectionFunctions selectionFunctionsReference;
	private TimelineManagerFunctions timelineManagerFunctionsReference;

	public virtual void Awake()
	{
		mainScriptReference = (Main_VB)GetComponent("Main_VB");
		guiMenuReference = (guiMenu)GetComponent("guiMenu");
		selectionFunctionsReference = (SelectionFunctions)GetComponent("SelectionFunctions");
		timelineManagerFunctionsReference = (TimelineManagerFunctions)GetComponent("TimelineManagerFunctions");
	}

	public virtual void Update()
	{
		if (!Input.GetMouseButtonDown(0) || !timelineManagerFunctionsReference.initialized || guiMenuReference.Touch(false)) return;
		GameObject picked = pickObject(Input.mousePosition);
		if (picked == null) return;
		if (!mainScriptReference.shiftDown) selectionFunctionsReference.deselectAll("placeholder");
		selectionFunctionsReference.selectObject(picked);
	}

	public virtual GameObject pickObject(Vector3 screenPoint)
	{
		List<Material> changed = new List<Material>();
		List<Shader> shaders = new List<Shader>();
		foreach (object key in mainScriptReference.colorHash.Keys)
		{
			GameObject obj = mainScriptReference.colorHash[key] as GameObject;
			if (obj == null || obj.renderer == null) continue;
			foreach (Material material in obj.renderer.materials)
			{
				changed.Add(material);
				shaders.Add(material.shader);
				material.shader = mainScriptReference.revealSecretShader;
			}
		}
		Texture2D sample = new Texture2D(1, 1);
		sample.ReadPixels(new Rect((int)screenPoint.x, (int)screenPoint.y, 1, 1), 0, 0);
		for (int i = 0; i < changed.Count; i++) changed[i].shader = shaders[i];
		Color c = sample.GetPixel(0, 0);
		Vector3 colorKey = new Vector3(Mathf.Round(c.r * 255), Mathf.Round(c.g * 255), Mathf.Round(c.b * 255));
		return mainScriptReference.colorHash[colorKey] as GameObject;
	}
}
