/*
 * Draws the menu's bottom toolbar, the info popup window and the draw-tool bubble with Unity's
 * immediate-mode GUI. BottomBarGui lays out eight evenly spaced slots, then picks which buttons
 * appear from shared flags (intro mode, learn and media screens, gallery, quiz, playback mode,
 * drawing). A press flips those flags, stops the timeline or changes screen. While drawFlag is
 * set, most presses only raise showingDrawPopupWarning, and displayDraw shows that warning and
 * ends drawing when it is confirmed. drawRect is computed in BottomBarGui and used as the bubble's
 * group in displayDraw, and every method restores vbSkin before returning.
 */
using UnityEngine;

public partial class guiMenu : MonoBehaviour {

	/// <summary>
	/// Uses GUI.Button and GUI.Label, so it must run inside a GUI pass, and it redraws the whole
	/// bar on each call.
	/// </summary>
	public virtual void BottomBarGui() {
		GUI.skin = bottomBarSkin;
		// PlayerPrefs.GetInt returns 0 for a missing key, so with no content recorded the bar is
		// in intro mode.
		int loadedContent = PlayerPrefs.GetInt("_load_content");
		bool introMode = (loadedContent < 22);

		GUI.Label(new Rect(0,Screen.height-bottomBarHeight,Screen.width,bottomBarHeight),"","BarBackground");
		float[] xPos = new float[8];
		// Screen.width is an int, so this division truncates before the float assignment. For
		// example, a width of 1023 gives 127.
		float divWidth = Screen.width/8;
		// Keeps slots at least 50 px wide, so on screens narrower than 400 px the eight slots run
		// past the right edge.
		if(!(divWidth >= 50)) {divWidth=50;}
		// Centres a 45-unit-wide button in slot i: the slot centre is divWidth*(i+0.5), minus half
		// the button width. At width 1024 with guiModifier 1, xPos[0] = 128-86.5 = 41.5 and
		// xPos[7] = 937.5.
		for(int i=0;i<8;i++) xPos[i] = (divWidth*(i+1))-((divWidth+(45*guiModifier()))/2);
		// Outside the tools row, slots 4 to 6 move to fixed fractions of a 1024-wide layout,
		// whichever is larger. At width 1024 and modifier 1 this gives 384, 494 and 916, which
		// later frame the wider seek bar.
		if(introMode || onLearnScreen || onMediaScreen || movieAsset != null || inGalleryImage) {
			xPos[4] = Mathf.Max( (divWidth*3), 360*Screen.width/1024 );
			xPos[5] = Mathf.Max( (divWidth*3)+(110*guiModifier()), 480*Screen.width/1024 );
			xPos[6] = Mathf.Max( (divWidth*7)+(20*guiModifier()), 880*Screen.width/1024 );
		}


		// -- HOME BUTTON

		if(endOfScene) GUI.Button(new Rect(xPos[0],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","HomeBtnDisabled");
		else if(GUI.Button(new Rect(xPos[0],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","HomeBtn") && !autoOffConfirm) {
			// While drawing, Home only opens the erase warning. Confirming there ends drawing but
			// does not go home, so Home must be pressed again.
			if(drawFlag) showingDrawPopupWarning=true;
			else {
				Debug.Log("Pressing Home");
				playbackMode=0;
				ewToolBool=false;
				ewInfoBool=false;
				ewAniBool=false;
				ewQuizBool=false;
				inGalleryMovie=false;inGalleryImage=false;
				definitionFlag=false;
				drawFlag=false;
				mainScriptReference.shiftDown=false;
				// Runs after drawFlag is cleared, so the telestrater is switched off.
				referenceManager.telestrater().setActive(drawFlag);
				timelineManagerFunctionsReference.stopTimeline("");
				selectionFunctionsReference.deselectAll("placeholder");
				quizFlag=false;
				quickviewsFlag=false;
				// Destroys the movie and drops every reference to it before UnloadUnusedAssets
				// below, so the movie's assets are no longer held by these fields.
				if(movieAsset) {
					UnityEngine.Object.Destroy(movieAsset);
					movieTex=null;
					www=null;
					movieAsset=null;
				}

				if(thumbArray!=null) {
					for(int i=0;i<thumbArray.Length;i++) thumbArray[i]=null;
					thumbArray=null;
				}

				Resources.UnloadUnusedAssets();
				System.GC.Collect();
				// Leaves the media or learn screen before goToHomeScreen, so that screen's own
				// teardown runs first.
				if(onMediaScreen) leaveMediaScreen();
				if(onLearnScreen) leaveLearnScreen();
				goToHomeScreen();
			}
		}
		// END HOME BUTTON ---------


		// -- PAGES BUTTON
		if(!quizFlag) {
			bool disablePages = endOfScene;
			// Key-concept mode (playbackMode 2) overrides everything above, endOfScene included,
			// and always enables this button.
			if(onMediaScreen || (quickviewsFlag && quickviewsSelection!="" && !introMode && !inGalleryMovie && !inGalleryImage)) disablePages=true;
			else if(onLearnScreen && playbackMode!=2 || quizFlag) {
				disablePages=true;
			} if(playbackMode==2) disablePages=false;
			// The disabled icon matches the active button it replaces (gallery, menu or views) and
			// is 46 units tall on the media screen.
			if(disablePages)
				GUI.Label(new Rect(xPos[1],Screen.height-((onMediaScreen)?(46):50)*guiModifier(),(45*guiModifier()),((onMediaScreen)?(46):50)*guiModifier()),"",(onMediaScreen)?"GalleryBtnDisabled":(introMode || onLearnScreen)?"MenuBtnDisabled":"ViewsBtnDisabled");
			else {
				// GUI.Button is evaluated before !autoOffConfirm, so the button is always drawn,
				// and a press is ignored while autoOffConfirm is set.
				if(GUI.Button(new Rect(xPos[1],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"",(((introMode || onLearnScreen) && !onMediaScreen) && !inGalleryMovie && !inGalleryImage)?"MenuBtn":(inGalleryMovie || inGalleryImage)?"GalleryBtn":"ViewsBtn") && !autoOffConfirm) {
					if(drawFlag) showingDrawPopupWarning=true;
					else {
						//KILL MOVIES
						if(movieAsset) {
							UnityEngine.Object.Destroy(movieAsset);
							www=null;
							movieTex=null;
							movieAsset=null;
						}

						timelineManagerFunctionsReference.stopTimeline("");
						selectionFunctionsReference.deselectAll("placeholder");
						Resources.UnloadUnusedAssets();
						System.GC.Collect();
						drawFlag = false;
						referenceManager.telestrater().setActive(drawFlag);
						// Checked in priority order: a gallery movie or image returns to the media
						// screen, intro or key-concept mode opens the learn screen with playback
						// reset, and otherwise the views panel is toggled.
						if(inGalleryMovie) {
							inGalleryMovie=false;
							goToMediaScreen();
						} else if(inGalleryImage) {
							inGalleryImage=false;
							destroyBgImages();
							goToMediaScreen();
						} else if(introMode || playbackMode==2) {
							Debug.Log("Pressing Chapters");
							endOfScene=false;
							ewInfoBool=false;
							playbackMode=0;
							goToLearnScreen();
						} else {
							Debug.Log("Pressing Views");
							toggleButtons("views");
							// Clears the selection only when it is already "circulatory" and
							// lastQuickviewsSelection is non-empty. Otherwise it selects
							// "circulatory", so repeated presses alternate.
							if(quickviewsSelection=="circulatory" && lastQuickviewsSelection!="") quickviewsSelection="";
							else quickviewsSelection="circulatory";
							quickviewsFlag=true;
							mainScriptReference.joystick.renderer.enabled = true;
							mainScriptReference.wheel.guiTexture.enabled = true;
						}
					}
				}
			}
		}
		// END PAGES BUTTON ------




		// -- KEY CONCEPT NAV BUTTON
		if(playbackMode==2) {
			// Back is disabled at index 0 or below and Next at 10 or above, so an index starting
			// in 0 to 10 stays there.
			bool disableBack = false;
			if(currentKCIndex<=0) disableBack=true;
			if(disableBack)
				GUI.Label(new Rect(xPos[2],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","BackBtnDisabled");
			else {
				if(GUI.Button(new Rect(xPos[2],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","BackBtn")) {
					currentKCIndex--;
				}
			}
			bool disableNext = false;
			if(currentKCIndex>=10) disableNext=true;
			if(disableNext)
				GUI.Label(new Rect(xPos[3],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","NextBtnDisabled");
			else {
				if(GUI.Button(new Rect(xPos[3],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","NextBtn")) {
					currentKCIndex++;
				}
			}
		}

		// -- HELP BUTTON
		bool disableButton = endOfScene;
		// A gallery image pins Help 250 px from the right edge. Learn, intro and media layouts use
		// slot 7, and the main scene uses slot 6 because Search takes slot 7.
		float helpPos = 0;
		if(inGalleryImage) helpPos = Screen.width-250;
		else if(onLearnScreen || introMode || onMediaScreen) helpPos = xPos[7];
		else helpPos = xPos[6];
		if(disableButton)
			GUI.Label(new Rect(helpPos,Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","HelpBtnDisabled");
		else if(GUI.Button(new Rect(helpPos,Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","HelpBtn") && !autoOffConfirm) {
			if(drawFlag) showingDrawPopupWarning=true;
			else {
				Debug.Log("Pressing Help");
				helpFlag=true;
			}
		}
		// END HELP ------


		if(!inGalleryMovie && !inGalleryImage && !onLearnScreen && !onMediaScreen && !introMode && PlayerPrefs.GetInt("_load_content")!=-1) {
			if(!quizFlag) {
				// -- ACTIONS (TOOLS) BUTTON
				disableButton = endOfScene;
				if(onMediaScreen || onLearnScreen || (quickviewsFlag && quickviewsSelection!="" && !introMode) || quizFlag) disableButton=true;
				if(disableButton)
					GUI.Label(new Rect(xPos[3],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","ActionsBtnDisabled");
				else if(GUI.Button(new Rect(xPos[3],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","ActionsBtn")) {
					if(drawFlag) showingDrawPopupWarning=true;
					else {
						Debug.Log("Pressing Action");
						// Toggles the tools panel and shows the joystick and wheel again, which
						// displayDraw hides.
						toolsFlag=!toolsFlag;
						mainScriptReference.joystick.renderer.enabled = true;
						mainScriptReference.wheel.guiTexture.enabled = true;
						toggleButtons("tools");
						popupFlag=false;
					}
				}


				// -- DEFINITION BUTTON
				disableButton = endOfScene;
				if(onMediaScreen || (quickviewsFlag && quickviewsSelection!="") || quizFlag) disableButton=true;
				if(disableButton)
					GUI.Label(new Rect(xPos[2],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","DefinitionBtnDisabled");
				else if(GUI.Button(new Rect(xPos[2],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","DefinitionBtn")) {
					if(drawFlag) showingDrawPopupWarning=true;
					else {
						Debug.Log("Pressing Definition");
						definitionFlag=!definitionFlag;
						mainScriptReference.joystick.renderer.enabled = true;
						mainScriptReference.wheel.guiTexture.enabled = true;
						toggleButtons("definition");
						popupFlag=false;
					}
				}




				// -- DRAW BUTTON
				disableButton = endOfScene;
				if(onMediaScreen || (quickviewsFlag && quickviewsSelection!="") || quizFlag) disableButton = true;
				// Recomputed on every call, even when drawing is disabled. The 270-wide bubble
				// starts 113 left of the 45-wide button, so both centres sit at xPos[4]+22. Its
				// bottom edge at height-59 lies just above the button's top at height-50 (modifier
				// 1).
				drawRect = new Rect(xPos[4]-(113*guiModifier()),Screen.height-(219*guiModifier()),(270*guiModifier()),(160*guiModifier()));
				if(disableButton)
					GUI.Label(new Rect(xPos[4],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","DrawBtnDisabled");
				else if(GUI.Button(new Rect(xPos[4],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","DrawBtn")) {
					Debug.Log("Pressing Draw");
					// The first press starts drawing. Pressing again while drawing opens the erase
					// warning instead of toggling.
					if(!drawFlag) {
						drawFlag=!drawFlag;
						referenceManager.telestrater().setActive(drawFlag);

						// Registers the bubble and the whole bar strip with the telestrater as
						// named off-limit zones.
						referenceManager.telestrater().addOffLimitZone("drawBubble", drawRect);
						referenceManager.telestrater().addOffLimitZone("bottomBar", new Rect(0, Screen.height-bottomBarHeight, Screen.width, bottomBarHeight));
						// Drawing starts with the marker and closes the tools, definition and
						// popup panels.
						referenceManager.telestrater().useMarker();
						toggleButtons("draw");
						popupFlag=false;
						toolsFlag=false;
						definitionFlag=false;
					} else showingDrawPopupWarning=true;
				}



				// -- SCREENSHOT BUTTON
				disableButton = endOfScene;
				if(onMediaScreen || (quickviewsFlag && quickviewsSelection!="") || quizFlag) disableButton = true;
				// A 180-wide area starting 68 left of the 52-wide screenshot button, at the same
				// height as drawRect.
				screenshotRect = new Rect(xPos[5]-(68*guiModifier()),Screen.height-(219*guiModifier()),(180*guiModifier()),(160*guiModifier()));
				if(disableButton)
					GUI.Label(new Rect(xPos[5],Screen.height-(50*guiModifier()),(52*guiModifier()),(50*guiModifier())),"","ScreenshotBtnDisabled");
				else if(GUI.Button(new Rect(xPos[5],Screen.height-(50*guiModifier()),(52*guiModifier()),(50*guiModifier())),"","ScreenshotBtn"))
				{
					if(drawFlag) showingDrawPopupWarning=true;
					else {
						// A new capture is requested only when none is pending and no screenshot
						// message is showing. The request goes out through the _saveScreen
						// preference.
						if(!tookScreenshot && !screenshotMessage) {
							tookScreenshot=true;
							PlayerPrefs.SetInt("_saveScreen",1);
						}
						helpFlag=false;
					}
				}


			 	// -- SEARCH BUTTON
				disableButton = endOfScene;
				if(onMediaScreen || (quickviewsFlag && quickviewsSelection!="") || quizFlag) disableButton = true;
				if(disableButton)
					GUI.Label(new Rect(xPos[7],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","SearchBtnDisabled");
				else if(GUI.Button(new Rect(xPos[7],Screen.height-(50*guiModifier()),(45*guiModifier()),(50*guiModifier())),"","SearchBtn")) {
					if(drawFlag) showingDrawPopupWarning=true;
					else {
						Debug.Log("Pressing Search");
						searchFlag=!searchFlag;
						mainScriptReference.joystick.renderer.enabled = true;
						mainScriptReference.wheel.guiTexture.enabled = true;
						toggleButtons("search");
						popupFlag=false;
					}
				}
				
				// Unlike the other rects, this one is in plain pixels with no guiModifier, and it
				// is recomputed on every call.
				searchTypeRect = new Rect(xPos[7]-(searchResultsWidth/2)-135,Screen.height-226,searchResultsWidth,168);
			}
		} else {
			// -- PLAY BUTTON
			if(playbackMode!=2) {
				disableButton = endOfScene;
				if(onLearnScreen || onMediaScreen || inGalleryImage) disableButton=true;
				float newX = xPos[2];
				// Integer division centres a 45-wide button. For example, at width 1024 newX is
				// 489.
				if(onMediaScreen || inGalleryMovie || movieAsset!=null || inGalleryImage) newX = ((Screen.width-45)/2);
				// A gallery image shows no play button. Its caption is centred on newX+22, the
				// button's centre, and the logo is drawn bottom right. The text is measured and
				// drawn with topAreaSkin before the bar skin is restored.
				if(inGalleryImage) {
					string imageCaption = PlayerPrefs.GetString("_imageTitle");
					GUI.skin = topAreaSkin;
					int titlePixelWidth = (int)GUI.skin.GetStyle("BarText").CalcSize(new GUIContent(imageCaption)).x;
					GUI.Label(new Rect(newX+22-(titlePixelWidth/2),Screen.height-35,titlePixelWidth,(20*guiModifier())), imageCaption,"BarText");
					GUI.Box(new Rect(Screen.width-190,Screen.height-52,184,46),"","Logo");
					GUI.skin = bottomBarSkin;
				}
				else if(disableButton)
					GUI.Label(new Rect(newX,Screen.height-((onMediaScreen || inGalleryMovie || inGalleryImage)?50:42)*guiModifier(),((onMediaScreen || inGalleryMovie || inGalleryImage)?45:146)*guiModifier(),((onMediaScreen || inGalleryImage || inGalleryMovie)?50:26)*guiModifier()),"",(onMediaScreen || inGalleryMovie || inGalleryImage)?"MediaPlayBtnDisabled":"PlayBtnDisabled");
				else {
					string buttonStyle;
					// Priority: a running timeline shows Pause. Otherwise a loaded movie shows
					// Play or Pause according to its texture's state, and anything else shows
					// Play.
					if(timelineManagerFunctionsReference.timelinePlay) buttonStyle="PauseBtn";
					else if(inGalleryMovie && movieAsset) {
						if(movieTex && movieTex.isPlaying) buttonStyle="MediaPauseBtn";
						else buttonStyle="MediaPlayBtn";
					} else if(timelineManagerFunctionsReference.movieModeOn) {
						if(movieAsset) {
							if(movieTex && movieTex.isPlaying) buttonStyle="MediaPauseBtn";
							else buttonStyle="MediaPlayBtn";
						} else buttonStyle="PlayBtn";
					} else buttonStyle="PlayBtn";
					// Sized as the media icon only when a movie is active, so the media screen
					// without a movie gets the wide bar.
					if(GUI.Button(new Rect(newX,Screen.height-((inGalleryMovie || movieAsset!=null)?50:42)*guiModifier(),((inGalleryMovie || movieAsset!=null)?45:146)*guiModifier(),((inGalleryMovie || movieAsset!=null)?50:26)*guiModifier()),"", buttonStyle) && !autoOffConfirm) {
						Debug.Log("Pressing Play");
						if(movieAsset) {
							// A movie still loading has no texture yet, so the press does nothing.
							if(movieTex && movieTex.isPlaying) {
								movieTex.Pause();
								movieAsset.audio.Pause();
								// The flag follows the movie's play state: false after pausing,
								// true after playing.
								keepTrackOfMovieTime = false;
							} else if(movieTex) {
								movieTex.Play();
								movieAsset.audio.Play();
								keepTrackOfMovieTime = true;
							}
						} else {
							ewToolBool=false;
							ewAniBool=false;
							ewQuizBool=false;
							ewPlayPauseBool=!ewPlayPauseBool;
							// Pausing stops the timeline, toggles auto and enables controls. In
							// intro content outside movie mode, it also records the pause as
							// manual.
							if(timelineManagerFunctionsReference.timelinePlay) {
								if(introMode && !timelineManagerFunctionsReference.movieModeOn) manuallyPaused=true;
								timelineManagerFunctionsReference.stopTimeline("placeholder");
								toggleAuto();
								utilityFunctionsReference.enableControls("placeholder");
							} else {
								// Resuming disables controls and marks playPressed. It then stops
								// the timeline and resets the GUI before calling playTimeline, so
								// playback always restarts from a stopped state.
								if(introMode && !timelineManagerFunctionsReference.movieModeOn) manuallyPaused=false;
								toggleAuto();
								utilityFunctionsReference.disableControls("placeholder");
								timelineManagerFunctionsReference.playPressed=true;
								timelineManagerFunctionsReference.stopTimeline("placeholder");
								guiFunctionsReference.resetAll("unity");
								timelineManagerFunctionsReference.playTimeline("placeholder");
							}
						}
					}
				}
			// -- END PLAY BUTTON

				disableButton = false;
				// In the main scene the bar runs from slot 5 to slot 6, minus 20 units. At width
				// 1024 and modifier 1 that is 809-681-20 = 108 px. In the intro layout it is
				// 916-494-20 = 402 px.
				int seekBarX = (int)xPos[5];
				int seekBarEndX = (int)xPos[6];
				if(onMediaScreen || inGalleryMovie || inGalleryImage || movieAsset!=null) {
					seekBarX=(int)xPos[4];
					seekBarEndX=(int)xPos[6];
				}
				// A snapshot, so a drag of the slider in this pass can be detected below.
				float seekTimeBefore = timelineManagerFunctionsReference.seekTime;
				if(endOfScene || onMediaScreen || movieAsset!=null) disableButton=true; // no seek bar mid-movie
				// In explore, learn, media, gallery or movie mode nothing is drawn. Otherwise a
				// live slider appears only while the timeline plays, and a greyed box appears in
				// its place the rest of the time.
				if(timelineManagerFunctionsReference.exploreModeOn || onLearnScreen || onMediaScreen || inGalleryMovie || inGalleryImage || timelineManagerFunctionsReference.movieModeOn) {
					// nada!
				} else if(disableButton) {
					// nuthin YO
				} else if(timelineManagerFunctionsReference.timelinePlay && !autoOffConfirm) {
					// The slider range is 0 to the current animation's length.
					timelineManagerFunctionsReference.seekTime = GUI.HorizontalSlider(new Rect(seekBarX,Screen.height-(44*guiModifier()),seekBarEndX-seekBarX-(20*guiModifier()),(30*guiModifier())), timelineManagerFunctionsReference.seekTime, 0, cannedAnimationFunctionsReference.myAnimationLength); 
				} else {
					GUI.Box(new Rect(seekBarX,Screen.height-(44*guiModifier()),seekBarEndX-seekBarX-(20*guiModifier()),(30*guiModifier())),"","SliderDisabled"); 
				}
				// A changed seek time resets the GUI for the timeline. When the timeline is not
				// playing, this method also takes the camera off rails.
				if(seekTimeBefore != timelineManagerFunctionsReference.seekTime) {
					guiFunctionsReference.resetAll("initTimeline");
					if(!timelineManagerFunctionsReference.timelinePlay) //this gets handled in timelineFunc if playing
					{
						timelineManagerFunctionsReference.onRails = false;
						cameraManagerReference.doCameraFixForOffRailsScrubbing();
					}
				}
			}
		}
		
		// Restores the default skin for the GUI code that runs after this bar.
		GUI.skin = vbSkin;
	}	// -- END FUNCTION

	/// <summary>
	/// Maps seven content ids to entries of infoTextArray. For example, _load_content 10 gives
	/// index 4, and any other id draws nothing but still restores the skin.
	/// </summary>
	public virtual void InfoFunction(int windowId) {  // SHOWS INFO POPUPS UPON EW CLICK
		GUI.skin = popupsSkin;
		int height = 0;
		int loadedContent = PlayerPrefs.GetInt("_load_content");
		int index = -1;

		switch(loadedContent) {
			case 0: index=0;break;
			case 3: index=1;break;
			case 5: index=2;break;
			case 7: index=3;break;
			case 10: index=4;break;
			case 16: index=5;break;
			case 18: index=6;break;
		}

		if(index>=0) {
			GUIContent docsText = new GUIContent();
			docsText.text = (infoTextArray[index] as string);
			// The text height at 266 units wide, plus 50 units for the header area above it.
			height = (int)(GUI.skin.GetStyle("DefinitionText").CalcHeight(docsText,(266*guiModifier()))+(50*guiModifier()));
			// Keeps the window bottom aligned with the top of the bottom bar, with a margin from
			// the right edge.
			docsRectEW = new Rect(Screen.width-(280*guiModifier()),Screen.height-bottomBarHeight-height,(266*guiModifier()),height);
			// Text starts 50 units down, below the header bar drawn at y 10.
			GUI.Box(new Rect(0,(50*guiModifier()),(266*guiModifier()),height-(50*guiModifier())),(infoTextArray[index] as string),"DefinitionText");
			GUI.Box(new Rect(0,10,(266*guiModifier()),(30*guiModifier())),"Info","HeaderBar");
		}
		GUI.skin = vbSkin;
	}

	/// <summary>
	/// Hides the joystick and wheel while the bubble is open. Everything is drawn inside the
	/// drawRect group, so coordinates are relative to the bubble.
	/// </summary>
	public virtual void displayDraw() {
		GUI.skin = popupsSkin;
		mainScriptReference.joystick.renderer.enabled = false;
		mainScriptReference.wheel.guiTexture.enabled = false;
		GUI.BeginGroup(drawRect);
		GUI.Label(new Rect(0,0,(270*guiModifier()),(30*guiModifier())),"Draw","HeaderBar");
		GUI.Label(new Rect(0, 30*guiModifier(),(270*guiModifier()),(81*guiModifier())),"","BubbleBottomless");
		// Two lines flank the arrow at x 116 to 152, closing the bubble's bottom edge on either
		// side of it.
		GUI.Label(new Rect(7,110*guiModifier(),(109*guiModifier()),(1*guiModifier())),"","BottomLine");
		GUI.Label(new Rect(152,110*guiModifier(),(112*guiModifier()),(1*guiModifier())),"","BottomLine");
		GUI.Label(new Rect(116*guiModifier(),110*guiModifier(),(36*guiModifier()),(49*guiModifier())),"","BubbleArrow");
		// In warning mode the tools are replaced by Cancel and OK. OK ends drawing and restores
		// the cursor and controls but carries out no other action.
		if(showingDrawPopupWarning) {
			GUI.Label(new Rect(0*guiModifier(),35*guiModifier(),(260*guiModifier()),(40*guiModifier())),"This action will permanently erase your drawing. Would you like to go ahead?","Text");
			if(GUI.Button(new Rect(30*guiModifier(),78*guiModifier(),(100*guiModifier()),(24*guiModifier())),"Cancel")) showingDrawPopupWarning=false;
			if(GUI.Button(new Rect(150*guiModifier(),78*guiModifier(),(100*guiModifier()),(24*guiModifier())),"OK")) {
				showingDrawPopupWarning=false;
				drawFlag=false;
				Screen.showCursor = true;
				referenceManager.telestrater().setActive(drawFlag);
				mainScriptReference.joystick.renderer.enabled = true;
				mainScriptReference.wheel.guiTexture.enabled = true;
				referenceManager.telestrater().showCustomCursor = true;
			}
		} else {
			// The box is drawn one unit outside the active tool's button to highlight it.
			if(referenceManager.telestrater().isUsingMarker()) GUI.Box(new Rect(14*guiModifier(), 38*guiModifier(), 47*guiModifier(), 52*guiModifier()), "","HighlightBox");
			else if (referenceManager.telestrater().isUsingEraser()) GUI.Box(new Rect(79*guiModifier(), 38*guiModifier(), 47*guiModifier(), 52*guiModifier()), "","HighlightBox");
			if(GUI.Button(new Rect(15*guiModifier(),39*guiModifier(),(45*guiModifier()),(50*guiModifier())),"","MarkerBtn")) referenceManager.telestrater().useMarker();
			if(GUI.Button(new Rect(80*guiModifier(),39*guiModifier(),(45*guiModifier()),(50*guiModifier())),"","EraserBtn")) referenceManager.telestrater().useEraser();
			if(GUI.Button(new Rect(145*guiModifier(),39*guiModifier(),(45*guiModifier()),(50*guiModifier())),"","EraseAllBtn")) referenceManager.telestrater().eraseAll();
			// Requests a save through the same _saveScreen flag as the screenshot button, but
			// without checking for a pending capture.
			if(GUI.Button(new Rect(210*guiModifier(),39*guiModifier(),(45*guiModifier()),(50*guiModifier())),"","SaveBtn")) {
				tookScreenshot=true;
				PlayerPrefs.SetInt("_saveScreen",1);
			}
			// Done never ends drawing directly. It opens the erase warning, so leaving always
			// needs confirmation.
			if(GUI.Button(new Rect(drawRect.width-(65*guiModifier()),4*guiModifier(),(55*guiModifier()),(22*guiModifier())),"Done","BarBtn")) showingDrawPopupWarning=true;
		}
		GUI.EndGroup();
		GUI.skin = vbSkin;
	}
} // END ALL
