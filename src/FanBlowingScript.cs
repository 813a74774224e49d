using UnityEngine;

public class FanBlowingScript : MonoBehaviour {

	public float starting_force = 50;   //the force of the blowing
	
	private float starting_scale;
	private float starting_radius = 0.6f; //the radius of the blowing cross section, not the root or end of the blow object
	private float starting_distance = 1.5f; //the length of the beam
	private float rays_per_frame = 10; //the number of rays used to represent the blowing
	
	private Vector3 temp_pos;
	
	// Use this for initialization
	void Start () {
	   // The root's x scale at start is the reference, so scaling is treated as uniform.
	   starting_scale = transform.root.localScale.x;
	}

	void FixedUpdate () {
	
		float scale_ratio = transform.root.localScale.x / starting_scale;
		// Force follows the cross-section area, radius and reach scale linearly. At double size:
		// 4x force, 2x radius, 2x beam length.
		float force = starting_force * Time.deltaTime * Mathf.Pow(scale_ratio, 2);
		float radius = starting_radius * scale_ratio;
		float distance = starting_distance * scale_ratio; //proportional to length == linear ratio, 
		
		RaycastHit hit = new RaycastHit();
		
		// Rays start at random points in a square of side 2*radius. A body hit by several rays
		// gets several pushes in one step.
		for (int i = 0; i < rays_per_frame; i++){
			//create a beam of forces
			temp_pos = transform.position + Random.Range(-radius, radius) * transform.up + Random.Range(-radius, radius) * transform.right;
			if (Physics.Raycast(temp_pos, transform.forward, out hit, distance)){
				//if encountered an object
				Rigidbody temp_rigidbody = hit.collider.rigidbody;
				if (temp_rigidbody != null){
					//if it is a rigidbody
					temp_rigidbody.AddForceAtPosition(force * transform.forward, hit.point);
				}
			}
		}
	}
}
