using UnityEngine;

public class FallDieScript : MonoBehaviour {
	
	public GameObject player;
	public GUITexture guiTex;
	private float alphaSpeed = 0.4f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject == player)
		{
			// While the player stays inside, the overlay gains 0.4 alpha per second. At full
			// opacity, about 2.5 s from clear, the level reloads.
			Color c = guiTex.color;
			c.a += alphaSpeed * Time.deltaTime;
			guiTex.color = c;
			if (c.a >= 1)
			{
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}
}
