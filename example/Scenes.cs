/*
 * Register fills the Player's level table with builder methods, and each builder creates its
 * scene's objects when that level loads. Level 1 builds the Main Camera and the Body object, which
 * carries the components that Main_VB.Awake keeps alive across later loads. Content levels build a
 * "component" hierarchy whose names carry the ID after "~", which views, search and selection rely
 * on. Program calls Register before Player.Begin, so every level exists before level 0 loads.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The scenes Unity would load from its editor, built in code: level 0 "Dispatcher", level 1 the
/// viewer's objects with their inspector values, level 2 "full_body", levels 3-24 the chapter parts
/// and 25 "levelswap". Each content scene holds "component" with its camera rail and a small
/// placeholder anatomy.
/// </summary>
public static class Scenes
{
	// The address VersionChecker reads the latest version from: the update server's replacement.
	public static string updateURL = new Uri(Path.Combine(AppContext.BaseDirectory, "update", "latest-version.txt")).AbsoluteUri;

	/// <summary>
	/// Chapter i is registered as level 3 + i, so the 22 names fill levels 3 ("chapter1a") to 24
	/// ("chapter11b"), leaving 25 for "levelswap".
	/// </summary>
	public static readonly string[] chapterScenes = { "chapter1a", "chapter1b", "chapter2a", "chapter2b", "chapter3a", "chapter3b", "chapter4a", "chapter4b", "chapter5a", "chapter5b", "chapter6a", "chapter6b", "chapter7a", "chapter7b", "chapter8a", "chapter8b", "chapter9a", "chapter9b", "chapter10a", "chapter10b", "chapter11a", "chapter11b" };

	public static void Register()
	{
		Player.Reset();
		// The automated thumbnails are written to screenshots/hd beside the data folder.
		Directory.CreateDirectory(Path.Combine(Application.dataPath, "..", "screenshots", "hd"));
		Player.RegisterLevel(0, "start", () => new GameObject("Dispatcher").AddComponent<loadFirstScene>());
		Player.RegisterLevel(1, "main", BuildMain);
		Player.RegisterLevel(2, "full_body", BuildContent);
		for (int i = 0; i < chapterScenes.Length; i++) Player.RegisterLevel(3 + i, chapterScenes[i], BuildContent);
		// The levelswap scene builds nothing, so Body and the other objects Main_VB.Awake keeps
		// are what survive a load of it.
		Player.RegisterLevel(25, "levelswap", () => { });
	}

	/// <summary>
	/// Other components look these objects up by name ("Main Camera", "Body", "systemLoadBarFill")
	/// and Main_VB.Awake keeps them by name, so renaming any of them breaks those lookups.
	/// </summary>
	static void BuildMain()
	{
		Shader trans = Shader.Find("TransSecret"), reveal = Shader.Find("RevealSecret");

		GameObject mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
		mainCamera.AddComponent<Camera>().cullingMask = 2049;
		mainCamera.AddComponent<Light>().cullingMask = 2049;
		mainCamera.AddComponent<AudioSource>();
		// ObjectInspectionCamera.Update clamps distance into distanceMin..distanceMax, so the
		// starting 10 lies inside 2..20.
		ObjectInspectionCamera inspection = mainCamera.AddComponent<ObjectInspectionCamera>();
		inspection.distance = 10;
		inspection.distanceMin = 2;
		inspection.distanceMax = 20;
		mainCamera.AddComponent<CameraManager>();
		// With target at the origin and x = y = 0, the orbit formula target + rotation * (0, 0,
		// -distance) gives (0, 0, -10), the same point as this start.
		mainCamera.transform.position = new Vector3(0, 0, -10);

		GameObject guiCamera = new GameObject("GUI Camera");
		// 1 << 8 is 256, the mask of layer 8 alone, which is the joystick's layer, so this camera
		// draws only the joystick.
		guiCamera.AddComponent<Camera>().cullingMask = 1 << 8;

		GameObject joystick = new GameObject("joystick") { layer = 8 };
		joystick.AddComponent<Renderer>().materials = new[] { new Material(Shader.Find("Diffuse")) { name = "joystick" } };
		GameObject wheel = new GameObject("wheel");
		wheel.AddComponent<GUITexture>();

		GameObject fill = new GameObject("systemLoadBarFill");
		fill.AddComponent<GUITexture>();
		fill.AddComponent<systemLoadingBar>();

		new GameObject("Anatomy");
		new GameObject("RefMan").AddComponent<ReferenceManager>();
		new GameObject("QuizMan").AddComponent<QuizManager>();
		new GameObject("Telestrater").AddComponent<TelestraterManager>();

		GameObject body = new GameObject("Body");
		Main_VB main = body.AddComponent<Main_VB>();
		main.mainCamera = mainCamera;
		main.GUICamera = guiCamera;
		main.joystick = joystick;
		main.wheel = wheel;
		// KeyboardMouseFunctions swaps every material to the reveal shader while it reads the
		// picking colour, then restores the saved shaders.
		main.transSecretShader = trans;
		main.revealSecretShader = reveal;
		// These components find one another with GetComponent on their own object, so they must
		// all stay on Body.
		body.AddComponent<XMLFunctions>();
		body.AddComponent<SelectionFunctions>();
		body.AddComponent<VisibilityFunctions>();
		body.AddComponent<GUIFunctions>();
		body.AddComponent<LabelFunctions>();
		body.AddComponent<CameraFunctions>();
		body.AddComponent<LoadingFunctions>();
		body.AddComponent<UtilityFunctions>();
		body.AddComponent<KeyboardMouseFunctions>();
		body.AddComponent<TimelineManagerFunctions>();
		body.AddComponent<CannedAnimationFunctions>();
		body.AddComponent<SearchFunctions>();
		body.AddComponent<MovieImageAssetFunctions>();
		// VersionChecker gets its address from the static updateURL field.
		body.AddComponent<VersionChecker>().updateURL = updateURL;
		body.AddComponent<guiMenu>();
		body.AddComponent<mobileControlFunctions>();
		body.AddComponent<orientationFunctions>();
		body.AddComponent<AutomatedScreenshotFunctions>();
	}

	// The placeholder anatomy: structures named as the real model names them, "Display name#group~ID".
	static void BuildContent()
	{
		GameObject component = new GameObject("component");
		component.AddComponent<Animation>().AddClip("take", 3);
		// ObjectInspectionCamera follows "component/cameraRail" while onRails is set, so the rail
		// needs exactly this name and parent. It starts at (0, 0, -10), where the camera begins.
		GameObject rail = Part("cameraRail", component, 0, 0, -10, 0, 0);
		rail.AddComponent<Animation>().AddClip("camera", 3);

		// SearchFunctions shows the text before the first "#", so this structure appears as
		// "Circulatory (Cardiovascular) System", and its system is the first word, "Circulatory".
		GameObject circulatory = Part("Circulatory (Cardiovascular) System#dummy~000001", component, 0, 0, 0, 0, 0);
		GameObject heart = Part("Heart#dummy~000600", circulatory, 0, 0, 0, 0, 0);
		Part("Heart, front (sternocostal surface)#dummyHeart~000697", heart, -0.4f, -0.4f, 0, 1.2f, 0.9f, new Color(0.8f, 0.2f, 0.2f));
		Part("Left ventricle, sternocostal surface#dummyHeart~000702", heart, 0.4f, -0.8f, 0.1f, 0.6f, 0.6f, new Color(0.7f, 0.1f, 0.1f));
		Part("Mitral (bicuspid) valve#dummyHeart~000677", heart, 0.5f, 0.2f, 0.2f, 0.3f, 0.3f, new Color(0.9f, 0.8f, 0.7f));
		Part("Tricuspid valve#dummyHeart~000676", heart, -0.6f, 0.2f, 0.2f, 0.3f, 0.3f, new Color(0.9f, 0.7f, 0.7f));
		// Only the first "#" counts, so the shown name here is "Arteries".
		GameObject arteries = Part("Arteries#dummyArteries#~000021", circulatory, 0, 0, 0, 0, 0);
		Part("Aorta#~000002", arteries, 0.3f, 1.6f, 0.3f, 0.4f, 1.4f, new Color(0.9f, 0.1f, 0.1f));
		Part("Pulmonary trunk#~000010", arteries, -0.3f, 1.2f, 0.3f, 0.4f, 0.8f, new Color(0.3f, 0.3f, 0.9f));
		Part("Gonadal (ovarian), L#FemaleArtery~002259", arteries, -1.5f, -3f, 0, 0.3f, 0.8f, new Color(0.9f, 0.3f, 0.5f));
		Part("Gonadal (testicular, internal spermatic), L#MaleArtery~000028", arteries, 1.5f, -3f, 0, 0.3f, 0.8f, new Color(0.5f, 0.3f, 0.9f));
		GameObject veins = Part("Veins#dummyVeins#~000715", circulatory, 0, 0, 0, 0, 0);
		Part("Superior vena cava#~000370", veins, -1f, 1.5f, 0.3f, 0.4f, 1.0f, new Color(0.2f, 0.2f, 0.8f));
		Part("Inferior vena cava#~000371", veins, -1f, -2f, 0.3f, 0.4f, 1.4f, new Color(0.2f, 0.3f, 0.7f));
		GameObject respiratory = Part("Respiratory System#dummy~001390", component, 0, 0, 0, 0, 0);
		Part("Lung, R#dummy~001396", respiratory, -2.5f, 0.5f, 1f, 1.5f, 3f, new Color(0.9f, 0.6f, 0.6f));
		Part("Lung, L#dummy~001403", respiratory, 2.5f, 0.5f, 1f, 1.5f, 3f, new Color(0.9f, 0.6f, 0.6f));
	}

	// A part with a width and height gets a renderer with its own material; a group has none.
	static GameObject Part(string name, GameObject parent, float x, float y, float z, float width, float height, Color color = default)
	{
		GameObject part = new GameObject(name);
		part.transform.parent = parent.transform;
		// The position is set after the parent, so the coordinates are in world space whatever the
		// parent's placement.
		part.transform.position = new Vector3(x, y, z);
		// Only width is tested. A group passes 0 and gets no renderer, which
		// GUIFunctions.forOthers and pickObject skip.
		if (width > 0)
		{
			part.transform.localScale = new Vector3(width, height, 1);
			// The material takes the structure's full name. A call without a colour leaves it at
			// default, which is black with zero alpha.
			part.AddComponent<Renderer>().materials = new[] { new Material(Shader.Find("Diffuse")) { name = name, color = color } };
		}
		return part;
	}
}
