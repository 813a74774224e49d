using UnityEngine;

public class PortalTeleportScript : MonoBehaviour {
	
	public GameObject player;
	public GameObject otherPlane;
	static float teleportDist = 0.1f;
	private float timer = 0;
	private float timeMax = 0.1f;
	public bool armed = true;
	private bool triggerOn = true;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate () {
		if (!triggerOn)
		{
			Debug.Log("Time: " + Time.time + "  FixedUpdated");
		}
		// Triggers are ignored for timeMax (0.1 s) after a teleport.
		timer -= Time.deltaTime;
		if (timer < 0)
		{
			triggerOn = true;
		}
	}
	
	void OnTriggerEnter()
	{
		Debug.Log("Entered: " + transform.root.ToString());
	}
	
	void OnTriggerExit()
	{
		Debug.Log("Exited: " + transform.root.ToString());
	}
	
	void OnTriggerStay(Collider other) {
		
		if (!triggerOn) 
			return;
		
		if (other.gameObject != player)
			return;
		
		//calculate dist with the normal
		Vector3 playerPosInNormLocal = player.transform.position - transform.position;
		// Signed distance of the player along the portal normal, which is transform.up.
		float distFromPlane = Vector3.Dot(playerPosInNormLocal, transform.up);
		
		//if the player is outside the plane, return
		if (distFromPlane > teleportDist)
		{
			// Moving more than teleportDist to the up side re-arms the portal. Below, the
			// destination is disarmed, so the arriving player is not sent straight back.
			armed = true;
			return;
		}
		
		//if the player is two planes away or not equipped, return
		if (!armed) 
			return;
		
		
		//if the portal is not equipped and the player has just arrived
		otherPlane.GetComponent<PortalTeleportScript>().armed = false;
		
		//far away from the player
		//other portal not triggered
		transform.root.rigidbody.isKinematic = true;
		

		
		//for applying adjusting the player's changes accordingly
		
		//1. calculate the magnitude, quaternion
		float extraDist = Mathf.Abs(distFromPlane);
		// Size change from the root x scales. A destination root twice the source's doubles the
		// player, speeds, jumps and gravity.
		float localScaleRatio = otherPlane.transform.root.localScale.x / transform.root.localScale.x;
		
		Debug.Log("NAME: " + transform.root.ToString() + "  TIME:" + Time.time + "otherPlanePos:" + otherPlane.transform.position + " , extra:" + extraDist * otherPlane.transform.up * localScaleRatio);
		
		
		player.transform.localScale = player.transform.localScale * localScaleRatio;
		
		//2. calculate the quaternion
		
		//2-1. change matrices
		Matrix4x4 toLocal = transform.worldToLocalMatrix;
		// Local to this portal, a 180° turn about local z, then out through the other portal, as
		// in PortalCameraScript.
		Matrix4x4 toWorld = otherPlane.transform.localToWorldMatrix;
		// The portal positions turn direction vectors into points and back for
		// changePortalSpaceVec.
		Vector3 planePos = transform.position;
		Vector3 otherPlanePos = otherPlane.transform.position;
		
		//2-2. calc pos
		player.transform.position = changePortalSpacePos(toLocal, toWorld, player.transform.position);
		
		//2-3. calc quat
		Vector3 qResult = changePortalSpaceVec(toLocal, toWorld, planePos, otherPlanePos, player.transform.forward);
		// Only the direction is kept, since forward is normalized.
		player.transform.forward = qResult;
		
		FPSInputController fpsCont = player.GetComponent<FPSInputController>();
		//just adjust the crouch amout, the characterMotor already uses that adjustment
		fpsCont.crouchAmount = fpsCont.crouchAmount * localScaleRatio;
		// Speeds scale with size so movement feels the same relative to the player.
		fpsCont.runSpeed = fpsCont.runSpeed * localScaleRatio;
		fpsCont.walkSpeed = fpsCont.walkSpeed * localScaleRatio;
		
		CharacterMotor charMotor = player.GetComponent<CharacterMotor>();
		charMotor.jumping.baseHeight = charMotor.jumping.baseHeight * localScaleRatio;
		charMotor.jumping.extraHeight = charMotor.jumping.extraHeight * localScaleRatio;
		// Gravity and fall limits scale too, so jumps and falls keep their proportions.
		charMotor.movement.gravity = charMotor.movement.gravity * localScaleRatio;
		charMotor.movement.maxFallSpeed = charMotor.movement.maxFallSpeed * localScaleRatio;
		charMotor.movement.maxGroundAcceleration = charMotor.movement.maxGroundAcceleration * localScaleRatio;
		charMotor.movement.maxAirAcceleration = charMotor.movement.maxAirAcceleration * localScaleRatio;
		// Velocities are carried through the portal and leave it turned like the player.
		charMotor.movement.velocity = changePortalSpaceVec(toLocal, toWorld, planePos, otherPlanePos, charMotor.movement.velocity);
		charMotor.movement.frameVelocity = changePortalSpaceVec(toLocal, toWorld, planePos, otherPlanePos, charMotor.movement.frameVelocity);
		
		ResizeScript res = player.GetComponentInChildren<ResizeScript>();
		// The grab reach scales with the player.
		res.setGrabDistance(res.getGrabDistance() * localScaleRatio);
		
		
		//timer is on
		triggerOn = false;
		// Starts the cooldown checked in FixedUpdate and OnTriggerStay.
		timer = timeMax;
		
	}
	
	/// <summary>
	/// Maps a point into this portal's space, turns it 180° about local z, and maps it out through
	/// toWorld.
	/// </summary>
	Vector3 changePortalSpacePos(Matrix4x4 toLocal, Matrix4x4 toWorld, Vector3 vec) {
		Vector3 localVec = toLocal.MultiplyPoint3x4(vec);
		localVec.y = -localVec.y;
		localVec.x = -localVec.x;
		return toWorld.MultiplyPoint3x4(localVec);
	}
	
	/// <summary>
	/// Same mapping for a direction. pos1 and pos2 are added and removed so the point transforms'
	/// translation cancels.
	/// </summary>
	Vector3 changePortalSpaceVec(Matrix4x4 toLocal, Matrix4x4 toWorld, Vector3 pos1, Vector3 pos2, Vector3 vec)
	{
		Vector3 localVec = toLocal.MultiplyPoint3x4(vec + pos1);
		localVec.y = -localVec.y;
		localVec.x = -localVec.x;
		return toWorld.MultiplyPoint3x4(localVec) - pos2;
	}
}
