using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine and lays out its objects as a level would.</summary>
public abstract class EngineTest
{
	protected EngineTest() { Engine.Reset(); }

	protected static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = position;
		return g;
	}

	/// <summary>An object with a box collider, scaled.</summary>
	protected static GameObject Box(string name, Vector3 position, float scale = 1, Transform parent = null)
	{
		var g = Make(name, position, parent);
		g.transform.localScale = Vector3.one * scale;
		g.AddComponent<Collider>();
		return g;
	}

	/// <summary>Player with its collider, motor and input controller, and a camera child at eye height
	/// with ResizeScript and its sounds.</summary>
	protected static GameObject Player(Vector3 position)
	{
		var player = Box("Player", position);
		player.AddComponent<CharacterMotor>();
		player.AddComponent<FPSInputController>();
		var eye = Make("Camera", position + Vector3.up * 0.4f, player.transform);
		eye.AddComponent<Camera>();
		var sounds = eye.AddComponent<SoundEffectScript>();
		sounds.grab_sound = eye.AddComponent<AudioSource>();
		sounds.pop_sound = eye.AddComponent<AudioSource>();
		sounds.denied_sound = eye.AddComponent<AudioSource>();
		eye.AddComponent<ResizeScript>().sound_effects = sounds;
		return player;
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);
	}

	protected static void Wait(float seconds) { Engine.Run((int)(seconds / Time.deltaTime + 0.5f)); }

	protected static void Press(KeyCode key) { Engine.Press(key); Engine.Step(); }
}
