/*
 * Runs the menu screen effect. A shader circle follows the hidden mouse cursor, its radius pulses,
 * and the chromatic aberration on the Vignetting component swings back and forth. While the mouse
 * ray hits a menu object the circle shrinks. Clicking an object whose root is named Start, Credits
 * or Leave starts a two-phase transition: the circle closes past zero, the black multiplier drops,
 * then the circle opens wide. Only after that does the chosen action run. Credits are drawn by
 * OnGUI and scroll upward until they finish or Escape is pressed.
 */
using UnityEngine;

public class CircleInvertController : MonoBehaviour {

	private float minBaseRadius = 0.04f;
	private float maxBaseRadius = 0.2f;
	private float radiusDeviation = 0.01f;
	private float deviationCycleTime = 3;
	
	private float minChrome = 3;
	private float maxChrome = 15;
	private float cycleTime = 2;
	
	private float lerpPerSec = 6;
	private float scrollSpeed = 80;
	
	private float radius = 0.2f;
	private float baseRadius = 0.2f;	
	
	private Vignetting vignetteScript;
	private float chromeMid;
	private float chromeRange;
	
	private string currentState = "Main";
	
	public Material mat;
	
	private bool inTransition = false;
	private bool transitionPart1 = true;
	
	public Texture creditsTex;
	private float creditsWidth;
	private float creditsHeight;
	private float creditsY;
	private float creditsYMax;

	// Use this for initialization
	void Start () {
		
		Screen.showCursor = false;
		mat.SetFloat("_BlackMult", 1);
		
		 // With 3 and 15 this gives chromeRange 6 and chromeMid 9, so the sine in Update keeps the
		 // aberration between 3 and 15.
		 chromeRange = (maxChrome - minChrome) / 2;
		 chromeMid = minChrome + chromeRange;
		
		vignetteScript = (Vignetting) GetComponent(typeof(Vignetting));
		
		// On a 1920-pixel-wide screen the credits are about 835 wide and 4174 tall; creditsYMax is
		// about 2087, so scrolling ends once half the texture has passed above the top.
		creditsWidth = Screen.width / 2.3f;
		creditsHeight = creditsWidth * 5;
		creditsYMax = creditsHeight * 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		
		vignetteScript.chromaticAberration = Mathf.Sin (Time.time * Mathf.PI * 2 / cycleTime) * chromeRange + chromeMid; 
		// Mouse position is divided by screen size, giving the shader a 0..1 centre.
		mat.SetVector("_Center", new Vector4((Input.mousePosition.x / Screen.width), 
				(Input.mousePosition.y / Screen.height), 0, 0));
			
			
		// Adds a sine wobble of at most radiusDeviation on top of baseRadius, which the code below
		// eases toward its targets.
		radius = baseRadius + Mathf.Sin (Time.time / Mathf.PI * 2 * deviationCycleTime) * radiusDeviation;
		mat.SetFloat("_Radius", radius);
		//calculate and set the width ratio
		float widthRatio = Screen.width * 1f / Screen.height;
		mat.SetFloat("_WidthRatio", widthRatio);
		
		
		Ray r = camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		
		if (inTransition)
		{
			if (transitionPart1)
			{
				// Phase one closes the circle at a tenth of the normal rate; the target -0.1 lies
				// below zero so that the check below is reached.
				baseRadius = Mathf.Lerp(baseRadius, -0.1f, lerpPerSec * Time.deltaTime / 10);
			}
			else
			{
				baseRadius = Mathf.Lerp(baseRadius, 2.0f, lerpPerSec * Time.deltaTime);
			}
			
			// Crossing zero blacks out outside the circle and switches to phase two, which opens
			// the circle toward 2.0.
			if (baseRadius < 0)
			{
				mat.SetFloat("_BlackMult", 0);
				transitionPart1 = false;
				
			}
			
			if (baseRadius >= 1.99f)
			{
				inTransition = false;
			}
			
			// Returning here skips state handling and input until baseRadius reaches 1.99.
			return;
		}
		
		// Resets the phase so the next transition starts by closing again.
		transitionPart1 = true;
		
		if (currentState != "Credits")
		{
			// Holds the credits start at 90% of screen height until Credits is entered, so each
			// viewing scrolls from the same place.
			creditsY = Screen.height * 0.9f;
		}
		
		
		
		//while we are in some other state than "Main"
		if (currentState != "Main")
		{
			//in game mode
			if (currentState == "Start")
			{
				Application.LoadLevel(Application.loadedLevel + 1);
			}
			else if (currentState == "Credits")
			{
				//imagine a rectangle moving up
				//making sure to not represent it while the game is still in fade mode
				creditsY -= Time.deltaTime * scrollSpeed;
				//reset if ESC is pressed
				if (Input.GetKeyDown(KeyCode.Escape) || creditsY < -creditsYMax)
				{
					currentState = "Main";
					// Restores the black multiplier that phase one set to 0.
					mat.SetFloat("_BlackMult", 1);
				}
					
				
				//skip the hit box detection
				return;
			}
			//leaving the game
			else if (currentState == "Leave")
			{
				Application.Quit();
			}
		}
		
		
		//raycast hit box detection
		if (Physics.Raycast(r,  out hit) && !inTransition)
		{
			// A hit shrinks the circle toward minBaseRadius; with no hit it grows toward
			// maxBaseRadius at half this rate.
			baseRadius = Mathf.Lerp(baseRadius, minBaseRadius, lerpPerSec * Time.deltaTime); 
			
			//on mouse down
			if (currentState == "Main" && Input.GetMouseButtonDown(0))
			{
				// The root object's name becomes the state, so any other name leaves the menu
				// unchanged.
				string stateToBe = hit.transform.root.name;
				if (stateToBe == "Start")
				{
					currentState = stateToBe;
					inTransition = true;
					Debug.Log("Start");
				}
				else if (stateToBe == "Credits")
				{
					currentState = stateToBe;
					inTransition = true;
					Debug.Log("Creds");
				}
				else if (stateToBe == "Leave")
				{
					currentState = stateToBe;
					inTransition = true;
					Debug.Log("Leaves");
				}
		
			}
		}
		else
		{
			baseRadius = Mathf.Lerp(baseRadius, maxBaseRadius, lerpPerSec * Time.deltaTime / 2);
		}
	} 
	
	void OnGUI ()
	{
		if (currentState == "Credits")
		{
			GUI.DrawTexture(new Rect(Screen.width / 2f - creditsWidth / 2, creditsY, creditsWidth, creditsHeight), creditsTex);
		}
	}
	
}
