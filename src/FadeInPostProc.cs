/*
 * Each frame, raises the audio volume by one unit per second and sets the blit material's _Radius
 * to 0.3 times the time since level load to the sixth power. The component disables itself once
 * both values pass 1.
 */
using UnityEngine;

public class FadeInPostProc : MonoBehaviour {

	public Material mat;
	
	private float speed = 0.1f;
	private float offset;
	
	private float audioVolume;
	private float audioUpSpeed = 1.0f;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		audioVolume += Time.deltaTime * audioUpSpeed;
		AudioListener.volume = audioVolume;
		
		// The sixth power keeps the radius near zero at first; it reaches 1 at about 1.22 seconds.
		offset = Mathf.Pow(Time.timeSinceLevelLoad, 6) * 0.3f;
		
		
		
		float widthRatio = Screen.width * 1f / Screen.height;
		mat.SetFloat("_Radius", offset);
		mat.SetFloat("_WidthRatio", widthRatio);
		if (offset > 1 && audioVolume > 1)
			this.enabled = false;
	}
	
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
        Graphics.Blit(source, destination, mat);
    }
}
