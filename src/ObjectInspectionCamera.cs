using UnityEngine;

/// <summary>
/// Orbits and zooms the camera around the model by the angles x and y. The distance is kept within
/// distanceMin..distanceMax; while the timeline is on its rails the camera follows
/// component/cameraRail instead.
/// </summary>
[System.Serializable]
public class ObjectInspectionCamera : MonoBehaviour {
	public Vector3 target;
	public float distance = 10;
	public float distanceMin = 2;
	public float distanceMax = 20;
	public float xSpeed = 0.5f;
	public float ySpeed = 0.5f;
	public float x;
	public float y;
	// Rotation still to come from the last drag; pinch zoom waits until it is nearly zero.
	public float xRotationTotal;
	public float yRotationTotal;
	private guiMenu guiMenuReference;
	private TimelineManagerFunctions timelineManagerFunctionsReference;
	private Vector3 lastMouse;

	public virtual void Awake()
	{
		GameObject body = GameObject.Find("Body");
		guiMenuReference = (guiMenu)body.GetComponent("guiMenu");
		timelineManagerFunctionsReference = (TimelineManagerFunctions)body.GetComponent("TimelineManagerFunctions");
	}

	public virtual void Update()
	{
		// A drag on the model, not on the interface, orbits the camera.
		if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) && !guiMenuReference.Touch(false))
		{
			xRotationTotal = (Input.mousePosition.x - lastMouse.x) * xSpeed;
			yRotationTotal = (Input.mousePosition.y - lastMouse.y) * ySpeed;
			x += xRotationTotal;
			y -= yRotationTotal;
		}
		else
		{
			xRotationTotal = 0;
			yRotationTotal = 0;
		}
		lastMouse = Input.mousePosition;
		distance = Mathf.Clamp(distance, distanceMin, distanceMax);
		GameObject cameraRail = GameObject.Find("component/cameraRail");
		if (timelineManagerFunctionsReference.onRails && cameraRail != null)
		{
			transform.rotation = cameraRail.transform.rotation;
			transform.position = cameraRail.transform.position;
		}
		else
		{
			// Off the rails the camera orbits target: y turns it about the x axis, x about the y axis.
			transform.rotation = Quaternion.Euler(y, x, 0);
			transform.position = target + transform.rotation * new Vector3(0, 0, -distance);
		}
	}
}
