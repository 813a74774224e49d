using UnityEngine;

public class GeneralDepthScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // With an empty tag, every object renders with this shader.
        camera.SetReplacementShader(Shader.Find("Custom/RenderGeneralDepth"), string.Empty);
    }
	
	// Update is called once per frame
	void Update () {
	}
}
