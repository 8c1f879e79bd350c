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
	public static int Content { get { return PlayerPrefs.GetInt("_load_content"); } }

	/// <summary>Runs frames until the condition holds, at most the given simulated seconds.</summary>
	public static bool WaitUntil(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds / Player.step && !condition(); i++) Player.Frame();
		return condition();
	}

	public static bool Errors { get { return Player.log.Any(l => l.StartsWith("[error]")); } }
}
