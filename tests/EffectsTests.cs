/*
 * Checks the camera image effects on one fresh camera object per test, since xUnit builds a new
 * class instance, and so a new shared material, for each test. Each test adds an effect component
 * and gives it a material or texture. It then steps the engine and reads what was recorded: the
 * blits in Graphics.blits, the images in GUI.drawn, the material's float and texture properties,
 * or the camera's replacement shader.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : EngineTest
{
	readonly GameObject cam;
	readonly Material mat = new Material(null);

	public EffectsTests()
	{
		cam = Make("Camera", Vector3.zero);
		cam.AddComponent<Camera>();
	}

	[Fact]
	public void FadeInRaisesVolumeAndRadiusThenTurnsOff()
	{
		var fade = cam.AddComponent<FadeInPostProc>();
		fade.mat = mat;
		// One step into the fade, the volume is expected at 0.02 and _Radius at essentially zero,
		// with exactly one blit through the material and a null second item.
		Engine.Step();
		Assert.Equal(0.02f, AudioListener.volume, 4);
		Assert.InRange(mat.GetFloat("_Radius"), 0, 1e-6f);
		Assert.Same(mat, Graphics.blits.Single().Item3);
		Assert.Null(Graphics.blits.Single().Item2);
		// The fade is still on after 1 s and off by 1.3 s, when both values have passed 1. A
		// disabled effect no longer renders, so the next step records no blit.
		Wait(1);
		Assert.True(fade.enabled);
		Wait(0.3f);
		Assert.False(fade.enabled);
		Assert.True(mat.GetFloat("_Radius") > 1 && AudioListener.volume > 1);
		Engine.Step();
		Assert.Empty(Graphics.blits);
	}

	[Fact]
	public void PostProcessBlitsTheImageThroughTheMaterial()
	{
		cam.AddComponent<PostProcessCamera>().mat = mat;
		var other = Make("Other Camera", Vector3.zero);
		other.AddComponent<Camera>();
		var simple = other.AddComponent<PostProcessSimple>();
		simple.mat = new Material(null);
		Engine.Step();
		// Both cameras' effects blit in the same step, in the order the cameras were made, and
		// each uses its own material.
		Assert.Equal(new[] { mat, simple.mat }, Graphics.blits.Select(b => b.Item3));
		Assert.Equal(0, simple.mat.GetFloat("_UOffset"));
	}

	[Fact]
	public void OutlinerDrawsWhiteIntoATextureForTheOverlay()
	{
		var outliner = cam.AddComponent<OutlinerCamera>();
		outliner.pureWhiteShader = Shader.Find("Custom/PureWhite");
		outliner.DrawOverlayOutlineMat = mat;
		Engine.Step();
		Assert.Same(outliner.pureWhiteShader, cam.camera.replacementShader);
		var texture = (RenderTexture)mat.GetTexture("_RenderTex");
		Assert.Same(cam.camera.targetTexture, texture);
		// The outline texture is expected to match the full 1920 by 1080 screen.
		Assert.Equal(new[] { 1920, 1080 }, new[] { texture.width, texture.height });
		Assert.Equal(0.003f, mat.GetFloat("_Radius"));
	}

	[Fact]
	public void DepthCamerasReplaceTheirShaders()
	{
		cam.AddComponent<GeneralDepthScript>();
		var other = Make("Target Camera", Vector3.zero);
		other.AddComponent<Camera>();
		other.AddComponent<TargetDepthScript>();
		Engine.Step();
		Assert.Equal("Custom/RenderGeneralDepth", cam.camera.replacementShader.name);
		Assert.Equal("Custom/RenderTargetDepth", other.camera.replacementShader.name);
	}

	[Fact]
	public void GuiTextureCoversTheScreen()
	{
		var image = cam.AddComponent<DrawGuiTexture>();
		image.img = new Texture();
		Engine.Step();
		Assert.Equal(new Rect(0, 0, 1920, 1080), GUI.drawn.Single().Key);
		Assert.Same(image.img, GUI.drawn.Single().Value);
	}
}
