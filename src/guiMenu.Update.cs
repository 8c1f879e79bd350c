/*
 * Per-frame menu upkeep and the menu's immediate-mode drawing helpers. Update reads input and
 * PlayerPrefs, recomputes screen-scaled layout rects, tracks movie play time, keeps cursor, camera
 * culling mask, search popups and touch state in step, and runs the screenshot capture. The
 * drawing methods read fields that Update refreshes, such as bottomBarHeight, savedScreenshotPath
 * and the toolsFlag that the Done button clears. The "_load_content" pref acts as shared state:
 * Update reads it, displayEndOfScene writes it, and needsToDisplayEndOfScene tests it against
 * playbackMode to decide when the end-of-scene popup is due.
 */
using UnityEngine;
using System;
using System.IO;

public partial class guiMenu : MonoBehaviour {

    // Update is called once per frame
    public virtual void Update()
	{
        // isStillOnSearch lasts only while the left button is held and is cleared on any frame
        // without it.
        if(Input.GetMouseButton(0) == false)
        {
            isStillOnSearch = false;
        }
		if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
		{
			// While drawing, a shift press is not passed on; a release always is.
			if (!inDrawMode())
				mainScriptReference.shiftDown = true;
		}
		if (Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift))
		{
			mainScriptReference.shiftDown = false;
		}
		checkPlayerPrefs();
		// Scale is capped at 1 and set by the tighter axis against a 1024x768 reference; 800x600
		// gives min(1, 0.78125, 0.78125) = 0.78125, and 2048x1536 gives 1.
		scaleMod = Mathf.Min(Mathf.Min(1, (float) Screen.width / 1024), (float) Screen.height / 768);
		// This rect is not clamped, so it can start off screen: at 1024x768 with scale 1 its
		// origin is (-388, -216).
		placementRect = new Rect((Screen.width - 1800 * scaleMod) / 2, (Screen.height - 1200 * scaleMod) / 2, 1800 * scaleMod, 1200 * scaleMod);
		// Unlike placementRect, the origin is clamped to 0, so the 1024x768 area never starts off
		// screen.
		insidePlacementRect = new Rect(Mathf.Max(0, (Screen.width - 1024 * scaleMod)/2), Mathf.Max(0, (Screen.height - 768 * scaleMod)/2), 1024 * scaleMod, 768 * scaleMod);
		if (movieAsset != null)
		{
			if (keepTrackOfMovieTime)
				moviePlayTime += Time.deltaTime;
			if (movieTex != null)
			{
				// The duration pref is whole seconds, compared with play time built up from frame
				// deltas.
				float movieDuration = PlayerPrefs.GetInt("_movieDuration");
				// Gallery movies only stop and rewind so they can replay; other movies are
				// destroyed, their references nulled and the timeline switched to "nomovie".
				if (moviePlayTime >= movieDuration)
					if (inGalleryMovie)
					{
						keepTrackOfMovieTime = false;
						moviePlayTime = 0;
						movieTex.Stop();
					}
					else
					{
						Destroy(movieAsset);
						movieTex = null;
						www = null;
						movieAsset = null;
						keepTrackOfMovieTime = false;
						moviePlayTime = 0;
						timelineManagerFunctionsReference.playTimeline("nomovie");
					}
			}
		}
		loadContent = PlayerPrefs.GetInt("_load_content");
		ppOrientation = PlayerPrefs.GetInt("Orientation");
		// The AutoCamera background follows the main camera's colour, and is only assigned when
		// the two differ.
		if (GameObject.Find("AutoCamera") != null)
			if (GameObject.Find("AutoCamera").camera.backgroundColor != mainScriptReference.mainCamera.camera.backgroundColor)
				GameObject.Find("AutoCamera").camera.backgroundColor = mainScriptReference.mainCamera.camera.backgroundColor;
		// Everything below runs only once the timeline is initialized; before that the else branch
		// keeps the camera full screen and the controls hidden.
		if (timelineManagerFunctionsReference.initialized)
		{
            ewPlayPauseBool = timelineManagerFunctionsReference.timelinePlay;
            // The labels name the action a button would take: "Solid" when the first material
            // already uses transSecretShader, "Show" when the renderer is hidden. No selection or
            // no renderer falls back to "Transparent" and "Hide".
            if (loadContent < 22)
            {
                if (selectionFunctionsReference.lastSelectedObject != null)
                    if (selectionFunctionsReference.lastSelectedObject.transform.renderer != null)
                        if (selectionFunctionsReference.lastSelectedObject.transform.renderer.materials[0].shader == mainScriptReference.transSecretShader)
                            transparentSolidLabel = "Solid";
                        else
                            transparentSolidLabel = "Transparent";
                    else
                        transparentSolidLabel = "Transparent";
                else
                    transparentSolidLabel = "Transparent";


                if (selectionFunctionsReference.lastSelectedObject != null)
                    if (selectionFunctionsReference.lastSelectedObject.transform.renderer != null)
                        if (selectionFunctionsReference.lastSelectedObject.transform.renderer.enabled == false)
                            hideShowLabel = "Show";
                        else
                            hideShowLabel = "Hide";
                    else
                        hideShowLabel = "Hide";
                else
                    hideShowLabel = "Hide";
            }
			popupRect = new Rect((Screen.width - popupWidth) / 2, (Screen.height - popupHeight) / 2, popupWidth, popupHeight);
			// Off-limit zones are re-sent every frame so they follow screen size changes.
			referenceManager.telestrater().updateOffLimitZone("drawBubble", drawRect);
			referenceManager.telestrater().updateOffLimitZone("bottomBar", new Rect(0, Screen.height - bottomBarHeight, Screen.width, bottomBarHeight));
			if (drawFlag)
			{
				// Mouse y counts up from the bottom and GUI rects count down from the top, hence
				// Screen.height - y; at height 768 a mouse y of 700 is GUI y 68. The lowest 49
				// pixels of drawRect are excluded.
				if (Input.mousePosition.x >= drawRect.x && Input.mousePosition.x <= drawRect.x + drawRect.width
				    && Mathf.Abs(Screen.height - Input.mousePosition.y) >= drawRect.y && Mathf.Abs(Screen.height - Input.mousePosition.y) <= drawRect.y + drawRect.height - 49)
				{
					// The system cursor is shown over the draw bubble and the bottom bar and the
					// custom cursor elsewhere; the flag checks keep the switch from repeating
					// every frame.
					if (referenceManager.telestrater().showCustomCursor)
					{
						referenceManager.telestrater().showCustomCursor = false;
						Screen.showCursor = true;
					}
				}
				else if (Input.mousePosition.y <= bottomBarHeight && Input.mousePosition.y >= 0)
				{
					if (referenceManager.telestrater().showCustomCursor)
					{
						referenceManager.telestrater().showCustomCursor = false;
						Screen.showCursor = true;
					}
				}
				else if (referenceManager.telestrater().showCustomCursor == false)
				{
					referenceManager.telestrater().showCustomCursor = true;
					Screen.showCursor = false;
				}
			}
			// Capture sets "_saveScreenshotFinished" to 1; a frame that finds it already 1 shows
			// the message and resets it to 0.
			if (tookScreenshot)
			{
				if (PlayerPrefs.GetInt("_saveScreenshotFinished") == 1)
				{
					screenshotMessage = true;
					screenshotMessageTime = Time.time;
					tookScreenshot = false;
					PlayerPrefs.SetInt("_saveScreenshotFinished", 0);
				}
				else
				{
					// Slashes and colons from the culture-formatted time are replaced so the text
					// is usable in a file name.
					string timestamp = DateTime.Now.ToString();
					timestamp = timestamp.Replace("/", "-");
					timestamp = timestamp.Replace(":", ".");
					// On macOS the shot goes to a Pictures subfolder created on demand, and its
					// path is kept for the message; elsewhere it goes to the Desktop and
					// savedScreenshotPath is left unchanged.
					if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
					{
						string screenshotFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + "/3D Heart and Circulatory Premium 2";
						if (Directory.Exists(screenshotFolder) == false)
							Directory.CreateDirectory(screenshotFolder);
						Application.CaptureScreenshot(screenshotFolder + "/Screen Shot " + timestamp + ".png");
						savedScreenshotPath = screenshotFolder + "/Screen Shot " + timestamp + ".png";
					}
					else
						Application.CaptureScreenshot(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "/Screen Shot " + timestamp + ".png");
					PlayerPrefs.SetInt("_saveScreenshotFinished", 1);
				}
			}
			
			// At 22 or above, open quickviews or a quiz close the other panels and save the camera
			// culling mask; once both are closed the saved mask is restored to the camera and its
			// light.
			if (loadContent >= 22)
			{
				if (quickviewsSelection != string.Empty || quizFlag)
				{
					toolsFlag = false;
					definitionFlag = false;
					searchFlag = false;
					screenshotFlag = false;
					drawFlag = false;
					// A mask of 0 is not saved, so an emptied mask never replaces the one to
					// restore; lastCullingMask of -1 means nothing saved yet.
					if (loadContent >= 22 && mainScriptReference.mainCamera.camera.cullingMask != 0)
						lastCullingMask = mainScriptReference.mainCamera.camera.cullingMask;
				}
				else
				{
					if (loadContent >= 22)
						if (lastCullingMask != -1)
							if (mainScriptReference.mainCamera.camera.cullingMask != lastCullingMask)
							{
								mainScriptReference.mainCamera.camera.cullingMask = lastCullingMask;
								mainScriptReference.mainCamera.light.cullingMask = lastCullingMask;
							}
				}
			}
			// Any touch or click outside the results closes them, unless marketingOpen; the
			// short-string notice is dismissed the same way.
			if (showSearchResults)
			{
				if (!touchingSearchResults())
					if (Input.touchCount > 0 || Input.GetMouseButton(0))
						if (!marketingOpen)
							showSearchResults = false;
			}
			else if (stringTooSmall)
			{
				if (!touchingSearchResults())
					if (Input.touchCount > 0 || Input.GetMouseButton(0))
						stringTooSmall = false;
			}
			if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
				{
					float touchY = Input.GetTouch(0).position.y;
					// && binds before ||, so each orientation value is paired with its own top
					// band, 960 or 640 scaled by guiModifier less topBarHeight; a touch there or
					// at or below bottomBarHeight marks touchingGUI.
					if (ppOrientation < 2 && (touchY <= bottomBarHeight || touchY >= 960 * guiModifier() - topBarHeight) || ppOrientation >= 2 && (touchY <= bottomBarHeight || touchY >= 640 * guiModifier() - topBarHeight))
						touchingGUI = true;
					touchPos = Input.GetTouch(0).position;
				}
                else
            {
                // With no new touch, a mouse press records the start point used for the drag
                // distance.
                if (Input.GetMouseButtonDown(0))
                    touchPos = Input.mousePosition;
            }
			if (touchingGUI || Input.GetMouseButtonUp(0))
				if (!quizzingMode && loadContent >= 22)
					if (Input.touchCount == 0 && !Input.GetMouseButtonUp(0))
						touchingGUI = false;
					else
						if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Ended || Input.GetMouseButtonUp(0))
							if (!searchFunctionsReference.isSearching() && !marketingOpen)
							{
								Vector2 releasePos = default(Vector2);
								float dragDistance = default(float);
								// A live touch's position is preferred to the mouse position.
								if (Input.touchCount != 0)
									releasePos = Input.touches[0].position;
								else
									releasePos = Input.mousePosition;
								dragDistance = Vector2.Distance(touchPos, releasePos);
							}
			// When the block above has just set the finish flag to 1 this frame, this check sees
			// it at once, starts the message timer and clears tookScreenshot; "_emailFinished"
			// triggers the same message.
			if (tookScreenshot)
			{
				if (PlayerPrefs.GetInt("_saveScreenshotFinished") == 1)
				{
					screenshotMessage = true;
					screenshotMessageTime = Time.time;
					tookScreenshot = false;
					PlayerPrefs.SetInt("_saveScreenshotFinished", 0);
				}
				if (PlayerPrefs.GetInt("_emailFinished") == 1)
				{
					screenshotMessage = true;
					screenshotMessageTime = Time.time;
					tookScreenshot = false;
					PlayerPrefs.SetInt("_emailFinished", 0);
				}
			}
		}
		else
		{
			// Before the timeline is ready the camera viewport covers the whole screen and the
			// controls are hidden.
			mainScriptReference.mainCamera.camera.rect = new Rect(0, 0, 1, 1);
			toggleControls(false);
		}
    }

    public virtual void alertNotifications()
    {
        // Switches to searchSkin and does not hand back vbSkin.
        GUI.skin = searchSkin;
        if (screenshotMessage)
            if ((Time.time - screenshotMessageTime < 3.5f) && ((Time.time - screenshotMessageTime) > 0.500f))
            {
                int messageHeight = 0;
                if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.OSXPlayer)
                {
                    // The box is 400 wide on the right edge above the bottom bar, with its height
                    // from the wrapped text plus 14.
                    messageHeight = (int)(GUI.skin.GetStyle("AddedObject").CalcHeight(new GUIContent("Screenshot Saved to Desktop."), 400) + 14);
                    GUI.Box(new Rect(Screen.width - 400, Screen.height - (bottomBarHeight + messageHeight), 400,
                                      messageHeight), "Screenshot Saved to Desktop.", "AddedObject");
                }
                else
                {
                    messageHeight = (int)(GUI.skin.GetStyle("AddedObject").CalcHeight(new GUIContent(savedScreenshotPath), 400) + 14);
                    GUI.Box(new Rect(Screen.width - 400, Screen.height - (bottomBarHeight + messageHeight), 400,
                                      messageHeight), savedScreenshotPath, "AddedObject");
                }
            }
            else
                if ((Time.time - screenshotMessageTime >= 3.5f))
                    screenshotMessage = false;
        // The added-object banner shows for 3 seconds from addedTime, then the text is cleared.
        if (addedDisplay != string.Empty && !(Time.time - addedTime >= 3))
            displayAddedObject(addedDisplay);
        else
            addedDisplay = string.Empty;
    }

	public virtual void displayActionsMenu()
	{
        GUI.skin = popupsSkin;
		int arrowX;
		// Screen.width / 8 is integer division before the float conversion, and the slot is at
		// least 50; width 1024 gives 128.
		float slotWidth = Screen.width / 8;
		if (!(slotWidth >= 50)) slotWidth = 50;
		// With a 128 slot, arrowX = 512 - 173 / 2 = 425.5, truncated to 425; the panel is centred
		// on it, offset by 25 scaled.
		arrowX = (int)((slotWidth) * 4 - (slotWidth + 45) / 2);
        GUI.Box(new Rect(arrowX - 417 * guiModifier() / 2 + 25 * guiModifier(), Screen.height - bottomBarHeight - 214 * guiModifier(),
                                       417 * guiModifier(), 30 * guiModifier()), "Actions", "HeaderBar");
        toolsRect = new Rect(arrowX - 417 * guiModifier() / 2 + 25 * guiModifier(), Screen.height - bottomBarHeight - 184 * guiModifier(),
                                       417 * guiModifier(), 135 * guiModifier());
		displayTools(toolsRect);
		// The two bottom lines leave a 36-pixel gap where the bubble arrow meets the panel.
		GUI.Label(new Rect(toolsRect.x + 7, toolsRect.y + toolsRect.height - 1, arrowX - 7 - toolsRect.x, 1 * guiModifier()), string.Empty, "BottomLine");
		GUI.Label(new Rect(arrowX + 36, toolsRect.y + toolsRect.height - 1, toolsRect.x + toolsRect.width - arrowX - 36 - 7, 1 * guiModifier()), string.Empty, "BottomLine");
		GUI.Box(new Rect(arrowX, Screen.height - 109 * guiModifier(), 36 * guiModifier(), 49 * guiModifier()), string.Empty, "BubbleArrow");
        if (GUI.Button(new Rect(toolsRect.x + toolsRect.width - 50 * guiModifier(), Screen.height - bottomBarHeight - 212 * guiModifier(),
                                       42 * guiModifier(), 26 * guiModifier()), "Done", "BarBtn")) toolsFlag = false;
        GUI.skin = vbSkin;
	}
	
	public virtual void displayEndOfScene()
	{
        GUI.skin = popupsSkin;
	    int popupW;
        int popupH;
        int popupX;
        int popupY;
        // Content 21 selects the narrower 406-wide popup, the "ShowEndPopup2" background and
        // unscaled x positions for the outer buttons.
        bool isLastScene = PlayerPrefs.GetInt("_load_content") == 21;
		if (isLastScene == false)
		{
			popupW = (int) (530 * guiModifier());
			popupH = (int) (123 * guiModifier());
			popupX = (Screen.width - popupW) / 2;
            popupY = (Screen.height - popupH) / 2;
		}
		else
		{
			popupW = (int) (406 * guiModifier());
			popupH = (int) (123 * guiModifier());
			popupX = (Screen.width - popupW) / 2;
            popupY = (Screen.height - popupH) / 2;
		}
		GUI.BeginGroup(new Rect(popupX, popupY, popupW, popupH));
		GUI.Label(new Rect(0, 0, popupW, popupH), string.Empty, isLastScene == false ? "ShowEndPopup" : "ShowEndPopup2");
        GUI.skin = vbSkin;
		// The buttons are invisible "noBG" hit areas over the background art, with rects relative
		// to the group origin.
		if (GUI.Button(new Rect(isLastScene == false ? 19 * guiModifier() : 32, 76 * guiModifier(), 149 * guiModifier(), 25 * guiModifier()),
		               string.Empty, "noBG"))
		{
			endOfScene = false;
			// The destination is 0 unless playbackMode is 1, which steps back one; content 7
			// becomes 6.
			int destContent = 0;
			int startContent = PlayerPrefs.GetInt("_load_content");
			if (playbackMode == 1)
				destContent = startContent - 1;
			timelineManagerFunctionsReference.stopTimeline(string.Empty);
			selectionFunctionsReference.deselectAll(string.Empty);
			PlayerPrefs.SetInt("_load_content", destContent);
			autoOffConfirm = false;
			setSpinnerImages();
		}
		// The next-level button exists only below content 21.
		if (PlayerPrefs.GetInt("_load_content") < 21)
		{
			if (GUI.Button(new Rect(190 * guiModifier(), 76 * guiModifier(), 149 * guiModifier(), 25 * guiModifier()), string.Empty, "noBG"))
			{
				endOfScene = false;
				ewInfoBool = false;
				ewToolBool = false;
				ewAniBool = false;
				ewQuizBool = false;
                timelineManagerFunctionsReference.gotoNextLevel();
			}
		}
		if (GUI.Button(new Rect(isLastScene == false ? 361 * guiModifier() : 214, 76 * guiModifier(), 149 * guiModifier(), 25 * guiModifier()), string.Empty, "noBG"))
		{
			endOfScene = false;
			ewToolBool = false;
			ewInfoBool = false;
			ewAniBool = false;
            ewQuizBool = false;
			selectionFunctionsReference.deselectAll("placeholder");
			quizFlag = false;
			// Unused assets are released and a collection forced before returning to the learn
			// screen.
			Resources.UnloadUnusedAssets();
			GC.Collect();
            goToLearnScreen();
		}
		GUI.EndGroup();
        GUI.skin = vbSkin;
    }
	
	public virtual bool needsToDisplayEndOfScene()
	{
        // Off the learn screen, mode 0 asks for the popup only at content 21, and mode 1 at any
        // odd content (5 yes, 6 no); other modes never ask.
        if (!onLearnScreen)
        {
            int currentContent = PlayerPrefs.GetInt("_load_content");
            int mode = playbackMode;
            if (mode == 0)
            {
                if (currentContent == 21)
                {
                    return true;
                }
            }
            else if (mode == 1)
                if ((currentContent % 2) == 1)
                {
                    return true;
                }
        }
        return false;
	}
}
