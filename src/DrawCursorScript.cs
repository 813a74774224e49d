/*
 * Draws one of three cursor images at the screen centre, chosen from the grab state that
 * ResizeScript exposes. Each image is centred by shifting it left and up by half its pixel size. A
 * grab is possible takes priority. If nothing can be grabbed but a grab is in progress, no cursor
 * is drawn.
 */
using UnityEngine;

public class DrawCursorScript : MonoBehaviour {

	public Texture pointTexture;
	public Texture handTexture;
	public Texture blockedTexture;
	public ResizeScript resizescript;
	
	private int point_texture_size = 20;
	private int hand_texture_size = 60;
	private int blocked_texture_size = 60;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnGUI()
	{
		if (resizescript.can_player_grab)
		{	//draw holding object
			GUI.DrawTexture(new Rect(Screen.width / 2f - hand_texture_size / 2f, Screen.height / 2f - hand_texture_size / 2f, 
							hand_texture_size, hand_texture_size), handTexture);
		} 
		else if (!resizescript.is_grabbing && !resizescript.target_object_blocked)
		{	//draw pointing object
			GUI.DrawTexture(new Rect(Screen.width / 2f - point_texture_size / 2f, Screen.height / 2f - point_texture_size / 2f, 
							point_texture_size, point_texture_size), pointTexture);
		}
		else if (!resizescript.is_grabbing && resizescript.target_object_blocked)
		{	//draw object blocked
			GUI.DrawTexture(new Rect(Screen.width / 2f - blocked_texture_size / 2f, Screen.height / 2f - blocked_texture_size / 2f, 
							blocked_texture_size, blocked_texture_size), blockedTexture);
		}
		
		
	}
	
}
