/*
 * Springs a trap once this object is seen directly. While unseen, a visible renderer triggers a
 * camera ray toward the parent, and has_been_seen is set if that ray hits this object. From then
 * on, each frame enables the trap wall's renderer and collider. Once the camera's forward lies
 * within 120 degrees of its parent's negative up axis, the target is destroyed and action_is_done
 * stops all further work.
 */
using UnityEngine;

public class VisionTrap : MonoBehaviour {
 
    public bool has_been_seen;

    public Camera camera;

    public GameObject target;
    public GameObject trap_wall;

    private bool action_is_done= false;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if (action_is_done) {
            return;
        }

        if (has_been_seen) {
            trap_wall.renderer.enabled = true;
            trap_wall.collider.enabled = true;

            Vector3 playerForward = -camera.transform.parent.transform.up;
            Vector3 camForward = camera.transform.forward;
            if (Vector3.Angle(playerForward, camForward) < 120f) {
                Destroy(target);
                action_is_done= true;
            }

        } else {
            if (renderer.isVisible) {
                Vector3 rayPos = camera.transform.position;
                Vector3 rayDir = transform.parent.transform.position - rayPos;
                Ray ray = new Ray(rayPos, rayDir);
                RaycastHit hit = new RaycastHit();
                // The range reaches 1 unit past the parent's position, and the first collider hit
                // must be this object itself.
                if (Physics.Raycast(ray, out hit, rayDir.magnitude+1f)
                    && hit.collider.gameObject.GetInstanceID() == transform.gameObject.GetInstanceID()) {
                        has_been_seen= true;
                }
                if (hit.collider != null) {
                    Debug.Log(hit.collider.gameObject.ToString()+"," + transform.parent.GetInstanceID());
                }
                Debug.DrawRay(rayPos, rayDir);
            }
        }
    }
}
