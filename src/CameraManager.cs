using UnityEngine;

[System.Serializable]
public class CameraManager : MonoBehaviour {
	private ObjectInspectionCamera objectInspectionScript;

	public virtual void Awake()
	{
		objectInspectionScript = (ObjectInspectionCamera)GetComponent("ObjectInspectionCamera");
	}

	/// <summary>
	/// Leaving the rails mid-chapter keeps the camera where the rail left it: the inspection
	/// camera takes over from the current position, looking along z as the rail does.
	/// </summary>
	public virtual void doCameraFixForOffRailsScrubbing()
	{
		Vector3 position = transform.position;
		objectInspectionScript.x = 0;
		objectInspectionScript.y = 0;
		objectInspectionScript.target = new Vector3(position.x, position.y, objectInspectionScript.target.z);
		objectInspectionScript.distance = Mathf.Abs(objectInspectionScript.target.z - position.z);
	}
}
