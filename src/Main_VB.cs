using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Main_VB : MonoBehaviour {
	public GameObject mainCamera;
	public GameObject GUICamera;
	public GameObject joystick;
	public GameObject wheel;
	public Shader transSecretShader;
	public Shader revealSecretShader;
	public Vector3 p;
	public Vector3 q;
	public bool shiftDown;
	public string gender = "female";
	public float dragBodySpeed = 1;
	public float initScreenHeight;
	public bool readyForGUI;
	public List<GameObject> exceptionObjects = new List<GameObject>();
	public List<ExceptionList> exceptionObjectLists = new List<ExceptionList>();
	// Transform instance ID -> the twin GameObject.
	public Hashtable duplicateObjects = new Hashtable();
	// Picking colour (0-255 components) -> GameObject.
	public Hashtable colorHash = new Hashtable();

	/// <summary>
	/// Content scenes are swapped through a non-additive load of "levelswap", so Body and the scene
	/// objects it works with are kept across loads here.
	/// </summary>
	public virtual void Awake()
	{
		string[] keptObjects = new string[]{"Body", "RefMan", "QuizMan", "Telestrater", "Main Camera", "GUI Camera", "systemLoadBarFill", "Anatomy"};
		foreach (string keptName in keptObjects)
		{
			if (GameObject.Find(keptName) != null) DontDestroyOnLoad(GameObject.Find(keptName));
		}
		if (joystick != null) DontDestroyOnLoad(joystick);
		if (wheel != null) DontDestroyOnLoad(wheel);
	}

	/// <summary>
	/// Runs after every Awake, so LoadingFunctions has its loading bar reference when loadStreamLvl
	/// marks the loader initialized; content loads only after that.
	/// </summary>
	public virtual void Start()
	{
		initScreenHeight = Screen.height;
		readyForGUI = true;
		LoadingFunctions loadingFunctionsReference = (LoadingFunctions)GetComponent("LoadingFunctions");
		StartCoroutine(loadingFunctionsReference.loadStreamLvl());
	}
}
