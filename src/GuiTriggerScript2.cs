using UnityEngine;

public class GuiTriggerScript2 : MonoBehaviour {

	//GUI text left is the box that should trigger the text to show up
	//target is usually the FPS Capsule which resizes
	public GameObject trigger_box;
	public GameObject target;
	
	private int height_large;
	private int height_small;
	private int left_x;
	private int right_x;
	
	private GUIStyle style_large = new GUIStyle();
	private GUIStyle style_small = new GUIStyle();
	
	private bool showMsg;
	private bool already_triggered;
	private float time_count;
	private float MAX_TIME = 4;
		
	// Use this for initialization
	void Start () {
		style_large.fontSize = 40;
		style_small.fontSize = 20;
		// Same layout as GuiTriggerScript, but with fixed offsets. height_small works out to
		// Screen.height / 2 + 17.
		height_large = Screen.height / 2 - 20; // got these values by tests
		height_small = height_large + 37;
		left_x = Screen.width / 2 - 340;
		right_x = Screen.width / 2 + 150;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!already_triggered)
		{
			// The collider is enabled only while its bounds are tested, then switched off again.
			trigger_box.collider.enabled = true;
			if (trigger_box.collider.bounds.Contains(target.transform.position)){
				Debug.Log("printed");
				showMsg = true;
				already_triggered = true;
			}
			trigger_box.collider.enabled = false;
			Debug.DrawLine(trigger_box.transform.position, target.transform.position);
		}
		
		//if has already shown up ==> when time is reached ==> remove it
		if (showMsg){
			// The message shows for MAX_TIME (4) seconds once triggered. It cannot reappear,
			// because already_triggered stays set.
			if (time_count > MAX_TIME){
				showMsg = false;
				time_count = 0;
			}
			time_count += Time.deltaTime;
		}
	}
	
	void OnGUI () {
		if (showMsg){	
			//left-upper
			GUI.Label (new Rect (left_x, height_large, 400, 200), "WASD Keys" ,style_large);
			//left-lower
			GUI.Label (new Rect (left_x + 2, height_small, 400, 200), "to Move",style_small);
			//right_upper
			GUI.Label (new Rect (right_x, height_large, 400, 200), "Use Mouse" ,style_large);
			//right-lower
			GUI.Label (new Rect (right_x + 135, height_small, 400, 200), "to Look",style_small);
		}
	}
	
}
