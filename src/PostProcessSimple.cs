using UnityEngine;

public class PostProcessSimple : MonoBehaviour {

    public Material mat;

    private float offset= 0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        mat.SetFloat("_UOffset", offset);
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination) {
        // The whole camera image passes through mat, which must be assigned.
        Graphics.Blit(source, destination, mat);
    }

}
