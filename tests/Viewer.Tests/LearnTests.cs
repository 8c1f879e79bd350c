/*
 * Plays the learn chapters frame by frame and checks the timeline, the scene named by the loading
 * bar and the _load_content pref read through Viewer.Content. StartChapter opens a chapter and
 * stops at its popup, and PlayChapterThreeToItsEnd builds on it so the end-of-scene tests share
 * one path to the end popup. Waits are counted in simulated seconds, up to 900 for a whole
 * play-through, so long chapters need no real time.
 */
using UnityEngine;
using Xunit;

public class LearnTests
{
	/// <summary>
	/// Fetched again on each access, so after Viewer.Start the new player's timeline is used, not
	/// an old one.
	/// </summary>
	static TimelineManagerFunctions Timeline { get { return Viewer.Get<TimelineManagerFunctions>(); } }
	/// <summary>
	/// The scene loaded by the chapter is read from the loadScene field of the loading bar's
	/// component.
	/// </summary>
	static string Scene { get { return ((systemLoadingBar)GameObject.Find("systemLoadBarFill").GetComponent("systemLoadingBar")).loadScene; } }

	/// <summary>Home, Learn, the button; the chapter waits in its auto-off popup, which a tap confirms.</summary>
	static void StartChapter(string button, bool confirm)
	{
		Viewer.Start();
		Player.Click("LearnLand");
		Player.Click(button);
		Assert.True(Viewer.WaitUntil(() => Viewer.Drawn("ShowPopup"), 2));
		// The chapter waits paused in its popup until it is confirmed.
		Assert.False(Timeline.timelinePlay);
		// When confirm is false the chapter stays paused, and the caller resumes it another way.
		if (confirm) Player.Click(511, 421);
	}

	static void PlayChapterThreeToItsEnd()
	{
		StartChapter("3. Heart Overview", true);
		Assert.Equal("chapter3a", Scene);
		Assert.True(Timeline.timelinePlay);
		Assert.True(Viewer.Drawn("PauseBtn"));
		// Chapter three must reach its end within 40 simulated seconds, having moved from
		// chapter3a to chapter3b and content 5 along the way.
		Assert.True(Viewer.WaitUntil(() => Viewer.Get<guiMenu>().endOfScene, 40));
		Assert.Equal(5, Viewer.Content);
		Assert.Equal("chapter3b", Scene);
	}

	[Fact]
	public void ChapterPlaysItsPartsThenEndOfScenePopupReplays()
	{
		PlayChapterThreeToItsEnd();
		Assert.True(Viewer.Drawn("ShowEndPopup"));
		Assert.False(Viewer.Errors);
		// A click at a fixed point on the end popup replays the chapter, bringing content back to
		// 4 and the scene to chapter3a.
		Player.Click(266 + 70, 410);
		Assert.True(Viewer.WaitUntil(() => Timeline.timelinePlay, 2));
		Assert.Equal(4, Viewer.Content);
		Assert.Equal("chapter3a", Scene);
	}

	[Fact]
	public void EndOfScenePopupGoesToNextChapterOrMenu()
	{
		PlayChapterThreeToItsEnd();
		// Another point on the popup goes on to chapter four, whose timeline must be initialized
		// before it plays to content 7.
		Player.Click(437 + 70, 410);
		Assert.True(Viewer.WaitUntil(() => Scene == "chapter4a" && Timeline.initialized, 2));
		Assert.Equal(6, Viewer.Content);
		Assert.True(Viewer.WaitUntil(() => Viewer.Get<guiMenu>().endOfScene, 60));
		Assert.Equal(7, Viewer.Content);
		// A third point on the popup leaves the chapters for the Show menu.
		Player.Click(608 + 70, 410);
		Assert.True(Viewer.Drawn("Show: Circulation in Action"));
	}

