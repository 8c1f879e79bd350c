/*
 * Draws the application's immediate-mode interface on every GUI pass and acts on the clicks that
 * come back from it. OnGUI first layers the backgrounds, a movie frame and a loading spinner. It
 * then either hands off to the home, media or learn screen and returns, or draws the scene view:
 * top and bottom bars, tool panels, definition popup, joystick placement, arrow buttons and
 * telestrator cursors. Which parts appear depends on shared flags and on the "_load_content"
 * PlayerPrefs value: 0 to 21 leads to AnimationGUI and joyToolsLearn, and 22 or more allows
 * quickviews and joyToolsExplore. changeSkinColors reloads skins to match the camera background,
 * which colorChangeBtn toggles.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class guiMenu : MonoBehaviour
{
	public virtual void OnGUI()
	{
		// Reset the base skin at the start of each pass, because the helpers below switch GUI.skin
		// and the last skin set would otherwise carry over into this pass.
		UnityEngine.GUI.skin = vbSkin;
		// loadContent is read again from PlayerPrefs on every pass, so a value written elsewhere
		// takes effect on the next GUI call.
		loadContent = UnityEngine.PlayerPrefs.GetInt("_load_content");
        // For example, at 800 px wide scale is 0.78125, so the 1024x724 gallery image is drawn at
        // 800x565.625; at 1024 px or wider it stays at full size.
        float scale = UnityEngine.Mathf.Min(1f, UnityEngine.Screen.width / 1024f);
		float slideScale;
		if (bgImageGradient)
		{
			if (inGalleryImage)
			{
				// Full-screen backdrop behind the image, using the "blackBg" style when the camera
				// background is black and "quizText" otherwise, so it follows the colour theme.
				UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), string.Empty, mainScriptReference.mainCamera.camera.backgroundColor == Color.black ? "blackBg" : "quizText");
				// Max(0, ...) centres the image only when the screen is larger and pins it to the
				// top-left corner otherwise; the extra 50 keeps a strip free at the bottom. For
				// example, at 1280x900 the image starts at (128, 63).
				UnityEngine.GUI.DrawTexture(new Rect(UnityEngine.Mathf.Max(0, UnityEngine.Screen.width - 1024) / 2, UnityEngine.Mathf.Max(0, UnityEngine.Screen.height - 50 - 724) / 2, 1024 * scale, 724 * scale), bgImageGradient);
			}
			else
			{
				UnityEngine.GUI.DrawTexture(new Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), bgImageGradient);
				// playbackMode 2 draws the landscape image at a fixed 4:3 size; every other mode
				// draws it into placementRect.
				if (playbackMode == 2)
				{
					// For example, slideScale is 0.75 at 768 px wide and 1 at any width of 1024 or
					// more. The landscape image is never drawn larger than 1024x768.
					slideScale = UnityEngine.Mathf.Min(UnityEngine.Screen.width, 1024f) / 1024;
					if (bgImageLandscape)
					{
						// Same centring rule as the gallery image, using a 768-pixel height and no
						// bottom allowance.
						UnityEngine.GUI.DrawTexture(new Rect(UnityEngine.Mathf.Max(0, UnityEngine.Screen.width - 1024) / 2, UnityEngine.Mathf.Max(0, UnityEngine.Screen.height - 768) / 2, 1024 * slideScale, 768 * slideScale), bgImageLandscape);
					}
				}
				else if (bgImageLandscape)
				{
					UnityEngine.GUI.DrawTexture(placementRect, bgImageLandscape);
				}
			}
		}
		// The movie frame is a fixed 640x480 and is centred with the same 50-pixel bottom
		// allowance. Because OnGUI paints in call order, it covers the backgrounds drawn above.
		if (movieTex)
		{
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), string.Empty, mainScriptReference.mainCamera.camera.backgroundColor == Color.black ? "blackBg" : "quizText");
			UnityEngine.GUI.DrawTexture(new Rect(UnityEngine.Mathf.Max(0, UnityEngine.Screen.width - 640) / 2, UnityEngine.Mathf.Max(0, UnityEngine.Screen.height - 50 - 480) / 2, 640, 480), movieTex);
		}
		if (currentlyLoading)
		{
			// The loading label appears only on the 22-or-more path; the spinner below appears for
			// any content.
			if (UnityEngine.PlayerPrefs.GetInt("_load_content") >= 22)
			{
				UnityEngine.GUI.skin = vbSkin;
				UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 150 * guiModifier(), UnityEngine.Screen.height - 70 * guiModifier(), 300 * guiModifier(), 30 * guiModifier()), "Loading Circulatory System...", "goldText");
			}
			// spinTimer adds up elapsed time, and each time it passes 0.2 s the frame index moves
			// on. spinnerTextures needs at least 12 entries, because spinCount runs from 0 to 11.
			spinTimer += UnityEngine.Time.deltaTime;
			float loadingSpinnerSize = 58 * guiModifier();
			// An empty slot is skipped, but the index still advances past it.
			if (spinnerTextures[spinCount])
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - loadingSpinnerSize / 2, UnityEngine.Screen.height / 2 - loadingSpinnerSize / 2, loadingSpinnerSize, loadingSpinnerSize), spinnerTextures[spinCount]);
			}
			if (spinTimer > 0.2f)
			{
				spinCount++;
				if (spinCount >= 12)
				{
					spinCount = 0;
				}
				spinTimer = 0f;
			}
		}
		// whichScreen ranks the three screens home, media, learn. Only the first one set is drawn,
		// and after the help window the rest of OnGUI is skipped.
		bool whichScreen = false;
		if (onHomeScreen)
		{
			drawHomeScreen();
			whichScreen = true;
		}
		if (onMediaScreen && !whichScreen)
		{
			drawMediaScreen();
			BottomBarGui();
			whichScreen = true;
		}
		if (onLearnScreen && !whichScreen)
		{
			drawLearnScreen();
			BottomBarGui();
			whichScreen = true;
		}
		// The help window is drawn before the early return so it can cover any of those screens.
		// Window id 99 is shared with the marketing window.
		if (helpFlag)
		{
			helpRect = new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height);
			helpRect = UnityEngine.GUI.Window(99, helpRect, drawHelp, string.Empty);
		}
		if (whichScreen)
		{
			return;
		}
		// Until the scene is loaded, only the movie or gallery view gets bars: the top bar for a
		// movie, and the bottom bar for both. Anything else returns here.
		if (!loadedCurrentScene)
		{
			if (movieAsset != null || inGalleryImage)
			{
				string titleText = null;
				if (!inGalleryImage)
				{
					UnityEngine.GUI.skin = topAreaSkin;
					UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, topBarHeight), string.Empty, "BarBackground");
					// The logo's x is the larger of 516 units and 184 units from the right edge.
					// At 1024 wide with guiModifier 1 that is 840; at 600 wide it stays at 516.
					UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Mathf.Max(516 * guiModifier(), UnityEngine.Screen.width - 184 * guiModifier()), 0, 184 * guiModifier(), topBarHeight - 4 * guiModifier()), string.Empty, "Logo");
					UnityEngine.GUI.skin = vbSkin;
					if (inGalleryMovie)
					{
						titleText = UnityEngine.PlayerPrefs.GetString("_movieName");
						UnityEngine.GUI.skin = topAreaSkin;
						UnityEngine.GUI.Label(new UnityEngine.Rect(10 * guiModifier(), 15 * guiModifier(), 350 * guiModifier(), 20 * guiModifier()), titleText, "BarText");
						UnityEngine.GUI.skin = vbSkin;
					}
				}
				BottomBarGui();
			}
			else
			{
				return;
			}
		}
		// Quickviews appear only on the 22-or-more path, and a quiz takes priority over them.
		if (quickviewsFlag && !quizFlag && UnityEngine.PlayerPrefs.GetInt("_load_content") >= 22)
		{
			displayQuickviews();
		}
		else if (quizFlag)
		{
			// bgImagePortrait doubles as a marker that the quiz textures are loaded, so they are
			// loaded once. UnloadUnusedAssets then lets Unity release assets no longer referenced.
			if (!bgImagePortrait)
			{
				bgImageGradient = UnityEngine.Resources.Load("textures/newbgs/Gradient") as Texture2D;
				bgImagePortrait = UnityEngine.Resources.Load("textures/newbgs/QUIZ") as Texture2D;
				bgImageLandscape = UnityEngine.Resources.Load("textures/newbgs/QUIZ") as Texture2D;
				UnityEngine.Resources.UnloadUnusedAssets();
			}
			referenceManager.quizManager().showQuizThumbs();
		}
		// Three-way branch. Content 0 to 21 with an initialized timeline gets animation controls.
		// A value of -1 only marks contentLoaded. Otherwise, once the timeline is initialized, the
		// full explore view is drawn; with an uninitialized timeline none of these runs.
		if (loadContent > -1 && loadContent < 22 && timelineManagerFunctionsReference.initialized)
		{
			AnimationGUI();
			BottomBarGui();
			if (endOfScene)
			{
				displayEndOfScene();
			}
		}
		else if (loadContent == -1 && !contentLoaded)
		{
			contentLoaded = true;
		}
		else if (timelineManagerFunctionsReference.initialized)
		{
			// The bottom bar is hidden while a quiz is running.
			if (!referenceManager.quizManager().quizInProgress)
			{
				BottomBarGui();
			}
			contentLoaded = true;
			// The top bar is left out only while the "circulatory" quickview is selected.
			if (!quickviewsFlag || (quickviewsFlag && quickviewsSelection != "circulatory"))
			{
				if (!quizFlag && !inGalleryImage)
				{
					UnityEngine.GUI.skin = topAreaSkin;
					UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, topBarHeight), string.Empty, "BarBackground");
					UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Mathf.Max(516 * guiModifier(), UnityEngine.Screen.width - 184 * guiModifier()), 0, 184 * guiModifier(), topBarHeight - 4 * guiModifier()), string.Empty, "Logo");
					UnityEngine.GUI.skin = vbSkin;
					if (!quizzingMode && !inGalleryImage)
					{
						UnityEngine.GUI.skin = topAreaSkin;
						string quickText = null;
						int varAdjust = 0;
						if (inGalleryMovie)
						{
							quickText = UnityEngine.PlayerPrefs.GetString("_movieName");
						}
						else
						{
							quickText = quickviewsFullName;
						}
						// The title doubles as a button, and clicking it restarts
						// quickviewsTimeline by running initTimeline as a coroutine on the
						// timeline manager.
						if (UnityEngine.GUI.Button(new UnityEngine.Rect(10 * guiModifier(), 15 * guiModifier() + varAdjust, 350 * guiModifier(), 20 * guiModifier()), quickText, "BarText"))
						{
							timelineManagerFunctionsReference.StartCoroutine_Auto(timelineManagerFunctionsReference.initTimeline(quickviewsTimeline));
						}
						UnityEngine.GUI.skin = vbSkin;
					}
				}
			}
			// Joystick and wheel placement is recomputed only when the screen size, quickviewsFlag
			// or quizzingMode differs from the last pass; the last* fields cache those values.
			if (lastHeight != UnityEngine.Screen.height || lastWidth != UnityEngine.Screen.width || quickviewsFlag != lastQuickviewsFlag || quizzingMode != lastQuizzingMode)
			{
				lastHeight = UnityEngine.Screen.height;
				lastWidth = UnityEngine.Screen.width;
				lastQuickviewsFlag = quickviewsFlag;
				lastQuizzingMode = quizzingMode;
				// p is a screen point 75 units from the left and 170 units below the top, since
				// screen y counts up from the bottom. Its z of 5 units sets the distance from the
				// GUI camera for ScreenToWorldPoint.
				mainScriptReference.p = new UnityEngine.Vector3(75 * guiModifier(),
				                                                UnityEngine.Screen.height - 170 * guiModifier(), 
				                                                5 * guiModifier());
				mainScriptReference.q = mainScriptReference.GUICamera.camera.ScreenToWorldPoint(mainScriptReference.p);
				mainScriptReference.joystick.transform.position = mainScriptReference.q;
				// The size shrinks as the screen grows taller than initScreenHeight. For example,
				// an initScreenHeight of 768 with a current height of 1536 gives 0.1125.
				float joystickSize = 0.225f * (mainScriptReference.initScreenHeight / UnityEngine.Screen.height);
				// The scale is uniform: x, y and z all take that size.
				mainScriptReference.joystick.transform.localScale = new UnityEngine.Vector3(joystickSize, joystickSize, joystickSize);
				// The wheel is a 120-unit square centred on p: x from 15 to 135 around 75, and y
				// 60 units either side of p.y.
				mainScriptReference.wheel.guiTexture.pixelInset = new UnityEngine.Rect(15 * guiModifier(), 
				                                             mainScriptReference.p.y - 60 * guiModifier(),
				                                             120 * guiModifier(),
				                                             120 * guiModifier());
			}
			// Only one panel is drawn, taken in the order tools, draw, screenshot, definition.
			if (toolsFlag)
			{
				displayActionsMenu();
			}
			else if (drawFlag)
			{
				// The draw panel stays hidden while a screenshot is taken or its message is
				// showing.
				if (!tookScreenshot && !screenshotMessage)
				{
					displayDraw();
				}
			}
			else if (screenshotFlag)
			{
				displayScreenshot();
			}
			else if (definitionFlag)
			{
				// The definition is looked up in definitionsHash by the selected object's ID.
				// Non-string values are coerced to string through the Boo runtime, and a missing
				// entry shows fallback text.
				if (selectionFunctionsReference.lastSelectedObject != null)
				{
					string newName = utilityFunctionsReference.getID(selectionFunctionsReference.lastSelectedObject.gameObject);
					string newVal = string.Empty;
					float defHeight = 0f;
					if (!(RuntimeServices.EqualityOperator(systemLoadingBarReference.definitionsHash[newName], null)))
					{
						object definitionValue = systemLoadingBarReference.definitionsHash[newName];
						if (!(definitionValue is string))
						{
							definitionValue = RuntimeServices.Coerce(definitionValue, typeof(string));
						}
						newVal = (string)definitionValue;
					}
					else
					{
						newVal = "No definition available.";
					}
					// The height is measured across the full screen width so the wrapped text
					// fits, and the rect sits above the bottom bar with 50 units of padding. For
					// example, with defHeight 40, bottomBarHeight 60, guiModifier 1 and a height
					// of 768, y is 618 and the height is 90.
					defHeight = popupsSkin.GetStyle("DefinitionText").CalcHeight(new UnityEngine.GUIContent(newVal), UnityEngine.Screen.width);
					definitionRect = new UnityEngine.Rect(0f, UnityEngine.Screen.height - (defHeight + bottomBarHeight + 50 * guiModifier()), UnityEngine.Screen.width, defHeight + 50 * guiModifier());
				}
				else
				{
					string newVal = "Select a structure to view its definition.";
					float defHeight = popupsSkin.GetStyle("DefinitionText").CalcHeight(new UnityEngine.GUIContent(newVal), UnityEngine.Screen.width);
					definitionRect = new UnityEngine.Rect(0f, UnityEngine.Screen.height - (defHeight + bottomBarHeight + 50 * guiModifier()), UnityEngine.Screen.width, defHeight + 50 * guiModifier());
				}
				drawDefinition(definitionRect);
			}
			if (marketingOpen)
			{
				marketingRect = new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height);
				// Uses the same window id 99 as the help window.
				marketingRect = UnityEngine.GUI.Window(99, marketingRect, displayMarketing, string.Empty);
			}
			// Called on every pass of this branch, whether or not readyForGUI is set.
			displaySearchingItems();
			if (mainScriptReference.readyForGUI)
			{
				alertNotifications();
				if (atlasAdMessage)
				{
					// The message shows only between 0.5 s and 10 s after atlasAdMessageTime.
					// During the first 0.5 s nothing is drawn but the flag is kept, and after 10 s
					// the flag is cleared. Clicking opens the link and clears the flag.
					if (!(UnityEngine.Time.time - atlasAdMessageTime >= 10) && !(UnityEngine.Time.time - atlasAdMessageTime <= 0.5f))
					{
						int adObjSize;
						string adMessage = "This structure is not available in 3D Heart and Circulatory Premium 2.  Please visit www.anatomy-vendor.example to purchase QuabeVo 3D Human Anatomy Atlas for the entire set of 10 systems and 2,500+ anatomical structures.";
						// The button height fits the wrapped text at 410 units wide, and the
						// button is anchored bottom-right above the bottom bar with 10 units of
						// padding.
						adObjSize = (int)UnityEngine.GUI.skin.GetStyle("addedObject").CalcHeight(new UnityEngine.GUIContent(adMessage), 410 * guiModifier());
						if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 410 * guiModifier(), UnityEngine.Screen.height - (bottomBarHeight + adObjSize + 10 * guiModifier()), 410 * guiModifier(), adObjSize + 10 * guiModifier()), adMessage, "addedObject"))
						{
							UnityEngine.Application.OpenURL("http://itunes.apple.com/us/app/quabevo-for-ipad-2-3d/idAPP_STORE_ID?mt=8");
							atlasAdMessage = false;
						}
					}
					else if (!(UnityEngine.Time.time - atlasAdMessageTime < 10))
					{
						atlasAdMessage = false;
					}
				}
				// && binds tighter than ||, so this holds for any content below 22. On the other
				// path it holds only with no quickview selected and neither quiz nor draw open.
				if (quickviewsSelection == string.Empty && !quizFlag && !drawFlag || loadContent < 22)
				{
					if (!inGalleryImage && movieAsset == null)
					{
						if (!screenshotMode)
						{
							arrowBtns();
							// The slider takes a fixed pixel rect that guiModifier does not scale.
							drawSlider(new Rect(11,
			   									235,
			   									140,
			   									20));
						}
						else
						{
							// In screenshot mode the arrows and slider are skipped and the
							// joystick and wheel are hidden.
							mainScriptReference.joystick.renderer.enabled = false;
							mainScriptReference.wheel.guiTexture.enabled = false;
						}
						if (loadContent < 22)
						{
							joyToolsLearn();
						}
						else
						{
							joyToolsExplore();
						}
						if (mainScriptReference.shiftDown)
						{
							// At 1024 wide with guiModifier 1: (443.5 + 860) / 2 + 26 = 677.75,
							// halved to 338.875, minus 100 gives 238.875.
							float topLabelX = ((UnityEngine.Screen.width - 137 * guiModifier()) / 2 + (UnityEngine.Screen.width - 164 * guiModifier())) / 2 + 26 * guiModifier();
							topLabelX /= 2;
							topLabelX -= 100 * guiModifier();
							UnityEngine.GUI.Label(new UnityEngine.Rect(topLabelX,
																0f,
																400 * guiModifier(),
									            				topBarHeight),
																"Multiple Select On",
																"topBarTextRed");
						}
						if (!autoOffConfirm)
						{
							colorChangeBtn();
						}
						// The added-object notice lasts 3 s after addedTime and is then cleared.
						// Clearing it also lets the breadcrumb show again, since the breadcrumb
						// needs addedDisplay empty.
						if (addedDisplay != string.Empty && !(UnityEngine.Time.time - addedTime >= 3))
						{
							displayAddedObject(addedDisplay);
						}
						else
						{
							addedDisplay = string.Empty;
						}
						if (searchFlag)
						{
							drawSearchType(searchTypeRect);
						}
						// The results panel sits 1 unit in from the right edge, above the bottom
						// bar, and is tall enough for resultsPerPage rows plus one. For example,
						// an item height of 40 with 5 results per page gives 240.
						searchResultsRect = new UnityEngine.Rect(UnityEngine.Screen.width - searchResultsWidth - 1 * guiModifier(), 
					                                         UnityEngine.Screen.height - searchItemHeight * (resultsPerPage + 1) - bottomBarHeight, 
					                                         searchResultsWidth, 
					                                         searchItemHeight * (resultsPerPage + 1));
						searchResultsHeight = searchResultsRect.height;
						// The breadcrumb is drawn only when no search, notice, short-string state,
						// quiz or drawing is using that area.
						if (!showSearchResults && !searchFunctionsReference.isSearching() && addedDisplay == string.Empty && !stringTooSmall && !quizzingMode && !drawFlag)
						{
							displayBreadcrumb(selectionFunctionsReference.lastSelectedObject);
						}
					}
				}
			}
			// genderChanged stays set only until this branch runs.
			if (genderChanged)
			{
				genderChanged = false;
			}
			// popupsSkin is still active when OnGUI ends; the next pass resets it at the top.
			UnityEngine.GUI.skin = popupsSkin;
			// While a marker or eraser shows a custom cursor, the system cursor is hidden and a
			// styled box follows the mouse. Input.mousePosition counts y from the bottom, so it is
			// flipped into GUI coordinates. The offsets roughly centre the 19x21 marker and 19x13
			// eraser images on the pointer.
			if (referenceManager.telestrater().telestraterIsActive())
			{
				if (referenceManager.telestrater().isUsingMarker() && referenceManager.telestrater().showCustomCursor)
				{
					UnityEngine.Screen.showCursor = false;
					UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Input.mousePosition.x - 9,
                                         UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y - 10,
                                         19,
                                         21),
				            "",
				            "MarkerCursor");
				}
				else if (referenceManager.telestrater().isUsingEraser() && referenceManager.telestrater().showCustomCursor)
				{
					UnityEngine.Screen.showCursor = false;
					UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Input.mousePosition.x - 9,
				                                             UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y - 6,
				                                             19,
				                                             13),
				            "",
				            "EraserCursor");
				}
				else
				{
					UnityEngine.Screen.showCursor = true;
				}
			}
		}
	}

	/// <summary>
	/// Window callback for help. Invisible "noBG" buttons are placed first, and visuals are then
	/// drawn over the same rects at fixed pixel offsets from the screen centre, which guiModifier
	/// does not scale. IMGUI gives a click to the first control that takes it, so the invisible
	/// buttons win inside their areas. The full-screen "breadcrumbBG" button then takes every other
	/// click.
	/// </summary>
	public virtual void drawHelp(int windowID)
	{
		UnityEngine.GUI.skin = helpSkin;
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + 348, UnityEngine.Screen.height / 2 - 177, 22, 22), string.Empty, "noBG"))
		{
			helpFlag = false;
		}
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 224, UnityEngine.Screen.height / 2 + 66, 128, 32), string.Empty, "noBG"))
		{
			UnityEngine.Application.OpenURL("http://www.anatomy-vendor.example/circulatory_download_help");
		}
		// The update check is offered unless the status is STATUS_INVALIDPLATFORM, and it runs as
		// a coroutine on the version checker.
		if (versionCheckerReference.status != versionCheckerReference.STATUS_INVALIDPLATFORM)
		{
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 224, UnityEngine.Screen.height / 2 + 112, 128, 32), string.Empty, "noBG"))
			{
				versionCheckerReference.StartCoroutine_Auto(versionCheckerReference.check());
			}
		}
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 300, UnityEngine.Screen.height / 2 - 115, 264, 84), string.Empty, "noBG"))
		{
			UnityEngine.Application.OpenURL("http://www.anatomy-vendor.example");
		}
		UnityEngine.GUI.Button(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), string.Empty, "breadcrumbBG");
		UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 384, UnityEngine.Screen.height / 2 - 185, 768, 370), string.Empty, "aboutBG");
		UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 265, UnityEngine.Screen.height / 2 - 53, 210, 20), "www.anatomy-vendor.example", "aboutLinkText");
		// The text is built from the version checker's title and version.
		UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 265, UnityEngine.Screen.height / 2 - 100, 210, 200), "\n\n" + versionCheckerReference.title + "\nVersion " + versionCheckerReference.version + "\n\nﾂｩNorthwind Media Group, 2007-2012.\nAll Rights Reserved", "aboutText");
		UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + 348, UnityEngine.Screen.height / 2 - 177, 22, 22), string.Empty, "closeButton");
		UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 224, UnityEngine.Screen.height / 2 + 66, 128, 32), "Help");
		if (versionCheckerReference.status != versionCheckerReference.STATUS_INVALIDPLATFORM)
		{
			UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 224, UnityEngine.Screen.height / 2 + 112, 128, 32), "Check for Updates");
		}
		// The confirmation appears only when the status equals STATUS_CURRENT.
		if (versionCheckerReference.status == versionCheckerReference.STATUS_CURRENT)
		{
			UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 224, UnityEngine.Screen.height / 2 + 145, 160, 32), "Your version is up-to-date.");
		}
	}
	/// <summary>
	/// Selects one of four sets of six skins. usingiPad2 picks names without the "_HD" suffix and
	/// other devices pick names with it; a black camera background picks Dark and anything else
	/// picks Light. vbSkin and helpSkin are not changed.
	/// </summary>
	public virtual void changeSkinColors()
	{
		if (usingiPad2())
		{
			if (mainScriptReference.mainCamera.camera.backgroundColor == Color.black)
			{
				bottomBarSkin = UnityEngine.Resources.Load("BottomBarItems_Dark") as GUISkin;
				popupsSkin = UnityEngine.Resources.Load("Popups_Dark") as GUISkin;
				topAreaSkin = UnityEngine.Resources.Load("TopArea_Dark") as GUISkin;
				searchSkin = UnityEngine.Resources.Load("SearchSkin_Dark") as GUISkin;
				arrowSkin = UnityEngine.Resources.Load("ArrowsSkin_Dark") as GUISkin;
				quizSkin = UnityEngine.Resources.Load("QuizSkin_Dark") as GUISkin;
			}
			else
			{
				bottomBarSkin = UnityEngine.Resources.Load("BottomBarItems_Light") as GUISkin;
				popupsSkin = UnityEngine.Resources.Load("Popups_Light") as GUISkin;
				topAreaSkin = UnityEngine.Resources.Load("TopArea_Light") as GUISkin;
				searchSkin = UnityEngine.Resources.Load("SearchSkin_Light") as GUISkin;
				arrowSkin = UnityEngine.Resources.Load("ArrowsSkin_Light") as GUISkin;
				quizSkin = UnityEngine.Resources.Load("QuizSkin_Light") as GUISkin;
			}
		}
		else
		{
			if (mainScriptReference.mainCamera.camera.backgroundColor == Color.black)
			{
				bottomBarSkin = UnityEngine.Resources.Load("BottomBarItems_Dark_HD") as GUISkin;
				popupsSkin = UnityEngine.Resources.Load("Popups_Dark_HD") as GUISkin;
				topAreaSkin = UnityEngine.Resources.Load("TopArea_Dark_HD") as GUISkin;
				searchSkin = UnityEngine.Resources.Load("SearchSkin_Dark_HD") as GUISkin;
				arrowSkin = UnityEngine.Resources.Load("ArrowsSkin_Dark_HD") as GUISkin;
				quizSkin = UnityEngine.Resources.Load("QuizSkin_Dark_HD") as GUISkin;
			}
			else
			{
				bottomBarSkin = UnityEngine.Resources.Load("BottomBarItems_Light_HD") as GUISkin;
				popupsSkin = UnityEngine.Resources.Load("Popups_Light_HD") as GUISkin;
				topAreaSkin = UnityEngine.Resources.Load("TopArea_Light_HD") as GUISkin;
				searchSkin = UnityEngine.Resources.Load("SearchSkin_Light_HD") as GUISkin;
				arrowSkin = UnityEngine.Resources.Load("ArrowsSkin_Light_HD") as GUISkin;
				quizSkin = UnityEngine.Resources.Load("QuizSkin_Light_HD") as GUISkin;
			}
		}
	}
	/// <summary>
	/// Button x is the larger of 485 units and width minus 215 units, times 4/5; at 1024 wide with
	/// guiModifier 1 that is 647.2. The button is evaluated before !endOfScene, so it is always
	/// drawn, but clicks do nothing at the end of a scene.
	/// </summary>
	public virtual void colorChangeBtn()
	{
		UnityEngine.GUI.skin = topAreaSkin;
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Mathf.Max(485 * guiModifier(), UnityEngine.Screen.width - 215 * guiModifier()) * 4 / 5, 8 * guiModifier(), 31 * guiModifier(), 31 * guiModifier()), string.Empty, "ColorToggle") && !endOfScene)
		{
			if (mainScriptReference.mainCamera.camera.backgroundColor != Color.black)
			{
				mainScriptReference.mainCamera.camera.backgroundColor = Color.black;
			}
			else
			{
				mainScriptReference.mainCamera.camera.backgroundColor = Color.white;
			}
			// Skins are reloaded after the colour flips, because changeSkinColors reads the new
			// background colour.
			changeSkinColors();
		}
		UnityEngine.GUI.skin = vbSkin;
	}
	/// <summary>
	/// Four RepeatButtons form a cross: up at (60,104), down at (60,202), left at (11,155) and
	/// right at (108,155) in scaled units. A RepeatButton returns true on each pass while it is
	/// held. Unless the scene has ended, holding one turns onRails off. If the mouse is inside the
	/// screen, the left button is down and the camera is not animating, it also drags the body
	/// along one axis at twice dragBodySpeed: up +y, down -y, left -x, right +x.
	/// </summary>
	public virtual void arrowBtns()
	{
		UnityEngine.GUI.skin = arrowSkin;
		if (UnityEngine.GUI.RepeatButton(new UnityEngine.Rect(60 * guiModifier(), 104 * guiModifier(), arrowSize, arrowSize), new GUIContent(string.Empty, "Up Arrow"), "ArrowUp"))
		{
			if (!endOfScene)
			{
				timelineManagerFunctionsReference.onRails = false;
			}
			if (!endOfScene)
			{
				if (!(UnityEngine.Input.mousePosition.x < 0))
				{
					if (!(UnityEngine.Input.mousePosition.x > UnityEngine.Screen.width))
					{
						if (!(UnityEngine.Input.mousePosition.y < 0))
						{
							if (!(UnityEngine.Input.mousePosition.y > UnityEngine.Screen.height))
							{
								if (UnityEngine.Input.GetMouseButton(0) && !cameraFunctionsReference.animating)
								{
									guiFunctionsReference.dragBody(0f, mainScriptReference.dragBodySpeed * 2);
								}
							}
						}
					}
				}
			}
		}
		if (UnityEngine.GUI.RepeatButton(new UnityEngine.Rect(60 * guiModifier(), 202 * guiModifier(), arrowSize, arrowSize), new GUIContent(string.Empty, "Down Arrow"), "ArrowDown"))
		{
			if (!endOfScene)
			{
				timelineManagerFunctionsReference.onRails = false;
			}
			if (!endOfScene)
			{
				if (!(UnityEngine.Input.mousePosition.x < 0))
				{
					if (!(UnityEngine.Input.mousePosition.x > UnityEngine.Screen.width))
					{
						if (!(UnityEngine.Input.mousePosition.y < 0))
						{
							if (!(UnityEngine.Input.mousePosition.y > UnityEngine.Screen.height))
							{
								if (UnityEngine.Input.GetMouseButton(0) && !cameraFunctionsReference.animating)
								{
									guiFunctionsReference.dragBody(0f, -mainScriptReference.dragBodySpeed * 2);
								}
							}
						}
					}
				}
			}
		}
		if (UnityEngine.GUI.RepeatButton(new UnityEngine.Rect(11 * guiModifier(), 155 * guiModifier(), arrowSize, arrowSize), new GUIContent(string.Empty, "Left Arrow"), "ArrowLeft"))
		{
			if (!endOfScene)
			{
				timelineManagerFunctionsReference.onRails = false;
			}
			if (!endOfScene)
			{
				if (!(UnityEngine.Input.mousePosition.x < 0))
				{
					if (!(UnityEngine.Input.mousePosition.x > UnityEngine.Screen.width))
					{
						if (!(UnityEngine.Input.mousePosition.y < 0))
						{
							if (!(UnityEngine.Input.mousePosition.y > UnityEngine.Screen.height))
							{
								if (UnityEngine.Input.GetMouseButton(0) && !cameraFunctionsReference.animating)
								{
									guiFunctionsReference.dragBody(-mainScriptReference.dragBodySpeed * 2, 0f);
								}
							}
						}
					}
				}
			}
		}
		if (UnityEngine.GUI.RepeatButton(new UnityEngine.Rect(108 * guiModifier(), 155 * guiModifier(), arrowSize, arrowSize), new GUIContent(string.Empty, "Right Arrow"), "ArrowRight"))
		{
			if (!endOfScene)
			{
				timelineManagerFunctionsReference.onRails = false;
			}
			if (!endOfScene)
			{
				if (!(UnityEngine.Input.mousePosition.x < 0))
				{
					if (!(UnityEngine.Input.mousePosition.x > UnityEngine.Screen.width))
					{
						if (!(UnityEngine.Input.mousePosition.y < 0))
						{
							if (!(UnityEngine.Input.mousePosition.y > UnityEngine.Screen.height))
							{
								if (UnityEngine.Input.GetMouseButton(0) && !cameraFunctionsReference.animating)
								{
									guiFunctionsReference.dragBody(mainScriptReference.dragBodySpeed * 2, 0f);
								}
							}
						}
					}
				}
			}
		}
		// Restore the base skin so later controls in the pass don't draw with the arrow skin.
		UnityEngine.GUI.skin = vbSkin;
	}
	/// <summary>
	/// On the 22-or-more path auto playback is always forced off. Otherwise onRails is toggled, and
	/// the joystick and wheel are shown only while it is off.
	/// </summary>
	public virtual void toggleAuto()
	{
		if (UnityEngine.PlayerPrefs.GetInt("_load_content") >= 22)
		{
			timelineManagerFunctionsReference.onRails = false;
		}
		else
		{
			timelineManagerFunctionsReference.onRails = !timelineManagerFunctionsReference.onRails;
			mainScriptReference.joystick.renderer.enabled = !timelineManagerFunctionsReference.onRails;
			mainScriptReference.wheel.guiTexture.enabled = !timelineManagerFunctionsReference.onRails;
		}
	}
}
