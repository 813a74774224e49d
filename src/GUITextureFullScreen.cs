using UnityEngine;

public class GuiTextureFullScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The inset spans one screen on each side of the texture's position, so the overlay covers
		// the screen wherever it is anchored.
		guiTexture.pixelInset = new Rect(-Screen.width, -Screen.height, Screen.width * 2, Screen.height * 2);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
