/*
 * Exercises the search panel: typed queries, the result list, the Add, Select and Go To buttons,
 * browsing by name, and results from other systems. Searches finish over several frames, so Submit
 * and the tests wait on SearchFunctions.isSearching and then draw one more frame before reading
 * Player.lastFrame or getLatestResults.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SearchTests
{
	static SearchFunctions Search { get { return Viewer.Get<SearchFunctions>(); } }

	static void Submit(string text)
	{
		// The query ends in a backslash and an n, which the tests rely on to submit it.
		Player.Type(text + "\\n");
		// Waits up to one simulated second for the search to finish; a search still running is not
		// reported here.
		Viewer.WaitUntil(() => !Search.isSearching(), 1);
		Player.Frame();
	}

	/// <summary>
	/// First throws when no search row with that text was drawn.
	/// </summary>
	static GUIControl Row(string text) { return Player.lastFrame.First(c => c.text == text && c.style == "SearchText"); }

	[Fact]
	public void SearchAddsSelectsAndGoesToAStructure()
	{
		Viewer.Explore("Heart");
		Player.Click("SearchBtn");
		Player.Type("aor\\n");
		// The search is still running right after submitting, and "Searching..." is drawn in the
		// next frame.
		Assert.True(Search.isSearching());
		Player.Frame();
		Assert.True(Viewer.Drawn("Searching..."));
		Viewer.WaitUntil(() => !Search.isSearching(), 1);
		Player.Frame();
		Assert.True(Viewer.Drawn("Aorta"));
		Assert.True(Viewer.Drawn("Circulatory"));
		GameObject aorta = GameObject.Find("Aorta#~000002");
		// The aorta is hidden in the Heart view, so Add has a visible effect.
		Assert.False(aorta.renderer.enabled);
		Player.Click("Add");
		Assert.True(aorta.renderer.enabled);
		Assert.True(Viewer.Drawn("Aorta added to view."));
		Player.Wait(3);
		Player.Click(640, 590);
		Player.Click("Text");
		Viewer.WaitUntil(() => !Search.isSearching(), 1);
		Player.Frame();
		Player.Click("Select");
		Assert.Same(aorta, Viewer.Selected);
		// The panel is closed and opened again before searching once more.
		Player.Click("SearchBtn");
		Player.Click("SearchBtn");
		Player.Click("Text");
		Viewer.WaitUntil(() => !Search.isSearching(), 1);
		Player.Frame();
		Player.Click("Go To");
		Assert.Same(aorta, Viewer.Selected);
		ObjectInspectionCamera inspection = (ObjectInspectionCamera)GameObject.Find("Main Camera").GetComponent("ObjectInspectionCamera");
		// Go To selects the structure, zooms in fully to distanceMin and aims the camera at the
		// aorta's height.
		Assert.Equal(inspection.distanceMin, inspection.distance);
		Assert.Equal(aorta.transform.position.y, inspection.target.y);
	}

	[Fact]
	public void ShortAndUnmatchedSearchesSayWhy()
	{
		Viewer.Explore("Circulation");
		Player.Click("SearchBtn");
		// "v e" has three characters counting the space, yet gets the short-query message, so the
		// check does not use the raw length.
		Submit("v e");
		Assert.True(Viewer.Drawn("Please provide a search string of at least 3 characters."));
		Player.Click("Done");
		Player.Type("xyz\\n");
		Viewer.WaitUntil(() => !Search.isSearching(), 1);
		Player.Frame();
		Assert.True(Viewer.Drawn("Your search returned 0 results."));
	}

	[Fact]
	public void MatchesIgnoreCaseAndComeInNameOrder()
	{
		Viewer.Explore("Circulation");
		Player.Click("SearchBtn");
		// A leading space and capitals still match, and the two vena cavae come back sorted by
		// name.
		Submit(" VENA");
		Assert.Equal(new[] { "Inferior vena cava", "Superior vena cava" }, Search.getLatestResults().Cast<ResultObject>().Select(r => r.origStr));
		ResultObject superior = (ResultObject)Search.getLatestResults()[1];
		// A result's val is the key that maps it back to its scene object in gamObjHash.
		Assert.Same(GameObject.Find("Superior vena cava#~000370"), Viewer.Get<XMLFunctions>().gamObjHash[superior.val]);
	}

	[Fact]
	public void BrowseByNameJumpsToALetter()
	{
		Viewer.Explore("Circulation");
		Player.Click("SearchBtn");
		Player.Click("Browse by Name");
		string[] names = Search.getLatestResults().Cast<ResultObject>().Select(r => r.origStr).ToArray();
		// Browse by Name lists all 17 structures, sorted ignoring case.
		Assert.Equal(17, names.Length);
		Assert.Equal(names.OrderBy(n => n, System.StringComparer.OrdinalIgnoreCase), names);
		Player.Click("  G");
		// The first row under G must sit 14 pixels below a point 30 pixels under the Search header
		// bar.
		float top = Player.lastFrame.First(c => c.style == "HeaderBar" && c.text == "Search").rect.y + 30;
		Assert.Equal(top + 14, Row("Gonadal (ovarian), L").rect.y);
		Player.Click("  V");
		GUIControl last = Row(names[names.Length - 1]);
		// After jumping to V, the last row is drawn fully inside its clip area.
		Assert.True(last.rect.y + last.rect.height <= last.clip.y + last.clip.height);
	}

	[Fact]
	public void OtherSystemsOfferOnlyTheAtlasNotice()
	{
		Viewer.Explore("Circulation");
		Player.Click("SearchBtn");
		Submit("lung");
		Assert.Equal(new[] { "Respiratory", "Respiratory" }, Search.getLatestResults().Cast<ResultObject>().Select(r => r.system));
		// Results from the respiratory system offer neither Add nor Select.
		Assert.False(Viewer.Drawn("Add") || Viewer.Drawn("Select"));
		Player.Click("Available in 3D Anatomy Atlas");
		Player.Wait(1);
		// The notice button shows a message saying the structure is not available.
		Assert.Contains(Player.lastFrame, c => c.style == "addedObject" && c.text.StartsWith("This structure is not available"));
	}
}
