/*
 * Bobs the object along world z by up to 0.05 around its starting depth. Each instance uses a
 * random phase in 0..π and a random rate in 0..3, so the blocks move out of step.
 */
using UnityEngine;

public class LetterBlockScript : MonoBehaviour {
	
	private float depthDiff = 0.05f;
	private float depthFreq;
	private float orgZ;
	private float startT;
	private float freqRatio;
	
	// Use this for initialization
	void Start () {
		orgZ = transform.position.z;
		startT = Random.Range(0, Mathf.PI);
		freqRatio = Random.Range(0f, 3f);
	}
	
	// Update is called once per frame
	void Update () {
		float zDiff = depthDiff * Mathf.Sin(Time.time * freqRatio + startT);
		transform.position = new Vector3(transform.position.x, transform.position.y, orgZ + zDiff);
	}
}
