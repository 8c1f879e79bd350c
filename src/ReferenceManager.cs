/*
 * Caches references to other scene components so that scripts can reach them through one object
 * instead of searching the scene themselves. Awake finds the objects named "Telestrater",
 * "QuizMan", "Body" and "Main Camera", and stores components taken from them. The accessors then
 * return those cached references unchanged. A reference stays null when its object or component is
 * missing. Unity does not guarantee Awake order across objects, so callers such as QuizManager
 * read these accessors from Start or later.
 */
using UnityEngine;

[System.Serializable]
public class ReferenceManager : MonoBehaviour {
	/// <summary>
	/// Each private field holds one component looked up in Awake, or null when the lookup failed.
	/// </summary>
	private Main_VB mainScriptReference;
	private XMLFunctions xmlFunctionsReference;
	private SelectionFunctions selectionFunctionsReference;
	private ObjectInspectionCamera objectInspectionScript;
	private VisibilityFunctions visibilityFunctionsReference;
	private GUIFunctions guiFunctionsReference;
	private LabelFunctions labelFunctionsReference;
	private CameraFunctions cameraFunctionsReference;
	private LoadingFunctions loadingFunctionsReference;
	private UtilityFunctions utilityFunctionsReference;
	private KeyboardMouseFunctions keyboardMouseFunctionsReference;
	private TimelineManagerFunctions timelineManagerFunctionsReference;
	private guiMenu guiMenuReference;
	private mobileControlFunctions mobileControlFunctionsReference;
	private TelestraterManager telestraterManagerReference;
	private QuizManager quizManagerReference;
	private SearchFunctions searchFunctionsReference;
	/// <summary>
	/// Null when the scene has no active "Telestrater" object, or when that object lacks the
	/// component. Callers check before use.
	/// </summary>
	public virtual TelestraterManager telestrater() {
		return telestraterManagerReference;
	}
	public virtual XMLFunctions xmlFunctions() {
		return xmlFunctionsReference;
	}
	public virtual VisibilityFunctions visibilityFunctions() {
		return visibilityFunctionsReference;
	}
	public virtual Main_VB main_VB() {
		return mainScriptReference;
	}
	public virtual SelectionFunctions selectionFunctions() {
		return selectionFunctionsReference;
	}
	/// <summary>
	/// Returns the guiMenu found on "Body". QuizManager uses it for scaling, skins and the flags
	/// for menu mode.
	/// </summary>
	public virtual guiMenu guiMenu() {
		return guiMenuReference;
	}
	public virtual GUIFunctions guiFunctions() {
		return guiFunctionsReference;
	}
	public virtual CameraFunctions cameraFunctions() {
		return cameraFunctionsReference;
	}
	public virtual ObjectInspectionCamera objectInspectionCamera() {
		return objectInspectionScript;
	}
	/// <summary>
	/// The QuizManager found on "QuizMan", or null.
	/// </summary>
	public virtual QuizManager quizManager() {
		return quizManagerReference;
	}
	/// <summary>
	/// Returns the component on "Body" that QuizManager uses to run initTimeline coroutines.
	/// </summary>
	public virtual TimelineManagerFunctions timelineManager() {
		return timelineManagerFunctionsReference;
	}
	public virtual UtilityFunctions utilityFunctions() {
		return utilityFunctionsReference;
	}
	public virtual SearchFunctions searchFunctions() {
		return searchFunctionsReference;
	}
	/// <summary>
	/// GameObject.Find sees only active objects, so anything inactive when this runs leaves its
	/// references null until Awake runs again.
	/// </summary>
	public virtual void  Awake() {
		GameObject telestraterObject = GameObject.Find("Telestrater");
		TelestraterManager curTelestraterManager;
		if (telestraterObject != null) {
			curTelestraterManager = telestraterObject.GetComponent(typeof(TelestraterManager)) as TelestraterManager;
			if (curTelestraterManager != null) telestraterManagerReference = curTelestraterManager;
			else telestraterManagerReference = null;
		} else telestraterManagerReference = null;
		GameObject quizMan = GameObject.Find("QuizMan");
		QuizManager curQuizManager;
		if (quizMan != null) {
			curQuizManager = quizMan.GetComponent(typeof(QuizManager)) as QuizManager;
			if (curQuizManager != null) quizManagerReference = curQuizManager;
			else quizManagerReference = null;
		} else quizManagerReference = null;
		
		// One lookup of "Body" serves the nine component blocks that follow. If it is missing, all
		// nine references stay null.
		GameObject body = GameObject.Find("Body");
		XMLFunctions curXMLFunctions;
		if (body != null) {
			curXMLFunctions = body.GetComponent(typeof(XMLFunctions)) as XMLFunctions;
			if (curXMLFunctions != null) xmlFunctionsReference = curXMLFunctions;
			else xmlFunctionsReference = null;
		} else xmlFunctionsReference = null;
		
		VisibilityFunctions curVisibilityFunctions;
		if (body != null) {
			curVisibilityFunctions = body.GetComponent(typeof(VisibilityFunctions)) as VisibilityFunctions;
			if (curVisibilityFunctions != null) visibilityFunctionsReference = curVisibilityFunctions;
			else visibilityFunctionsReference = null;
		} else visibilityFunctionsReference = null;
		
		// Each block below repeats the same pattern: take the component from Body when it exists,
		// and otherwise store null explicitly.
		Main_VB curMainScriptReference;
		if (body != null) {
			curMainScriptReference = body.GetComponent(typeof(Main_VB)) as Main_VB;
			if (curMainScriptReference != null) mainScriptReference = curMainScriptReference;
			else mainScriptReference = null;
		} else mainScriptReference = null;
		
		SelectionFunctions curSelectionFunctions;
		if (body != null) {
			curSelectionFunctions = body.GetComponent(typeof(SelectionFunctions)) as SelectionFunctions;
			if (curSelectionFunctions != null) selectionFunctionsReference = curSelectionFunctions;
			else selectionFunctionsReference = null;
		} else selectionFunctionsReference = null;
		
		guiMenu curGuiMenu;
		if (body != null) {
			curGuiMenu = body.GetComponent(typeof(guiMenu)) as guiMenu;
			if (curGuiMenu != null) guiMenuReference = curGuiMenu;
			else guiMenuReference = null;
		} else guiMenuReference = null;
		
		GUIFunctions curGuiFunctions;
		if (body != null) {
			curGuiFunctions = body.GetComponent(typeof(GUIFunctions)) as GUIFunctions;
			if (curGuiFunctions != null) guiFunctionsReference = curGuiFunctions;
			else guiFunctionsReference = null;
		} else guiFunctionsReference = null;
		
		CameraFunctions curCameraFunctions;
		if (body != null) {
			curCameraFunctions = body.GetComponent(typeof(CameraFunctions)) as CameraFunctions;
			if (curCameraFunctions != null) cameraFunctionsReference = curCameraFunctions;
			else cameraFunctionsReference = null;
		} else cameraFunctionsReference = null;
		
		TimelineManagerFunctions curTimelineManager;
		if (body != null) {
			curTimelineManager = body.GetComponent(typeof(TimelineManagerFunctions)) as TimelineManagerFunctions;
			if (curTimelineManager != null) timelineManagerFunctionsReference = curTimelineManager;
			else timelineManagerFunctionsReference = null;
		} else timelineManagerFunctionsReference = null;
		
		UtilityFunctions curUtilityFunctions;
		if (body != null) {
			curUtilityFunctions = body.GetComponent(typeof(UtilityFunctions)) as UtilityFunctions;
			if (curUtilityFunctions != null) utilityFunctionsReference = curUtilityFunctions;
			else utilityFunctionsReference = null;
		} else utilityFunctionsReference = null;
		SearchFunctions curSearchFunctions;
		if (body != null) {
			curSearchFunctions = body.GetComponent(typeof(SearchFunctions)) as SearchFunctions;
			if (curSearchFunctions != null) searchFunctionsReference = curSearchFunctions;
			else searchFunctionsReference = null;
		} else searchFunctionsReference = null;
		
		// A lookup by object name, which is separate from Camera.main's tag-based lookup.
		GameObject mainCamera = GameObject.Find("Main Camera");
		
		if (mainCamera != null) {
			ObjectInspectionCamera curObjectInspection = mainCamera.GetComponent(typeof(ObjectInspectionCamera)) as ObjectInspectionCamera;
			if (curObjectInspection != null) objectInspectionScript = curObjectInspection;
			else objectInspectionScript = null;
		} else objectInspectionScript = null;
	}
	public virtual void  Update() {
	}
}
