/*
 * Draws the learn screen and media gallery and hands their choices to the rest of the app through
 * PlayerPrefs keys. Chapter thumbnails are loaded from either the textures or textures_hd folder,
 * depending on usingiPad2(), and drawLearnScreen reloads them if they have been cleared.
 * Learn-screen buttons store a content value in "_load_content", set playbackMode and leave the
 * screen. Gallery buttons either store movie details with "_launchMovie" set to 1 or store an
 * image title. checkPlayerPrefs handles each pending flag once by resetting it to 0, and it starts
 * the requested movie's audio on a new GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class guiMenu : MonoBehaviour {
	
	/// <summary>
	/// Loads eleven chapter thumbnails, named ch1 to ch11, plus the Key-Concepts and Play-All
	/// images. Resources.Load returns null for a missing asset, and "as Texture2D" gives null for
	/// an asset of another type, so any of these fields can end up null.
	/// </summary>
	public virtual void setupChapterButtons () {
		chapterButtons = new Texture2D[11];
		// Index i maps to file ch(i + 1). For example, i = 0 loads ch1 and i = 10 loads ch11, so
		// chapterButtons[k] is the thumbnail for chapter k + 1.
		for (int i = 0; i < 11; i++) {
			if (usingiPad2 ()) {
				chapterButtons[i] = Resources.Load ("textures/SHOW PAGE/SHOW THUMBS/ch" + (i + 1)) as Texture2D;
			} else {
				chapterButtons[i] = Resources.Load ("textures_hd/SHOW PAGE/SHOW THUMBS/ch" + (i + 1)) as Texture2D;
			}
		}
		
		if (usingiPad2 ()) {
			reviewKeyConceptsButton = Resources.Load ("textures/SHOW PAGE/SHOW THUMBS/Key-Concepts") as Texture2D;
			playAllButton = Resources.Load ("textures/SHOW PAGE/SHOW THUMBS/Play-All") as Texture2D;
		} else {
			reviewKeyConceptsButton = Resources.Load ("textures_hd/SHOW PAGE/SHOW THUMBS/Key-Concepts") as Texture2D;
			playAllButton = Resources.Load ("textures_hd/SHOW PAGE/SHOW THUMBS/Play-All") as Texture2D;
		}
	}
	
	/// <summary>
	/// Clears only the references. The textures stay in memory until something calls
	/// Resources.UnloadUnusedAssets. drawLearnScreen calls setupChapterButtons again once
	/// playAllButton is null.
	/// </summary>
	public virtual void destroyChapterButtons () {
		for (int i = 0; i < 9; i++) {
			chapterButtons[i] = null;
		}
		chapterButtons = null;
		reviewKeyConceptsButton = null;
		playAllButton = null;
	}
	
	/// <summary>
	/// Runs during OnGUI, so Unity calls it for layout and input events as well as for painting. A
	/// button's action runs on the event in which GUI.Button returns true. playbackMode selects the
	/// mode: 0 is play all, 1 is a single chapter, and 2 is the key-concepts view.
	/// </summary>
	public virtual void drawLearnScreen () {
		
		GUI.skin = homescreenSkin;
		
		// In mode 2, drawKeyConcepts runs instead of the menu, and homescreenSkin stays active.
		if (playbackMode == 2) {
			drawKeyConcepts ();
		} else {
			GUI.skin = vbSkin;
			
			// Every Rect below is relative to insidePlacementRect, so it must be balanced by the
			// EndGroup at the end of this branch.
			GUI.BeginGroup(insidePlacementRect);
			
			GUI.Label(new Rect((75 + 4) * scaleMod,72 * scaleMod,400 * guiModifier(),30 * guiModifier()),"Show: Circulation in Action");
			// The text "Play All >" button does the same work as the Play-All image button further
			// down. Positions are multiplied by scaleMod and sizes by guiModifier().
			if (GUI.Button(new Rect((75 + 4) * scaleMod,118 * scaleMod,200 * guiModifier(),30 * guiModifier()),"Play All >","learnButton")) {
				playbackMode = 0;
				// Any object named "component" is deselected and destroyed before playback starts.
				// GameObject.Find is called twice, once to test and once to destroy.
				if (GameObject.Find ("component")) {
					selectionFunctionsReference.deselectAll("placeholder");
					Destroy(GameObject.Find ("component"));
				}
				toggleControls(false);
				mainScriptReference.joystick.GetComponent<Renderer>().enabled = false;
				mainScriptReference.wheel.GetComponent<GUITexture>().enabled = false;
				loadedCurrentScene = false;
				autoOffConfirm = true;
				// The content value is passed through PlayerPrefs. checkPlayerPrefs resumes a
				// timeline only when "_load_content" is below 22. The values written on this
				// screen (27 up to 47) do not meet that test as long as they are still stored.
				PlayerPrefs.SetInt("_load_content",27);
				setSpinnerImages();
				leaveLearnScreen();
				mainScriptReference.mainCamera.GetComponent<Camera>().backgroundColor = Color.black;
				changeSkinColors();
			}
			// Starts the key-concepts view at index 0 and loads kc1 directly. drawKeyConcepts then
			// finds the name already matching "kc1" and skips a second load, and
			// UnloadUnusedAssets frees the previous background textures.
			if (GUI.Button(new Rect((559 + 4) * scaleMod,118 * scaleMod,200 * guiModifier(),30 * guiModifier()),"Review Key Concepts >","learnButton")) {
				playbackMode = 2;
				currentKCIndex = 0;
				bgImagePortrait = Resources.Load ("textures/keyConcepts/Portrait/kc1") as Texture2D;
				bgImageLandscape = Resources.Load ("textures/keyConcepts/Landscape/kc1") as Texture2D;
				Resources.UnloadUnusedAssets ();
			}
			
			GUI.Label(new Rect((75 + 4) * scaleMod,328 * scaleMod,400 * guiModifier(),30 * guiModifier()),"Play By Chapter >");
			
			// Slots 0 and 1 hold the Play-All and Key-Concepts image buttons. Slots 2–7 form a row
			// of six chapters at y 362, 155 units apart (66, 221, ... 841). Slots 8–12 form a row
			// of five at y 530. Each x gets +4 before scaling, and the (int) cast truncates.
			int[] posX = new int[13];
			int[] posY = new int[13];
			
			posX[0] = (int)((141 + 4) * scaleMod);
			posY[0] = (int)(169 * scaleMod);
			
			posX[1] = (int)((621 + 4) * scaleMod);
			posY[1] = (int)(169 * scaleMod);
			
			posX[2] = (int)((66 + 4) * scaleMod);
			posY[2] = (int)(362 * scaleMod);
			
			posX[3] = (int)((221 + 4) * scaleMod);
			posY[3] = (int)(362 * scaleMod);
			
			posX[4] = (int)((376 + 4) * scaleMod);
			posY[4] = (int)(362 * scaleMod);
			
			posX[5] = (int)((531 + 4) * scaleMod);
			posY[5] = (int)(362 * scaleMod);
			
			posX[6] = (int)((686 + 4) * scaleMod);
			posY[6] = (int)(362 * scaleMod);
			
			posX[7] = (int)((841 + 4) * scaleMod);
			posY[7] = (int)(362 * scaleMod);
			
			posX[8] = (int)((141 + 4) * scaleMod);
			posY[8] = (int)(530 * scaleMod);
			
			posX[9] = (int)((296 + 4) * scaleMod);
			posY[9] = (int)(530 * scaleMod);
			
			posX[10] = (int)((451 + 4) * scaleMod);
			posY[10] = (int)(530 * scaleMod);
			
			posX[11] = (int)((606 + 4) * scaleMod);
			posY[11] = (int)(530 * scaleMod);
			
			posX[12] = (int)((761 + 4) * scaleMod);
			posY[12] = (int)(530 * scaleMod);
			
			// Reloads the textures if destroyChapterButtons has cleared them. Because
			// playAllButton is the only field tested, this check relies on setupChapterButtons
			// filling every field together.
			if (playAllButton == null) setupChapterButtons ();
			// Chapter buttons are drawn only in the else branch. When Play All is clicked, the
			// key-concepts and chapter buttons are skipped for that event.
			if (GUI.Button (new Rect(posX[0],posY[0],277.5f * guiModifier(),102 * guiModifier()),playAllButton,"noBGImage")) {
				playbackMode = 0;
				if (GameObject.Find ("component")) {
					selectionFunctionsReference.deselectAll("placeholder");
					Destroy(GameObject.Find ("component"));
				}
				toggleControls(false);
				mainScriptReference.joystick.GetComponent<Renderer>().enabled = false;
				mainScriptReference.wheel.GetComponent<GUITexture>().enabled = false;
				loadedCurrentScene = false;
				PlayerPrefs.SetInt("_load_content",27);
				autoOffConfirm = true;
				setSpinnerImages();
				leaveLearnScreen();
				mainScriptReference.mainCamera.GetComponent<Camera>().backgroundColor = Color.black;
				changeSkinColors();
			} else {
				// Same action as the text "Review Key Concepts >" button above.
				if (GUI.Button (new Rect(posX[1],posY[1],277.5f * guiModifier(),102 * guiModifier()),reviewKeyConceptsButton,"noBGImage")) {
					playbackMode = 2;
					currentKCIndex = 0;
					bgImagePortrait = Resources.Load ("textures/keyConcepts/Portrait/kc1") as Texture2D;
					bgImageLandscape = Resources.Load ("textures/keyConcepts/Landscape/kc1") as Texture2D;
					Resources.UnloadUnusedAssets ();
				}
				// The chapter buttons form one else-if chain, so at most one chapter action runs
				// per event. Each chapter writes its own "_load_content" value, from 27 for
				// chapter 1 up to 47 for chapter 11 in steps of 2. Each sets playbackMode to 1 and
				// leaves the screen.
				if (GUI.Button (new Rect(posX[2],posY[2],102 * guiModifier(),132 * guiModifier()),new GUIContent("1. Overview",chapterButtons[0]),"noBGImage")) {
					playbackMode = 1;
					if (GameObject.Find ("component")) {
						selectionFunctionsReference.deselectAll("placeholder");
						Destroy(GameObject.Find ("component"));
					}
					toggleControls(false);
					mainScriptReference.joystick.GetComponent<Renderer>().enabled = false;
					mainScriptReference.wheel.GetComponent<GUITexture>().enabled = false;
					loadedCurrentScene = false;
					autoOffConfirm = true;
					PlayerPrefs.SetInt("_load_content",27);
					leaveLearnScreen();
					setSpinnerImages();
					mainScriptReference.mainCamera.GetComponent<Camera>().backgroundColor = Color.black;
					changeSkinColors();
				} else if (GUI.Button (new Rect(posX[3],posY[3],102 * guiModifier(),132 * guiModifier()),new GUIContent("2. Systemic & Pulmonary",chapterButtons[1]),"noBGImage")) {
					playbackMode = 1;
					if (GameObject.Find ("component")) {
						selectionFunctionsReference.deselectAll("placeholder");
						Destroy(GameObject.Find ("component"));
					}
					toggleControls(false);
					mainScriptReference.joystick.GetComponent<Renderer>().enabled = false;
					mainScriptReference.wheel.GetComponent<GUITexture>().enabled = false;
					loadedCurrentScene = false;
					// autoOffConfirm is set to false for chapters 2, 6, 8 and 9 and to true for
					// the others and for Play All.
					autoOffConfirm = false;
					PlayerPrefs.SetInt("_load_content",29);
					leaveLearnScreen();
					setSpinnerImages();
					mainScriptReference.mainCamera.GetComponent<Camera>().backgroundColor = Color.black;
					changeSkinColors();
				} else if (GUI.Button (new Rect(posX[4],posY[4],102 * guiModifier(),132 * guiModifier()),new GUIContent("3. Heart Overview",chapterButtons[2]),"noBGImage")) {
					playbackMode = 1;
					if (GameObject.Find ("component")) {
						selectionFunctionsReference.deselectAll("placeholder");
						Destroy(GameObject.Find ("component"));
					}
					toggleControls(false);
					mainScriptReference.joystick.GetComponent<Renderer>().enabled = false;
					mainScriptReference.wheel.GetComponent<GUITexture>().enabled = false;
					loadedCurrentScene = false;
					autoOffConfirm = true;
					PlayerPrefs.SetInt("_load_content",31);
					leaveLearnScreen();
					setSpinnerImages();
					mainScriptReference.mainCamera.GetComponent<Camera>().backgroundColor = Color.black;
					changeSkinColors();
				} else if (GUI.Button (new Rect(posX[5],posY[5],102 * guiModifier(),132 * guiModifier()),new GUIContent("4. Heart Wall",chapterButtons[3]),"noBGImage")) {
					playbackMode = 1;
					if (GameObject.Find ("component")) {
						selectionFunctionsReference.deselectAll("placeholder");
						Destroy(GameObject.Find ("component"));
					}
					toggleControls(false);
					mainScriptReference.joystick.GetComponent<Renderer>().enabled = false;
					mainScriptReference.wheel.GetComponent<GUITexture>().enabled = false;
					loadedCurrentScene = false;
					autoOffConfirm = true;
					PlayerPrefs.SetInt("_load_content",33);
					leaveLearnScreen();
					setSpinnerImages();
					mainScriptReference.mainCamera.GetComponent<Camera>().backgroundColor = Color.black;
					changeSkinColors();
				} else if (GUI.Button (new Rect(posX[6],posY[6],102 * guiModifier(),132 * guiModifier()),new GUIContent("5. Heart Chambers",chapterButtons[4]),"noBGImage")) {
					playbackMode = 1;
					if (GameObject.Find ("component")) {
						selectionFunctionsReference.deselectAll("placeholder");
						Destroy(GameObject.Find ("component"));
					}
					toggleControls(false);
					mainScriptReference.joystick.GetComponent<Renderer>().enabled = false;
					mainScriptReference.wheel.GetComponent<GUITexture>().enabled = false;
					loadedCurrentScene = false;
					autoOffConfirm = true;
					PlayerPrefs.SetInt("_load_content",35);
					leaveLearnScreen();
					setSpinnerImages();
					mainScriptReference.mainCamera.GetComponent<Camera>().backgroundColor = Color.black;
					changeSkinColors();
				} else if (GUI.Button (new Rect(posX[7],posY[7],102 * guiModifier(),132 * guiModifier()),new GUIContent("6. Heart Blood Flow",chapterButtons[5]),"noBGImage")) {
					playbackMode = 1;
					if (GameObject.Find ("component")) {
						selectionFunctionsReference.deselectAll("placeholder");
						Destroy(GameObject.Find ("component"));
					}
					toggleControls(false);
					mainScriptReference.joystick.GetComponent<Renderer>().enabled = false;
					mainScriptReference.wheel.GetComponent<GUITexture>().enabled = false;
					loadedCurrentScene = false;
					autoOffConfirm = false;
					PlayerPrefs.SetInt("_load_content",37);
					leaveLearnScreen();
					setSpinnerImages();
					mainScriptReference.mainCamera.GetComponent<Camera>().backgroundColor = Color.black;
					changeSkinColors();
				} else if (GUI.Button (new Rect(posX[8],posY[8],102 * guiModifier(),132 * guiModifier()),new GUIContent("7. Heart Valves",chapterButtons[6]),"noBGImage")) {
					playbackMode = 1;
					if (GameObject.Find ("component")) {
						selectionFunctionsReference.deselectAll("placeholder");
						Destroy(GameObject.Find ("component"));
					}
					toggleControls(false);
					mainScriptReference.joystick.GetComponent<Renderer>().enabled = false;
					mainScriptReference.wheel.GetComponent<GUITexture>().enabled = false;
					loadedCurrentScene = false;
					autoOffConfirm = true;
					PlayerPrefs.SetInt("_load_content",39);
					leaveLearnScreen();
					setSpinnerImages();
					mainScriptReference.mainCamera.GetComponent<Camera>().backgroundColor = Color.black;
					changeSkinColors();
				} else if (GUI.Button (new Rect(posX[9],posY[9],102 * guiModifier(),132 * guiModifier()),new GUIContent("8. Cardiac Cycle",chapterButtons[7]),"noBGImage")) {
					playbackMode = 1;
					if (GameObject.Find ("component")) {
						selectionFunctionsReference.deselectAll("placeholder");
						Destroy(GameObject.Find ("component"));
					}
					toggleControls(false);
					mainScriptReference.joystick.GetComponent<Renderer>().enabled = false;
					mainScriptReference.wheel.GetComponent<GUITexture>().enabled = false;
					loadedCurrentScene = false;
					autoOffConfirm = false;
					PlayerPrefs.SetInt("_load_content",41);
					leaveLearnScreen();
					setSpinnerImages();
					mainScriptReference.mainCamera.GetComponent<Camera>().backgroundColor = Color.black;
					changeSkinColors();
				} else if (GUI.Button (new Rect(posX[10],posY[10],102 * guiModifier(),132 * guiModifier()),new GUIContent("9. Heart Conduction",chapterButtons[8]),"noBGImage")) {
					playbackMode = 1;
					if (GameObject.Find ("component")) {
						selectionFunctionsReference.deselectAll("placeholder");
						Destroy(GameObject.Find ("component"));
					}
					toggleControls(false);
					mainScriptReference.joystick.GetComponent<Renderer>().enabled = false;
					mainScriptReference.wheel.GetComponent<GUITexture>().enabled = false;
					loadedCurrentScene = false;
					autoOffConfirm = false;
					PlayerPrefs.SetInt("_load_content",43);
					leaveLearnScreen();
					setSpinnerImages();
					mainScriptReference.mainCamera.GetComponent<Camera>().backgroundColor = Color.black;
					changeSkinColors();
				} else if (GUI.Button (new Rect(posX[11],posY[11],102 * guiModifier(),132 * guiModifier()),new GUIContent("10. Vascular Anatomy",chapterButtons[9]),"noBGImage")) {
					playbackMode = 1;
					if (GameObject.Find ("component")) {
						selectionFunctionsReference.deselectAll("placeholder");
						Destroy(GameObject.Find ("component"));
					}
					toggleControls(false);
					mainScriptReference.joystick.GetComponent<Renderer>().enabled = false;
					mainScriptReference.wheel.GetComponent<GUITexture>().enabled = false;
					loadedCurrentScene = false;
					autoOffConfirm = true;
					PlayerPrefs.SetInt("_load_content",45);
					leaveLearnScreen();
					setSpinnerImages();
					mainScriptReference.mainCamera.GetComponent<Camera>().backgroundColor = Color.black;
					changeSkinColors();
				} else if (GUI.Button (new Rect(posX[12],posY[12],102 * guiModifier(),132 * guiModifier()),new GUIContent("11. Circulation",chapterButtons[10]),"noBGImage")) {
					playbackMode = 1;
					if (GameObject.Find ("component")) {
						selectionFunctionsReference.deselectAll("placeholder");
						Destroy(GameObject.Find ("component"));
					}
					toggleControls(false);
					mainScriptReference.joystick.GetComponent<Renderer>().enabled = false;
					mainScriptReference.wheel.GetComponent<GUITexture>().enabled = false;
					loadedCurrentScene = false;
					autoOffConfirm = true;
					PlayerPrefs.SetInt("_load_content",47);
					leaveLearnScreen();
					setSpinnerImages();
					mainScriptReference.mainCamera.GetComponent<Camera>().backgroundColor = Color.black;
					changeSkinColors();
				} else {
					GUI.skin = vbSkin;
				}
			}
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Loads the key-concept background for currentKCIndex only when the loaded one is different.
	/// For example, with index 2 it wants "kc3": if bgImagePortrait.name is "kc2", it loads
	/// Portrait/kc3 and Landscape/kc3 and unloads the old ones. Otherwise it does nothing, so
	/// calling it every GUI event stays cheap.
	/// </summary>
	public virtual void drawKeyConcepts () {
		if (bgImagePortrait.name != "kc" + (currentKCIndex + 1)) {
			bgImagePortrait = Resources.Load ("textures/keyConcepts/Portrait/kc" + (currentKCIndex + 1)) as Texture2D;
			bgImageLandscape = Resources.Load ("textures/keyConcepts/Landscape/kc" + (currentKCIndex + 1)) as Texture2D;
			Resources.UnloadUnusedAssets ();
		}
	}
	
	/// <summary>
	/// Lays out the movie thumbnails and then the image thumbnails with GUILayout. Movies go in
	/// rows of 8 and images in rows of 9. Each thumbnail is loaded from Resources by its one-based
	/// index, and a click records the choice and leaves the media screen.
	/// </summary>
	public virtual void showMediaViews () {
		int hzOffset = 0;
		int rowSpace = 0;
		int vertSpace = 0;
		string filename = string.Empty;
		int index = 0;
		List<quickviewsObject> activeMediaViews = movieViews;
		string texturesPath = null;
		
		if (usingiPad2 ()) {
			texturesPath = "quickviews/Movie_thumb_";
		} else {
			texturesPath = "quickviews_hd/Movie_thumb_";
		}
		
		// Sets the gap between thumbnails from the width of a 4:3 area, capped at 48. For
		// 1024x768: (1024 − 576) / 9 ≈ 49.8, so the gap is 48. For 800x600: (800 − 576) / 9 ≈
		// 24.9, which truncates to 24. A result can go negative if that width is below 576.
		hzOffset = (int)(Mathf.Min (48, (Mathf.Min (Screen.width,1024f * Screen.height / 768f) - 576)/9));
		
		rowSpace = (int)(24 * scaleMod);
		vertSpace = (int)(25 * scaleMod);
		
		// qvStart is reset to 0 before each loop, so both lists are always drawn from their first
		// entry.
		qvStart = 0;
		// Opening spacers: 180 * scaleMod before the first row, vertSpace before the first row,
		// and rowSpace before each later row.
		for (index = qvStart; index < activeMediaViews.Count; index++) {
			if (index == qvStart) {
				GUILayout.BeginVertical ();
					GUILayout.Space (180 * scaleMod);
				GUILayout.EndVertical ();
			}
			// Every BeginHorizontal opened here must be closed by the EndHorizontal check at the
			// bottom of the loop, or GUILayout's layout groups end up unbalanced.
			if (index%8 == 0) {
				if (index != qvStart) {
					GUILayout.BeginVertical ();
						GUILayout.Space (rowSpace);
					GUILayout.EndVertical ();
				} else {
					GUILayout.BeginVertical ();
						GUILayout.Space (vertSpace);
					GUILayout.EndVertical ();
				}
				GUILayout.BeginHorizontal ();
					GUILayout.Space (hzOffset);
			} else {
				GUILayout.Space (hzOffset);
			}
			// Indices 0–8 get a leading zero: index 0 gives "01", index 8 gives "09", and index 9
			// gives "10".
			if (index >= 9) filename = texturesPath + (index + 1);
			else filename = texturesPath + "0" + (index + 1);
			
			// Thumbnails are loaded with Resources.Load each time this runs. If both attempts
			// return null, the button shows only its short name.
			Texture2D buttonImage = Resources.Load (filename) as Texture2D;
			if (buttonImage == null) {
				filename = filename.Replace ("Male_","");
				buttonImage = Resources.Load (filename) as Texture2D;
			}
			
			// Only "component" is destroyed here, without calling deselectAll. The movie itself
			// starts later, when checkPlayerPrefs sees "_launchMovie".
			if (GUILayout.Button (new GUIContent(activeMediaViews[index].shortName,buttonImage),"quickviewsThumb",GUILayout.Width(72 * guiModifier ()),GUILayout.Height(100 * guiModifier()))) {
				if (GameObject.Find ("component")) {
					Destroy(GameObject.Find ("component"));
				}
				// These keys are read back in checkPlayerPrefs. "_movieStr" becomes the Resources
				// path under "movies/".
				PlayerPrefs.SetInt ("_launchMovie",1);
				PlayerPrefs.SetString ("_movieStr",activeMediaViews[index].timeline);
				PlayerPrefs.SetInt ("_movieMode",2);
				PlayerPrefs.SetString ("_movieName",activeMediaViews[index].fullName);
				PlayerPrefs.SetInt ("_movieDuration",activeMediaViews[index].duration);
				inGalleryMovie = true;
				leaveMediaScreen ();
			}

			// Closes a row after the eighth thumbnail (index % 8 == 7) or after the last one. For
			// example, with 10 movies, rows close at indices 7 and 9.
			if (index%8 == 7 || index == activeMediaViews.Count - 1) GUILayout.EndHorizontal ();
		}
		
		// Same layout as the movie loop, using the image list, image thumbnail paths and rows of
		// nine.
		activeMediaViews = imageViews;
		if (usingiPad2 ()) {
			texturesPath = "quickviews/Image_thumb_";
		} else {
			texturesPath = "quickviews_hd/Image_thumb_";
		}
		
		qvStart = 0;
		// The image gap is the movie gap minus 12 * scaleMod. At scaleMod 1 and a gap of 48, it
		// becomes 36.
		hzOffset = (int)(hzOffset - 12 * scaleMod);
		for (index = qvStart; index < activeMediaViews.Count; index++) {
			if (index == qvStart) {
				GUILayout.BeginVertical ();
					// The top spacer depends only on whether scaleMod equals 1: 76 if it does, 50
					// otherwise.
					GUILayout.Space ((scaleMod != 1) ? 50 : 76);
				GUILayout.EndVertical ();
			}
			if (index%9 == 0) {
				if (index != qvStart) {
					GUILayout.BeginVertical ();
						GUILayout.Space (rowSpace);
					GUILayout.EndVertical ();
				} else {
					GUILayout.BeginVertical ();
						GUILayout.Space (vertSpace);
					GUILayout.EndVertical ();
				}
				GUILayout.BeginHorizontal ();
					GUILayout.Space (hzOffset);
			} else {
				GUILayout.Space (hzOffset);
			}
			if (index >= 9) filename = texturesPath + (index + 1);
			else filename = texturesPath + "0" + (index + 1);
			
			Texture2D buttonImage = Resources.Load (filename) as Texture2D;
			if (buttonImage == null) {
				filename = filename.Replace ("Male_","");
				buttonImage = Resources.Load (filename) as Texture2D;
			}
			
			// For images, the entry's timeline field names the file under "images/". It is loaded
			// into bgImageGradient after leaveMediaScreen runs.
			if (GUILayout.Button (new GUIContent(activeMediaViews[index].shortName,buttonImage),"quickviewsThumb",GUILayout.Width(72 * guiModifier ()),GUILayout.Height(100 * guiModifier()))) {
				PlayerPrefs.SetString ("_imageTitle",activeMediaViews[index].fullName);
				inGalleryImage = true;
				leaveMediaScreen ();
				bgImageGradient = Resources.Load ("images/" + activeMediaViews[index].timeline) as Texture2D;
			}
			// Rows of nine close at index % 9 == 8 or at the last image, matching the % 9 check
			// that opens them.
			if (index%9 == 8 || index == activeMediaViews.Count - 1) GUILayout.EndHorizontal ();
		}
	}
	
	/// <summary>
	/// Polls PlayerPrefs flags that other code sets and acts on each one. A flag is reset to 0 as
	/// soon as it is seen, so each request is handled only once.
	/// </summary>
	public virtual void checkPlayerPrefs () {
		// A home-screen request clears the tool, info, animation, quiz and definition flags, stops
		// the timeline, deselects everything and frees memory. It then leaves whichever menu is
		// open before going home.
		if (PlayerPrefs.GetInt("_gotoHomeScreen") == 1) {
			PlayerPrefs.SetInt("_gotoHomeScreen",0);
			Debug.Log ("Showing Home Screen");
			ewToolBool = false;
			ewInfoBool = false;
			ewAniBool = false;
			ewQuizBool = false;
			definitionFlag = false;
			endOfScene = false;
			timelineManagerFunctionsReference.stopTimeline(string.Empty);
			selectionFunctionsReference.deselectAll ("placeholder");
			quizFlag = false;
			
			Resources.UnloadUnusedAssets();
			System.GC.Collect ();

			if (onMediaScreen) leaveMediaScreen ();
			if (onLearnScreen) leaveLearnScreen ();
			goToHomeScreen ();
		}
		
		// Return codes: 1 goes back to the learn screen when "_movieMode" is 1; 2 resumes the
		// timeline; 3 seeks to the start where needed and then resumes. The timeline resumes only
		// if "_load_content" is below 22 and no menu screen is open.
		if (PlayerPrefs.GetInt("_returningFromMovie") == 1) {
			Debug.Log ("Returning from movie");
			PlayerPrefs.SetInt("_returningFromMovie",0);
			if (PlayerPrefs.GetInt("_movieMode") == 1) {
				PlayerPrefs.SetInt("_movieMode",0);
				Debug.Log ("Just kidding!");
				timelineManagerFunctionsReference.stopTimeline(string.Empty);
				goToLearnScreen ();
			}			
		} else if (PlayerPrefs.GetInt("_returningFromMovie") == 2) {
			PlayerPrefs.SetInt("_returningFromMovie",0);
			// Playback does not resume when manuallyPaused is set, so a user's pause survives the
			// return.
			if (PlayerPrefs.GetInt("_load_content") < 22 && !onMediaScreen && !onLearnScreen && !onHomeScreen) {
				Debug.Log ("Should be playing timeline");
				if (!manuallyPaused) timelineManagerFunctionsReference.playTimeline("nomovie");
			}
		} else if (PlayerPrefs.GetInt("_returningFromMovie") == 3) {
			PlayerPrefs.SetInt("_returningFromMovie",0);
			//if we're returning from the movie, and there's no menu on the top, resume the timeline by playing and seeking to 0
			if (PlayerPrefs.GetInt("_load_content") < 22 && !onMediaScreen && !onLearnScreen && !onHomeScreen) {
				Debug.Log ("Should be playing timeline");
				// Seeks to 0 when the content value is odd or is 2, 10, 14 or 16. For example, 7
				// triggers the seek, while 4 only resumes. seekTimeline is a coroutine, so it runs
				// through the timeline manager's StartCoroutine.
				int loadedContent = PlayerPrefs.GetInt("_load_content");
				if (loadedContent%2 == 1 || loadedContent == 2 || loadedContent == 10 || loadedContent == 14 || loadedContent == 16) {
					Debug.Log ("Success!");
					timelineManagerFunctionsReference.StartCoroutine(timelineManagerFunctionsReference.seekTimeline("0|true"));
				}
				if (!manuallyPaused) timelineManagerFunctionsReference.playTimeline("nomovie");
			}
		}
		
		// Starts the movie recorded by showMediaViews. moviePlayTime restarts at 0 and
		// keepTrackOfMovieTime is switched on.
		if (PlayerPrefs.GetInt("_launchMovie") == 1) {
			PlayerPrefs.SetInt("_launchMovie",0);
			moviePlayTime = 0;

			// A new object is created on each launch. Its scale is zero on x and y, and it is used
			// to hold the AudioSource.
			movieAsset = new GameObject("Asset9000");
			movieAsset.transform.localScale = new Vector3(0, 0, 1);
			keepTrackOfMovieTime = true;

			movieTex = null;
			// The MovieTexture comes from "movies/" plus "_movieStr". Its audioClip becomes the
			// clip of the new AudioSource.
			movieTex = Resources.Load ("movies/" + PlayerPrefs.GetString ("_movieStr")) as MovieTexture;
			
			movieAsset.AddComponent(typeof(AudioSource));
			movieAsset.GetComponent<AudioSource>().clip = movieTex.audioClip;
			// Calling Stop before Play restarts the movie from the beginning. Both the texture and
			// the audio are started on the same frame.
			movieTex.Stop ();
			movieTex.Play ();
			movieAsset.GetComponent<AudioSource>().Play ();
			// The audio object is placed at the main camera's position when the movie launches.
			movieAsset.transform.position = mainScriptReference.mainCamera.transform.position;
		}
	}
}
