/*
 * Renders this camera into a screen-sized texture shown on displayPlane's material. Each frame,
 * the viewer's position is moved into displayPlane's local space and turned 180 degrees about
 * local z by negating x and y. It is then mapped out through pivotPlane, so this camera sees what
 * lies behind the pivot plane.
 */
using UnityEngine;

public class PortalCameraScript : MonoBehaviour {

	private RenderTexture RT;
	private Material displayMat;
	public GameObject displayPlane;
	public GameObject pivotPlane;
	public GameObject cameraObject;
	public Shader shader;
	
	// Use this for initialization
	void Start () {
		RT = new RenderTexture(Screen.width, Screen.height, 1);
		camera.targetTexture = RT;
		displayMat = displayPlane.renderer.material;
		displayMat.SetTexture("_MainTex", RT);
	}
	
	// Update is called once per frame
	void Update () {
		
		
		Matrix4x4 toLocalDP = displayPlane.transform.worldToLocalMatrix;
		Vector3 posInLocalDP = toLocalDP.MultiplyPoint3x4(cameraObject.transform.position);
		// The direction is carried as a point offset from the plane's position. Subtracting
		// pivotPlane's position afterward cancels the translation and leaves only the rotated, and
		// possibly scaled, direction.
		Vector3 forwardInLocalDP = toLocalDP.MultiplyPoint3x4(cameraObject.transform.forward + displayPlane.transform.position);
		
		posInLocalDP.y = -posInLocalDP.y;
		posInLocalDP.x = -posInLocalDP.x;
		
		forwardInLocalDP.y = -forwardInLocalDP.y;
		forwardInLocalDP.x = -forwardInLocalDP.x;
		
		Matrix4x4 toWorldPP = pivotPlane.transform.localToWorldMatrix;
		Vector3 posInWorldPP = toWorldPP.MultiplyPoint3x4(posInLocalDP);
		Vector3 forwardInWorldPP = toWorldPP.MultiplyPoint3x4(forwardInLocalDP) - pivotPlane.transform.position;
		
		transform.position = posInWorldPP;
		transform.forward = Vector3.Normalize(forwardInWorldPP);
	}
}
