/*
 * Checks what Viewer.Start leaves on the home screen: the five area buttons, the views, movies,
 * illustrations and definitions read from data, and the screen width, then opens and closes the
 * help window.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsHomeScreenWithDataRead()
	{
		Viewer.Start();
		foreach (string area in new[] { "LearnLand", "ExploreLand", "TakeQuizLand", "MediaLand", "AccessHelpLand" })
			Assert.True(Viewer.Drawn(area), area);
		guiMenu menu = Viewer.Get<guiMenu>();
		Assert.Equal(new[] { "Heart", "Great Vessels", "Circulation" }, menu.circulatoryViews.Select(v => v.shortName));
		Assert.Equal(new[] { "blood_flow", "heartbeat" }, menu.movieViews.Select(v => v.timeline));
		Assert.Equal(new[] { 12, 8 }, menu.movieViews.Select(v => v.duration));
		Assert.Equal(new[] { "Layers of the Heart Wall", "Heart Valves from Above" }, menu.imageViews.Select(v => v.fullName));
		systemLoadingBar bar = (systemLoadingBar)GameObject.Find("systemLoadBarFill").GetComponent("systemLoadingBar");
		// The definition keeps its line break, so multi-line text is read intact.
		Assert.Equal("The heart is the muscular pump of the circulatory system.\nIt lies in the thoracic cavity between the lungs.", bar.definitionsHash["000697"]);
		Assert.Equal(1024, Screen.width);
		Assert.False(Viewer.Errors);
	}

	[Fact]
	public void HelpWindowShowsVersionAndCloses()
	{
		Viewer.Start();
		Player.Click("AccessHelpLand");
		// The help window's about text must contain the version string.
		Assert.Contains(Player.lastFrame, c => c.style == "aboutText" && c.text.Contains("Version 2.0"));
		Player.Click("closeButton");
		Assert.False(Viewer.Drawn("aboutText"));
		Assert.True(Viewer.Drawn("LearnLand"));
	}
}
