/*
 * Drives the viewer through simulated touches, turns and page messages, then checks scene state,
 * prefs, written PNG files and the log. Each test opens with Viewer.Explore or Viewer.Start and
 * uses Player commands that each run frames before asserting.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

public class DeviceTests
{
	const string Aorta = "Aorta#~000002";

	static ObjectInspectionCamera Inspection { get { return (ObjectInspectionCamera)GameObject.Find("Main Camera").GetComponent("ObjectInspectionCamera"); } }

	[Fact]
	public void TwoFingerTapCyclesVisibilityAndPinchZooms()
	{
		Viewer.Explore("Circulation");
		Viewer.ClickOn(Aorta);
		Renderer aorta = GameObject.Find(Aorta).renderer;
		Shader trans = Viewer.Get<Main_VB>().transSecretShader;
		// Three two-finger taps cycle the selected part: transparent shader, then hidden, then
		// shown with another shader.
		Player.Tap(700, 400, 2);
		Assert.True(aorta.enabled && aorta.materials[0].shader == trans);
		Player.Tap(700, 400, 2);
		Assert.False(aorta.enabled);
		Player.Tap(700, 400, 2);
		Assert.True(aorta.enabled && aorta.materials[0].shader != trans);
		float before = Inspection.distance;
		Player.Pinch(700, 400, 100, 300);
		Assert.True(Inspection.distance < before);
		// Five pinches from 50 to 700 pixels apart drive the distance down to its lower limit,
		// which it must then equal.
		for (int i = 0; i < 5; i++) Player.Pinch(700, 400, 50, 700);
		Assert.Equal(Inspection.distanceMin, Inspection.distance);
	}

	[Fact]
	public void OrientationSetsPrefsAndScalesDistance()
	{
		Viewer.Explore("Circulation");
		Player.Orient(ScreenOrientation.Portrait);
		Assert.Equal(new[] { 1, 0 }, new[] { PlayerPrefs.GetInt("Vert"), PlayerPrefs.GetInt("Orientation") });
		// Portrait scales the distance by 850/768, so 12 becomes about 13.28; landscape multiplies
		// by 768/850, giving 12 again.
		Assert.Equal(12 * 850f / 768, Inspection.distance, 3);
		Player.Orient(ScreenOrientation.LandscapeRight);
		Assert.Equal(new[] { 0, 3 }, new[] { PlayerPrefs.GetInt("Vert"), PlayerPrefs.GetInt("Orientation") });
		Assert.Equal(12 * 850f / 768 * 768 / 850, Inspection.distance, 3);
	}

	[Fact]
	public void TakeShotsWritesFramedThumbnails()
	{
		Viewer.Explore("Circulation");
		string folder = Path.Combine(Application.dataPath, "..", "screenshots", "hd");
		foreach (string old in Directory.GetFiles(folder)) File.Delete(old);
		Player.Send("Body", "takeShots", null);
		Player.Wait(20);
		Assert.Equal(new[] { "Circ_thumb_01.png", "Circ_thumb_02.png", "Circ_thumb_03.png", "Quiz_thumb_01.png", "Quiz_thumb_02.png" },
			Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
		byte[] png = File.ReadAllBytes(Path.Combine(folder, "Circ_thumb_01.png"));
		// PNG bytes 16 to 19 and 20 to 23 hold width and height, so these low bytes check a 144 by
		// 144 image.
		Assert.Equal(144, png[19]);
		Assert.Equal(144, png[23]);
		var pixels = new MemoryStream();
		// Offset 41 skips the 8-byte signature, the 25-byte IHDR chunk and the IDAT length and
		// type, reaching the zlib data.
		using (var z = new ZLibStream(new MemoryStream(png, 41, png.Length - 41 - 12), CompressionMode.Decompress)) z.CopyTo(pixels);
		byte[] rows = pixels.ToArray();
		// Each row is one filter byte, then 144 pixels of 3 bytes each: 433 bytes.
		int stride = 1 + 144 * 3;
		// The first two rows must be black, while middle row 72 holds some colour.
		Assert.All(rows.Skip(1).Take(144 * 3).Concat(rows.Skip(stride + 1).Take(144 * 3)), b => Assert.Equal(0, b));
		Assert.Contains(rows.Skip(72 * stride + 1).Take(144 * 3), b => b != 0);
		Assert.True(Viewer.Get<Main_VB>().joystick.renderer.enabled);
	}

	[Fact]
	public void PageCallsStartAndTearDown()
	{
		Viewer.Start();
		Player.Send("Dispatcher", "startPresentation", "jsReady");
		Player.Wait(0.2f);
		Assert.True(Viewer.Drawn("LearnLand"));
		Assert.Single(Player.lastFrame, c => c.style == "LearnLand");
		Player.Send("Body", "prepareToDie", null);
		Player.Wait(0.2f);
		Assert.Null(GameObject.Find("Body"));
		Assert.Null(GameObject.Find("Main Camera"));
		Assert.Null(GameObject.Find("Anatomy"));
		Assert.Equal("[page] unityReadyToDie(placeholder)", Player.log.Last(l => l.StartsWith("[page]")));
	}
}
