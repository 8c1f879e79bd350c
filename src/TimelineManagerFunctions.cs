using UnityEngine;
using UnityScript.Lang;
using System.Collections;

/// <summary>
/// Plays the loaded chapter (seekTime runs from 0 to the canned animation's length) and applies
/// views. A view is a string of parts "name=value" joined by ";": show=ID,ID (the structures
/// drawn solid, all others hidden), fade=ID,ID (drawn transparent), distance=N (camera distance).
/// IDs are the part of a name after "~". The empty view shows everything.
/// </summary>
[System.Serializable]
public class TimelineManagerFunctions : MonoBehaviour {
	public bool initialized;
	public bool onRails;
	public bool movieModeOn;
	public bool exploreModeOn;
	public bool timelinePlay;
	public bool playPressed;
	public bool EXPLORE_FLAG;
	public float seekTime;
	public string currentView = string.Empty;
	public float viewDistance;
	private guiMenu guiMenuReference;
	private CannedAnimationFunctions cannedAnimationFunctionsReference;
	private GUIFunctions guiFunctionsReference;
	private VisibilityFunctions visibilityFunctionsReference;
	private SelectionFunctions selectionFunctionsReference;
	private XMLFunctions xmlFunctionsReference;
	private UtilityFunctions utilityFunctionsReference;
	private CameraFunctions cameraFunctionsReference;
	private systemLoadingBar systemLoadingBarReference;

	public virtual void Awake()
	{
		guiMenuReference = (guiMenu)GetComponent("guiMenu");
		cannedAnimationFunctionsReference = (CannedAnimationFunctions)GetComponent("CannedAnimationFunctions");
		guiFunctionsReference = (GUIFunctions)GetComponent("GUIFunctions");
		visibilityFunctionsReference = (VisibilityFunctions)GetComponent("VisibilityFunctions");
		selectionFunctionsReference = (SelectionFunctions)GetComponent("SelectionFunctions");
		xmlFunctionsReference = (XMLFunctions)GetComponent("XMLFunctions");
		utilityFunctionsReference = (UtilityFunctions)GetComponent("UtilityFunctions");
		cameraFunctionsReference = (CameraFunctions)GetComponent("CameraFunctions");
		systemLoadingBarReference = (systemLoadingBar)GameObject.Find("systemLoadBarFill").GetComponent("systemLoadingBar");
	}

	/// <summary>
	/// With an empty view on a chapter (_load_content below 22) the chapter is set up from its start
	/// and plays at once unless the auto-off popup waits for a tap. Otherwise the view is applied
	/// and the camera moves to it.
	/// </summary>
	public virtual IEnumerator initTimeline(string view)
	{
		currentView = view;
		if (view == string.Empty && PlayerPrefs.GetInt("_load_content") < 22)
		{
			seekTime = 0;
			cannedAnimationFunctionsReference.gotoAndStop("0.0");
			guiFunctionsReference.resetAll("initTimeline");
			onRails = true;
			initialized = true;
			if (!guiMenuReference.autoOffConfirm) playTimeline(string.Empty);
			yield break;
		}
		cameraFunctionsReference.animating = true;
		onRails = false;
		guiFunctionsReference.resetAll("initTimeline");
		yield return new WaitForSeconds(0.5f);
		cameraFunctionsReference.animating = false;
		initialized = true;
	}

	public virtual void applyView(string view)
	{
		string showIDs = string.Empty;
		string fadeIDs = string.Empty;
		viewDistance = 0;
		foreach (string part in view.Split(';'))
		{
			int equalsIdx = part.IndexOf("=");
			if (equalsIdx == -1) continue;
			string name = part.Substring(0, equalsIdx).Trim();
			string value = part.Substring(equalsIdx + 1).Trim();
			if (name == "show") showIDs = value;
			if (name == "fade") fadeIDs = value;
			if (name == "distance") viewDistance = UnityBuiltins.parseFloat(value);
		}
		guiFunctionsReference.forAllObjects(showIDs == string.Empty && fadeIDs == string.Empty ? "show" : "hide");
		guiFunctionsReference.forAllObjects("solid");
		applyToIDs(showIDs, "show");
		applyToIDs(fadeIDs, "show");
		applyToIDs(fadeIDs, "fade");
	}

	public virtual void applyToIDs(string ids, string action)
	{
		foreach (string id in ids.Split(','))
		{
			GameObject obj = xmlFunctionsReference.gameobjectIDHash[id.Trim()] as GameObject;
			if (obj != null) visibilityFunctionsReference.setGroup(obj, action);
		}
	}

	/// <summary>
	/// A movie chapter first plays its movie, movies/ plus the scene's name, through the prefs that
	/// guiMenu.checkPlayerPrefs reads; guiMenu calls playTimeline("nomovie") when it ends.
	/// </summary>
	public virtual void playTimeline(string inValue)
	{
		if (movieModeOn && inValue != "nomovie")
		{
			PlayerPrefs.SetInt("_launchMovie", 1);
			PlayerPrefs.SetString("_movieStr", systemLoadingBarReference.loadScene);
			PlayerPrefs.SetInt("_movieMode", 1);
			return;
		}
		timelinePlay = true;
		onRails = true;
		utilityFunctionsReference.disableControls("placeholder");
	}

	public virtual void stopTimeline(string inValue)
	{
		timelinePlay = false;
	}

	/// <summary>
	/// The argument is "time|flag", for example "0|true".
	/// </summary>
	public virtual IEnumerator seekTimeline(string inValue)
	{
		seekTime = UnityBuiltins.parseFloat(inValue.Split('|')[0]);
		cannedAnimationFunctionsReference.gotoAndStop(seekTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
		yield break;
	}

	public virtual void gotoNextLevel()
	{
		stopTimeline(string.Empty);
		selectionFunctionsReference.deselectAll("placeholder");
		PlayerPrefs.SetInt("_load_content", PlayerPrefs.GetInt("_load_content") + 1);
		guiMenuReference.setSpinnerImages();
	}

	/// <summary>
	/// At the end of a part, guiMenu decides between the end-of-scene popup and the next part.
	/// </summary>
	public virtual void Update()
	{
		if (!timelinePlay) return;
		seekTime += Time.deltaTime;
		cannedAnimationFunctionsReference.gotoAndStop(seekTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
		if (seekTime >= cannedAnimationFunctionsReference.myAnimationLength)
		{
			seekTime = cannedAnimationFunctionsReference.myAnimationLength;
			stopTimeline(string.Empty);
			if (guiMenuReference.needsToDisplayEndOfScene()) guiMenuReference.endOfScene = true;
			else gotoNextLevel();
		}
	}
}
