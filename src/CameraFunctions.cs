using UnityEngine;

[System.Serializable]
public class CameraFunctions : MonoBehaviour {
	// True while a camera move of initTimeline runs.
	public bool animating;
}
