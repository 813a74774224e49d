// The start: does Unity's part for the game's scripts on the engine stand-in. It lays out the menu
// and one room, plays a short session through the input, and prints what happens.
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Set by Room and read by Main and Show; crate stays null while the menu is the level, which
	/// is why Show checks it.
	/// </summary>
	static GameObject player, crate;

	/// <summary>
	/// The collider is the unit cube through the transform, so scale is the side length: the 0.5
	/// crate spans 0.25 either way of its centre.
	/// </summary>
	static GameObject Box(string name, Vector3 position, float scale, Transform parent = null)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = position;
		g.transform.localScale = Vector3.one * scale;
		g.AddComponent<Collider>();
		return g;
	}

	static void Menu()
	{
		var cam = new GameObject("Menu Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<Vignetting>();
		var menu = cam.AddComponent<CircleInvertController>();
		menu.mat = new Material(null);
		menu.creditsTex = new Texture { name = "credits" };
		Box("Start", new Vector3(-3, 0, 10), 2);
		Box("Credits", new Vector3(0, 0, 10), 2);
		Box("Leave", new Vector3(3, 0, 10), 2);
	}

	static void Room()
	{
		player = Box("Player", Vector3.zero, 1);
		player.AddComponent<CharacterMotor>();
		player.AddComponent<FPSInputController>();
		var eye = new GameObject("Eye");
		eye.transform.parent = player.transform;
		eye.transform.localPosition = new Vector3(0, 0.4f, 0);
		eye.AddComponent<Camera>();
		eye.AddComponent<PostProcessCamera>().enabled = false;
		var sounds = eye.AddComponent<SoundEffectScript>();
		sounds.grab_sound = eye.AddComponent<AudioSource>();
		sounds.pop_sound = eye.AddComponent<AudioSource>();
		sounds.denied_sound = eye.AddComponent<AudioSource>();
		var hands = eye.AddComponent<ResizeScript>();
		hands.sound_effects = sounds;
		var cursor = eye.AddComponent<DrawCursorScript>();
		cursor.resizescript = hands;
		cursor.pointTexture = new Texture { name = "point" };
		cursor.handTexture = new Texture { name = "hand" };
		cursor.blockedTexture = new Texture { name = "blocked" };
		// Its near face at z 1.75 is within grab_distance 3 of the eye, and it is a root with a
		// non-kinematic Rigidbody, so it can be grabbed.
		crate = Box("Crate", new Vector3(0, 0.4f, 2), 0.5f);
		crate.AddComponent<Rigidbody>();
		Box("Far Wall", new Vector3(10, 0, 0), 4);
		var door = Box("Door", new Vector3(0, 0, -6), 2);
		door.collider.isTrigger = true;
		door.AddComponent<DoorTrigger>().player = player;
	}

	static void Show(string step)
	{
		// GUI.drawn holds only the last frame's drawing, since each Step clears it; OfType skips
		// label strings.
		var icon = GUI.drawn.Select(d => d.Value).OfType<Texture>().FirstOrDefault();
		System.Console.WriteLine("[" + step + "] level " + Application.loadedLevel + ", cursor: " + (icon == null ? "none" : icon.name)
			+ ", crate: " + (crate == null ? "none" : crate.transform.position + " scale " + crate.transform.localScale.x.ToString("F2")));
	}

	static void StepWhileIn(int level)
	{
		// Capped at 1000 frames so Main ends even if the level never changes.
		for (int i = 0; i < 1000 && Application.loadedLevel == level; i++) Engine.Step();
	}

	static void Main()
	{
		Engine.levels.Add(Menu);
		Engine.levels.Add(Room);
		Engine.Load(0);
		// At 1920x1080 with a 60° field, the ray through this pixel from the menu camera at the
		// origin reaches z 10 near x −3, inside the Start box (x −4 to −2).
		Input.mousePosition = new Vector3(680, 540, 0);
		Engine.Step();
		Show("mouse on Start");
		Engine.Press(KeyCode.Mouse0);
		StepWhileIn(0);
		Engine.Step();
		Show("clicked Start, camera on the crate");
		Engine.Press(KeyCode.Mouse0);
		Engine.Step();
		Show("left click");
		// The eye now faces +x. Grabbed at distance 2 with the near face hit at 1.75, depth_ratio
		// is 0.125, so the wall face at x 8 gives hold distance 8 / 1.125 ≈ 7.11 and scale 0.5 ×
		// 7.11 / 2 ≈ 1.78.
		player.GetComponentInChildren<Camera>().transform.localRotation = Quaternion.AngleAxis(90, Vector3.up);
		Engine.Step();
		Show("turned toward the far wall");
		Engine.Press(KeyCode.Mouse1);
		Engine.Step();
		Show("right click");
		// The door's centre: the player's box now overlaps the trigger; once a level loads, the
		// crate is destroyed and compares equal to null.
		player.transform.position = new Vector3(0, 0, -6);
		StepWhileIn(1);
		Show("walked into the door");
	}
}
