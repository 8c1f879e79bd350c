/*
 * Draws the search flow of the menu with Unity immediate-mode GUI, plus a screenshot popup, a quiz
 * window, a promotional window and an "added to view" notice. drawSearchType shows the entry panel
 * only while no other search state is on screen. Pressing Go or entering a newline either starts a
 * search through searchFunctionsReference and sets showSearchResults, or sets stringTooSmall when
 * fewer than three non-space characters were typed. displaySearchingItems reads those flags on
 * later frames: it shows an animated "Searching..." line while the search runs, the too-short
 * notice, and finally a scrolling result list with per-row actions and an optional A–Z jump strip.
 * Shared fields such as showSearchResults, stringTooSmall, searchingIndicator and
 * searchScrollPosition carry the state between the two methods across frames.
 */
using UnityEngine;
using System;

public partial class guiMenu {
	
	/// <summary>
	/// Runs each GUI pass as three independent blocks for searching, too-short and results, so the
	/// first two can both draw in one frame; the rect and height start at one row each call and
	/// only the results block enlarges them.
	/// </summary>
	public virtual void displaySearchingItems()
	{
		GUI.skin = searchSkin;
		
		int textInset = 14; //How much the search text is inset relative to the search result box.
		
		// Places a one-row panel just above the bottom bar and its 49-pixel arrow, but never
		// higher on screen than 30 pixels under the top bar; e.g. height 768, bottom bar 44, row
		// 30 gives max(74, 645) = 645.
		searchResultsRect = new Rect(searchTypeRect.x,Mathf.Max(topBarHeight+30,Screen.height-bottomBarHeight-49-searchItemHeight), searchResultsWidth, searchItemHeight);
		searchResultsHeight = searchResultsRect.height;
		

		// resultsPage is reset to 0 here, so a new result set always opens on its first page.
		if(searchFunctionsReference.isSearching())
		{
			// drawSearchType empties searchingIndicator whenever it draws while idle, so each new
			// search restarts from the base text.
			if(searchingIndicator == "")
			{ //This part defines how the "Searching..." string is cycled through. Also updates the lastSearchTime to ensure the string is not cycled too quickly.
				lastSearchTime = Time.time;
				searchingIndicator = "Searching...";
			}
			else if((Time.time - lastSearchTime)>=.15f)
			{
				// Every 0.15 s one dot is added until the string reaches 32 characters, then it
				// wraps back to 12; that is 20 extra dots, about three seconds per cycle.
				lastSearchTime = Time.time;
				if(searchingIndicator.Length < 32)
					searchingIndicator += ".";
				else
					searchingIndicator = "Searching...";
			}
			
			// Panel chrome: the bubble body, two bottom-line segments leaving a 36-pixel gap where
			// the arrow sits, and a 30-pixel header above whose Done button calls
			// toggleButtons("").
			GUI.skin = popupsSkin;
			GUI.Box (new Rect(searchResultsRect.x, searchResultsRect.y, searchResultsRect.width,searchItemHeight), "", "BubbleBottomless");
			GUI.Box (new Rect(searchResultsRect.x+7, searchResultsRect.y+searchItemHeight-1, searchResultsRect.width-72-7,1), "", "BottomLine");
			GUI.Box (new Rect(searchResultsRect.x+searchResultsRect.width-72+36, searchResultsRect.y+searchItemHeight-1, 29,1), "", "BottomLine");
			// The arrow is pinned to the bottom bar, not to searchResultsRect.y, so it stays in
			// place however tall the panel grows.
			GUI.Box (new Rect(searchResultsRect.x+searchResultsRect.width-72, Screen.height-bottomBarHeight-49, 36,49), "", "BubbleArrow");
			GUI.Box (new Rect(searchResultsRect.x,searchResultsRect.y-30,searchResultsRect.width,30), "Search", "HeaderBar");
			if(GUI.Button (new Rect(searchResultsRect.x+searchResultsRect.width-48,searchResultsRect.y+2-30,42,26), "Done", "BarBtn"))
				toggleButtons("");
			
			GUI.skin = searchSkin;
			
			GUI.Label(new Rect(searchResultsRect.x+5,searchResultsRect.y+textInset,searchResultsRect.width,searchItemHeight), searchingIndicator, "SearchText");
			resultsPage = 0;
		}
		
		// Done clears only stringTooSmall, which lets drawSearchType show the entry field again on
		// the next frame.
		if(stringTooSmall)
		{
			GUI.skin = popupsSkin;
			GUI.Box (new Rect(searchResultsRect.x, searchResultsRect.y, searchResultsRect.width,searchItemHeight), "", "BubbleBottomless");
			GUI.Box (new Rect(searchResultsRect.x+7, searchResultsRect.y+searchItemHeight-1, searchResultsRect.width-72-7,1), "", "BottomLine");
			GUI.Box (new Rect(searchResultsRect.x+searchResultsRect.width-72+36, searchResultsRect.y+searchItemHeight-1, 29,1), "", "BottomLine");
			GUI.Box (new Rect(searchResultsRect.x+searchResultsRect.width-72, Screen.height-bottomBarHeight-49, 36,49), "", "BubbleArrow");
			GUI.Box (new Rect(searchResultsRect.x,searchResultsRect.y-30,searchResultsRect.width,30), "Search", "HeaderBar");
			if(GUI.Button (new Rect(searchResultsRect.x+searchResultsRect.width-48,searchResultsRect.y+2-30,42,26), "Done", "BarBtn"))
				stringTooSmall=false;
			
			GUI.skin = searchSkin;
			
			GUI.Label(new Rect(searchResultsRect.x+5,searchResultsRect.y+textInset,searchResultsRect.width,searchItemHeight), "Please provide a search string of at least 3 characters.", "SearchText");
			searchResultsHeight = searchItemHeight;
		}
		// Results wait until the search has finished; while it runs, only the indicator block
		// above draws.
		if(showSearchResults && !searchFunctionsReference.isSearching()) //Show search results.
		{		
			GUI.skin = searchSkin;
			
			// A null array skips the whole results panel, chrome included.
			UnityScript.Lang.Array results = searchFunctionsReference.getLatestResults();
			if(results != null)
			{
				// Height shows one page at most; e.g. 10 per page and 25 results gives 10 rows on
				// page 0 and 25 % 10 = 5 rows on page 2, and an empty list keeps one row for the
				// zero-results label.
				if(results.length <= resultsPerPage) //Adjusts the height of the search results to optimize usage.
				{
					searchResultsHeight = results.length*searchItemHeight;
					if(searchResultsHeight==0)
						searchResultsHeight=searchItemHeight;
				}
				else
				{
					int howManyResults = 0;
					if(results.length >= resultsPerPage*(resultsPage+1))
						howManyResults = resultsPerPage;
					else
						howManyResults = results.length%resultsPerPage;
					
					searchResultsHeight = howManyResults*searchItemHeight;
				}
				// Caps the panel so it, its 30-pixel header and the arrow fit between the top and
				// bottom bars.
				searchResultsHeight = Mathf.Min(searchResultsHeight,Screen.height-bottomBarHeight-49-30-topBarHeight);

				// Recomputed right-aligned 21 pixels from the screen edge with its bottom anchored
				// above the arrow, so extra rows grow the panel upward.
				searchResultsRect = new Rect(Screen.width-(searchResultsWidth+21), Screen.height-searchResultsHeight-bottomBarHeight-49, searchResultsWidth, searchResultsHeight);


				GUI.skin = popupsSkin;
				
				GUI.Box (new Rect(searchResultsRect.x, searchResultsRect.y, searchResultsRect.width,searchResultsRect.height), "", "BubbleBottomless");
				GUI.Box (new Rect(searchResultsRect.x+7, searchResultsRect.y+searchResultsRect.height-1, searchResultsRect.width-72-7,1), "", "BottomLine");
				GUI.Box (new Rect(searchResultsRect.x+searchResultsRect.width-72+36, searchResultsRect.y+searchResultsRect.height-1, 29,1), "", "BottomLine");
				GUI.Box (new Rect(searchResultsRect.x+searchResultsRect.width-72, Screen.height-bottomBarHeight-49-1, 36,50), "", "BubbleArrow");
				GUI.Box (new Rect(searchResultsRect.x,searchResultsRect.y-30,searchResultsRect.width,30), "Search", "HeaderBar");
				if(GUI.Button (new Rect(searchResultsRect.x+searchResultsRect.width-48,searchResultsRect.y+2-30,42,26), "Done", "BarBtn"))
					toggleButtons("");
	
				
				GUI.skin = searchSkin;
				// Content height covers every result, not just one page, and width-15 leaves room
				// for the vertical scrollbar; the returned offset is kept for the next frame.
				searchScrollPosition = GUI.BeginScrollView (new Rect(searchResultsRect.x,searchResultsRect.y,searchResultsRect.width,searchResultsRect.height), searchScrollPosition, 
				new Rect(0, 0, searchResultsRect.width-15, results.length*searchItemHeight+textInset));
				
				
				if(results.length > 0)
				{
					// Estimates the top row from the scroll fraction times (count-1); e.g. 100
					// results of 30 px scrolled to 1500 gives 1500/3000*99 = 49.5, so row 49.
					int firstVisible = (int)Mathf.Floor(searchScrollPosition.y/(results.length*searchItemHeight)*(results.length-1));
					// Only rows from one page before to two pages after firstVisible are drawn;
					// with 10 per page and row 49 that is rows 39 through 69, clamped to the list.
					int firstDrawn = Mathf.Clamp(firstVisible-resultsPerPage*1, 0, results.length-1);
					int lastDrawn = Mathf.Clamp(firstVisible+resultsPerPage*2, 0, results.length-1);
					for(int i = firstDrawn;i<=lastDrawn;i++)
					{
						// visFlag picks the row's action: Add when the object is hidden or
						// missing, Select when it is shown.
						bool visFlag = true;
						GameObject resultObject = (GameObject)xmlFunctionsReference.gamObjHash[(results[i] as ResultObject).val];
						if(resultObject==null)
							visFlag=false;
						else
						{		
							// Without a renderer the object counts as visible unless its group
							// visibility is 0 and addedObjects has no entry for its transform's
							// instance ID; with one, the renderer's enabled state decides.
							if(resultObject.transform.renderer == null)
							{
								int groupVis = utilityFunctionsReference.findGroupVisibility(resultObject);
								if((groupVis==0)&&(visibilityFunctionsReference.addedObjects[resultObject.transform.GetInstanceID()]==null))
									visFlag=false;
							}
							else
							{
								visFlag = resultObject.transform.renderer.enabled;
							}
						}
						
						// Rows sit at i*searchItemHeight in content coordinates, so the scroll
						// offset alone moves them.
						GUI.Label (new Rect(230,i*searchItemHeight+textInset,100,searchItemHeight),(results[i] as ResultObject).system,"SearchText");
						string resultName = (results[i] as ResultObject).origStr;
						Vector2 dimensions = GUI.skin.GetStyle("SearchText").CalcSize(new GUIContent(resultName));
						// Long names are capped at 220 pixels and re-measured wrapped to that
						// width, so the name button grows taller instead of overlapping the system
						// column at x 230.
						if(dimensions.x > 220)
						{
							dimensions.x = 220;
							dimensions.y = GUI.skin.GetStyle("SearchText").CalcHeight(new GUIContent(resultName), 220);
						}
						// Only Circulatory results get Add, Select and Go To; every other system
						// shows the prompt branch below.
						if((results[i] as ResultObject).system == "Circulatory")
						{
							if (visFlag == false)
							{
								// With ||, when the name button returns true the Add button is not
								// drawn that frame.
								if(GUI.Button (new Rect(5,i*searchItemHeight+textInset,dimensions.x,dimensions.y), resultName, "SearchText") || 
								(GUI.Button (new Rect(searchResultsRect.width-69 -30,i*searchItemHeight+textInset,32,searchItemHeight), "Add", "SearchText")))
								{
									// Add shows the object, closes the list and records
									// addedDisplay, which keeps drawSearchType hidden while it is
									// non-empty.
									visibilityFunctionsReference.showObjectByID((results[i] as ResultObject).val.ToString());
									showSearchResults=false;
									addedTime = Time.time;
									addedDisplay = (results[i] as ResultObject).origStr;
								}
							}
							else if( (GUI.Button (new Rect(5,i*searchItemHeight+textInset,dimensions.x,dimensions.y), resultName,"SearchText")) || 
								(GUI.Button (new Rect(searchResultsRect.width-81 -30,i*searchItemHeight+textInset,42,searchItemHeight), "Select", "SearchText")) )
							{
								// Holding shift keeps the current selection, so Select extends it
								// instead of replacing it.
								if(!mainScriptReference.shiftDown)
									selectionFunctionsReference.deselectAll("placeholder");
								
								visibilityFunctionsReference.showObjectByID((results[i] as ResultObject).val.ToString());
								selectionFunctionsReference.selectObjectByID((results[i] as ResultObject).val.ToString());
								selectionFunctionsReference.lastSelectedObject = (GameObject)xmlFunctionsReference.gamObjHash[(results[i] as ResultObject).val];
								showSearchResults=false;
							}
							GUI.Label(new Rect(searchResultsRect.width-43 -30,i*searchItemHeight-1+textInset,4,searchItemHeight), "|","SearchText");
							// Go To always clears the selection, ignoring shift, and sets zoom
							// visibility before showing and zooming to the object.
							if( GUI.Button (new Rect(searchResultsRect.width-37 -30,i*searchItemHeight+textInset,37,searchItemHeight), "Go To", "SearchText"))
							{
								selectionFunctionsReference.deselectAll("placeholder");
								selectionFunctionsReference.selectObjectByID((results[i] as ResultObject).val.ToString());
								visibilityFunctionsReference.setZoomVisibility();
								visibilityFunctionsReference.showObjectByID((results[i] as ResultObject).val.ToString());
								visibilityFunctionsReference.zoomObjectByID((results[i] as ResultObject).val.ToString());
								selectionFunctionsReference.lastSelectedObject = (GameObject)xmlFunctionsReference.gamObjHash[(results[i] as ResultObject).val];
								showSearchResults=false;
							}
						}
						else
						{
							// The prompt uses vbSkin's resultsText style; searchSkin is restored
							// afterwards so the following rows keep their style.
							GUI.skin = vbSkin; 
							if(GUI.Button(new Rect(5*guiModifier(),i*searchItemHeight+textInset,220*guiModifier(),searchItemHeight), resultName, "resultsText") ||
							(GUI.Button (new Rect(searchResultsRect.width-110*guiModifier(),i*searchItemHeight+textInset,110*guiModifier(),searchItemHeight), "Available in 3D Anatomy Atlas", "resultsText")))
							{
								atlasAdMessage = true;
								atlasAdMessageTime = Time.time;
								showSearchResults=false;
								toggleButtons("");
							}
							GUI.skin = searchSkin;
						}
					}
				}
				else
					GUI.Label (new Rect(5,0*searchItemHeight+textInset,searchResultsRect.width,searchItemHeight), "Your search returned 0 results.","SearchText");
				// Must pair with BeginScrollView above, or the GUI clipping and layout stack stays
				// unbalanced.
				GUI.EndScrollView();
				
				// The strip appears only after Browse by Name; a typed search clears
				// showSearchAZIndex.
				if(showSearchAZIndex == true)
				{
					string[] alphabet = new string[27]{"A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z","0"}; //0 being a catch-all for everything that doesn't start with [A-Z].
					// Button spacing is the panel height over 27, clamped to 20–25; e.g. 600 gives
					// 22.2 and 300 gives 20.
					float fontSize = Mathf.Max(Mathf.Min(searchResultsRect.height/27,25),20);
					// Bottom-aligns the strip with the panel; a panel shorter than 27*20 = 540
					// pixels lets the strip rise above the panel top.
					int alphabetY = (int)(searchResultsRect.y+searchResultsRect.height-(fontSize*alphabet.Length));
					for(int i=0;i<alphabet.Length;i++)
					{
						if(GUI.Button (new Rect(searchResultsRect.x+searchResultsRect.width+1,alphabetY +(fontSize)*i, 20,20),"  "+alphabet[i], "AlphabetText"))
						{
							//Go to first entry in list starting with the letter. 
							int resultIndex = 0; //Used to part the search results.
							int indexToJumpTo = -1; //This is the best match for the letter pushed from the A-Z index.
							string firstLetter; //Used to hold the search string (original not sanitized for searching)
							// Stops at the first result whose lowercased first character compares
							// at or after the letter, or at or before "0" for the last button;
							// e.g. "apple", "bone" with B gives index 1.
							for(resultIndex = 0;resultIndex<results.length;resultIndex++)
							{
								firstLetter = ((ResultObject)results[resultIndex]).origStr.Substring(0,1).ToLower();
								if(alphabet[i] == "0")
								{	//Best match for everything that doesn't start with a letter in [A-Z]
									if((String.Compare(firstLetter, alphabet[i].ToLower()) <= 0))
									{
										indexToJumpTo = resultIndex;
										break;
									}
								}
								else
								{	//Best match for everything A-Z
									if((String.Compare(firstLetter, alphabet[i].ToLower()) >= 0))
									{
										indexToJumpTo = resultIndex;
										break;
									}
								}
							}
							// With no match the jump goes to the last row.
							if(indexToJumpTo == -1)
								indexToJumpTo = results.length-1;
							
							// Puts the chosen row at the top; BeginScrollView applies the new
							// offset on the next frame.
							searchScrollPosition.y = indexToJumpTo*searchItemHeight;
							
						}
					}
					// Records the strip's bounds: 27 buttons at fontSize spacing.
					AZIndexRect = new Rect(searchResultsRect.x+searchResultsRect.width+1,alphabetY, 20, (fontSize*alphabet.Length));
				}
			}
		}
				
		GUI.skin = vbSkin;
	}
	
	
	/// <summary>
	/// drawRegion coordinates become local through BeginGroup, so all rects below are relative to
	/// it.
	/// </summary>
	public virtual void drawSearchType(Rect drawRegion)
	{
		// Drawn only when no results, running search, added notice or too-short notice is showing.
		if((!showSearchResults)&&(!searchFunctionsReference.isSearching())&&(addedDisplay == "")&&(!stringTooSmall))
		{
			GUI.BeginGroup(drawRegion);
			
			GUI.skin = popupsSkin;
			GUI.Box(new Rect(0,30,drawRegion.width,drawRegion.height-49-30), "", "BubbleBottomless");
			// Both bottom lines sit at height-50, leaving the gap for the arrow box at width-75.
			GUI.Box(new Rect(7,drawRegion.height-79-1+30,drawRegion.width-75-7,1), "", "BottomLine");
			GUI.Box(new Rect(drawRegion.width-75+36,drawRegion.height-79-1+30,drawRegion.width-(drawRegion.width-75+36)-7,1), "", "BottomLine");
			GUI.Box(new Rect(drawRegion.width-75,drawRegion.height-50,36,49), "", "BubbleArrow");
			GUI.Box(new Rect(0,0,drawRegion.width,30), "Search", "HeaderBar");
			if(GUI.Button(new Rect(drawRegion.width-50,2,42,26), "Done", "BarBtn"))
				toggleButtons("");
			
			// The 332-pixel field is centred horizontally, 39 pixels down under the header.
			searchRect= new Rect((drawRegion.width-332)/2, 39,332,26);
			GUI.Box(searchRect,"","SearchField");
			if(searchString == "")
				GUI.Box(new Rect(searchRect.x+27,searchRect.y+3,245,20), "","EnterSearch");
			// A TextArea lets Enter insert "\n", which the check below treats as Go.
			searchString = GUI.TextArea(new Rect(searchRect.x+30,searchRect.y+3,searchRect.width-63,searchRect.height),searchString, "SearchText");
			
			if(!searchFunctionsReference.isSearching())
			{ //This if statement is used to kick off a search in the event that the user has typed in some characters and hit Go.

				//Resets the string to empty in the event that the last search had sparked up the "still searching" string.
				//We want to set the variable to an empty string so we can register mobile phone searches, etc. (no mousedown)
				searchingIndicator = ""; 
				// Any of three triggers starts a search: a newline in the text, or the invisible
				// buttons over the field's left and right ends.
				if(
				(searchString.IndexOf("\n") > -1)|| //Mobile phone catch
				(GUI.Button(new Rect (searchRect.x, searchRect.y-5, 26,37), "","Text")) ||  //invisible btn for keyboard "Go" button (iPad)
				(GUI.Button(new Rect (searchRect.x+searchRect.width-31, searchRect.y-5, 34,37), "","Text"))
				)
				{
					searchString = searchString.Replace("\n","");
					lastSearchString = searchString;
					// Spaces are ignored for the length rule: "a b" becomes "ab" (2, too short)
					// and "a bc" becomes "abc" (3, searched).
					removeSpacesString=searchString.Replace(" ","");
					if(removeSpacesString.Length > 2)
					{
						searchFunctionsReference.search(searchString); //kick off the search.
						showSearchResults = true; //Now that we have a search running, start showing the results (no results until search is done).
						stringTooSmall = false;
					}
					else
					{
						showSearchResults = false;
						stringTooSmall = true;
					}
					// searchFlag is set on both outcomes, and typed searches always hide the A–Z
					// strip.
					searchFlag=true; 
					showSearchAZIndex = false;
				}
			}
			
			// Browse asks for the alphabetical index and shows it as results with the A–Z strip,
			// clearing lastSearchString.
			if(GUI.Button(new Rect((drawRegion.width-332)/2, 75, 332,32), "Browse by Name"))
			{
				searchFunctionsReference.returnAlphabeticalIndex();
				showSearchAZIndex = true;
				showSearchResults = true;
				stringTooSmall = false;
				lastSearchString = "";
			}
			
			
			GUI.EndGroup();
		}
		GUI.skin = vbSkin;
	}
	
