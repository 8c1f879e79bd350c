/*
 * Watches the screen orientation and, when it changes, saves it to PlayerPrefs and rescales the
 * inspection camera's distance through setMenu. Vert stores 1 for either portrait and 0 for either
 * landscape; Orientation stores 0 for portrait, 1 for upside-down portrait, 2 for landscape left
 * and 3 for landscape right.
 */
using UnityEngine;

[System.Serializable]
public class orientationFunctions : MonoBehaviour {
	private GameObject							debugText;
	private guiMenu 							guiMenuReference;
	private MovieImageAssetFunctions			movieImageAssetFunctionsReference;
	private ObjectInspectionCamera 				objectInspectionScript;
	private CameraFunctions						cameraFunctionsReference;
	
	private ScreenOrientation lastOrientation;
	
	public virtual void Awake()
	{
		debugText = GameObject.Find("debugText");
		
		guiMenuReference = (guiMenu)GetComponent("guiMenu");
		movieImageAssetFunctionsReference = (MovieImageAssetFunctions)GetComponent("MovieImageAssetFunctions");
		cameraFunctionsReference = (CameraFunctions)GetComponent("CameraFunctions");
		
		GameObject mainCamera = GameObject.Find("Main Camera");
		objectInspectionScript = (ObjectInspectionCamera)mainCamera.GetComponent("ObjectInspectionCamera");
	}
	
	public virtual void setMenu(string inValue)
	{
		float bRatio;
		
		// Algebraically the 924 * guiModifier() / quickviewsScale factor cancels, leaving
		// quickviewsScale / Screen.width in portrait and Screen.height / quickviewsScale in
		// landscape as the multiplier.
		if(Screen.height > Screen.width)
			bRatio = (924 * guiMenuReference.guiModifier()/guiMenuReference.quickviewsScale) / ((Screen.width / guiMenuReference.quickviewsScale) * (924 * guiMenuReference.guiModifier()/guiMenuReference.quickviewsScale));
		else
			bRatio = (Screen.height / guiMenuReference.quickviewsScale) * (924 * guiMenuReference.guiModifier()/guiMenuReference.quickviewsScale) / (924 * guiMenuReference.guiModifier()/guiMenuReference.quickviewsScale);
		
		// Each change multiplies the current distance, so repeated rotations compound on earlier
		// ones.
		objectInspectionScript.distance = objectInspectionScript.distance * bRatio;

	}
	
	public virtual void FixedUpdate()
	{
		// A change is noticed on the next fixed step; orientations other than the four below only
		// update lastOrientation.
		if(Screen.orientation != lastOrientation)
		{
			lastOrientation = Screen.orientation;
			
			if(Screen.orientation == ScreenOrientation.LandscapeLeft)
			{
				PlayerPrefs.SetInt("Vert", 0);
				PlayerPrefs.SetInt("Orientation", 2);
				setMenu("landscape");
			}
			
			if(Screen.orientation == ScreenOrientation.LandscapeRight)
			{
				PlayerPrefs.SetInt("Vert", 0);
				PlayerPrefs.SetInt("Orientation", 3);
				setMenu("landscape");
			}
			
			if(Screen.orientation == ScreenOrientation.Portrait)
			{
				PlayerPrefs.SetInt("Vert", 1);
				PlayerPrefs.SetInt("Orientation", 0);
				setMenu("portrait");
			}
			
			if(Screen.orientation == ScreenOrientation.PortraitUpsideDown)
			{
				PlayerPrefs.SetInt("Vert", 1);
				PlayerPrefs.SetInt("Orientation", 1);
				setMenu("portrait");
			}
		}
	}
}
