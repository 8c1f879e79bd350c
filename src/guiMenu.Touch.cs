/*
 * Decides whether the current touch or mouse press lands on the menu's on-screen panels, and draws
 * the definition popup for the selected structure. Touch is the main gate: mobileControlFunctions
 * skips all gesture handling in a frame when Touch(false) returns true. Input positions count y up
 * from the bottom of the screen, while the GUI rects count y down from the top, so most tests
 * compare against Screen.height minus a rect's y. displayDefinition writes definitionRect each
 * time it draws, and Touch reads it back while definitionFlag is set. toggleButtons clears every
 * panel flag except the one named, so only one panel is open at a time.
 */
using UnityEngine;

public partial class guiMenu : MonoBehaviour {
	
	/// <summary>
	/// Draws the definition popup across the full screen width, and records its area in
	/// definitionRect, placed just above the bottom bar, for Touch to test later.
	/// </summary>
	public virtual void displayDefinition(int windowID)
	{
		string objectID = string.Empty;
		string definition = string.Empty;
		string objectName = string.Empty;
		float bWidth = 0;
		float bHeight = 0;
		
		string textStyle = string.Empty;
		string headerStyle = string.Empty;
		Rect popupCloseButton;
		
		GUI.skin = popupsSkin;
		
		bWidth = Screen.width;
		textStyle = "definitionLandTextLong";
		headerStyle = "definitionLandHeaderLong";
		// Close button position and size are fixed design pixels multiplied by guiModifier(), like
		// the other fixed sizes in this class.
		popupCloseButton = new Rect(968 * guiModifier(), 0, 45 * guiModifier(), 30 * guiModifier());
					
		if(selectionFunctionsReference.lastSelectedObject != null)
		{
			objectID = utilityFunctionsReference.getID(selectionFunctionsReference.lastSelectedObject.gameObject);
			objectName = selectionFunctionsReference.lastSelectedObject.name;
			
			// Text from the first '#' onward is dropped, so "Femur#2" is shown as "Femur".
			if(objectName.IndexOf("#") != -1) //is a group name, substring
			{
				objectName = objectName.Substring(0, objectName.IndexOf("#"));
			}
			
			// Square brackets are shown as round ones, so "Vein [left]" reads "Vein (left)".
			objectName = objectName.Replace("[", "(");
			objectName = objectName.Replace("]", ")");
			
			// A null entry for this ID selects the fallback text.
			if(systemLoadingBarReference.definitionsHash[objectID] != null)
			{
				definition = (string)systemLoadingBarReference.definitionsHash[objectID];
			}
			else
			{
				definition = "No definition available.";
			}
			
			// Height is the wrapped text height at full screen width plus bottomBarHeight, and the
			// rect is raised by both: with Screen.height 768, bottomBarHeight 40 and 100 px of
			// text, bHeight is 140 and the rect's y is 768 - 40 - 140 = 588.
			bHeight = GUI.skin.GetStyle(textStyle).CalcHeight(new GUIContent(definition), bWidth) + bottomBarHeight;
			definitionRect = new Rect(0, Screen.height - bottomBarHeight - bHeight, bWidth, bHeight);
					
			GUILayout.Box(objectName, headerStyle, GUILayout.Width(bWidth));
			GUILayout.Box(definition, textStyle, GUILayout.Width(bWidth));
			
			// The "noBG" button draws nothing visible; pressing it clears definitionFlag, and
			// Touch then stops treating this area as UI.
			if(GUI.Button(popupCloseButton, string.Empty, "noBG")){
				Debug.Log("close definition!");
				definitionFlag = false;
			}
		}
		else
		{
			// With nothing selected, the height is measured from the still empty definition
			// string.
			bHeight = GUI.skin.GetStyle(textStyle).CalcHeight(new GUIContent(definition), bWidth) + bottomBarHeight;
			definitionRect = new Rect(0, Screen.height - bottomBarHeight - bHeight, bWidth, bHeight);
			
			GUILayout.Box("No structure selected.", headerStyle, GUILayout.Width(bWidth));
			GUILayout.Box("Select a structure to view its definition.", textStyle, GUILayout.Width(bWidth));
			
			if(GUI.Button(popupCloseButton, string.Empty, "noBG")){
				Debug.Log("close definition!");
				definitionFlag = false;
			}
		}
		
		
		// An invisible button with the popup's width and height and an empty action, so a press on
		// the popup is taken by a GUI control.
		if(GUI.Button(new Rect(0, 0, bWidth, bHeight), string.Empty, "noBG"))
		{
		}
	}
	
