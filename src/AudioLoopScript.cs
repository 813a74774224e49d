using UnityEngine;

public class AudioLoopScript : MonoBehaviour {

	public AudioSource source;
	public float loopTime;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Once playback passes loopTime seconds, jump back to the start so the clip loops at that
		// point instead of at its end.
		if (source.time > loopTime)
			source.time = 0;
	}
}
