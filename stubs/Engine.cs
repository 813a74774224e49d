// Stand-in for the Unity engine (not the engine itself): the frame loop, levels, input, time and
// physics, run by the program that hosts the scripts (Engine is the host's side).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>One layout (code that creates the objects) per level index.</summary>
		public static List<System.Action> levels = new List<System.Action>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static int levelToLoad = -1;
		static HashSet<System.Tuple<Collider, Collider>> touching = new HashSet<System.Tuple<Collider, Collider>>();
		static readonly RenderTexture screenImage = new RenderTexture(0, 0, 0);

		/// <summary>Destroys every object and resets time, input, levels and what was recorded.</summary>
		public static void Reset()
		{
			GameObject.all.ToList().ForEach(Object.DestroyImmediate);
			levels.Clear(); toDestroy.Clear(); pressed.Clear(); touching.Clear();
			levelToLoad = -1;
			Time.time = Time.timeSinceLevelLoad = 0;
			Application.loadedLevel = 0; Application.quit = false;
			Input.mousePosition = Vector3.zero;
			AudioListener.volume = 1;
			Screen.width = 1920; Screen.height = 1080;
			GUI.drawn.Clear(); Graphics.blits.Clear();
		}

		/// <summary>Loads a level now, as at the end of a frame.</summary>
		public static void Load(int level) { Application.LoadLevel(level); EndFrame(); }

		/// <summary>Holds the key or mouse button down for the next frame.</summary>
		public static void Press(KeyCode key) { pressed.Add(key); }

		/// <summary>Runs frames until the count is reached or the game quits.</summary>
		public static void Run(int frames) { for (int i = 0; i < frames && !Application.quit; i++) Step(); }

		public static void Step()
		{
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			GUI.drawn.Clear(); Graphics.blits.Clear();
			foreach (var b in Behaviours<MonoBehaviour>().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			// Sent once per Step, with the fixed 0.02 time step; Unity may call FixedUpdate zero
			// or several times in a frame.
			Behaviours<MonoBehaviour>().ForEach(b => Send(b, "FixedUpdate"));
			StepPhysics();
			Behaviours<MonoBehaviour>().ForEach(b => Send(b, "Update"));
			foreach (var cam in Behaviours<Camera>())
				foreach (var b in Scripts(cam))
					Send(b, "OnRenderImage", screenImage, cam.targetTexture);
			// Sent once per frame here, while Unity can call OnGUI several times per frame, once
			// per GUI event.
			Behaviours<MonoBehaviour>().ForEach(b => Send(b, "OnGUI"));
			Behaviours<AudioSource>().Where(s => s.isPlaying).ToList().ForEach(s => s.time += Time.deltaTime);
			EndFrame();
		}

		static void EndFrame()
		{
			toDestroy.ForEach(Object.DestroyImmediate);
			toDestroy.Clear();
			pressed.Clear();
			if (levelToLoad < 0) return;
			GameObject.all.Where(g => g.transform.parent == null && !g.keep).ToList().ForEach(Object.DestroyImmediate);
			Application.loadedLevel = levelToLoad;
			levelToLoad = -1;
			Time.timeSinceLevelLoad = 0;
			levels[Application.loadedLevel]();
		}

		static List<MonoBehaviour> Scripts(Component on) { return on.gameObject.components.OfType<MonoBehaviour>().ToList(); }

		/// <summary>The enabled components of a type on live objects.</summary>
		internal static List<T> Behaviours<T>() where T : Behaviour
		{
			return GameObject.all.ToList().SelectMany(g => g.components.OfType<T>()).Where(b => b.enabled).ToList();
		}

		/// <summary>Calls the named message on a live, enabled behaviour, with or without its parameters.</summary>
		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || b.destroyed || !b.enabled) return;
			var parameters = method.GetParameters().Length == 0 ? null : args;
			method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, parameters, null);
		}

		static void SendToObject(Collider to, string message, object arg)
		{
			foreach (var b in Scripts(to)) Send(b, message, arg);
		}

		/// <summary>Moves rigidbodies (of mass 1, without gravity) by their forces, then sends the trigger and collision messages.</summary>
		static void StepPhysics()
		{
			foreach (var body in GameObject.all.SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
			{
				if (!body.isKinematic)
				{
					body.velocity = body.velocity + body.force * Time.deltaTime;
					body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
				}
				body.force = Vector3.zero;
			}
			var colliders = Behaviours<Collider>();
			var now = new HashSet<System.Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].bounds.Intersects(colliders[j].bounds))
						now.Add(System.Tuple.Create(colliders[i], colliders[j]));
			foreach (var pair in now)
			{
				// Any two overlapping colliders count, even with no Rigidbody on either; Unity
				// sends trigger messages only when one of them has a Rigidbody.
				bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
				if (trigger && !touching.Contains(pair)) SendPair(pair, "OnTriggerEnter");
				if (trigger) SendPair(pair, "OnTriggerStay");
				else
				{
					// Only OnCollisionStay is sent, on every frame two solid boxes overlap, and
					// they are not pushed apart; Unity also sends OnCollisionEnter and
					// OnCollisionExit and resolves the contact.
					SendToObject(pair.Item1, "OnCollisionStay", new Collision(pair.Item2));
					SendToObject(pair.Item2, "OnCollisionStay", new Collision(pair.Item1));
				}
			}
			foreach (var pair in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
				SendPair(pair, "OnTriggerExit");
			touching = now;
		}

		static void SendPair(System.Tuple<Collider, Collider> pair, string message)
		{
			SendToObject(pair.Item1, message, pair.Item2);
			SendToObject(pair.Item2, message, pair.Item1);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed here; Unity's deltaTime is the measured time of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode { None, Escape, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Mouse0, Mouse1, Mouse2 }

	public static class Input
	{
		/// <summary>Set by the host: the mouse in screen pixels, from the bottom left.</summary>
		public static Vector3 mousePosition { get; set; }
		public static bool GetKeyDown(KeyCode key) { return Engine.pressed.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static bool showCursor { get; set; } = true;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static int levelCount { get { return Engine.levels.Count; } }
		public static bool quit { get; internal set; }
		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
		/// <summary>
		/// Only sets the flag Run stops on; Unity's closes the running player.
		/// </summary>
		public static void Quit() { quit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogError(object message) { System.Console.WriteLine("Error: " + message); }
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	/// <summary>A box: the object's unit cube through its transform.</summary>
	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Bounds bounds
		{
			get
			{
				var m = transform.localToWorldMatrix;
				var corners = Enumerable.Range(0, 8).Select(i => m.MultiplyPoint3x4(new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f))).ToList();
				return new Bounds {
					min = new Vector3(corners.Min(c => c.x), corners.Min(c => c.y), corners.Min(c => c.z)),
					max = new Vector3(corners.Max(c => c.x), corners.Max(c => c.y), corners.Max(c => c.z)) };
			}
		}

		/// <summary>Where the ray enters the box, or -1 when it misses or starts inside.</summary>
		internal float Enter(Ray ray)
		{
			var toLocal = transform.worldToLocalMatrix;
			Vector3 o = toLocal.MultiplyPoint3x4(ray.origin), d = toLocal.MultiplyVector(ray.direction);
			float near = float.MinValue, far = float.MaxValue;
			for (int axis = 0; axis < 3; axis++)
			{
				float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z, da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
				if (Mathf.Abs(da) < 1e-7f) { if (Mathf.Abs(oa) > 0.5f) return -1; continue; }
				float t1 = (-0.5f - oa) / da, t2 = (0.5f - oa) / da;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		internal Vector3 force;
		public void AddForceAtPosition(Vector3 force, Vector3 position) { this.force = this.force + force; }
	}

	public class Collision
	{
		public Collision(Collider other) { collider = other; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (var c in Engine.Behaviours<Collider>())
			{
				float t = c.Enter(ray);
				if (t >= 0 && t <= best) { best = t; hit = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t }; }
			}
			return hit.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			return Raycast(new Ray(origin, direction), out hit, distance);
		}
	}
}
