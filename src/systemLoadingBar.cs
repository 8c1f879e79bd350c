/*
 * Drives scene loading from the shared PlayerPrefs key "_load_content". Each fixed step reads the
 * key and maps its value to a chapter scene or to the shared body scene. It then resets timeline,
 * audio and menu state on the components of the "Body" object and flags a new scene. The following
 * fixed step arms the load. Once the public initialized flag is set, Update starts an additive
 * asynchronous load, first loading "levelswap" for later scene changes, and tracks a time-based
 * progress value. When the operation is done it hides the fill bar, tidies the menu and calls
 * OnLevelWasLoaded with a computed level index. Awake and Start also parse the definitions and
 * quickview XML resources into a hash and the menu's lists.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System.Collections.Generic;

[Serializable]
public class systemLoadingBar : MonoBehaviour
{
	private TimelineManagerFunctions timelineManagerFunctionsReference = null;

	private CannedAnimationFunctions cannedAnimationFunctionsReference = null;

	private GUIFunctions guiFunctionsReference = null;

	private LoadingFunctions loadingFunctionsReference = null;

	private Main_VB mainScriptReference = null;

	private guiMenu guiMenuReference = null;

	private Rect originalPixelRect;

	private GameObject textObjectHD = null;

	/// <summary>
	/// Additive load operation started in Update; polled for isDone there and in OnGUI.
	/// </summary>
	private AsyncOperation async = null;

	/// <summary>
	/// False means Update starts a load on its next gated call; set once the load starts and
	/// cleared by FixedUpdate when a later scene change is armed.
	/// </summary>
	private bool startLoad = false;

	/// <summary>
	/// Public gate: Update does nothing until other code sets this to true.
	/// </summary>
	public bool initialized = false;

	private float levelProgress = 0;

	/// <summary>
	/// Scene currently requested, empty meaning none; each chapter branch compares against it so it
	/// fires once per request, and clearing it forces the next matching request to reload.
	/// </summary>
	public string loadScene = null;

	/// <summary>
	/// Last value read from "_load_content"; -1 means no request.
	/// </summary>
	private int loadContent = 0;

	private int moviePlayerClosed = 0;

	private int eula = ((int)0);

	private int lastOrientation = -1;

	private AudioClip newClip = null;

	private float startInitTime = 0;

	/// <summary>
	/// Seconds over which the progress value climbs from 0 to 1.
	/// </summary>
	private float totalInitTime = 0x16;

	private GameObject fill = null;

	private float lastTime = 0;

	/// <summary>
	/// Makes the completion block in Update run only once per load; cleared again when a later
	/// scene change is armed.
	/// </summary>
	private bool finishedLoading = false;

	/// <summary>
	/// Set when a later scene change is armed so Update loads "levelswap" before the additive load.
	/// </summary>
	private bool goingToNextScene = false;

	/// <summary>
	/// Set by FixedUpdate when a scene changed and handled in the following fixed step.
	/// </summary>
	private bool newScene = false;

	/// <summary>
	/// Set together with loadedFirstScene the first time newScene is handled, so only later changes
	/// take the reset path.
	/// </summary>
	private bool skippedLoad = false;

	public bool loadedFirstScene = false;

	/// <summary>
	/// Scene used by load codes 22, 23 and 24.
	/// </summary>
	private string sceneToLoad = "full_body";

	/// <summary>
	/// Maps object names to definition text; filled in Awake.
	/// </summary>
	public Hashtable definitionsHash = null;

	private XmlTextReader textReader = null;

	public virtual void Awake()
	{
		// High priority while loading; the completion block in Update drops it back to Low.
		Application.backgroundLoadingPriority = ThreadPriority.High;
		definitionsHash = new Hashtable();
		Debug.Log("Initializing _eula, _load_content and _movieplayer_closed (set to -1).");
		// Every launch resets the three keys to -1, so no load is requested until other code
		// writes "_load_content", and loadContent reads back -1.
		PlayerPrefs.SetInt("_load_content", -1);
		PlayerPrefs.SetInt("_movieplayer_closed", -1);
		PlayerPrefs.SetInt("_eula", (int)-((int)1));
		loadContent = PlayerPrefs.GetInt("_load_content");
		if (RuntimeServices.EqualityOperator(loadContent, null))
		{
			loadContent = -1;
		}
		loadScene = string.Empty;
		fill = GameObject.Find("systemLoadBarFill");
		// The references below depend on an object named "Body" with these components;
		// GameObject.Find returns null if it is absent, and the GetComponent calls would then
		// throw.
		GameObject bodyObject = GameObject.Find("Body");
		timelineManagerFunctionsReference = (TimelineManagerFunctions)bodyObject.GetComponent("TimelineManagerFunctions");
		cannedAnimationFunctionsReference = (CannedAnimationFunctions)bodyObject.GetComponent("CannedAnimationFunctions");
		mainScriptReference = (Main_VB)bodyObject.GetComponent("Main_VB");
		guiFunctionsReference = (GUIFunctions)bodyObject.GetComponent("GUIFunctions");
		loadingFunctionsReference = (LoadingFunctions)bodyObject.GetComponent("LoadingFunctions");
		guiMenuReference = (guiMenu)bodyObject.GetComponent("guiMenu");
		// For each element with an "objs" attribute, the next node's value becomes the text for
		// every pipe-separated name, with "[br]" turned into a newline; e.g. objs="a|b" and text
		// "x[br]y" give a and b the value "x\ny". A repeated name keeps the last text read.
		TextAsset textAsset = Resources.Load("definitions") as TextAsset;
		string definitionId = string.Empty;
		string objectList = string.Empty;
		string definitionText = string.Empty;
		int index = 0;
		if (textAsset != null)
		{
			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(textAsset.text));
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					definitionId = reader.GetAttribute("id");
					objectList = reader.GetAttribute("objs");
					if (objectList != null)
					{
						// Advances to the node after the element, whose value is taken as the
						// definition text.
						if (reader.Read())
						{
							definitionText = reader.Value;
							char separator = "|"[0];
							UnityScript.Lang.Array objectNames = (UnityScript.Lang.Array)(System.Array)objectList.Split(separator);
							for (index = 0; index < objectNames.length; index++)
							{
								definitionsHash[objectNames[index]] = definitionText.Replace("[br]", "\n");
							}
						}
					}
				}
			}
		}
		Debug.Log("Definitions read for " + definitionsHash.Count + " IDs.");
		// The fill bar stays hidden until a later scene change enables it in FixedUpdate.
		fill.guiTexture.enabled = false;
		finishedLoading = false;
		textAsset = null;
	}

	public virtual void Start()
	{
		// Runs after Awake, so guiMenuReference is already set; the circulatory file keeps element
		// text, while the image and movie files use the "file" attribute.
		originalPixelRect = guiTexture.pixelInset;
		readQuickviews("qv_circulatory", guiMenuReference.circulatoryViews, false);
		readQuickviews("qv_images", guiMenuReference.imageViews, true);
		readQuickviews("qv_movies", guiMenuReference.movieViews, true);
	}

	/// <summary>
	/// Appends to the given list without clearing it, so reading the same file twice duplicates its
	/// entries. Elements without a "short" attribute are skipped, and a missing "duration" parses
	/// as 0.
	/// </summary>
	public virtual void readQuickviews(string fileName, System.Collections.Generic.List<quickviewsObject> views, bool isMedia)
	{
		TextAsset textAsset = Resources.Load(fileName) as TextAsset;
		string shortName = string.Empty;
		string fullName = string.Empty;
		string viewData = string.Empty;
		string sizeText = string.Empty;
		string mediaFile = string.Empty;
		string durationText = string.Empty;
		if (textAsset != null)
		{
			textReader = new XmlTextReader(new System.IO.StringReader(textAsset.text));
			while (textReader.Read())
			{
				if (textReader.NodeType == XmlNodeType.Element)
				{
					shortName = textReader.GetAttribute("short");
					fullName = textReader.GetAttribute("full");
					sizeText = textReader.GetAttribute("size");
					mediaFile = textReader.GetAttribute("file");
					durationText = textReader.GetAttribute("duration");
					if (durationText == null)
					{
						durationText = "0";
					}
					if (shortName != null)
					{
						if (textReader.Read())
						{
							// For media, the data is the "file" attribute and the full name falls
							// back to the short name; otherwise the data is the value of the node
							// after the element.
							if (isMedia)
							{
								if (fullName == null)
								{
									fullName = shortName;
								}
								viewData = mediaFile;
							}
							else
							{
								viewData = textReader.Value;
							}
							views.Add(new quickviewsObject(viewData, shortName, fullName, UnityBuiltins.parseFloat(sizeText), UnityBuiltins.parseInt(durationText)));
						}
					}
				}
			}
		}
		Debug.Log(fileName + ": " + views.Count + " views read.");
		textAsset = null;
	}

	public virtual void OnGUI()
	{
		// Returns early while an asynchronous load is pending; nothing is drawn in either case.
		if (async != null && !async.isDone)
		{
			return;
		}
	}

	public virtual void FixedUpdate()
	{
		// Re-read every fixed step, so any code writing the key triggers the matching branch
		// below.
		loadContent = PlayerPrefs.GetInt("_load_content");
		if (newScene)
		{
			// Later scene changes remove the "component" object and show the fill bar. They clear
			// startLoad so Update starts a fresh load, record the progress start time and set
			// goingToNextScene so "levelswap" is loaded first.
			if (loadedFirstScene && skippedLoad)
			{
				if (GameObject.Find("component"))
				{
					UnityEngine.Object.Destroy(GameObject.Find("component"));
				}
				fill.guiTexture.enabled = true;
				startLoad = false;
				startInitTime = Time.time;
				newScene = false;
				goingToNextScene = true;
				finishedLoading = false;
				Resources.UnloadUnusedAssets();
				GC.Collect();
			}
			else
			{
				// The first change does no reset; startLoad is still false from the start, so
				// Update begins that load directly without "levelswap".
				Debug.Log("LOADED FIRST SCENE!");
				loadedFirstScene = true;
				skippedLoad = true;
				newScene = false;
			}
		}
		if (loadContent != -1)
		{
			bool sceneChanged = false;
			string audioName = string.Empty;
			// Codes 0 to 21 map pairwise to chapters: even n gives chapter (n/2+1)a and odd n
			// gives chapter (n/2+1)b, e.g. 5 gives chapter3b. Each branch sets movie mode and,
			// except chapter8a, either an audio clip name or a "_movieDuration" value.
			if (loadContent == 0 && loadScene != "chapter1a")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = false;
				loadScene = "chapter1a";
				audioName = "Chapter 1";
				sceneChanged = true;
			}
			if (loadContent == 1 && loadScene != "chapter1b")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter1b";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0x12);
			}
			if (loadContent == 2 && loadScene != "chapter2a")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter2a";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0x48);
			}
			if (loadContent == 3 && loadScene != "chapter2b")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter2b";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0x15);
			}
			if (loadContent == 4 && loadScene != "chapter3a")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = false;
				audioName = "Chapter 2";
				loadScene = "chapter3a";
				sceneChanged = true;
			}
			if (loadContent == 5 && loadScene != "chapter3b")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter3b";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0x1a);
			}
			if (loadContent == 6 && loadScene != "chapter4a")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = false;
				loadScene = "chapter4a";
				audioName = "Chapter 3";
				sceneChanged = true;
			}
			if (loadContent == 7 && loadScene != "chapter4b")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter4b";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0xf);
			}
			if (loadContent == 8 && loadScene != "chapter5a")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = false;
				loadScene = "chapter5a";
				audioName = "Chapter 4";
				sceneChanged = true;
			}
			if (loadContent == 9 && loadScene != "chapter5b")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter5b";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0xa);
			}
			if (loadContent == 0x0a && loadScene != "chapter6a")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter6a";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0x30);
			}
			if (loadContent == 0x0b && loadScene != "chapter6b")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter6b";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0xd);
			}
			if (loadContent == 0x0c && loadScene != "chapter7a")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = false;
				loadScene = "chapter7a";
				audioName = "Chapter 5";
				sceneChanged = true;
			}
			if (loadContent == 0x0d && loadScene != "chapter7b")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter7b";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0x1d);
			}
			if (loadContent == 0x0e && loadScene != "chapter8a")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter8a";
				sceneChanged = true;
			}
			if (loadContent == 0x0f && loadScene != "chapter8b")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter8b";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0x21);
			}
			if (loadContent == 0x10 && loadScene != "chapter9a")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter9a";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0x76);
			}
			if (loadContent == 0x11 && loadScene != "chapter9b")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter9b";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0x23);
			}
			if (loadContent == 0x12 && loadScene != "chapter10a")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = false;
				loadScene = "chapter10a";
				audioName = "Chapter 8";
				sceneChanged = true;
			}
			if (loadContent == 0x13 && loadScene != "chapter10b")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter10b";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0x20);
			}
			if (loadContent == 0x14 && loadScene != "chapter11a")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = false;
				loadScene = "chapter11a";
				audioName = "Chapter 9";
				sceneChanged = true;
			}
			if (loadContent == 0x15 && loadScene != "chapter11b")
			{
				timelineManagerFunctionsReference.exploreModeOn = false;
				timelineManagerFunctionsReference.movieModeOn = true;
				loadScene = "chapter11b";
				sceneChanged = true;
				PlayerPrefs.SetInt("_movieDuration", 0x4e);
			}
			// Codes 22 and 23 load sceneToLoad with a female or male body, and 24 loads it in quiz
			// mode. If that scene is already loaded, 22 and 23 fall through to the gender-switch
			// branches instead, with no reload.
			if (loadContent == 0x16 && loadScene != sceneToLoad)
			{
				loadScene = sceneToLoad;
				Resources.UnloadUnusedAssets();
				GC.Collect();
				lastTime = Time.time;
				startInitTime = lastTime;
				if (guiMenuReference.referenceManager.quizManager().quizInProgress)
				{
					guiMenuReference.referenceManager.quizManager().endQuiz();
				}
				guiMenuReference.quizFlag = false;
				guiMenuReference.toggleButtons("views");
				guiMenuReference.quickviewsFlag = true;
				guiMenuReference.quickviewsSelection = "circulatory";
				mainScriptReference.mainCamera.camera.enabled = true;
				mainScriptReference.mainCamera.light.enabled = true;
				mainScriptReference.gender = "female";
				sceneChanged = true;
			}
			else if (loadContent == 0x17 && loadScene != sceneToLoad)
			{
				loadScene = sceneToLoad;
				Resources.UnloadUnusedAssets();
				GC.Collect();
				lastTime = Time.time;
				startInitTime = lastTime;
				guiMenuReference.quickviewsFlag = true;
				guiMenuReference.quickviewsSelection = "circulatory";
				guiMenuReference.quizFlag = false;
				if (guiMenuReference.referenceManager.quizManager().quizInProgress)
				{
					guiMenuReference.referenceManager.quizManager().endQuiz();
				}
				mainScriptReference.mainCamera.camera.enabled = true;
				mainScriptReference.mainCamera.light.enabled = true;
				guiMenuReference.toggleButtons("views");
				mainScriptReference.gender = "male";
				sceneChanged = true;
			}
			else if (loadContent == 0x16 && mainScriptReference.gender != "female")
			{
				guiMenuReference.genderChanged = true;
				mainScriptReference.gender = "female";
				mainScriptReference.mainCamera.camera.enabled = true;
				mainScriptReference.mainCamera.light.enabled = true;
				// The new mask is applied to camera and light only when the camera mask is
				// nonzero, but lastCullingMask is updated either way.
				if (mainScriptReference.mainCamera.camera.cullingMask != 0)
				{
					mainScriptReference.mainCamera.camera.cullingMask = 2049;
					mainScriptReference.mainCamera.light.cullingMask = 2049;
				}
				guiMenuReference.lastCullingMask = 2049;
				guiMenuReference.quickviewsFullName = string.Empty;
				// A pending tab switch is consumed here: the flag is cleared instead of resetting
				// the selection.
				if (!guiMenuReference.inTabSwitch)
				{
					guiMenuReference.quickviewsSelection = "circulatory";
				}
				else
				{
					guiMenuReference.inTabSwitch = false;
				}
				guiMenuReference.lastQuickviewsSelection = string.Empty;
			}
			else if (loadContent == 0x17 && mainScriptReference.gender != "male")
			{
				guiMenuReference.genderChanged = true;
				mainScriptReference.gender = "male";
				mainScriptReference.mainCamera.camera.enabled = true;
				mainScriptReference.mainCamera.light.enabled = true;
				if (mainScriptReference.mainCamera.camera.cullingMask != 0)
				{
					mainScriptReference.mainCamera.camera.cullingMask = 1025;
					mainScriptReference.mainCamera.light.cullingMask = 1025;
				}
				guiMenuReference.lastCullingMask = 1025;
				guiMenuReference.quickviewsFullName = string.Empty;
				if (!guiMenuReference.inTabSwitch)
				{
					guiMenuReference.quickviewsSelection = "circulatory";
				}
				else
				{
					guiMenuReference.inTabSwitch = false;
				}
				guiMenuReference.lastQuickviewsSelection = string.Empty;
			}
			if (loadContent == 0x18 && loadScene != sceneToLoad)
			{
				loadScene = sceneToLoad;
				Resources.UnloadUnusedAssets();
				GC.Collect();
				lastTime = Time.time;
				startInitTime = lastTime;
				mainScriptReference.mainCamera.camera.enabled = true;
				mainScriptReference.mainCamera.light.enabled = true;
				guiMenuReference.quickviewsFlag = false;
				guiMenuReference.quickviewsSelection = string.Empty;
				guiMenuReference.toggleButtons("quiz");
				guiMenuReference.quizFlag = true;
				sceneChanged = true;
			}
			// Codes 25, 26 and 27 or above rewrite the key and clear loadScene. The next fixed
			// step then reads the new value, and the matching branch fires even if its scene is
			// the current one: 25 gives 22, 26 gives 24, and 30 gives 3 (chapter2b).
			if (loadContent == 25)
			{
				PlayerPrefs.SetInt("_load_content", 22);
				loadScene = string.Empty;
			}
			if (loadContent == 26)
			{
				PlayerPrefs.SetInt("_load_content", 24);
				loadScene = string.Empty;
			}
			if (loadContent >= 27)
			{
				PlayerPrefs.SetInt("_load_content", loadContent - 27);
				loadScene = string.Empty;
			}
			// Any change rewinds and stops the timeline and swaps the camera audio to "audio/"
			// plus audioName. It also sets newScene so the next fixed step arms the load.
			if (sceneChanged)
			{
				guiMenuReference.currentlyLoading = true;
				timelineManagerFunctionsReference.initialized = false;
				timelineManagerFunctionsReference.seekTime = 0;
				timelineManagerFunctionsReference.stopTimeline(string.Empty);
				cannedAnimationFunctionsReference.myAnimation = null;
				mainScriptReference.mainCamera.audio.Stop();
				mainScriptReference.mainCamera.audio.clip = Resources.Load("audio/" + audioName) as AudioClip;
				mainScriptReference.mainCamera.audio.time = 0f;
				timelineManagerFunctionsReference.EXPLORE_FLAG = true;
				guiMenuReference.tappedAutoOffAlready = false;
				newScene = true;
			}
		}
	}

	public virtual void Update()
	{
		// Nothing happens until initialized is set externally and a scene is requested.
		if (initialized && loadScene != string.Empty)
		{
			if (!startLoad)
			{
				if (goingToNextScene)
				{
					// A non-additive load of "levelswap" replaces the loaded scenes before the
					// requested scene is loaded additively.
					Application.LoadLevel("levelswap");
					goingToNextScene = false;
					Resources.UnloadUnusedAssets();
				}
				goingToNextScene = false;
				Debug.Log("I'm calling LoadLevelAsync");
				async = Application.LoadLevelAdditiveAsync(loadScene);
				// Marks the load as started so this block runs once per armed load.
				startLoad = true;
			}
			else
			{
				// Progress is the time since startInitTime over totalInitTime, capped at 1; e.g.
				// 11 s gives 0.5 and 30 s gives 1.
				levelProgress = (Time.time - startInitTime) / totalInitTime;
				if (levelProgress > 1f)
				{
					levelProgress = 1f;
				}
				if (!async.isDone)
				{
					float percent = Mathf.Round(levelProgress * 100);
					// Below 10 percent, lastTime is advanced at most once every 0.15 seconds.
					if (percent < 10 && Time.time - lastTime >= 0.15f)
					{
						lastTime = Time.time;
					}
				}
				else if (!finishedLoading)
				{
					fill.guiTexture.enabled = false;
					guiMenuReference.destroyBgImages();
					guiMenuReference.destroySpinnerImages();
					guiMenuReference.currentlyLoading = false;
					finishedLoading = true;
					Application.backgroundLoadingPriority = ThreadPriority.Low;
					Resources.UnloadUnusedAssets();
					guiMenuReference.loadedCurrentScene = true;
					// The level index is 2 for codes 22 and above, otherwise 3 plus the code; e.g.
					// code 5 gives 8. Odd codes below 22, the "b" chapters, also set the menu
					// backgrounds. The code is re-read from PlayerPrefs here rather than taken
					// from the field.
					int levelIndex = 2;
					if (PlayerPrefs.GetInt("_load_content") < 0x16)
					{
						levelIndex += 1 + PlayerPrefs.GetInt("_load_content");
						if (PlayerPrefs.GetInt("_load_content") % 2 == 1)
						{
							guiMenuReference.setKCBgs();
						}
					}
					loadingFunctionsReference.OnLevelWasLoaded(levelIndex);
				}
			}
		}
	}
}