	/// <summary>
	/// Email and Save each close the popup and set an integer PlayerPrefs key; Save also sets
	/// tookScreenshot, and every size is scaled by guiModifier().
	/// </summary>
	public virtual void displayScreenshot()
	{
		GUI.skin = popupsSkin;
		GUI.BeginGroup(screenshotRect);
		
		GUI.Label (new Rect(0,0,180*guiModifier(),30*guiModifier()),"Screenshot", "HeaderBarTextLeft");
		GUI.Label (new Rect(0,30*guiModifier(),180*guiModifier(),81*guiModifier()),"","Bubble");
		GUI.Label(new Rect(66*guiModifier(), 111*guiModifier(), 36*guiModifier(), 49*guiModifier()),"","BubbleArrow");
		if(GUI.Button(new Rect(25*guiModifier(),39*guiModifier(),60*guiModifier(),50*guiModifier()),"","EmailBtn"))
		{
			screenshotFlag = false;
			PlayerPrefs.SetInt("_emailScreen",1);
		}
		
		
		if(GUI.Button(new Rect(105*guiModifier(),39*guiModifier(),45*guiModifier(),50*guiModifier()),"","SaveBtn"))
		{
			screenshotFlag = false;
			tookScreenshot = true;
			PlayerPrefs.SetInt("_saveScreen",1);
			
		}
		
		if(GUI.Button (new Rect(screenshotRect.width-65*guiModifier(),4*guiModifier(), 55*guiModifier(), 22*guiModifier()), "Done", "BarBtn"))
			screenshotFlag = false;
			
		GUI.EndGroup();
		GUI.skin= vbSkin;
	}
	
