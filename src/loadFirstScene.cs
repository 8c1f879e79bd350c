using UnityEngine;

[System.Serializable]
public class loadFirstScene : MonoBehaviour {

	public bool USE_SECURITY;
	
	public bool jsStart;
	public bool pluginReady;



	/// <summary>
	/// Both flags start true, so Update loads level 1 once, as soon as it can be streamed, and the
	/// plugin notification branch is not reached unless something resets pluginReady.
	/// </summary>
	public virtual void Awake()
	{
		jsStart = true;
		pluginReady = true;
		
		// The Dispatcher object is kept across scene loads so it survives the switch to level 1.
		DontDestroyOnLoad(GameObject.Find("Dispatcher"));
	
		if(USE_SECURITY)
			Application.ExternalEval("var myHost = document.location.host; var dotIndex = myHost.indexOf('.'); myHost = myHost.substring(dotIndex + 1); if (myHost != 'viewer.example' && myHost != 'publisher.example' && myHost != 'medical.example') {document.location='http://www.viewer.example';}");
		
		// The window is set to 88% of the current resolution in each dimension, for example
		// 1920x1080 becomes 1689x950 after truncation.
		Screen.SetResolution((int)(Screen.currentResolution.width * .88f), (int)(Screen.currentResolution.height * .88f), false);
		Screen.fullScreen = false;
	}
	
	public virtual void startPresentation(string inValue)
	{
		if(inValue == "jsReady")
		{
			jsStart = true;
		}
	}

	public virtual void Update()
	{
		// Level 1 loads only after the page has signalled readiness through
		// startPresentation("jsReady") and the level data has streamed in.
		if(jsStart && Application.CanStreamedLevelBeLoaded(1))
		{
			Application.LoadLevel(1);
			enabled = false;
		}
		else if(Application.CanStreamedLevelBeLoaded(1))
		{
			// This triggers on the scorm event watch Scorm application
			// It tells the plugin the game is ready.
			// Needs the Javascript to call the showAni or first object
			
			if(!pluginReady)
			{
				// This is set before the calls so the page is notified once, not on every frame.
				pluginReady = true;
				Application.ExternalCall("pluginReady", "unity");
				Application.ExternalCall("ready", "vb", true);
			}
		}
	}
}
