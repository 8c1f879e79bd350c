/*
 * Opens the media gallery, plays the heartbeat movie with its sound, pauses and resumes it, lets
 * it end, then opens an illustration, checking the gallery grid and titles between steps.
 */
using UnityEngine;
using Xunit;

public class MediaTests
{
	[Fact]
	public void GalleryPlaysAMovieAndShowsAnIllustration()
	{
		Viewer.Start();
		Player.Click("MediaLand");
		Assert.True(Viewer.Drawn("Gallery: Physiology and Pathology"));
		Assert.True(Viewer.Drawn("Blood Flow") && Viewer.Drawn("Heartbeat") && Viewer.Drawn("Heart Wall") && Viewer.Drawn("Valves"));
		Player.Click("Heartbeat");
		Assert.True(Viewer.Drawn("The Cardiac Cycle"));
		Assert.True(Viewer.Drawn("heartbeat"));
		// The movie's sound plays from an object named Asset9000.
		AudioSource sound = GameObject.Find("Asset9000").audio;
		Assert.True(sound.isPlaying);
		Player.Click("MediaPauseBtn");
		Assert.False(sound.isPlaying);
		Assert.True(Viewer.Drawn("MediaPlayBtn"));
		Player.Click("MediaPlayBtn");
		Assert.True(sound.isPlaying);
		Assert.True(Viewer.Drawn("MediaPauseBtn"));
		// After eight simulated seconds the play button is back, so the movie has ended on its
		// own.
		Player.Wait(8);
		Assert.True(Viewer.Drawn("MediaPlayBtn"));
		Player.Click("GalleryBtn");
		Assert.True(Viewer.Drawn("Gallery: Physiology and Pathology"));
		// Returning to the gallery removes the movie's object.
		Assert.Null(GameObject.Find("Asset9000"));
		Player.Click("Valves");
		Assert.True(Viewer.Drawn("valves"));
		Assert.Contains(Player.lastFrame, c => c.text == "Heart Valves from Above" && c.style == "BarText");
		Player.Click("GalleryBtn");
		Assert.True(Viewer.Drawn("Illustrations"));
		Assert.False(Viewer.Errors);
	}
}
