// Stand-ins for the Standard Assets scripts (not those scripts): the members the game's scripts
// use, with plain defaults.
using UnityEngine;

public class FPSInputController : MonoBehaviour
{
	public float crouchAmount = 0.5f;
	public float runSpeed = 10;
	public float walkSpeed = 6;
}

public class CharacterMotor : MonoBehaviour
{
	public class CharacterMotorMovement
	{
		public float gravity = 10, maxFallSpeed = 20, maxGroundAcceleration = 30, maxAirAcceleration = 20;
		public Vector3 velocity, frameVelocity;
	}

	public class CharacterMotorJumping
	{
		public float baseHeight = 1, extraHeight = 4.1f;
	}

	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();
}

public class Vignetting : MonoBehaviour
{
	public float chromaticAberration;
}
