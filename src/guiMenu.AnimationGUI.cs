/*
 * Draws the animation screen's immediate-mode GUI: a column of scaled buttons for the selected
 * objects, an auto-off confirmation popup, the top bar, the title and a breadcrumb. AnimationGUI
 * is the entry point and calls the other drawing methods. It also reflows the camera viewport,
 * joystick and wheel whenever the screen size or quizzingMode changes. Each helper switches
 * GUI.skin to popupsSkin and restores vbSkin before returning, so later drawing keeps the default
 * skin.
 */
using UnityEngine;

public partial class guiMenu : MonoBehaviour
{
	/// <summary>
	/// Lays buttons out at x=21 in 32-unit rows, all scaled by guiModifier. Both Refresh buttons
	/// always use the "Button" style and also clear onRails and fix the camera. Show, Fade, Hide
	/// and the selection buttons are drawn only when endOfScene is false and lastSelectedObject is
	/// not null.
	/// </summary>
	public virtual void joyToolsLearn()
	{
		GUI.skin = popupsSkin;
		string currStyle = "";
		bool buttonsEnabled = false;
		
		if(!endOfScene && selectionFunctionsReference.lastSelectedObject!=null)
		{
			currStyle="Button";
			buttonsEnabled = true;
		}
		else
		{
			currStyle="ButtonDisabled";
			buttonsEnabled = false;
		}
		
		float offset = 0;
		// The 84-unit offset pushes the whole column down; with guiModifier 1, Refresh Position
		// sits at y=270 and Hide at y=398.
		offset+=84*guiModifier();
			
		if(GUI.Button(new Rect(21*guiModifier(), 186*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Refresh Position", "Button"))
		{				
			guiFunctionsReference.resetView("initTimeline");
			timelineManagerFunctionsReference.onRails=false;
			cameraManagerReference.doCameraFixForOffRailsScrubbing();
		}
		
		if(GUI.Button(new Rect(21*guiModifier(), 218*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Refresh View", "Button"))
		{
			guiFunctionsReference.resetAll("unity");
			
			timelineManagerFunctionsReference.onRails=false;
			cameraManagerReference.doCameraFixForOffRailsScrubbing();
		}
		
		if(buttonsEnabled)
		{
			if(GUI.Button(new Rect(21*guiModifier(), 250*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Show", currStyle))
			{
				if(buttonsEnabled)
				{
					guiFunctionsReference.solidSelectedObjects();
					guiFunctionsReference.showSelectedObjects();
				}
			}
			
			// In quiz mode Fade is skipped and the else branch lowers offset by one 32-unit row,
			// so Hide moves up into Fade's slot.
			if(!quizzingMode)
			{
				if(GUI.Button(new Rect(21*guiModifier(), 282*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Fade", currStyle))
				{
					if(buttonsEnabled)
					{
						guiFunctionsReference.showSelectedObjects();
						guiFunctionsReference.transparentSelectedObjects();
					}
				}
			}
			else
				offset-=32*guiModifier();
				
			if(GUI.Button(new Rect(21*guiModifier(), 314*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Hide", currStyle))
			{
				if(buttonsEnabled) guiFunctionsReference.hideSelectedObjects();
			}
		
			if(!quizzingMode)
			{
				if(!mainScriptReference.shiftDown)
				{
					if(GUI.Button(new Rect(21*guiModifier(), 346*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Multiple Select", currStyle))
					{
						if(buttonsEnabled)
						{
							// Switching to multiple select also clears toolsFlag, which
							// AnimationGUI uses to decide whether to draw displayActionsMenu, so
							// the actions menu closes.
							mainScriptReference.shiftDown=true;
							toolsFlag=false;
						}
					}
					// navBottom stores the bottom of the column. It is 32 units lower in
					// single-select state because Deselect All adds a row.
					navBottom=(int)(402*guiModifier());
				}
				else
				{
					if(GUI.Button(new Rect(21*guiModifier(), 346*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Single Select", currStyle))
					{
						if(buttonsEnabled)
						{
							mainScriptReference.shiftDown=false;
							toolsFlag=false;
						}
					}
					if(GUI.Button(new Rect(21*guiModifier(), 378*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Deselect All", currStyle))
					{
						if(buttonsEnabled)
							selectionFunctionsReference.deselectAll("");
					}
					navBottom=(int)(434*guiModifier());
				}
			}
		}
		
		GUI.skin=vbSkin;
	}
	
	/// <summary>
	/// Uses the same layout as joyToolsLearn, but offset is an int, so each scaled shift is
	/// truncated. The Refresh buttons leave onRails untouched. During a quiz, Refresh View sets
	/// seekTime to 1 before resetAll and deselects everything after it.
	/// </summary>
	public virtual void joyToolsExplore()
	{
		GUI.skin = popupsSkin;
		int offset=0;
	
		string currStyle = "";
		bool buttonsEnabled = false;
		
		if(!endOfScene && selectionFunctionsReference.lastSelectedObject!=null)
		{
			currStyle="Button";
			buttonsEnabled = true;
		}
		else
		{
			currStyle="ButtonDisabled";
			buttonsEnabled = false;
		}
		
		offset=(int)(offset+84*guiModifier());
			
		if(GUI.Button(new Rect(21*guiModifier(), 186*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Refresh Position", "Button"))
		{
			guiFunctionsReference.resetView("initTimeline");
		}
		
		if(GUI.Button(new Rect(21*guiModifier(), 218*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Refresh View", "Button"))
		{
			if(referenceManager.quizManager().quizInProgress )
			{
				timelineManagerFunctionsReference.seekTime=1f;
			}
			
			guiFunctionsReference.resetAll("unity");
			
			if(referenceManager.quizManager().quizInProgress )
				selectionFunctionsReference.deselectAll("placeholder");		
		}
		
		if(buttonsEnabled)
		{
			if(GUI.Button(new Rect(21*guiModifier(), 250*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Show", currStyle))
			{
				if(buttonsEnabled)
				{
					guiFunctionsReference.solidSelectedObjects();
					guiFunctionsReference.showSelectedObjects();
				}
			}
			
			if(!quizzingMode)
			{
				if(GUI.Button(new Rect(21*guiModifier(), 282*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Fade", currStyle))
				{
					if(buttonsEnabled)
					{
						guiFunctionsReference.showSelectedObjects();
						guiFunctionsReference.transparentSelectedObjects();
					}
				}
			}
			else
				offset=(int)(offset-32*guiModifier());
				
			if(GUI.Button(new Rect(21*guiModifier(), 314*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Hide", currStyle))
			{
				if(buttonsEnabled) guiFunctionsReference.hideSelectedObjects();
			}
		
			if(!quizzingMode)
			{
				if(!mainScriptReference.shiftDown)
				{
					if(GUI.Button(new Rect(21*guiModifier(), 346*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Multiple Select", currStyle))
					{
						if(buttonsEnabled)
						{
							mainScriptReference.shiftDown=true;
							toolsFlag=false;
						}
					}
					navBottom=(int)(402*guiModifier());
				}
				else
				{
					if(GUI.Button(new Rect(21*guiModifier(), 346*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Single Select", currStyle))
					{
						if(buttonsEnabled)
						{
							mainScriptReference.shiftDown=false;
							toolsFlag=false;
						}
					}
					if(GUI.Button(new Rect(21*guiModifier(), 378*guiModifier()+offset, 108*guiModifier(), 24*guiModifier()), "Deselect All", currStyle))
					{
						if(buttonsEnabled)
							selectionFunctionsReference.deselectAll("");
					}
					navBottom=(int)(434*guiModifier());
				}
			}
		}
		
		GUI.skin=vbSkin;
	}

	/// <summary>
	/// Centres a 247x123 scaled popup. With guiModifier 1 on a 1024x768 screen its corner lands at
	/// (388.5, 322.5).
	/// </summary>
	public virtual void displayAutoOffConfirmation()
	{
		GUI.skin = popupsSkin;
		
		// 123 is the pixel height of the popup
		Rect locRect = new Rect((Screen.width - 247*guiModifier()) / 2, (Screen.height - 123*guiModifier()) / 2, 247*guiModifier(), 123*guiModifier());

		GUI.BeginGroup(locRect);
		// The label draws the popup artwork. Coordinates inside the group are relative to locRect.
		GUI.Label(new Rect(0, 0, 247*guiModifier(), 123*guiModifier()), "","ShowPopup");

		GUI.skin=vbSkin;
		
		// An invisible "noBG" button spans x 75–170 and y 86–112 inside the popup. Clicking it
		// clears autoOffConfirm, which stops AnimationGUI from drawing the popup, then plays the
		// timeline and disables controls.
		if(GUI.Button(new Rect(75*guiModifier(), 86*guiModifier(), 95*guiModifier(), 26*guiModifier()),"","noBG"))
		{
			autoOffConfirm=false;
			timelineManagerFunctionsReference.playTimeline("");		
			utilityFunctionsReference.disableControls("placeholder");
		}
		
		GUI.EndGroup();
		
		GUI.skin=vbSkin;

	}
	
	public virtual void setKCBgs()
	{

	}
	
	/// <summary>
	/// Draws in this order: popup, layout refresh, top bar and tools, title, breadcrumb.
	/// contentLoaded is set to true on every call.
	/// </summary>
	public virtual void AnimationGUI()
	{
		GUI.skin = vbSkin;
		contentLoaded=true;
		if(autoOffConfirm)
		{
			displayAutoOffConfirmation();
		}

		float topAdjust, bottomAdjust;
		
		// Layout is recomputed only when width, height or quizzingMode change. For example,
		// topBarHeight 60, bottomBarHeight 40 and a height of 600 give a viewport from y≈0.067
		// with height≈0.833. In quiz mode topAdjust is 0, so the view reaches the top edge.
		if(lastHeight!=Screen.height || lastWidth!=Screen.width || quizzingMode!=lastQuizzingMode)
		{
			lastHeight=Screen.height;
			lastWidth=Screen.width;
			lastQuizzingMode=quizzingMode;
			
			topAdjust = topBarHeight / (float) Screen.height;
			
			if(quizzingMode)
				topAdjust=0;
			else
				topAdjust = topBarHeight / (float) Screen.height;
				
			bottomAdjust = bottomBarHeight / (float) Screen.height;
			
			mainScriptReference.mainCamera.camera.rect = new Rect(0, bottomAdjust, 1, 1 - topAdjust - bottomAdjust);
				
			// The joystick anchor is 75 scaled units from the left and 170 above the screen
			// bottom, at depth 5, and is converted through the GUI camera into world space.
			mainScriptReference.p = new Vector3(75*guiModifier(), Screen.height -170*guiModifier(), 5*guiModifier());
			mainScriptReference.q = mainScriptReference.GUICamera.camera.ScreenToWorldPoint(mainScriptReference.p); 
			
			mainScriptReference.joystick.transform.position = mainScriptReference.q;
		
			// The joystick scale shrinks as the screen grows taller than initScreenHeight, the same
			// on x, y and z to keep scaling uniform.
			float joystickSize = (.225f * (mainScriptReference.initScreenHeight/Screen.height));
			mainScriptReference.joystick.transform.localScale = new Vector3(joystickSize, joystickSize, joystickSize);
	
			// The 120-unit wheel starts 60 below p.y, which centres it vertically on the joystick
			// anchor.
			mainScriptReference.wheel.guiTexture.pixelInset = new Rect(15*guiModifier(), mainScriptReference.p.y - (60*guiModifier()), 120*guiModifier(), 120*guiModifier());
		}
		
		// The logo's x is clamped to at least 516 scaled units. On a 600-wide screen, max(516,
		// 416) keeps it at 516.
		if(mainScriptReference.readyForGUI && !inGalleryImage)
		{
			if(!quizzingMode)
			{
				// Menu
				GUI.skin = topAreaSkin;
				
				// Top bar
				GUI.Box(new Rect(0, 0, Screen.width, topBarHeight), "", "BarBackground");
				
				// Logo
				GUI.Box(new Rect(Mathf.Max(516*guiModifier(), Screen.width-184*guiModifier()), 0, 184*guiModifier(), topBarHeight - (4*guiModifier())), "", "Logo");
				
				GUI.skin = vbSkin;
			}
			// Animation control tools
			if(!(movieTex))
			{
				// The tool UI is skipped entirely while movieTex is set.
				if(toolsFlag){displayActionsMenu();}
		
				// The arrows, slider and tool column are drawn only when the timeline is off
				// rails.
				if (!(timelineManagerFunctionsReference.onRails))
				{	
					arrowBtns();
					drawSlider(new Rect(11,235, 140, 20));
					joyToolsLearn();
					
					// Exploring Mode
					if(PlayerPrefs.GetInt("_load_content")<22)
					{
						// With width 1024 and guiModifier 1, this gives (443.5+860)/2+26 = 677.75,
						// halved to 338.875, minus 100 = 238.875. Mathf.Max keeps it at least 100.
						float exploringTextFix = ((Screen.width-(137*guiModifier()))/2 + ((Screen.width - (164*guiModifier()))))/2 + (26*guiModifier());
						exploringTextFix/=2;
						exploringTextFix-=100*guiModifier();
						GUI.Label(new Rect(Mathf.Max(100, exploringTextFix), 0, 400*guiModifier(), topBarHeight), "Exploring", "topBarTextRed");
					}
				}
				
				colorChangeBtn();
			}
		}
		
		string titleText = null;
		// GetInt returns 0 when the key is missing, so sectionTitles[0] is then used. The "as
		// string" cast yields null for a non-string entry.
		int loadedContent = PlayerPrefs.GetInt("_load_content");
		var verticalOffset = 0;
		
		if(inGalleryMovie)
		{
			titleText = PlayerPrefs.GetString("_movieName");
		}
		else
			titleText = sectionTitles[loadedContent] as string;
		
		GUI.skin = topAreaSkin;
		if(!inGalleryImage)
			GUI.Label(new Rect(10*guiModifier(), 15*guiModifier()+verticalOffset, 350*guiModifier(), 20*guiModifier()), titleText, "BarText");
		
		GUI.skin = vbSkin;
	
		// The breadcrumb appears only when no search, added display, short-string state, quiz,
		// drawing or on-rails playback is active.
		if(!showSearchResults && !searchFunctionsReference.isSearching() &&addedDisplay == "" && !stringTooSmall && !quizzingMode && !drawFlag && !timelineManagerFunctionsReference.onRails)
			displayAnimationBreadcrumb(selectionFunctionsReference.lastSelectedObject);
	}
	
	/// <summary>
	/// Checks only the main camera's background colour against Color.black, which is opaque black.
	/// Nothing else on screen is inspected.
	/// </summary>
	public virtual bool isScreenBlack() {
		return mainScriptReference.mainCamera.camera.backgroundColor == Color.black;
	}
}
