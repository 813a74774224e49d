/*
 * Holds three audio sources set from outside and gives other scripts one public method per source
 * that starts it with Play.
 */
using UnityEngine;

public class SoundEffectScript : MonoBehaviour {

    public AudioSource grab_sound;
    public AudioSource pop_sound;
    public AudioSource denied_sound;

	// Use this for initialization
	void Start () {
	
	}

    public void play_pop_sound_grab() {
        grab_sound.Play();
    }

    public void play_pop_sound_put() {
        pop_sound.Play();
    }

    public void play_denied_sound() {
        denied_sound.Play();
    }

    public void play_drop_sound() {
         
    }

	// Update is called once per frame
	void Update () {
	
	}

    
}
