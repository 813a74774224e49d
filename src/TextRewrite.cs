/*
 * Cycles a TextMesh through the text and size arrays each time it leaves view behind the sibling
 * named Cube. Update remembers whether the renderer was visible. On the first hidden frame, a
 * camera ray aimed at this object that hits the cube advances index, wrapping at text.Length.
 */
using UnityEngine;

public class TextRewrite : MonoBehaviour {

    public string[] text = new string[2];
    public int[] size = new int[2];

    private int index;
    public bool last_is_visible= false;
    public Camera camera;
    private GameObject cube;

    // Use this for initialization
    void Start () {
        cube= transform.parent.FindChild("Cube").gameObject;
    }
	
	// Update is called once per frame
	void Update () {
        if (renderer.isVisible) {
            last_is_visible= true;
        } else {
            Vector3 rayPos = camera.transform.position;
            Vector3 rayDir = transform.position - rayPos;
            Ray ray = new Ray(rayPos, rayDir);
            RaycastHit hit = new RaycastHit();
            if (last_is_visible && Physics.Raycast(ray, out hit, rayDir.magnitude+1f)
                && hit.collider.gameObject.GetInstanceID() == cube.GetInstanceID()) {
    		    // size must have at least as many entries as text, or indexing it fails.
    		    index = (index + 1) % text.Length;
                transform.GetComponent<TextMesh>().text = text[index];
                transform.GetComponent<TextMesh>().fontSize = size[index];
            }
            last_is_visible= false;
        }
    }
}
