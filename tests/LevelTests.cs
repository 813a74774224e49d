/*
 * Builds small levels in code to check portals, doors, fall zones, checkpoints and number-key
 * level hopping. Tests that change level register one builder per level in Engine.levels and pick
 * one with Engine.Load, then compare Application.loadedLevel. Objects from an earlier load are
 * checked with == null, which for engine objects is true once they are destroyed. Trigger makes a
 * box whose collider is a trigger, so the player passing into it counts as an overlap rather than
 * a hit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : EngineTest
{
	static GameObject Trigger(string name, Vector3 position, float scale = 1, Transform parent = null)
	{
		var g = Box(name, position, scale, parent);
		g.collider.isTrigger = true;
		return g;
	}

	[Fact]
	public void PortalCameraMirrorsTheViewerThroughBothPlanes()
	{
		var display = Make("Display", new Vector3(0, 0, 5));
		display.AddComponent<Renderer>();
		var pivot = Make("Pivot", new Vector3(10, 0, 0));
		pivot.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
		var portalCam = Make("Portal Camera", Vector3.zero);
		portalCam.AddComponent<Camera>();
		var script = portalCam.AddComponent<PortalCameraScript>();
		script.displayPlane = display;
		script.pivotPlane = pivot;
		script.cameraObject = Make("Viewer", new Vector3(1, 2, 0));
		Engine.Step();

		// The expected numbers work out as follows. The viewer sits at (1, 2, −5) from the
		// display; negating x and y gives (−1, −2, −5). The pivot's 90° turn about up maps that to
		// (−5, −2, 1), so the camera ends at (5, −2, 1), and the default forward turns to +x.
		Near(new Vector3(5, -2, 1), portalCam.transform.position);
		Near(Vector3.right, portalCam.transform.forward);
		var texture = (RenderTexture)display.renderer.material.GetTexture("_MainTex");
		Assert.Same(portalCam.camera.targetTexture, texture);
		// The portal texture is as wide as the 1920-wide screen.
		Assert.Equal(1920, texture.width);
	}

	[Fact]
	public void PortalTeleportsAndRescalesThePlayer()
	{
		PortalTeleportScript[] planes = new PortalTeleportScript[2];
		var player = Player(new Vector3(0, 0, 3));
		for (int i = 0; i < 2; i++)
		{
			var root = Make("Portal " + i, new Vector3(20 * i, 0, 0));
			root.transform.localScale = Vector3.one * (i + 1);
			root.AddComponent<Rigidbody>();
			// Portal 0 stands at z = 5 with root scale 1; portal 1 stands at x = 20, z = 0 with
			// root scale 2. That ratio of 2 is what the player's scale and speeds are expected to
			// double by.
			var plane = Trigger("Plane", new Vector3(20 * i, 0, 5 * (1 - i)), 1, root.transform);
			plane.transform.localScale = new Vector3(4, 0.4f, 4);
			// The portal's normal, its up, faces the incoming player.
			plane.transform.rotation = Quaternion.AngleAxis(-90, Vector3.right);
			planes[i] = plane.AddComponent<PortalTeleportScript>();
			planes[i].player = player;
		}
		planes[0].otherPlane = planes[1].gameObject;
		planes[1].otherPlane = planes[0].gameObject;
		var motor = player.GetComponent<CharacterMotor>();
		motor.movement.velocity = Vector3.forward;
		var controller = player.GetComponent<FPSInputController>();
		var hands = player.GetComponentInChildren<ResizeScript>();
		float walk = controller.walkSpeed, gravity = motor.movement.gravity, jump = motor.jumping.baseHeight, reach = hands.getGrabDistance();

		Engine.Step();
		// The player is placed 0.02 past portal 0's plane.
		player.transform.position = new Vector3(0, 0, 5.02f);
		Engine.Step();
		// The 0.02 of overshoot doubles to 0.04 behind portal 1, with the player turned to face
		// −z. The walk speed, gravity, jump height, velocity and reach all double, and the
		// velocity of 1 forward becomes 2 along −z.
		Near(new Vector3(20, 0, -0.04f), player.transform.position);
		Near(-Vector3.forward, player.transform.forward);
		Assert.Equal(2, player.transform.localScale.x, 4);
		Assert.Equal(2 * walk, controller.walkSpeed, 4);
		Assert.Equal(2 * gravity, motor.movement.gravity, 4);
		Assert.Equal(2 * jump, motor.jumping.baseHeight, 4);
		Near(-2 * Vector3.forward, motor.movement.velocity);
		Assert.Equal(2 * reach, hands.getGrabDistance(), 4);
		Assert.False(planes[1].armed);
		Assert.True(planes[0].transform.root.rigidbody.isKinematic);

		// Back through the first portal: not within 0.1 s, then again.
		player.transform.position = new Vector3(0, 0, 5.02f);
		Engine.Run(3);
		Assert.Equal(5.02f, player.transform.position.z, 3);
		Wait(0.1f);
		Assert.Equal(20, player.transform.position.x, 3);
		// z = −1 is clear of the exit plane, which is 0.4 thick times root scale 2, so 0.8 and
		// reaching only to −0.4. Moving there re-arms the exit plane.
		player.transform.position = new Vector3(20, 0, -1);
		Engine.Step();
		Assert.True(planes[1].armed);
	}

	[Fact]
	public void DoorFadesOutThenLoadsTheNextLevelWrapping()
	{
		InstructionTriggerScript hint = null;
		GameObject player = null;
		for (int level = 0; level < 2; level++)
			Engine.levels.Add(() =>
			{
				player = Player(Vector3.zero);
				player.GetComponentInChildren<Camera>().gameObject.AddComponent<PostProcessCamera>().enabled = false;
				Trigger("Door", new Vector3(0, 0, 5)).AddComponent<DoorTrigger>().player = player;
				hint = Make("Hint", Vector3.zero).AddComponent<InstructionTriggerScript>();
				hint.toShow = true;
			});
		// Starting on the last of the two levels, so the door's next level wraps round to 0.
		Engine.Load(1);
		Engine.Step();
		var first = player;
		first.transform.position = new Vector3(0, 0, 4.5f);
		Wait(0.5f);
		Assert.False(hint.toShow);
		Assert.True(first.GetComponentInChildren<PostProcessCamera>().enabled);
		// Half a second after reaching the door, the hint is hidden, the post effect is on, the
		// volume is near half and the level has not yet changed. By 1.1 s, level 0 is loaded and
		// the first player is destroyed.
		Assert.InRange(AudioListener.volume, 0.45f, 0.55f);
		Assert.Equal(1, Application.loadedLevel);
		Wait(0.6f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(first == null);
	}

	[Fact]
	public void FallingDarkensTheScreenThenReloads()
	{
		int loads = 0;
		GUITexture overlay = null;
		Engine.levels.Add(() =>
		{
			loads++;
			var player = Player(Vector3.zero);
			var zone = Trigger("Fall Zone", Vector3.zero, 3).AddComponent<FallDieScript>();
			zone.player = player;
			overlay = zone.guiTex = Make("Overlay", Vector3.zero).AddComponent<GUITexture>();
			overlay.gameObject.AddComponent<GuiTextureFullScreen>();
		});
		Engine.Load(0);
		Wait(1);
		// The full-screen inset is centred on the origin and is twice the 1920 by 1080 screen in
		// each direction.
		Assert.Equal(new Rect(-1920, -1080, 3840, 2160), overlay.pixelInset);
		Assert.InRange(overlay.color.a, 0.38f, 0.42f);
		Wait(1.6f);
		// loads counts the builder's runs: the first Load plus the reload caused by the fall. The
		// rebuilt overlay starts nearly clear again.
		Assert.Equal(2, loads);
		Assert.InRange(overlay.color.a, 0, 0.1f);
	}

	[Fact]
	public void CheckpointRespawnsThePlayerAfterAReload()
	{
		for (int level = 0; level < 2; level++)
			Engine.levels.Add(() =>
			{
				// Application.loadedLevel is read while the builder runs, so the checkpoint is at
				// x = 10 in level 0 and at x = −10 in level 1.
				var checkpoint = Trigger("Checkpoint", new Vector3(10 - 20 * Application.loadedLevel, 0, 0));
				checkpoint.transform.forward = Vector3.right;
				checkpoint.AddComponent<SingleCheckpointScript>().player = Player(Vector3.zero);
			});
		Engine.Load(0);
		Engine.Step();
		GameObject.Find("Player").transform.position = new Vector3(10, 0, 0);
		Engine.Step();
		Engine.Load(0);
		Engine.Run(2);
		var player = GameObject.Find("Player");
		// After the same level reloads, the new player is placed at the reached checkpoint, facing
		// its forward.
		Assert.Equal(10, player.transform.position.x, 4);
		Near(Vector3.right, player.transform.forward);
		var first = Object.FindObjectsOfType(typeof(SingleCheckpointScript)).Single();

		Engine.Load(1);
		Engine.Run(2);
		// Loading a different level destroys the kept checkpoint, and the new player stays at the
		// origin rather than at x = −10.
		Assert.True(first == null);
		Assert.Equal(-10, ((SingleCheckpointScript)Object.FindObjectsOfType(typeof(SingleCheckpointScript)).Single()).transform.position.x);
		Assert.Equal(0, GameObject.Find("Player").transform.position.x);
	}

	[Fact]
	public void NumberKeysLoadLevelsAndOneJumperPersists()
	{
		for (int level = 0; level < 4; level++)
			Engine.levels.Add(() => Make("Jumper", Vector3.zero).AddComponent<LevelJumpingScript>());
		Engine.Load(0);
		Engine.Step();
		var jumper = Object.FindObjectsOfType(typeof(LevelJumpingScript)).Single();
		// Alpha3 loads level 3. That level's builder makes another jumper, but only the first
		// instance remains afterwards.
		Press(KeyCode.Alpha3);
		Assert.Equal(3, Application.loadedLevel);
		Engine.Step();
		Assert.Same(jumper, Object.FindObjectsOfType(typeof(LevelJumpingScript)).Single());
	}
}
