/*
 * Checks the moving props: a fan's push and spin, a bobbing letter block, a small flock of birds
 * and a music loop. Body makes a box of scale 3 with a rigidbody for the fan to push. Each test
 * steps the engine and reads velocities, transforms or the audio time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObjectTests : EngineTest
{
	static Rigidbody Body(Vector3 position)
	{
		return Box("Body", position, 3).AddComponent<Rigidbody>();
	}

	[Fact]
	public void FanPushGrowsWithItsRootScale()
	{
		var fan = Make("Fan", Vector3.zero).AddComponent<FanBlowingScript>();
		var near = Body(new Vector3(0, 0, 2));
		Engine.Step();
		// A body 2 units ahead gains 0.2 along z in one step and nothing sideways.
		Assert.Equal(0.2f, near.velocity.z, 3);
		Assert.Equal(0, near.velocity.x, 3);

		Object.DestroyImmediate(near.gameObject);
		var far = Body(new Vector3(0, 0, 4));
		Engine.Step();
		// At 4 units the body gets nothing until the fan's scale doubles, then 0.8. So at twice
		// the scale, the reach extends and the push at twice the distance is four times larger.
		Assert.Equal(0, far.velocity.z);
		fan.transform.localScale = Vector3.one * 2;
		Engine.Step();
		Assert.Equal(0.8f, far.velocity.z, 3);
	}

	[Fact]
	public void FanSpinsAboutItsForwardAxis()
	{
		var fan = Make("Fan", Vector3.zero);
		fan.transform.forward = Vector3.right;
		fan.AddComponent<FanSpinner>();
		Vector3 up = fan.transform.up;
		Engine.Step();
		Near(Vector3.right, fan.transform.forward);
		// One step turns the fan 20° about its forward axis, which stays on +x.
		Assert.Equal(20, Vector3.Angle(up, fan.transform.up), 2);
	}

	[Fact]
	public void LetterBlockBobsAlongZ()
	{
		var block = Make("Letter", new Vector3(1, 2, 3)).AddComponent<LetterBlockScript>();
		float furthest = 0;
		for (int i = 0; i < 200; i++)
		{
			Engine.Step();
			Assert.Equal(new Vector2(1, 2), new Vector2(block.transform.position.x, block.transform.position.y));
			furthest = Mathf.Max(furthest, Mathf.Abs(block.transform.position.z - 3));
		}
		// Over 200 steps x and y stay fixed, while z moves a little but never more than 0.05 from
		// its start.
		Assert.InRange(furthest, 1e-4f, 0.05f);
	}

	[Fact]
	public void BirdsFollowTheLeaderApartAndTheLeaderWanders()
	{
		var flock = Make("Flock", Vector3.zero).transform;
		var birds = new[] { new Vector3(50, 0, 0), new Vector3(0, 0, 20), new Vector3(20, 0, 0), new Vector3(21, 0, 0) }
			.Select(p => Make("Bird", p, flock).AddComponent<BirdScript>()).ToArray();
		// The first bird, at x = 50, is the leader and holds still for the first second. The bird
		// at z = 20 closes on it and faces it, while the two birds only 1 apart at x = 20 and 21
		// move away from each other.
		Wait(1);
		Near(new Vector3(50, 0, 0), birds[0].transform.position);
		Assert.True(Vector3.Distance(birds[1].transform.position, birds[0].transform.position) < Vector3.Distance(new Vector3(0, 0, 20), birds[0].transform.position) - 1);
		Assert.True(Vector3.Dot(birds[1].transform.forward, birds[0].transform.position - birds[1].transform.position) > 0);
		Assert.True(birds[2].transform.position.x < 20 && birds[3].transform.position.x > 21);
		for (int i = 0; i < 250; i++)
		{
			Engine.Step();
			// Every bird's speed stays within 0.3 for 250 steps, by which time the leader has
			// begun to wander. Its velocity then holds unchanged from one step to the next.
			Assert.All(birds, b => Assert.InRange(b.curVel.magnitude, 0, 0.3001f));
		}
		Assert.True(birds[0].transform.position.x < 50);
		var leaderVel = birds[0].curVel;
		Engine.Step();
		Assert.Equal(leaderVel, birds[0].curVel);
	}

	[Fact]
	public void AudioLoopsBackAtLoopTime()
	{
		var loop = Make("Music", Vector3.zero).AddComponent<AudioLoopScript>();
		loop.source = loop.gameObject.AddComponent<AudioSource>();
		loop.loopTime = 0.5f;
		loop.source.Play();
		Wait(0.4f);
		Assert.InRange(loop.source.time, 0.35f, 0.45f);
		Wait(0.2f);
		// With loopTime at 0.5 s, the playback time is near 0.4 at 0.4 s and back under 0.1 at 0.6
		// s.
		Assert.InRange(loop.source.time, 0, 0.1f);
	}
}
