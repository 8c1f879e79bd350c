/*
 * Turns two-finger gestures into actions on the model each frame, skipping frames while the camera
 * animates or while guiMenu.Touch(false) reports the press as GUI. totalTouches holds the most
 * fingers down since all were last lifted, so a gesture that ever used three or more fingers is
 * ignored until every finger lifts. Two fingers ending together without a pinch cycle the selected
 * structure's visibility. Two fingers moving pinch-zoom by changing the inspection camera's
 * distance, with isZooming and prevZoomDist carrying the pinch across frames.
 */
using UnityEngine;

[System.Serializable]
public class mobileControlFunctions : MonoBehaviour {
	private bool isZooming;
	
	private Main_VB						mainScriptReference;
	private ObjectInspectionCamera 		objectInspectionScript;
	private guiMenu						guiMenuReference;
	private SelectionFunctions			selectionFunctionsReference;
	private GUIFunctions				guiFunctionsReference;
	private VisibilityFunctions			visibilityFunctionsReference;
	private UtilityFunctions			utilityFunctionsReference;
	private CameraFunctions				cameraFunctionsReference;
	
	private float prevZoomDist;
	private float zoomDist;
	private float zoomFactor;
	
	private string labelText = string.Empty;
	
	public int totalTouches;
	
	private GameObject hitObject;
	private RaycastHit hit;
	private RaycastHit joyHit;
	
	private Vector3 touch1;
	private Vector3 touch2;
	
	private Touch t1;
	private Touch t2;
	private Touch t3;
	private Touch t4;
	
	private string currentState;
	
	private bool isDragging;
	
	
	
	/// <summary>
	/// Components are found by type name, most on this GameObject and the inspection camera on the
	/// object named "Main Camera"; if that object is absent, mainCamera is null and the
	/// GetComponent call throws.
	/// </summary>
	public virtual void Awake()
	{
		// Grab the script reference once, to save recalling it in later frames.
		GameObject mainCamera = GameObject.Find("Main Camera");
		mainScriptReference = (Main_VB)GetComponent("Main_VB");
		objectInspectionScript = (ObjectInspectionCamera)mainCamera.GetComponent("ObjectInspectionCamera");
		guiMenuReference = (guiMenu)GetComponent("guiMenu");
		selectionFunctionsReference = (SelectionFunctions)GetComponent("SelectionFunctions");
		guiFunctionsReference = (GUIFunctions)GetComponent("GUIFunctions");
		visibilityFunctionsReference = (VisibilityFunctions)GetComponent("VisibilityFunctions");
		utilityFunctionsReference = (UtilityFunctions)GetComponent("UtilityFunctions");
		cameraFunctionsReference = (CameraFunctions)GetComponent("CameraFunctions");
	}
	
