using UnityEngine;

public class MakeInvisibleScript : MonoBehaviour {
    public GameObject target_to_make_invis;
    public GameObject triggerer;

    public bool action_done= false;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only the triggerer's first contact acts: it sets action_done, so a later touch does nothing.
    /// </summary>
    void OnCollisionStay(Collision other) {
        if (action_done) {
            return;
        }
        Debug.Log(other.gameObject.GetInstanceID() + ", "+ triggerer.GetInstanceID());
        if (other.gameObject.GetInstanceID() == triggerer.GetInstanceID()) {
            make_invisible(target_to_make_invis);
            action_done= true;
        }
    }

    /// <summary>
    /// Hides the renderers of obj and all its descendants; colliders stay active.
    /// </summary>
    void make_invisible(GameObject obj) {
        Debug.Log("ya");
        if (obj.renderer != null) {
            obj.renderer.enabled= false;
        }

        if (obj.transform.childCount <= 0) {
            return;
        }

        foreach (Transform tr in obj.transform) {
            make_invisible(tr.gameObject);
        }
    }
}
