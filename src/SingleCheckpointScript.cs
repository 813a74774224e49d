using UnityEngine;

public class SingleCheckpointScript : MonoBehaviour {
    static private GameObject firstInstance;
    public GameObject player;

    static private bool hasReached= false;

    private int myLevel;

    // Use this for initialization
    void Start () {
	    // Persists across loads; only the first instance of a level survives, and later copies
	    // destroy themselves.
	    DontDestroyOnLoad(gameObject);
        if (firstInstance == null || firstInstance.GetComponent<SingleCheckpointScript>().myLevel != Application.loadedLevel) {
            firstInstance = this.gameObject;
            hasReached = false;
        } else {
            DestroyImmediate(gameObject);
        }
        myLevel= Application.loadedLevel;
    }
	
	// Update is called once per frame
	void Update () {
        // Removes itself once a different level is loaded.
        if (myLevel != Application.loadedLevel) {
            DestroyImmediate(gameObject);
            return;
	    }

        // Respawn player if they are dead
	    if (player == null)	{
            // A null player means it was destroyed; the replacement moves here only once this
            // checkpoint was reached.
            player = GameObject.Find("Player");
            if (hasReached) {
                player.transform.position = transform.position;
                player.transform.forward = transform.forward;
            }
        }

	}

    void OnTriggerEnter(Collider other) {

        if (other.gameObject == player) {
            hasReached = true;
        }
    }
}
