using UnityEngine;

public class PostProcessCamera : MonoBehaviour {
	
	
	public Material mat;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Draws the whole camera image through mat. DoorTrigger enables this when the door is entered.
	/// </summary>
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
        Graphics.Blit(source, destination, mat);
    }
}
