/*
 * Exercises the player's grab-and-resize hands against two boxes: a half-size crate 2 units ahead
 * at eye height, and a wall of scale 10 behind it. The tests press mouse buttons, turn the hands'
 * camera object, and read the grab flags, the sounds and the crate's transform. The constructor
 * steps once, so the hands have looked at the crate before any test presses a key.
 */
using UnityEngine;
using System.Linq;
using Xunit;

public class HandsTests : EngineTest
{
	readonly GameObject crate;
	readonly ResizeScript hands;
	readonly SoundEffectScript sounds;

	public HandsTests()
	{
		hands = Player(Vector3.zero).GetComponentInChildren<ResizeScript>();
		sounds = hands.GetComponent<SoundEffectScript>();
		crate = Box("Crate", new Vector3(0, 0.4f, 2), 0.5f);
		crate.AddComponent<Rigidbody>();
		Box("Wall", new Vector3(0, 0, 10), 10);
		Engine.Step();
	}

	[Fact]
	public void GrabResizesWithDistanceAndDrops()
	{
		Press(KeyCode.Mouse0);
		Assert.True(hands.is_grabbing);
		Assert.True(sounds.grab_sound.isPlaying);
		Engine.Step();
		// Pushed out until its far side meets the wall's near face at z = 5, scaled with its distance.
		float z = crate.transform.position.z;
		Assert.Equal(5, z + crate.transform.localScale.z / 2, 3);
		// The scale grows with distance from its start of 0.5 at distance 2, giving 0.5 * z / 2.
		// With the far side at 5 this means z + z / 8 = 5, so z is about 4.44 and the scale about
		// 1.11.
		Assert.Equal(0.5f * z / 2, crate.transform.localScale.x, 3);
		Assert.Equal(0.4f, crate.transform.position.y, 3);

		// Turning the hands 90° about up swings the held crate round to the same distance along x.
		// After the drop, turning back leaves the crate where it was.
		hands.transform.localRotation = Quaternion.AngleAxis(90, Vector3.up);
		Engine.Step();
		Assert.Equal(z, crate.transform.position.x, 3);
		Press(KeyCode.Mouse1);
		Assert.False(hands.is_grabbing);
		Assert.True(sounds.pop_sound.isPlaying);
		hands.transform.localRotation = Quaternion.identity;
		Engine.Step();
		Assert.Equal(z, crate.transform.position.x, 3);
	}

	[Fact]
	public void LockedObjectIsRefusedAndOutOfReachIgnored()
	{
		crate.rigidbody.isKinematic = true;
		Press(KeyCode.Mouse0);
		Assert.True(hands.target_object_blocked);
		Assert.False(hands.is_grabbing);
		Assert.True(sounds.denied_sound.isPlaying);

		crate.rigidbody.isKinematic = false;
		// With reach cut to 1, the crate at distance 2 is out of range, so the press neither grabs
		// it nor marks it grabbable.
		hands.setGrabDistance(1);
		Press(KeyCode.Mouse0);
		Assert.False(hands.is_grabbing || hands.can_player_grab);
	}

	[Fact]
	public void CursorIconFollowsTheHandsState()
	{
		var cursor = hands.gameObject.AddComponent<DrawCursorScript>();
		cursor.resizescript = hands;
		cursor.pointTexture = new Texture();
		cursor.handTexture = new Texture();
		cursor.blockedTexture = new Texture();

		Engine.Step();
		Assert.Same(cursor.handTexture, GUI.drawn.Single().Value);
		// The hand icon is 60 px square and centred on the 1920 by 1080 screen, at 960 − 30 = 930
		// and 540 − 30 = 510. The point icon below is 20 px, giving 950 and 530.
		Assert.Equal(new Rect(930, 510, 60, 60), GUI.drawn.Single().Key);
		crate.rigidbody.isKinematic = true;
		Engine.Step();
		Assert.Same(cursor.blockedTexture, GUI.drawn.Single().Value);
		crate.rigidbody.isKinematic = false;
		// Turned to face away, the hands see nothing to grab and show the point icon.
		hands.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
		Engine.Step();
		Assert.Same(cursor.pointTexture, GUI.drawn.Single().Value);
		Assert.Equal(new Rect(950, 530, 20, 20), GUI.drawn.Single().Key);
		hands.transform.localRotation = Quaternion.identity;
		Engine.Step();
		// Once the crate is held, no cursor is drawn at all.
		Press(KeyCode.Mouse0);
		Assert.Empty(GUI.drawn);
	}
}
