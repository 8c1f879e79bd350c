/*
 * Drives the explore area with simulated clicks and drags, then checks scene objects, selection
 * and the controls recorded for the last frame. Each test begins through Viewer.Start or
 * Viewer.Explore, which register the scenes and begin a new player, so state does not carry over
 * between tests. Scene parts are found by their full names, where the text after "~" is what
 * UtilityFunctions.getID returns. Interface checks match controls by text or style in
 * Player.lastFrame, so a check only sees what the most recent frame drew.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ExploreTests
{
	/// <summary>
	/// Full object names must match exactly, because GameObject.Find is given the whole string,
	/// including the part after "#".
	/// </summary>
	const string Aorta = "Aorta#~000002", HeartFront = "Heart, front (sternocostal surface)#dummyHeart~000697";
	/// <summary>
	/// The female and male variants of the same left gonadal artery, used to check which sex can
	/// still be picked after a gender switch.
	/// </summary>
	const string Female = "Gonadal (ovarian), L#FemaleArtery~002259", Male = "Gonadal (testicular, internal spermatic), L#MaleArtery~000028";

	/// <summary>
	/// GameObject.Find returns null for a missing name, so a renamed part makes this throw instead
	/// of failing an assertion.
	/// </summary>
	static Renderer Part(string name) { return GameObject.Find(name).renderer; }
	/// <summary>
	/// Only the first material is checked, and a part counts as faded only when its shader is the
	/// very shader held in Main_VB.transSecretShader.
	/// </summary>
	static bool Faded(string name) { return Part(name).materials[0].shader == Viewer.Get<Main_VB>().transSecretShader; }

	[Fact]
	public void ExploreOpensAQuickViewAndAClickSelectsAStructure()
	{
		Viewer.Start();
		Player.Click("ExploreLand");
		// WaitUntil runs frames for up to two simulated seconds and returns whether the grid title
		// was drawn by then.
		Assert.True(Viewer.WaitUntil(() => Viewer.Drawn("Atlas: Circulatory Anatomy"), 2));
		// The thumbnail order is the order of guiMenu.circulatoryViews, the same three short names
		// StartTests reads from data.
		Assert.Equal(new[] { "Heart", "Great Vessels", "Circulation" }, Viewer.Thumbs);
		Player.Click("Heart");
		// A simulated second lets the view finish loading before its parts and camera are checked.
		Player.Wait(1);
		Assert.True(Viewer.Drawn("Heart: Anterior View"));
		// The Heart view enables the heart's surface and leaves the aorta disabled, so views show
		// only part of the model.
		Assert.True(Part(HeartFront).enabled);
		Assert.False(Part(Aorta).enabled);
		// The view sets the inspection camera's distance, and it must equal 6 here.
		Assert.Equal(6, ((ObjectInspectionCamera)GameObject.Find("Main Camera").GetComponent("ObjectInspectionCamera")).distance);
		Viewer.ClickOn(HeartFront);
		Assert.Equal(HeartFront, Viewer.Selected.name);
		// The breadcrumb is picked out as buttons styled BarText at y 50 or BarTextBold, and must
		// run from the system through the group to the clicked part.
		Assert.Equal(new[] { "Circulatory (Cardiovascular) System", "Heart", "Heart, front (sternocostal surface)" },
			Player.lastFrame.Where(c => c.kind == "Button" && (c.style == "BarText" && c.rect.y == 50 || c.style == "BarTextBold")).Select(c => c.text));
		// Clicking the group's breadcrumb selects the group object itself, not one of its parts.
		Player.Click("Heart");
		Assert.Equal("Heart#dummy~000600", Viewer.Selected.name);
		Player.Click("ViewsBtn");
		Assert.True(Viewer.Drawn("Atlas: Circulatory Anatomy"));
		// Errors is true when any log line starts with "[error]".
		Assert.False(Viewer.Errors);
	}

	[Fact]
	public void MoreThanThirtySixQuickViewsArePagedThirtySixToAPage()
	{
		Viewer.Start();
		// With 3 views from data plus 37 extras there are 40, so page one holds 36 and page two
		// holds 4: extras sit at index 3 + i, and page two starts at index 36, which is Extra 33.
		for (int i = 0; i < 37; i++) Viewer.Get<guiMenu>().circulatoryViews.Add(new quickviewsObject(string.Empty, "Extra " + i, "Extra", 10, 0));
		Player.Click("ExploreLand");
		Assert.True(Viewer.WaitUntil(() => Viewer.Drawn("Atlas: Circulatory Anatomy"), 2));
		Assert.Equal(36, Viewer.Thumbs.Length);
		Player.Click("Go to Page 2 >");
		// One more frame is needed so lastFrame holds the redrawn page two.
		Player.Frame();
		Assert.Equal(new[] { "Extra 33", "Extra 34", "Extra 35", "Extra 36" }, Viewer.Thumbs);
	}

	[Fact]
	public void ActionsHideShowAllAndFadeOthers()
	{
		Viewer.Explore("Circulation");
		Viewer.ClickOn(Aorta);
		// The Actions menu closes after each choice, so it is opened again before every action.
		Player.Click("ActionsBtn");
		Player.Click("Hide");
		Assert.False(Part(Aorta).enabled);
		Player.Click("ActionsBtn");
		Player.Click("Show All");
		Assert.True(Part(Aorta).enabled);
		// Show All also enables a lung part, which lies outside the circulatory system, so it is
		// not limited to the part just hidden.
		Assert.True(Part("Lung, R#dummy~001396").enabled);
		Player.Click("ActionsBtn");
		Player.Click("Fade Others");
		Assert.True(Faded(HeartFront));
		// Fade Others fades the other parts but keeps the selected aorta's own shader.
		Assert.False(Faded(Aorta));
		Player.Click("ActionsBtn");
		Player.Click("Hide Others");
		Assert.False(Part(HeartFront).enabled);
		// Clicking "Circulatory System" and waiting a second undoes both the hiding and the fading
		// left by the earlier actions.
		Player.Click("Circulatory System");
		Player.Wait(1);
		Assert.True(Part(HeartFront).enabled);
		Assert.False(Faded(HeartFront));
	}

	[Fact]
	public void SwitchGenderShowsTheOtherSexsPart()
	{
		Viewer.Explore("Circulation");
		Viewer.ClickOn(Female);
		Assert.Equal(Female, Viewer.Selected.name);
		Player.Click("ActionsBtn");
		Player.Click("Switch Gender");
		// After the switch the main camera's culling mask must be exactly 1025.
		Assert.Equal(1025, Viewer.Get<Main_VB>().mainCamera.camera.cullingMask);
		// Switching returns to the quick view grid, so Circulation is opened again before picking.
		Assert.True(Viewer.Drawn("Atlas: Circulatory Anatomy"));
		Player.Click("Circulation");
		Player.Wait(1);
		Viewer.ClickOn(Male);
		Assert.Equal(Male, Viewer.Selected.name);
		// A click on where the female part sits leaves the male part selected, so the hidden sex's
		// part can no longer be picked.
		Viewer.ClickOn(Female);
		Assert.Equal(Male, Viewer.Selected.name);
	}

	[Fact]
	public void LeftToolsSelectSeveralAndDeselect()
	{
		Viewer.Explore("Circulation");
		Viewer.ClickOn(Aorta);
		Player.Click("Multiple Select");
		Viewer.ClickOn(HeartFront);
		// In Multiple Select mode a second click adds to the selection rather than replacing it,
		// giving two objects.
		Assert.Equal(2, Viewer.Get<SelectionFunctions>().selectedObjects.length);
		Assert.True(Viewer.Drawn("Multiple Select On"));
		Player.Click("Deselect All");
		Assert.Equal(0, Viewer.Get<SelectionFunctions>().selectedObjects.length);
		Viewer.ClickOn(Aorta);
		// After returning to Single Select, the next click replaces the one selected object, so
		// the count stays 1.
		Player.Click("Single Select");
		Viewer.ClickOn(HeartFront);
		Assert.Equal(1, Viewer.Get<SelectionFunctions>().selectedObjects.length);
	}

	[Fact]
	public void ArrowsRotateZoomSliderAndColourToggle()
	{
		Viewer.Explore("Circulation");
		ObjectInspectionCamera inspection = (ObjectInspectionCamera)GameObject.Find("Main Camera").GetComponent("ObjectInspectionCamera");
		KeyboardMouseFunctions mouse = Viewer.Get<KeyboardMouseFunctions>();
		Vector3 ventricle = Viewer.ScreenPoint("Left ventricle, sternocostal surface#dummyHeart~000702");
		// Remembers which object sits under the ventricle's screen point before any rotation.
		GameObject front = mouse.pickObject(ventricle);
		// A drag that starts and ends on the same spot of the arrow controls must turn the model
		// enough that another object lies under that point.
		Player.Drag(124, 171, 124, 171, 30);
		Assert.NotSame(front, mouse.pickObject(ventricle));
		Viewer.ClickOn(Aorta);
		Assert.Equal(Aorta, Viewer.Selected.name);
		Player.Click("Refresh Position");
		// Refresh Position restores the orientation, so the very same object is picked at the
		// remembered point again.
		Assert.Same(front, mouse.pickObject(ventricle));
		// Dragging the zoom slider right drives distance down to distanceMin, and dragging left
		// drives it up to distanceMax, checked to three decimal places.
		Player.Drag(40, 245, 130, 245);
		Assert.Equal(inspection.distanceMin, inspection.distance, 3);
		Player.Drag(110, 245, 10, 245);
		Assert.Equal(inspection.distanceMax, inspection.distance, 3);
		Camera camera = Viewer.Get<Main_VB>().mainCamera.camera;
		// The background starts white, and ColorToggle switches it to black.
		Assert.True(camera.backgroundColor == Color.white);
		Player.Click("ColorToggle");
		Assert.True(camera.backgroundColor == Color.black);
	}

	[Fact]
	public void DefinitionPanelShowsTextOrFallbacks()
	{
		Viewer.Explore("Circulation");
		Player.Click("DefinitionBtn");
		// With nothing selected the panel shows a prompt instead of a definition.
		Assert.True(Viewer.Drawn("Select a structure to view its definition."));
		Viewer.ClickOn(Aorta);
		Assert.True(Viewer.Drawn("The aorta is the largest artery of the body. It carries oxygenated blood from the left ventricle."));
		// The panel shows the structure's name along with its definition text.
		Assert.True(Viewer.Drawn("Aorta"));
		Viewer.ClickOn("Pulmonary trunk#~000010");
		// A structure with no definition entry gets the fallback text instead of an empty panel.
		Assert.True(Viewer.Drawn("No definition available."));
		Player.Click("Done");
		// After Done no control styled DefinitionText is drawn, so the panel is closed.
		Assert.False(Viewer.Drawn("DefinitionText"));
	}

	[Fact]
	public void PickingColourOfOneObjectMapsBackToIt()
	{
		Viewer.Explore("Circulation");
		// Builds an object that is not in the loaded model, at a point in front of the camera, to
		// test picking on its own.
		GameObject extra = new GameObject("Extra#~009999");
		extra.transform.position = new Vector3(3, 3, 0);
		extra.AddComponent<Renderer>().materials = new[] { new Material(Shader.Find("Diffuse")) { name = "extra" } };
		// The shader is registered under the material's name, "extra", before initIndividualColor
		// runs.
		Viewer.Get<XMLFunctions>().shaderHash["extra"] = Shader.Find("Diffuse");
		Viewer.Get<LoadingFunctions>().initIndividualColor(extra);
		// Picking at the object's projected centre must return exactly this object, so the colour
		// set by initIndividualColor maps back to it.
		Assert.Same(extra, Viewer.Get<KeyboardMouseFunctions>().pickObject(Viewer.ScreenPoint("Extra#~009999")));
		// After the pick the material's shader is Diffuse, the one registered for it.
		Assert.True(extra.renderer.materials[0].shader == Shader.Find("Diffuse"));
	}

	[Fact]
	public void GroupsIdsAndAncestry()
	{
		Viewer.Explore("Heart");
		UtilityFunctions utility = Viewer.Get<UtilityFunctions>();
		GameObject heart = GameObject.Find("Heart#dummy~000600");
		Assert.Equal("000600", utility.getID(heart));
		// A name with no "~" yields an empty id rather than an error.
		Assert.Equal(string.Empty, utility.getID(GameObject.Find("component")));
		Transform circulatory = Viewer.Get<LoadingFunctions>().circulatorySystem;
		// isAncestor takes the descendant first and the possible ancestor second; the right lung
		// is not under the circulatory system.
		Assert.True(utility.isAncestor(GameObject.Find(HeartFront).transform, circulatory));
		Assert.False(utility.isAncestor(GameObject.Find("Lung, R#dummy~001396").transform, circulatory));
		VisibilityFunctions visibility = Viewer.Get<VisibilityFunctions>();
		// Setting a group to "fade" fades every part below it, shown here for two different heart
		// parts.
		visibility.setGroup(heart, "fade");
		Assert.True(Faded(HeartFront) && Faded("Tricuspid valve#dummyHeart~000676"));
		visibility.setGroup(heart, "hide");
		// findGroupVisibility returns 0 for the hidden group and 4 once showObject has run, which
		// also clears the fading.
		Assert.Equal(0, utility.findGroupVisibility(heart));
		visibility.showObject(heart);
		Assert.Equal(4, utility.findGroupVisibility(heart));
		Assert.False(Faded(HeartFront));
		ObjectInspectionCamera inspection = (ObjectInspectionCamera)GameObject.Find("Main Camera").GetComponent("ObjectInspectionCamera");
		// A distance beyond the range is clamped to distanceMax within one frame.
		inspection.distance = 100;
		Player.Frame();
		Assert.Equal(inspection.distanceMax, inspection.distance);
	}
}
