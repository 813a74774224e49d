/*
 * Drives the main menu's lens effect from a camera with vignetting, facing three boxes 10 units
 * ahead at x = −3, 0 and 3 whose roots are named Start, Credits and Leave. Engine.levels holds an
 * empty level 0 and a level 1 that makes an object named Level 1, so a switch can be seen. Click
 * points the mouse at a column on the middle screen row and steps once so the hover registers
 * before the press.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
	readonly CircleInvertController menu;
	readonly Vignetting vignette;
	readonly Material mat = new Material(null);

	public MenuTests()
	{
		Engine.levels.Add(() => { });
		Engine.levels.Add(() => Make("Level 1", Vector3.zero));
		var cam = Make("Menu Camera", Vector3.zero);
		cam.AddComponent<Camera>();
		vignette = cam.AddComponent<Vignetting>();
		menu = cam.AddComponent<CircleInvertController>();
		menu.mat = mat;
		menu.creditsTex = new Texture();
		Box("Start", new Vector3(-3, 0, 10), 2);
		Box("Credits", new Vector3(0, 0, 10), 2);
		// The menu objects are found by their root's name.
		Box("Mesh", new Vector3(3, 0, 10), 2, Make("Leave", new Vector3(3, 0, 10)).transform);
	}

	/// <summary>Points the mouse at a screen position and clicks.</summary>
	void Click(float x)
	{
		Input.mousePosition = new Vector3(x, 540, 0);
		Engine.Step();
		Press(KeyCode.Mouse0);
	}

	[Fact]
	public void LensFollowsTheMouseAndClosesOverMenuObjects()
	{
		Input.mousePosition = new Vector3(480, 270, 0);
		for (int i = 0; i < 100; i++)
		{
			Engine.Step();
			// The chromatic aberration stays between 3 and 15 on every step.
			Assert.InRange(vignette.chromaticAberration, 3, 15);
		}
		// The mouse at (480, 270) on the 1920 by 1080 screen gives a lens centre of (0.25, 0.25)
		// as a screen fraction, and a width ratio of 1920 / 1080.
		var center = mat.GetVector("_Center");
		Assert.Equal(0.25f, center.x, 4);
		Assert.Equal(0.25f, center.y, 4);
		Assert.Equal(1920f / 1080, mat.GetFloat("_WidthRatio"), 4);
		Assert.InRange(mat.GetFloat("_Radius"), 0.19f, 0.21f);

		// Held over the Credits box in the centre, the radius closes from about 0.2 to about 0.04
		// within 2 s.
		Input.mousePosition = new Vector3(960, 540, 0);
		Wait(2);
		Assert.InRange(mat.GetFloat("_Radius"), 0.03f, 0.05f);
	}

	[Fact]
	public void StartRunsTheTransitionThenLoadsTheNextLevel()
	{
		// Column 680 lands on the Start box left of centre. After 100 steps the screen is fully
		// dark but level 0 is still loaded; by 200 steps level 1 is loaded.
		Click(680);
		Engine.Run(100);
		Assert.Equal(0, mat.GetFloat("_BlackMult"));
		Assert.Equal(0, Application.loadedLevel);
		Engine.Run(100);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Level 1"));
	}

	[Fact]
	public void CreditsScrollUpUntilEscape()
	{
		Click(960);
		Engine.Run(300);
		Assert.Equal(0, mat.GetFloat("_BlackMult"));
		var first = GUI.drawn.Single();
		Assert.Same(menu.creditsTex, first.Value);
		Engine.Step();
		// Each step the credits image moves up, since its y falls, until Escape restores the
		// brightness and stops drawing it.
		Assert.True(GUI.drawn.Single().Key.y < first.Key.y);
		Press(KeyCode.Escape);
		Assert.Equal(1, mat.GetFloat("_BlackMult"));
		Engine.Step();
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void LeaveRunsTheTransitionThenQuits()
	{
		Click(1240);
		Engine.Run(100);
		Assert.False(Application.quit);
		Engine.Run(100);
		Assert.True(Application.quit);
	}
}
