/*
 * Captures square thumbnail screenshots of two sets of scenes, circulatory views and quiz views,
 * and saves each as a PNG. takeShots hides the joystick and wheel, pairs each set with an output
 * folder, and starts the shootViews coroutine. For each entry, shootViews starts its timeline and
 * waits for the camera to stop animating. It then reads the square of screen between the top and
 * bottom bars, shrinks it to 144x144 with resizeScreenshot, and writes the file. Awake must run
 * before takeShots, because it finds every collaborator by object name.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;
using System.IO;

[System.Serializable]
public class AutomatedScreenshotFunctions : MonoBehaviour {

	private bool isEnabled = true;
	private guiMenu guiMenuReference;
	private ReferenceManager refMan;
	private TimelineManagerFunctions timelineManagerFunctionsReference;
	private CameraFunctions cameraFunctionsReference;
	private bool shoot;
	/// <summary>
	/// Index 0 holds a List&lt;quickviewsObject&gt; and index 1 a List&lt;Quiz&gt;; namesArray
	/// gives the folder prefix at the same index.
	/// </summary>
	private UnityScript.Lang.Array viewsArray;
	private List<Quiz> quizzesList;
	private UnityScript.Lang.Array namesArray;		
		
	public virtual void Awake () {
		refMan = (ReferenceManager)GameObject.Find("RefMan").GetComponent("ReferenceManager");
		guiMenuReference = (guiMenu)GameObject.Find("Body").GetComponent("guiMenu");
		timelineManagerFunctionsReference = (TimelineManagerFunctions)GameObject.Find("Body").GetComponent("TimelineManagerFunctions");
		cameraFunctionsReference = (CameraFunctions)GameObject.Find("Body").GetComponent("CameraFunctions");
	}
	
	public virtual void takeShots () {
		refMan.main_VB().joystick.renderer.enabled = false;
		refMan.main_VB().wheel.guiTexture.enabled = false;
		// The order matters, because shootViews casts index 0 to quickviewsObject views and every
		// later index to quizzes.
		viewsArray = new UnityScript.Lang.Array(new object[] {guiMenuReference.circulatoryViews, refMan.quizManager().quizviews});
		namesArray = new UnityScript.Lang.Array(new object[] {"screenshots/hd/", "screenshots/hd/"});
		StartCoroutine(shootViews());
	}
	
	public virtual IEnumerator shootViews () {
		string imagePath = string.Empty;
		string imageName = string.Empty;
		List<quickviewsObject> views = null;
		List<Quiz> quizzes = null;
		// The combined bar height is removed from the screen height, which gives the side of the
		// square capture area.
		int guiHeight = guiMenuReference.topBarHeight + guiMenuReference.bottomBarHeight;
		for( int j = 0; j < viewsArray.length; j++ ) {
			if(j < 1) views = (List<quickviewsObject>)viewsArray[j];
				else quizzes = (List<Quiz>)viewsArray[j];
			imageName = (string)namesArray[j];
			// The counter restarts for each set, and the Circ or Quiz prefix keeps the two sets'
			// file names apart.
			int i = 1;
			string setName = null;
			if(j < 1) setName = "Circ";
				else setName =  "Quiz";

			// This centres the square horizontally; for example, 1920x1080 with guiHeight 80 gives
			// a side of 1000 and widthMod (1920-1000)/2 = 460.
			int widthMod = (Screen.width - (Screen.height - guiHeight)) / 2;
			int heightMod = guiMenuReference.bottomBarHeight;
			Texture2D tex = null;
			Texture2D newTex = null;
			byte[] bytes = null;
			string path = null;
			FileStream fs = null;
			BinaryWriter w = null;
			
			if(j < 1) {	
				foreach (quickviewsObject view in views) {
					yield return new WaitForEndOfFrame();
					timelineManagerFunctionsReference.initialized = false;
					// The timeline coroutine runs on the timeline manager, so it keeps going
					// independently of this loop.
					refMan.timelineManager().StartCoroutine(refMan.timelineManager().initTimeline(view.timeline));
					// The number is zero-padded to two digits: i=3 gives
					// screenshots/hd/Circ_thumb_03.png and i=12 gives Circ_thumb_12.png.
					if(i < 10) imagePath = imageName + setName + "_thumb_0" + i + ".png";
						else imagePath = imageName + setName + "_thumb_" + i + ".png";
					// After a fixed two-second wait, animating is polled once a second, so capture
					// happens only after the camera has settled; there is no upper time limit.
					yield return new WaitForSeconds(2);
					if(cameraFunctionsReference.animating) {
						while(cameraFunctionsReference.animating) { yield return new WaitForSeconds(1); }
					}
					yield return new WaitForEndOfFrame();
										
					// The offsets are recomputed here, after the waits, so the current screen size
					// is used.
					widthMod = (Screen.width - (Screen.height - guiHeight)) / 2;
					heightMod = guiMenuReference.bottomBarHeight;
					 
					tex = new Texture2D(Screen.height-guiHeight, Screen.height-guiHeight, TextureFormat.RGB24, false);
					// ReadPixels counts y from the bottom of the screen, so heightMod, the bottom bar's
					// height, is the offset up from the bottom edge. It must run after WaitForEndOfFrame
					// so the finished frame is read.
					tex.ReadPixels(new Rect(widthMod, heightMod, Screen.height-guiHeight, Screen.height-guiHeight), 0, 0);
					
					// The full-size capture is destroyed right after scaling, so only the 144x144
					// copy lives until it is saved.
					newTex = resizeScreenshot(tex, 144, 144);
					Destroy(tex);
					
					// Encoding and writing take place on the following frame.
					yield return null;
					
					bytes = newTex.EncodeToPNG();
					// The file goes under the folder above the data folder; FileStream does not
					// create missing directories, so screenshots/hd must already exist there.
					path = Application.dataPath + "/../" + imagePath;
					Debug.Log("Saving screenshot: " + path);
					// FileMode.Create overwrites any existing file with the same name.
					fs = new FileStream(path, FileMode.Create);
					w = new BinaryWriter(fs);
					w.Write(bytes);
					w.Close();
					fs.Close();
					Destroy(newTex);
					i++;	
				}
			}
			else {
				// The quiz set follows the same steps, using the quiz's timelineString and the
				// widthMod and heightMod computed at the start of the set.
				foreach (Quiz quiz in quizzes) {
					yield return new WaitForEndOfFrame();
					timelineManagerFunctionsReference.initialized = false;
					refMan.timelineManager().StartCoroutine(refMan.timelineManager().initTimeline(quiz.timelineString));
					if(i < 10) imagePath = imageName + setName + "_thumb_0" + i + ".png";
						else imagePath = imageName + setName + "_thumb_" + i + ".png";
					yield return new WaitForSeconds(2);
					if(cameraFunctionsReference.animating) {
						while(cameraFunctionsReference.animating) { yield return new WaitForSeconds(1); }
					}
					yield return new WaitForEndOfFrame();
					
					tex = new Texture2D(Screen.height-guiHeight, Screen.height-guiHeight, TextureFormat.RGB24, false);
					tex.ReadPixels(new Rect(widthMod, heightMod, Screen.height-guiHeight, Screen.height-guiHeight), 0, 0);
					
					newTex = resizeScreenshot(tex, 144, 144);
					Destroy(tex);
					
					yield return null;
					
					bytes = newTex.EncodeToPNG();
					path = Application.dataPath + "/../" + imagePath;
					Debug.Log("Saving screenshot: " + path);
					fs = new FileStream(path, FileMode.Create);
					w = new BinaryWriter(fs);
					w.Write(bytes);
					w.Close();
					fs.Close();
					Destroy(newTex);
					i++;	
				}
			}
		}
		// The controls are shown again only once every set has been captured.
		refMan.main_VB().joystick.renderer.enabled = true;
		refMan.main_VB().wheel.guiTexture.enabled = true;

		yield break;
	}
	
	/// <summary>
	/// Scales tex by bilinear interpolation: each output pixel maps back to a fractional source
	/// position and blends the four surrounding source pixels.
	/// </summary>
	public virtual Texture2D resizeScreenshot (Texture2D tex, int width, int height) {
		Debug.Log("Resizing screenshot");
		
		Texture2D result = new Texture2D(width, height);
		float px;
		float py;
		float red;
		float green;
		float blue;
		int floorx;
		int floory;
		int ceilx;
		int ceily;
		float rx;
		float ry;
		float denominatorX;
		float denominatorY;
		Color leftBottom = new Color();
		Color rightBottom = new Color();
		Color leftTop = new Color();
		Color rightTop = new Color();
		float Blend0;
		float Blend1;
		
		// Source pixels per output pixel; a 1000-pixel source scaled to 144 gives about 6.944.
		denominatorX = (UnityBuiltins.parseFloat(tex.width)/UnityBuiltins.parseFloat(width));
		denominatorY = (UnityBuiltins.parseFloat(tex.height)/UnityBuiltins.parseFloat(height));
		
		int sw = 0;
		int sh = 0;
		bool borders = false;
		
		for (int y = 0; y < width; y++) {
			for (int x = 0; x < height; x++) {
				// Because borders is false, the outermost ring of pixels is painted black, and a
				// second ring is painted too when width is 144.
				if(y == 0 || y == width-1 || x == 0 || x == height-1 || width == 144 && (y == 1 || y == width-2 || x == 1 || x == height-2)) {
					if(borders == false) {
						result.SetPixel(y, x, new Color(0,0,0));
						continue;
					}	
				}
				
				// Output index 10 maps to source 69.44, so floorx is 69 and ceilx is 70.
				floorx = UnityBuiltins.parseInt(Mathf.Floor(y*denominatorX));
				floory = UnityBuiltins.parseInt(Mathf.Floor(x*denominatorY));
				ceilx = floorx+1;
				ceily = floory+1;
				
				// At the last source column or row, the neighbour is clamped to the same pixel so
				// the sample stays inside the texture.
				if (ceilx >= tex.width)
				   ceilx = floorx;
				if (ceily >= tex.height)
				   ceily = floory;
				
				// The fractional part, 0.44 in the example above, weights the blend toward the
				// right and top neighbours.
				rx = (y*denominatorX)-floorx;
				ry = (x*denominatorY)-floory;
				
				leftBottom = tex.GetPixel(floorx,floory);
				rightBottom = tex.GetPixel(ceilx,floory);
				leftTop = tex.GetPixel(floorx,ceily);
				rightTop = tex.GetPixel(ceilx,ceily);
		
				// Blend the leftBottom/rightBottom/leftTop/rightTop pairs by rx
				Blend0 = (1.0f-rx)*leftBottom.b + rx*rightBottom.b;
				Blend1 = (1.0f-rx)*leftTop.b + rx*rightTop.b;
								   
				// Blend the above results by ry
				blue = (1.0f-ry)*UnityBuiltins.parseFloat(Blend0) + ry*UnityBuiltins.parseFloat(Blend1);
					
				// Blend the leftBottom/rightBottom/leftTop/rightTop pairs by rx
				Blend0 = (1.0f-rx)*leftBottom.g + rx*rightBottom.g;
				Blend1 = (1.0f-rx)*leftTop.g + rx*rightTop.g;
							   
				// Blend the above results by ry
				green = (1.0f-ry)*UnityBuiltins.parseFloat(Blend0) + ry*UnityBuiltins.parseFloat(Blend1);
			
				// Blend the leftBottom/rightBottom/leftTop/rightTop pairs by rx
				Blend0 = (1.0f-rx)*leftBottom.r + rx*rightBottom.r;
				Blend1 = (1.0f-rx)*leftTop.r + rx*rightTop.r;
		
				// Blend the above results by ry
				red = (1.0f-ry)*UnityBuiltins.parseFloat(Blend0) + ry*UnityBuiltins.parseFloat(Blend1);
			    // store in new texture
				result.SetPixel(y, x, new Color(red,green,blue));
			}
		}

		// Apply uploads the SetPixel changes; without it the texture would not hold the new
		// pixels.
		result.Apply();
		return result;
	}
	
	public virtual void  Update () {

	    if(isEnabled) {
	    	
	    }
	}
}