	/// <summary>
	/// A window callback with a fixed question label; the invisible noBG button clears quizFlag to
	/// close it.
	/// </summary>
	public virtual void displayQuiz(int windowID)
	{
		GUI.Label(new Rect(10*guiModifier(),39*guiModifier(),300*guiModifier(),35*guiModifier()),"Is the kneebone connected to the neck bone?");
		if(GUI.Button(new Rect(360*guiModifier(),0,45*guiModifier(),30*guiModifier()), "", "noBG"))
				quizFlag = false;

	}

	
	/// <summary>
	/// The three noBG buttons handle clicks; the closeButton and labelled button later drawn at the
	/// same spots are ignored, and the full-screen breadcrumbBG button sits behind the dialog.
	/// </summary>
	public virtual void displayMarketing(int windowID)
	{    
		//Exit
		if(GUI.Button(new Rect(Screen.width/2+357*guiModifier(),Screen.height/2-186*guiModifier(),40*guiModifier(),40*guiModifier()), "", "noBG"))
			marketingOpen = false;
		if(GUI.Button(new Rect(Screen.width/2-224*guiModifier(),Screen.height/2+64*guiModifier(),128*guiModifier(),32*guiModifier()), "", "noBG"))
			Application.OpenURL("http://itunes.apple.com/us/app/anatomy-atlas/idYOUR_APP_ID?mt=8&ls=1");
		if(GUI.Button(new Rect(Screen.width/2-300*guiModifier(),Screen.height/2-115*guiModifier(),264*guiModifier(),114*guiModifier()), "", "noBG"))
			Application.OpenURL("http://www.corpuslabs.example");
		
		GUI.Button(new Rect(0,0,Screen.width,Screen.height),"", "breadcrumbBG");
		
		GUI.Box(new Rect(Screen.width/2-384*guiModifier(), Screen.height/2-185*guiModifier(), 768*guiModifier(), 370*guiModifier()), (Resources.Load("marketing_bg") as Texture2D));
		
		GUI.Label(new Rect(Screen.width/2-317*guiModifier(), Screen.height/2-108*guiModifier(), 315*guiModifier(), 200*guiModifier()), "www.corpuslabs.example\n\nAdditional structures are available in the\nCorpus Labs 3D Human Anatomy Atlas for iPad 2.","marketingText");
		
		GUI.Button(new Rect(Screen.width/2+348*guiModifier(),Screen.height/2-177*guiModifier(),22*guiModifier(),22*guiModifier()), "", "closeButton");
		GUI.Button(new Rect(Screen.width/2-224*guiModifier(),Screen.height/2+64*guiModifier(),128*guiModifier(),32*guiModifier()), "Visit App Store");
		
}
	
	/// <summary>
	/// Draws only while results are hidden, at the bottom-right just above the bottom bar.
	/// </summary>
	public virtual void displayAddedObject(string objName)
	{
		//Need this workaround to make the boxes appear the same width as the largest string
		int boxHeight = 0;
		string addedToView = objName+" added to view.";
		float boxWidth = searchResultsWidth;
		if(!showSearchResults)
		{
			// Height is the wrapped text height at searchResultsWidth plus 14 pixels of padding.
			boxHeight = (int)(GUI.skin.GetStyle("addedObject").CalcHeight(new GUIContent(addedToView), boxWidth)+14);
			GUI.Box(new Rect (Screen.width-boxWidth,Screen.height-bottomBarHeight-boxHeight,boxWidth,boxHeight), addedToView,"addedObject");

		}
	}
}
