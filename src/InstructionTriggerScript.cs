/*
 * Shows a pair of instruction images, left and right of the screen centre, once the player touches
 * this trigger. Triggering one hides the other instruction scripts under the same root. With
 * dontReshowOnLoad, the first instance survives scene loads and later copies in that level remove
 * themselves. The persisted object destroys itself when a different level is loaded.
 */
using UnityEngine;

public class InstructionTriggerScript : MonoBehaviour {
	
	private const float startTime = 1.1f;
	private const float maxTime = 10;
	
	public GameObject player;
	public Texture leftImage;
	public Texture rightImage;
	
	private float imgWidth;
	private float imgHeight;
	private float distFromCenter;
	
	private Rect leftPos;
	private Rect rightPos;
	
	private float curTime;
	private bool hasTriggered;
	private bool hasExited;
	public bool toShow;
	
	public bool dontReshowOnLoad;
	private int myLevel;
	
	private static InstructionTriggerScript originalScript;
	
	
	// Use this for initialization
	void Start () {
		
		//big images
		imgWidth = Screen.width / 3.636f;
		imgHeight = Screen.height / 2.8f;
		// For a 1920x1080 screen the images are 528 by about 386 pixels; the left one starts at x
		// 36 and the right one at x 1356, mirrored around the centre.
		distFromCenter = Screen.width / 4.848f;
		
		Vector2 center = new Vector2(Screen.width/2f, Screen.height/2f);
		
		leftPos = new Rect(center.x - distFromCenter - imgWidth, center.y - imgHeight/2, imgWidth, imgHeight);
		rightPos = new Rect(center.x + distFromCenter, center.y - imgHeight/2, imgWidth, imgHeight);
		
		/// for not redrawing on new load
		if (dontReshowOnLoad){
		
			// The static reference outlives scene loads, so the first instance keeps this role
			// until another level loads.
			if (originalScript == null || originalScript.myLevel != Application.loadedLevel)
			{
				originalScript = this;
			}
			else
			{
				// A later copy in the same level hides the surviving instance's images and removes
				// itself, so the pair is not shown again.
				originalScript.toShow = false;
				DestroyImmediate(gameObject);
				return;
			}
		
			DontDestroyOnLoad(gameObject);
			myLevel = Application.loadedLevel;
		}


	}
	
	
	// Update is called once per frame
	void Update () {
		if (leftImage == null && rightImage == null) {
			Debug.LogError("Both GUI Instruction IMAGES are null");	
		}
		
		if (hasTriggered) {
			curTime += Time.deltaTime;
		}
		
		// The persisted object destroys itself as soon as another level is active.
		if (dontReshowOnLoad && myLevel != Application.loadedLevel)
		{
			DestroyObject(gameObject);
		}
	}
	
	void OnTriggerStay(Collider other){
		if (other.gameObject == player && !hasTriggered) {
			// Clearing every sibling's flag first makes the newest trigger the only one drawn.
			InstructionTriggerScript[] allScripts = gameObject.transform.root.GetComponentsInChildren<InstructionTriggerScript>();
			foreach (InstructionTriggerScript s in allScripts) {
				s.toShow = false;	
			}
			toShow = true;
			hasTriggered = true;	
		}
	}
	
	void OnTriggerExit(){
		hasExited = true;
	}
	
	void OnGUI() {
		// Nothing is drawn in the first 1.1 seconds after a level loads.
		if (Time.timeSinceLevelLoad < startTime) {
			return;
		}
		
		// The images stay up until more than 10 seconds have passed since the trigger and an exit
		// has been seen.
		if (curTime > maxTime && hasExited) {
			return;
		}
		
		//not special compensation made for overlap
		if (hasTriggered && toShow) {
			if (leftImage != null) {
				GUI.DrawTexture(leftPos, leftImage);
			}
			if (rightImage != null) {
				GUI.DrawTexture(rightPos, rightImage);
			}
		}
	}
}