	public virtual void Update()
	{

		if(!cameraFunctionsReference.animating)
		{
			if(!guiMenuReference.Touch(false))
			{
				if(Input.touchCount == 0)
				{
					totalTouches = 0;
				}
				
				if(totalTouches < Input.touchCount)
				{
					totalTouches = Input.touchCount;
				}
				
				// Dropping to no fingers, or going past two, ends a pinch.
				if(Input.touchCount == 0 || Input.touchCount > 2)
				{
					isZooming = false;	
				}
				
				if(Input.touchCount == 2)
				{
					if(totalTouches < 3)
					{
						t1 = Input.touches[0];
						t2 = Input.touches[1];
						
						// Both fingers ending in the same frame without a pinch counts as a
						// two-finger tap.
						if(t1.phase == TouchPhase.Ended && t2.phase == TouchPhase.Ended && !isZooming)
						{
							currentState = string.Empty;
							
							GameObject structure;
							if(selectionFunctionsReference.lastSelectedObject != null)
							{
								// A structure with its own renderer is read directly; for a group,
								// findRendererInGroup supplies one, and finding none counts as
								// hidden.
								if(selectionFunctionsReference.lastSelectedObject.transform.renderer != null)
								{
									if(!selectionFunctionsReference.lastSelectedObject.transform.renderer.enabled)
									{
										currentState = "hidden";
									}
									else if(selectionFunctionsReference.lastSelectedObject.transform.renderer.materials[0].shader == mainScriptReference.transSecretShader)
									{
										currentState = "transparent";
									}
									else
									{
										currentState = "solid";
									}
								}
								else
								{
									structure = utilityFunctionsReference.findRendererInGroup(selectionFunctionsReference.lastSelectedObject);
									
									if(structure != null)
									{
										if(!structure.transform.renderer.enabled)
										{
											currentState = "hidden";
										}
										else if(structure.transform.renderer.materials[0].shader == mainScriptReference.transSecretShader)
										{
											currentState = "transparent";
										}
										else
										{
											currentState = "solid";
										}
									}
									else
									{
										currentState = "hidden";
									}
								}
							}
							else
							{
								currentState = "hidden";
							}
							
							// Each tap moves one step: hidden becomes solid, solid becomes
							// transparent, transparent becomes hidden. No selection counts as
							// hidden, so it calls solidSelectedObjects.
							switch(currentState)
							{
							case "hidden":
								guiFunctionsReference.solidSelectedObjects();
								break;
							case "transparent":
								guiFunctionsReference.hideSelectedObjects();
								break;
							case "solid":
								guiFunctionsReference.transparentSelectedObjects();
								break;
							}
						}
						
						// Pinch zoom runs only while both inspection camera rotation totals are at
						// most 0.1.
						if(objectInspectionScript.xRotationTotal <= 0.1f && objectInspectionScript.yRotationTotal <= 0.1f && totalTouches < 3)
						{
							if(isZooming && Input.touchCount < 2)
							{
								isZooming = false;
							}
							else
							{
								// A finger counts as moving when its frame delta exceeds about 1.4
								// px, that is, a squared length above 2.
								if((t1.phase == TouchPhase.Moved && t1.deltaPosition.sqrMagnitude > 2) ||
									(t2.phase == TouchPhase.Moved && t2.deltaPosition.sqrMagnitude > 2))
								{
									isDragging = false;
									touch1 = t1.position;
									touch2 = t2.position;
									
									//zooming
									if(!isZooming)
									{
										// The finger gap at the start of a pinch becomes the
										// baseline, so the first moving frame changes nothing.
										prevZoomDist = Mathf.Sqrt(Mathf.Pow(touch1.x - touch2.x, 2) + Mathf.Pow(touch1.y - touch2.y, 2));
										isZooming = true;
									}
									
									zoomDist = Mathf.Sqrt(Mathf.Pow(touch1.x - touch2.x, 2) + Mathf.Pow(touch1.y - touch2.y, 2));
									
									// Zoom speed scales with how far out the camera is, floored at
									// a quarter of full speed.
									zoomFactor = objectInspectionScript.distance/objectInspectionScript.distanceMax;
									
									if(zoomFactor < 0.25f)
									{
										zoomFactor = 0.25f;
									}
									
									// Spreading fingers shrinks distance: at distance 10 of max 20
									// the factor is 0.5, and a gap growing from 200 to 240 px
									// gives 10 + (200 - 240) / 8 * 0.5 = 7.5, then clamped to
									// distanceMin..distanceMax.
									float distance = objectInspectionScript.distance + ((prevZoomDist - zoomDist)/8) * zoomFactor;
									if(distance < objectInspectionScript.distanceMin)
									{
										distance = objectInspectionScript.distanceMin;
									}
									else if(distance > objectInspectionScript.distanceMax)
									{
										distance = objectInspectionScript.distanceMax;
									}
									
									objectInspectionScript.distance = distance;
									// Storing this frame's gap makes the next frame's change
									// relative to it.
									prevZoomDist = zoomDist;
								}
							}
						}
						else
							isZooming = false;
					}
					else
					{
						isZooming = false;
					}
				}
				else
				{
					isZooming = false;
				}
			}
		}
	}
}
