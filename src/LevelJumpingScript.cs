using UnityEngine;

public class LevelJumpingScript : MonoBehaviour {
	
	private static GameObject firstInstance;
	
	// Use this for initialization
	void Start () {
		// The first instance persists across loads. Later copies remove this component.
		if (firstInstance != null) {
			 DestroyImmediate(this);
		}
		else {
			DontDestroyOnLoad(this);
			firstInstance = gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Keys 0 to 9 load the scene with that build index.
		for (int i = 0; i < 10; ++i)
			if (Input.GetKeyDown((KeyCode) ((int) KeyCode.Alpha0 + i))) {
				Application.LoadLevel(i);
				return;
			}
	}
}
