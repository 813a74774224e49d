/*
 * Once the player enters this trigger, it fades the whole audio volume from 1 to 0 over
 * timeCountMax seconds and then loads the next level. It also hides every instruction image and
 * turns on the player's PostProcessCamera child.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour {
	
	private const float timeCountMax = 1; 
	
	public GameObject player;
	private bool hasEntered;
	private float timeCount = timeCountMax;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (hasEntered) {
			timeCount -= Time.deltaTime;
			AudioListener.volume = timeCount/timeCountMax;
		}
		if (timeCount < 0) {
			// The modulo wraps from the last level back to level 0.
			Application.LoadLevel((Application.loadedLevel + 1) % Application.levelCount);	
		}
	
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject == player) {
						// Instruction images are hidden only on the first entry.
						if (!hasEntered) {
								InstructionTriggerScript[] others = FindObjectsOfType(typeof(InstructionTriggerScript)) as InstructionTriggerScript[];
								foreach (InstructionTriggerScript s in others) {
										s.toShow = false;	
								}
						}
						hasEntered = true;
						player.GetComponentInChildren<PostProcessCamera>().enabled = true;
				}
	}
}