	[Fact]
	public void AChapterWithoutACameraRailTakesItsAnimationsLength()
	{
		Viewer.Start();
		// The replacement chapter1a scene holds one animation object under a "component" parent
		// with a 5-second clip and no camera rail, so the length must come from the animation.
		Player.RegisterLevel(3, "chapter1a", () =>
		{
			GameObject animated = new GameObject("animation");
			animated.transform.parent = new GameObject("component").transform;
			animated.AddComponent<Animation>().AddClip("take", 5);
		});
		Player.Click("LearnLand");
		Player.Click("1. Overview");
		Assert.True(Viewer.WaitUntil(() => Viewer.Drawn("ShowPopup"), 2));
		Assert.Equal(5, Viewer.Get<CannedAnimationFunctions>().myAnimationLength);
		Assert.False(Viewer.Errors);
	}

	[Fact]
	public void PauseStopsTheSeekBarAndPlayResumes()
	{
		StartChapter("1. Overview", true);
		Player.Wait(0.5f);
		Assert.True(Viewer.Drawn("horizontalslider"));
		Player.Click("PauseBtn");
		float stopped = Timeline.seekTime;
		// The seek time passed 0.5 during the half-second wait, so the timeline was advancing
		// before the pause.
		Assert.True(stopped > 0.5f);
		Player.Wait(0.5f);
		// While paused the seek time stays exactly the same, and the slider is drawn disabled.
		Assert.Equal(stopped, Timeline.seekTime);
		Assert.True(Viewer.Drawn("SliderDisabled"));
		Player.Click("PlayBtn");
		Player.Wait(0.2f);
		Assert.True(Timeline.seekTime > stopped);
	}

	[Fact]
	public void PlayAllShowsThePopupOnlyAfterTheLastPart()
	{
		StartChapter("Play All >", true);
		int lastContent = 0;
		Assert.True(Viewer.WaitUntil(() =>
		{
			// A failed assertion inside the condition throws, ending the wait at once, so content
			// must never go down while all chapters play.
			Assert.True(Viewer.Content >= lastContent);
			lastContent = Viewer.Content;
			return Viewer.Get<guiMenu>().endOfScene;
		}, 900));
		// Play All ends only after the last part, at content 21 and chapter11b, with ShowEndPopup2
		// instead of the single-chapter popup.
		Assert.Equal(21, Viewer.Content);
		Assert.Equal("chapter11b", Scene);
		Assert.True(Viewer.Drawn("ShowEndPopup2"));
		Assert.False(Viewer.Errors);
	}

	[Fact]
	public void KeyConceptsWalkTheSlidesAndReturnToTheMenu()
	{
		Viewer.Start();
		Player.Click("LearnLand");
		Player.Click("Review Key Concepts >");
		Assert.True(Viewer.Drawn("kc1"));
		Assert.True(Viewer.Drawn("BackBtnDisabled"));
		// Ten Next clicks walk from slide kc1 to kc11, where Next is drawn disabled, just as Back
		// is on the first slide.
		for (int i = 0; i < 10; i++) Player.Click("NextBtn");
		Assert.True(Viewer.Drawn("kc11"));
		Assert.True(Viewer.Drawn("NextBtnDisabled"));
		Player.Click("BackBtn");
		Assert.True(Viewer.Drawn("kc10"));
		Player.Click("MenuBtn");
		Assert.True(Viewer.Drawn("Play By Chapter >"));
		Assert.False(Viewer.Drawn("kc10"));
	}

	[Fact]
	public void HostPrefsResumeTheChapterAndGoHome()
	{
		StartChapter("1. Overview", false);
		// The chapter is left unconfirmed, so the _returningFromMovie pref alone must resume play.
		Player.Command("pref _returningFromMovie 2");
		Assert.True(Timeline.timelinePlay);
		// Setting _gotoHomeScreen stops the timeline and returns home after one frame, and the
		// pref is back at 0 afterwards.
		Player.Command("pref _gotoHomeScreen 1");
		Player.Frame();
		Assert.False(Timeline.timelinePlay);
		Assert.True(Viewer.Drawn("LearnLand"));
		Assert.Equal(0, PlayerPrefs.GetInt("_gotoHomeScreen"));
	}
}
