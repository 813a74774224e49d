using UnityEngine;

public class TargetDepthScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Needs a camera here; with an empty tag, every object uses this shader.
        camera.SetReplacementShader(Shader.Find("Custom/RenderTargetDepth"), string.Empty);
    }
	
	// Update is called once per frame
	void Update () {
	}
}
