using UnityEngine;

/// <summary>
/// Sits on the player's camera. Grabs the object in front of it within reach, keeps it on the
/// camera's forward line pushed out to the first surface behind it, and scales it with its distance
/// so it looks the same size from the camera.
/// </summary>
public class ResizeScript : MonoBehaviour {

	public SoundEffectScript sound_effects;
	public float grab_distance = 3;
	
	public bool can_player_grab;
	public bool is_grabbing;
	public bool target_object_blocked;
	
	private GameObject grabbed_object;
	private float grabbed_distance;
	private Vector3 grabbed_scale;
	private float depth_ratio;
	private float hold_distance;
	
	public float getGrabDistance() {
		return grab_distance;
	}
	
	public void setGrabDistance(float distance) {
		grab_distance = distance;
	}
	
	// Update is called once per frame
	void Update () {
		if (is_grabbing)
		{
			hold();
			if (Input.GetMouseButtonDown(1))
			{
				is_grabbing = false;
				grabbed_object = null;
				sound_effects.play_pop_sound_put();
			}
			return;
		}
		
		// Only a root with a rigidbody can be grabbed; a kinematic one is locked.
		RaycastHit hit = new RaycastHit();
		can_player_grab = false;
		target_object_blocked = false;
		if (Physics.Raycast(transform.position, transform.forward, out hit, grab_distance) && hit.transform.root.rigidbody != null)
		{
			target_object_blocked = hit.transform.root.rigidbody.isKinematic;
			can_player_grab = !target_object_blocked;
		}
		
		if (Input.GetMouseButtonDown(0))
		{
			if (can_player_grab)
			{
				grabbed_object = hit.transform.root.gameObject;
				grabbed_distance = Vector3.Distance(transform.position, grabbed_object.transform.position);
				grabbed_scale = grabbed_object.transform.localScale;
				// The part of the object in front of its centre, as a share of its distance.
				depth_ratio = (grabbed_distance - hit.distance) / grabbed_distance;
				hold_distance = grabbed_distance;
				is_grabbing = true;
				can_player_grab = false;
				sound_effects.play_pop_sound_grab();
			}
			else if (target_object_blocked)
			{
				sound_effects.play_denied_sound();
			}
		}
	}
	
	/// <summary>
	/// Moves the held object out until its far side meets the first surface behind it, leaving its
	/// own colliders out of the ray, and scales it in proportion to its distance.
	/// </summary>
	void hold() {
		Collider[] own = grabbed_object.GetComponentsInChildren<Collider>();
		foreach (Collider c in own) c.enabled = false;
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit))
		{
			hold_distance = hit.distance / (1 + depth_ratio);
		}
		foreach (Collider c in own) c.enabled = true;
		
		grabbed_object.transform.position = transform.position + transform.forward * hold_distance;
		grabbed_object.transform.localScale = grabbed_scale * (hold_distance / grabbed_distance);
		grabbed_object.rigidbody.velocity = Vector3.zero;
	}
}
