/*
 * Renders this camera into a screen-sized texture, with every object drawn by the given shader,
 * since an empty tag replaces all shaders. It then hands that texture and an outline radius of
 * 0.003 to the overlay material.
 */
using UnityEngine;

public class OutlinerCamera : MonoBehaviour {
	
	
	public Shader pureWhiteShader;
	private RenderTexture RT;
	public Material DrawOverlayOutlineMat;
	
	
	private float outlineDist = 0.003f;
	
	// Use this for initialization
	void Start () {
		camera.SetReplacementShader(pureWhiteShader, string.Empty);
		RT = new RenderTexture(Screen.width, Screen.height, 1);
		camera.targetTexture = RT;
		
		DrawOverlayOutlineMat.SetTexture("_RenderTex", RT);
		DrawOverlayOutlineMat.SetFloat("_Radius", outlineDist);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