	/// <summary>
	/// A touch during a search sets touchWhileSearching, so the frame in which all fingers lift
	/// still returns true once and then clears it. A press inside the results list sets
	/// isStillOnSearch, and this method never clears that flag, so it keeps returning true until
	/// other code resets it.
	/// </summary>
	public virtual bool touchingSearchResults()
	{
		Vector3 mousePos = new Vector3();
		
		// The first touch is used only when exactly one finger is down; otherwise the mouse
		// position is read.
		if(Input.touchCount == 1)
		{
			mousePos = Input.touches[0].position;
		}
		else
		{
			mousePos = Input.mousePosition;
		}
		
		bool touching = false;
		
		if(touchWhileSearching && Input.touchCount == 0)
		{
			touchWhileSearching = false;
			touching = true;
		}
		else if(searchFunctionsReference.isSearching())
		{
			touchWhileSearching = true;
			touching = true;
		}
		else if(showSearchResults && 
			(mousePos.x >= searchResultsRect.x - 20) && 
			(mousePos.x <= searchResultsRect.x + searchResultsRect.width) && 
			(mousePos.y <= Screen.height - searchResultsRect.y + 36)
			&& (mousePos.y > Screen.height - (searchResultsRect.y + searchResultsHeight)) )
		{
			// The box tested above is the results list widened by 20 px on the left and 36 px
			// above its top edge; its bottom comes from searchResultsHeight, not from the rect's
			// height.
			isStillOnSearch = true;
			touching = true;
		}
		else
		{
			touching = isStillOnSearch;
		}
		
		return touching;
	}
	
	/// <summary>
	/// True when help is open and the pointer is within its x range and at or below its top edge;
	/// there is no bottom bound, so everything down to the screen's bottom counts. Any touch count
	/// of one or more uses the first touch.
	/// </summary>
	public virtual bool touchingHelp()
	{
		Vector3 mousePos = new Vector3();
		
		if(Input.touchCount >= 1)
		{
			mousePos = Input.touches[0].position;
		}
		else
		{
			mousePos = Input.mousePosition;
		}
		
		return 
			(helpFlag && 
			 (mousePos.x >= helpRect.x) && 
			 (mousePos.x <= helpRect.x + helpRect.width) && 
			 (mousePos.y <= Screen.height - helpRect.y));
	}
	
