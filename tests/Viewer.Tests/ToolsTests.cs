/*
 * Covers the drawing tool, screenshots and the update check. Stroke tests count
 * TelestraterManager.strokes and test points against the rectangles of MarkerStroke controls in
 * the last frame. The screenshot and update tests change the process's HOME variable or the static
 * Scenes.updateURL and restore them in finally blocks, so later tests see the original values.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	static int Strokes { get { return ((TelestraterManager)GameObject.Find("Telestrater").GetComponent("TelestraterManager")).strokes.Count; } }
	/// <summary>
	/// A point is marked when any MarkerStroke control's rectangle contains it.
	/// </summary>
	static bool Marked(float x, float y) { return Player.lastFrame.Any(c => c.style == "MarkerStroke" && c.rect.Contains(new Vector2(x, y))); }

	[Fact]
	public void DrawLeavesStrokesThatEraserAndEraseAllRemove()
	{
		Viewer.Explore("Circulation");
		Player.Click("DrawBtn");
		Player.Drag(300, 300, 400, 350);
		Assert.Equal(1, Strokes);
		// The diagonal from (300,300) to (400,350) marks its midpoint (350,325) but not (390,305)
		// off the line, so strokes are not drawn as one bounding box.
		Assert.True(Marked(350, 325) && !Marked(390, 305));
		Player.Drag(300, 400, 400, 400);
		Assert.Equal(2, Strokes);
		// A drag at y 740 adds no stroke.
		Player.Drag(500, 740, 520, 740);
		Assert.Equal(2, Strokes);
		Player.Click("EraserBtn");
		// The eraser drag down x 350 from 280 to 340 crosses the first stroke at y 325 but not the
		// second at y 400, so one stroke is left.
		Player.Drag(350, 280, 350, 340);
		Assert.Equal(1, Strokes);
		Player.Click("EraseAllBtn");
		Assert.Equal(0, Strokes);
		Player.Click("Done");
		Assert.True(Viewer.Drawn("This action will permanently erase your drawing. Would you like to go ahead?"));
		// Confirming the prompt closes the tool, shows the joystick again and turns the
		// telestrater off.
		Player.Click("OK");
		Assert.False(Viewer.Drawn("MarkerBtn"));
		Assert.True(Viewer.Get<Main_VB>().joystick.renderer.enabled);
		Assert.False(((TelestraterManager)GameObject.Find("Telestrater").GetComponent("TelestraterManager")).telestraterIsActive());
	}

	[Fact]
	public void ScreenshotSavesAPngOfTheScreen()
	{
		string home = Environment.GetEnvironmentVariable("HOME");
		string folder = Path.Combine(Path.GetTempPath(), "viewer-home-" + Guid.NewGuid().ToString("N"));
		// HOME points at a new temporary folder with a Desktop, so the screenshot lands where it
		// can be found and removed.
		Environment.SetEnvironmentVariable("HOME", folder);
		Directory.CreateDirectory(Path.Combine(folder, "Desktop"));
		try
		{
			Viewer.Explore("Circulation");
			Player.Click("ScreenshotBtn");
			Player.Wait(1);
			// Single fails unless exactly one matching screenshot file was written.
			string shot = Directory.GetFiles(Path.Combine(folder, "Desktop"), "Screen Shot *.png").Single();
			byte[] png = File.ReadAllBytes(shot);
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
			// Bytes 16 to 23 are read as two big-endian 32-bit values, which must match a 1024 by
			// 768 screen.
			Assert.Equal(1024, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
			Assert.Equal(768, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
			Assert.True(Viewer.Drawn("Screenshot Saved to Desktop."));
		}
		finally
		{
			Environment.SetEnvironmentVariable("HOME", home);
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void CheckForUpdatesTellsCurrentFromNewer()
	{
		Viewer.Start();
		Player.Click("AccessHelpLand");
		Player.Click("Check for Updates");
		Assert.True(Viewer.Drawn("Your version is up-to-date."));
		Player.Click("Help");
		// The help button writes a "[url]" line to the player log.
		Assert.Contains("[url] http://www.anatomy-vendor.example/circulatory_download_help", Player.log);

		string newer = Path.GetTempFileName();
		// A temporary file holding "2.1" serves as the update source through its file URI.
		File.WriteAllText(newer, "2.1\n");
		string current = Scenes.updateURL;
		Scenes.updateURL = new Uri(newer).AbsoluteUri;
		try
		{
			Viewer.Start();
			Player.Click("AccessHelpLand");
			Player.Click("Check for Updates");
			VersionChecker checker = Viewer.Get<VersionChecker>();
			// Against that source the checker's status must be STATUS_OUTDATED, and the up-to-date
			// message must not be drawn.
			Assert.Equal(checker.STATUS_OUTDATED, checker.status);
			Assert.False(Viewer.Drawn("Your version is up-to-date."));
		}
		finally
		{
			Scenes.updateURL = current;
			File.Delete(newer);
		}
	}
}
