/*
 * Checks trigger-driven scripts around one player that has a camera child. Each test places
 * triggers or targets, moves the player or turns the camera, and steps the engine. It then reads
 * what was drawn in GUI.drawn, flags on the scripts, or whether renderers and colliders are
 * enabled. Hint builds an instruction trigger box with left and right images, bound to whatever
 * player the field holds at that moment. That is why level builders assign player first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TriggerTests : EngineTest
{
	GameObject player;
	readonly Camera eye;

	public TriggerTests()
	{
		player = Player(Vector3.zero);
		eye = player.GetComponentInChildren<Camera>();
	}

	InstructionTriggerScript Hint(Vector3 position, Transform parent = null)
	{
		var hint = Box("Hint", position, 1, parent).AddComponent<InstructionTriggerScript>();
		hint.collider.isTrigger = true;
		hint.player = player;
		hint.leftImage = new Texture();
		hint.rightImage = new Texture();
		return hint;
	}

	[Fact]
	public void InstructionImagesShowTheLatestHintUntilLeftAndTimedOut()
	{
		var root = Make("Hints", Vector3.zero).transform;
		var first = Hint(Vector3.zero, root);
		var second = Hint(new Vector3(0, 0, 10), root);
		// The first hint sits at the player's start yet shows only after a delay of between 1 and
		// 1.2 s, and then it draws both its images.
		Wait(1);
		Assert.Empty(GUI.drawn);
		Wait(0.2f);
		Assert.Equal(new[] { first.leftImage, first.rightImage }, GUI.drawn.Select(d => d.Value));

		// Entering the second hint swaps in its images at once. After the player leaves every
		// hint, the images stay for about 10 s: still drawn at 9.9 s and gone by 10.1 s.
		player.transform.position = new Vector3(0, 0, 10);
		Engine.Step();
		Assert.Equal(new[] { second.leftImage, second.rightImage }, GUI.drawn.Select(d => d.Value));
		player.transform.position = new Vector3(0, 0, 20);
		Wait(9.9f);
		Assert.Equal(2, GUI.drawn.Count);
		Wait(0.2f);
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void HintNotReshownOnReloadKeepsOneCopyUntilAnotherLevel()
	{
		for (int level = 0; level < 2; level++)
			Engine.levels.Add(() =>
			{
				player = Player(Vector3.zero);
				Hint(Vector3.zero).dontReshowOnLoad = true;
			});
		Engine.Load(0);
		Engine.Step();
		var original = (InstructionTriggerScript)Object.FindObjectsOfType(typeof(InstructionTriggerScript)).Single();
		Assert.True(original.toShow);
		Engine.Load(0);
		Engine.Step();
		// Reloading the same level keeps the first hint instance with toShow cleared, and no
		// second copy remains.
		Assert.Same(original, Object.FindObjectsOfType(typeof(InstructionTriggerScript)).Single());
		Assert.False(original.toShow);
		Engine.Load(1);
		Engine.Step();
		// A different level destroys the kept hint, and that level's own hint is shown.
		Assert.True(original == null);
		Assert.True(((InstructionTriggerScript)Object.FindObjectsOfType(typeof(InstructionTriggerScript)).Single()).toShow);
	}

	[Fact]
	public void ControlHintsShowOnceForTheirTime()
	{
		var box = Box("Hint Box", new Vector3(0, 0, 10), 2);
		var grabHint = Make("Grab Hint", Vector3.zero).AddComponent<GuiTriggerScript>();
		var moveHint = Make("Move Hint", Vector3.zero).AddComponent<GuiTriggerScript2>();
		grabHint.trigger_box = moveHint.trigger_box = box;
		grabHint.target = moveHint.target = player;
		Engine.Step();
		Assert.Empty(GUI.drawn);

		player.transform.position = box.transform.position;
		Engine.Step();
		// When the player enters the box, both hint scripts draw their two pairs of lines at once.
		// Four lines remain at 4.1 s, and none after about 8 s.
		Assert.Equal(new[] { "Left Click", "to Grab", "Right Click", "to Drop", "WASD Keys", "to Move", "Use Mouse", "to Look" },
			GUI.drawn.Select(d => d.Value));
		Wait(4.1f);
		Assert.Equal(4, GUI.drawn.Count);
		Wait(4);
		Assert.Empty(GUI.drawn);
		player.transform.position = Vector3.zero;
		Engine.Step();
		player.transform.position = box.transform.position;
		Engine.Step();
		// Leaving and re-entering the box shows nothing, so each hint appears only once.
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void TheTriggerersFirstTouchHidesTheTarget()
	{
		var targets = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			targets[i] = Make("Target", Vector3.zero);
			targets[i].AddComponent<Renderer>();
			Make("Part", Vector3.zero, targets[i].transform).AddComponent<Renderer>();
			var button = Box("Button", new Vector3(10 * i + 10, 0, 0)).AddComponent<MakeInvisibleScript>();
			button.target_to_make_invis = targets[i];
			button.triggerer = player;
		}
		// The ball touches the second button before the player does. The player then touches the
		// first button at z = 0.5 and the second at z = −0.5. Both targets, including their child
		// renderers, are expected to end hidden.
		Box("Ball", new Vector3(20, 0, 0.5f));
		Engine.Step();
		player.transform.position = new Vector3(10, 0, 0.5f);
		Engine.Step();
		player.transform.position = new Vector3(20, 0, -0.5f);
		Engine.Step();
		Assert.All(targets.SelectMany(t => t.GetComponentsInChildren<Renderer>()), r => Assert.False(r.enabled));
	}

	[Fact]
	public void VisionTrapClosesOnceReallySeen()
	{
		var trap = Box("Eye Trap", new Vector3(0, 0.4f, 10), 1, Make("Trap", new Vector3(0, 0.4f, 10)).transform).AddComponent<VisionTrap>();
		trap.gameObject.AddComponent<Renderer>();
		trap.camera = eye;
		trap.target = Make("Target", Vector3.zero);
		trap.trap_wall = Box("Wall", new Vector3(0, 0, -5));
		trap.trap_wall.collider.enabled = false;
		trap.trap_wall.AddComponent<Renderer>().enabled = false;
		var blocker = Box("Pillar", new Vector3(0, 0.4f, 5));
		// With the pillar between the eye at y = 0.4 and the trap, looking straight at the trap
		// does not count as seen, and the wall stays off.
		Wait(1);
		Assert.False(trap.has_been_seen || trap.trap_wall.renderer.enabled);

		Object.DestroyImmediate(blocker);
		Engine.Step();
		Assert.True(trap.has_been_seen);
		// Once the trap has been seen, looking away enables the wall's renderer and collider. The
		// target is destroyed only after the trap is looked at again.
		eye.transform.forward = new Vector3(0, 1, 0.2f);
		Engine.Step();
		Assert.True(trap.trap_wall.renderer.enabled && trap.trap_wall.collider.enabled);
		Assert.False(trap.target == null);
		eye.transform.forward = Vector3.forward;
		Engine.Step();
		Assert.True(trap.target == null);
	}

	[Fact]
	public void SignRewritesWhenHiddenBehindTheCube()
	{
		var group = Make("Sign Group", Vector3.zero).transform;
		var cube = Box("Cube", new Vector3(0, 0.4f, 5), 1, group);
		var sign = Make("Sign", new Vector3(0, 0.4f, 10), group);
		sign.AddComponent<Renderer>();
		var mesh = sign.AddComponent<TextMesh>();
		var rewrite = sign.AddComponent<TextRewrite>();
		rewrite.text = new[] { "first", "second" };
		rewrite.size = new[] { 10, 20 };
		rewrite.camera = eye;
		// Each pass of looking at the sign while the cube hides it, then looking away, moves to
		// the next text and size: second, then first. With the cube moved aside, a further pass
		// leaves the text as it was.
		for (int i = 0; i < 2; i++)
		{
			eye.transform.forward = Vector3.forward;
			Engine.Step();
			eye.transform.forward = Vector3.right;
			Engine.Step();
			Assert.Equal(rewrite.text[1 - i], mesh.text);
			Assert.Equal(rewrite.size[1 - i], mesh.fontSize);
		}
		cube.transform.position = new Vector3(5, 0, 0);
		eye.transform.forward = Vector3.forward;
		Engine.Step();
		eye.transform.forward = Vector3.right;
		Engine.Step();
		Assert.Equal("first", mesh.text);
	}
}