	/// <summary>
	/// Returns true when the press belongs to the GUI rather than the 3D scene, and false when no
	/// finger or left mouse button is down. Each rule returns as soon as it matches.
	/// </summary>
	public virtual bool Touch(bool excludeNav)
	{
		//Touch info
		if(Input.touchCount >= 1 || Input.GetMouseButton(0))
		{
			Vector3 mousePos = new Vector3();
		
			if(Input.touchCount == 1)
			{
				mousePos = Input.touches[0].position;
			}
			else
			{
				mousePos = Input.mousePosition;
			}
			
			//Exclude home screen
			if(onHomeScreen)
			{
				// Full-screen pages, telestrating and the auto-off confirmation claim every press,
				// wherever it lands.
				return true;
			}
			//Exclude media screen
			if(onMediaScreen)
			{
				return true;
			}
			//exclude learn screen
			if(onLearnScreen)
			{
				return true;
			}
			//Exclude end of scene marketing page
			if(endOfScene)
			{
				return true;
			}
			//Exclude marketing page
			if(marketingOpen)
			{
				return true;
			}
			//Exclude telestrating
			if(referenceManager.telestrater().telestraterIsActive())
			{
				return true;
			}
			//exclude autoOffConfirm
			if(autoOffConfirm)
			{
				return true;
			}

			//Exclude top bar
			if(!(mousePos.y < Screen.height - topBarHeight))
			{
				// Anything at or above the line Screen.height - topBarHeight is in the top bar.
				return true;
			}
			
			//Exclude breadcrumbs?
			if(!(mousePos.y < Screen.height - topBarHeight - (breadcrumbHeight * breadcrumbRows)))
			{
				//Exclude deselect button?
				if(selectionFunctionsReference.lastSelectedObject != null)
				{
					// In the breadcrumb rows below the top bar, a press is claimed only when
					// something is selected; with no selection it skips the left nav, bottom bar
					// and scene controller checks and goes on to the panel tests.
					return true;
				}
			}
			else
			{
				if((ppOrientation < 2 && mousePos.y >= Screen.height - topBarHeight)
					|| (ppOrientation >= 2 && !(mousePos.y < Screen.height - topBarHeight)))
				{
					return true;
				}
				//Exclude mobile Quickview button tray
				//excluding the quickview buttons in eventWatch
				if(PlayerPrefs.GetInt("_load_content") >= 22)
				{
					// When the stored _load_content value is 22 or more, a selected quickview
					// claims every press below the breadcrumbs.
					if(quickviewsSelection != string.Empty)
					{
						return true;
					}
				}
				//Exclude left-side nav bar
				if(!(mousePos.x > 32 * guiModifier()))
				{
					// The left nav strip is the first 32 design pixels, scaled by guiModifier().
					return true;
				}
				
				//Exclude near-bottom
				if(!(mousePos.y > bottomBarHeight))
				{
					// y counts up from the bottom, so y at or below bottomBarHeight lies in the
					// bottom bar.
					return true;
				}
				
				//Exclude Nav (scene controller)
				if(!(mousePos.y > Screen.height - navTop) && !(mousePos.y < Screen.height - navBottom) && !excludeNav)
				{
					// The scene controller band lies between navTop and navBottom measured from
					// the top, and from x 0 to navRight + arrowSize; with excludeNav true, presses
					// there are not claimed here and fall to the quiz check.
					if(!(mousePos.x < 0) && !(mousePos.x > navRight + arrowSize))
						return true;
				}
				//excluding nav section because game objects can be touched if spamming quicknav buttons
				else if(referenceManager.quizManager().quizInProgress)
				{
					// During a quiz, a fixed box from x 21 to 129 and from 250 to 282 design
					// pixels below the top is also claimed.
					if(!(mousePos.x < 21 * guiModifier()) && !(mousePos.x > 129 * guiModifier()) 
						&& !(mousePos.y > Screen.height - 250 * guiModifier()) && !(mousePos.y < Screen.height - 282 * guiModifier()))
					{
						return true;
					}
				}
			}
			
			if(searchFlag && mousePos.y <= Screen.height - searchTypeRect.y 
				&& mousePos.y >= Screen.height - (searchTypeRect.y + searchTypeRect.height)
				&& mousePos.x >= searchTypeRect.x && mousePos.x <= searchTypeRect.x + searchTypeRect.width)
			{
				// The search type selector is tested only while searchFlag is set.
				return true;
			}
			
			//Exclude search results
			if(showSearchResults)
			{
				if(mousePos.x >= searchResultsRect.x && mousePos.x <= searchResultsRect.x + searchResultsRect.width && 
					mousePos.y <= Screen.height - searchResultsRect.y && 
					mousePos.y > Screen.height - (searchResultsRect.y + searchResultsHeight))
				{
					return true;
				}
				else if(showSearchAZIndex)
				{
					// The A-Z index is tested only when the press missed the results list.
					if(mousePos.x >= AZIndexRect.x && mousePos.x <= AZIndexRect.x + AZIndexRect.width && 
						mousePos.y <= Screen.height - AZIndexRect.y && 
						mousePos.y > Screen.height - (AZIndexRect.y + AZIndexRect.height))
					{
						return true;
					}
				}
			}
			
			// touchingQuizPanel receives the point in top-down GUI coordinates.
			if(referenceManager.quizManager().touchingQuizPanel(new Vector2(mousePos.x, Screen.height - mousePos.y)))
			{
				return true;
			}
			
			//Exclude tools area
			if(toolsFlag && mousePos.x >= toolsRect.x && mousePos.x <= toolsRect.x + toolsRect.width && 
				mousePos.y <= Screen.height - toolsRect.y)
			{
				// This test and the help, info, definition, draw, screenshot and popup tests bound
				// x and the rect's top only, so the area below each rect down to the screen's
				// bottom is claimed too.
				return true;
			}
			
			//Exclude help area
			if(helpFlag && mousePos.x >= helpRect.x && mousePos.x <= helpRect.x + helpRect.width && 
				mousePos.y <= Screen.height - helpRect.y)
			{
				return true;
			}
			
			//Exclude eventWatch tools area
			if(ewToolBool && mousePos.x >= toolRectEW.x && mousePos.x <= toolRectEW.x + toolRectEW.width && 
				mousePos.y >= Screen.height - (toolRectEW.y + toolRectEW.height))
			{
				// The eventWatch tool and scene tests bound only the rect's bottom edge, so
				// everything above it within the x range is claimed.
				return true;
			}
			
			if(ewAniBool)
			{
				//Exclude eventWatch Scene area
				if(mousePos.x >= sceneRectEW.x && mousePos.x <= sceneRectEW.x + sceneRectEW.width && 
					mousePos.y >= Screen.height - (sceneRectEW.y + sceneRectEW.height))
				{
					return true;
				}
				//Exclude eventWatch SubScene area
				else if(subSceneNumEW != -1 && mousePos.x >= subSceneRectEW.x && mousePos.x <= subSceneRectEW.x + subSceneRectEW.width && 
						mousePos.y >= Screen.height - (subSceneRectEW.y + subSceneRectEW.height))
				{
					// A subSceneNumEW of -1 skips the sub-scene area.
					return true;
				}
			}
			
			//Exclude eventWatch Info area
			if(ewInfoBool && mousePos.x >= docsRectEW.x && mousePos.x <= docsRectEW.x + docsRectEW.width && 
				mousePos.y <= Screen.height - docsRectEW.y)
			{
				return true;
			}
			
			if(definitionFlag && mousePos.x >= definitionRect.x && mousePos.x <= definitionRect.x + definitionRect.width && 
				mousePos.y <= Screen.height - definitionRect.y)
			{
				return true;
			}
			
			//Exclude draw area
			if(drawFlag && mousePos.x >= drawRect.x && mousePos.x <= drawRect.x + drawRect.width && 
				mousePos.y <= Screen.height - drawRect.y)
			{
				return true;
			}
			
			//Exclude screenshot area
			if(screenshotFlag && mousePos.x >= screenshotRect.x && mousePos.x <= screenshotRect.x + screenshotRect.width && 
				mousePos.y <= Screen.height - screenshotRect.y)
			{
				return true;
			}
			
			if(quizFlag)
			{
				// An open quiz claims every press that reached this point.
				return true;
			}
			
			//Exclude popup
			if(popupFlag && mousePos.x >= popupRect.x && mousePos.x <= popupRect.x + popupRect.width && 
				mousePos.y <= Screen.height - popupRect.y)
			{
				return true;
			}
		}
		
		// A press that matched no rule is left to the scene.
		return false;
	}
	
