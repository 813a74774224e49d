using UnityEngine;

public class GuiTriggerScript : MonoBehaviour {

	//GUI text left is the box that should trigger the text to show up
	//target is usually the FPS Capsule which resizes
	public GameObject trigger_box;
	public GameObject target;
	
	private int height_large;
	private int height_small;
	private int left_x;
	private int right_x;
	
	//these are all offsets
	public int left_x_offset = -340;
	public int right_x_offset = 150;
	public int right_small_offset = 125;
	public int height_large_offset = -20;
	public int height_small_offset = 17;
	
	private GUIStyle style_large = new GUIStyle();
	private GUIStyle style_small = new GUIStyle();
	
	public string left_large_str = "Left Click";
	public string left_small_str = "to Grab";
	public string right_large_str = "Right Click";
	public string right_small_str = "to Drop";
	
	private bool showMsg;
	private bool already_triggered;
	private float time_count;
	public float MAX_TIME = 8;
		
	// Use this for initialization
	void Start () {
		style_large.fontSize = 40;
		style_small.fontSize = 20;
		// Positions are computed once from the screen size at start and do not follow later
		// resolution changes.
		height_large = Screen.height / 2 + height_large_offset; // got these values by tests
		height_small = Screen.height / 2 + height_small_offset;
		left_x = Screen.width / 2 + left_x_offset;
		right_x = Screen.width / 2 + right_x_offset;
	}
	
	// Update is called once per frame
	void Update () {
		
		// The test runs only until the first hit, so the message appears at most once per
		// instance.
		if (!already_triggered)
		{
			// Bounds are read with the collider enabled.
			trigger_box.collider.enabled = true;
			if (trigger_box.collider.bounds.Contains(target.transform.position)){
				Debug.Log("printed");
				showMsg = true;
				already_triggered = true;
			}
			// Switched off again so the box takes no part in physics between checks.
			trigger_box.collider.enabled = false;
			Debug.DrawLine(trigger_box.transform.position, target.transform.position);
		}
		
		//if has already shown up ==> when time is reached ==> remove it
		if (showMsg){
			// Hide after MAX_TIME seconds. already_triggered stays true, so the message never
			// returns.
			if (time_count > MAX_TIME){
				showMsg = false;
				time_count = 0;
			}
			time_count += Time.deltaTime;
		}
		
	}
	
	/// <summary>
	/// Left and right pairs, each a large line above a small one. The right small line is shifted
	/// further by right_small_offset.
	/// </summary>
	void OnGUI () {
		if (showMsg){	
			//left-upper
			GUI.Label (new Rect (left_x,height_large, 400, 200), left_large_str ,style_large);
			//left-lower
			GUI.Label (new Rect (left_x,height_small, 400, 200), left_small_str ,style_small);
			//right_upper
			GUI.Label (new Rect (right_x,height_large, 400, 200), right_large_str ,style_large);
			//right-lower
			GUI.Label (new Rect (right_x + right_small_offset, height_small, 400, 200), right_small_str ,style_small);
		}
	}
	
}
