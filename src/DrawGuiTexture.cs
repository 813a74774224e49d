using UnityEngine;

public class DrawGuiTexture : MonoBehaviour {

	public Texture img;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Stretches img over the whole screen on every GUI pass.
	/// </summary>
	void OnGUI()
	{
		//draw the image
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), img);
	}
}