	public virtual void toggleHeader(bool inValue)
	{
	}
	
	public virtual void toggleControls(bool inValue)
	{
	}
	
	/// <summary>
	/// Closes every panel except the one named; a name matching none of them closes all.
	/// </summary>
	public virtual void toggleButtons(string inValue)
	{
		if(inValue != "definition")
		{
			definitionFlag = false;
		}
		if(inValue != "views")
		{
			viewsFlag = false;
		}
		if(inValue != "tools")
		{
			toolsFlag = false;
		}
		if(inValue != "draw")
		{
			drawFlag = false;
			// Closing draw also switches the telestrater off.
			referenceManager.telestrater().setActive(drawFlag);
		}
		if(inValue != "screenshot")
		{
			screenshotFlag = false;
		}
		if(inValue != "quiz")
		{
			quizFlag = false;
		}
		if(inValue != "help")
		{
			helpFlag = false;
			// Whenever the argument is not "help", unused assets are unloaded and a full garbage
			// collection runs, even if help was already closed.
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		if(inValue != "search")
		{
			searchFlag = false;
			// Leaving search also hides its results list.
			showSearchResults = false;
		}
	}
	
	public virtual void enableQuizzingMode(bool onOrOff)
	{
		// Both branches clear quizFlag, so only quizzingMode keeps the argument.
		quizzingMode = onOrOff;
		
		if(onOrOff)
		{
			if(quizFlag)
			{
				quizFlag = false;
			}
		}
		else
		{
			if(quizFlag)
			{
				quizFlag = false;
			}
		}
		
	}
	
}
