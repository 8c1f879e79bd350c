using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes on a fresh player: the home screen after the first second.
/// </summary>
public static class Viewer
{
	public static void Start()
	{
		Player.echo = false;
		Scenes.Register();
		Player.Begin(0);
	}

	public static GameObject Body { get { return GameObject.Find("Body"); } }
	public static T Get<T>() where T : Component { return Body.GetComponent<T>(); }
	public static bool Drawn(string textOrStyle) { return Player.lastFrame.Any(c => c.text == textOrStyle || c.style == textOrStyle); }
	/// <summary>The texts of the quick view or quiz thumbnails drawn in the last frame.</summary>
	public static string[] Thumbs { get { return Player.lastFrame.Where(c => c.style == "quickviewsThumb").Select(c => c.text).ToArray(); } }
	public static int Content { get { return PlayerPrefs.GetInt("_load_content"); } }

	/// <summary>Runs frames until the condition holds, at most the given simulated seconds.</summary>
	public static bool WaitUntil(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds / Player.step && !condition(); i++) Player.Frame();
		return condition();
	}

	/// <summary>The centre of a structure as the main camera shows it, origin bottom left.</summary>
	public static Vector3 ScreenPoint(string name)
	{
		Transform eye = GameObject.Find("Main Camera").transform;
		Vector3 at = Quaternion.Inverse(eye.rotation) * (GameObject.Find(name).transform.position - eye.position);
		float f = Screen.height / at.z;
		return new Vector3(Screen.width / 2 + at.x * f, Screen.height / 2 + at.y * f, 0);
	}

	/// <summary>Clicks the centre of a structure as the main camera shows it.</summary>
	public static void ClickOn(string name)
	{
		Vector3 at = ScreenPoint(name);
		Player.Click(at.x, Screen.height - at.y);
	}

	/// <summary>Home, Explore, and the quick view with the given short name opened.</summary>
	public static void Explore(string view)
	{
		Start();
		Player.Click("ExploreLand");
		WaitUntil(() => Drawn("Atlas: Circulatory Anatomy"), 2);
		Player.Click(view);
		Player.Wait(1);
	}

	public static GameObject Selected { get { return Get<SelectionFunctions>().lastSelectedObject; } }

	public static bool Errors { get { return Player.log.Any(l => l.StartsWith("[error]")); } }
}
