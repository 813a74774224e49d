// Stand-in for the Unity engine (not the engine itself): cameras, materials, GUI and sound. Nothing is
// drawn or played: what would be is recorded for the frame (GUI.drawn, Graphics.blits, AudioSource).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public RenderTexture targetTexture;
		public Shader replacementShader { get; private set; }
		/// <summary>
		/// The tag is ignored, unlike Unity, which uses it to pick which objects are rendered with
		/// the shader.
		/// </summary>
		public void SetReplacementShader(Shader shader, string replacementTag) { replacementShader = shader; }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float tanHalf = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			var local = new Vector3((position.x / Screen.width * 2 - 1) * tanHalf * Screen.width / Screen.height,
				(position.y / Screen.height * 2 - 1) * tanHalf, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		internal bool Sees(Vector3 point)
		{
			var local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			float tanHalf = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return local.z > 0 && Mathf.Abs(local.y) <= local.z * tanHalf && Mathf.Abs(local.x) <= local.z * tanHalf * Screen.width / Screen.height;
		}
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material(null);
		/// <summary>Enabled and inside the view of an enabled camera.</summary>
		public bool isVisible
		{
			get { return enabled && Engine.Behaviours<Camera>().Any(c => c.Sees(transform.position)); }
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public void SetFloat(string property, float value) { properties[property] = value; }
		public void SetVector(string property, Vector4 value) { properties[property] = value; }
		public void SetTexture(string property, Texture value) { properties[property] = value; }
		public float GetFloat(string property) { return (float)properties[property]; }
		public Vector4 GetVector(string property) { return (Vector4)properties[property]; }
		public Texture GetTexture(string property) { return (Texture)properties[property]; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Makes a shader for any name; Unity's Find returns null when no shader has the name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }

	public class RenderTexture : Texture
	{
		public int width, height;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public static class Graphics
	{
		/// <summary>This frame's blits: source, destination (null for the screen) and material.</summary>
		public static List<System.Tuple<Texture, RenderTexture, Material>> blits = new List<System.Tuple<Texture, RenderTexture, Material>>();
		public static void Blit(Texture source, RenderTexture dest, Material mat) { blits.Add(System.Tuple.Create(source, dest, mat)); }
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public static class GUI
	{
		/// <summary>This frame's GUI: where, and the texture or label text drawn there.</summary>
		public static List<KeyValuePair<Rect, object>> drawn = new List<KeyValuePair<Rect, object>>();
		public static void DrawTexture(Rect position, Texture image) { drawn.Add(new KeyValuePair<Rect, object>(position, image)); }
		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(new KeyValuePair<Rect, object>(position, text)); }
	}

	public class GUITexture : Behaviour
	{
		public Color color;
		public Rect pixelInset;
	}

	public class TextMesh : Component
	{
		public string text;
		public int fontSize;
	}

	public class AudioSource : Behaviour
	{
		public float time;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only starts the clock: isPlaying never goes false, while Unity's source stops at
		/// the end of its clip.
		/// </summary>
		public void Play() { isPlaying = true; time = 0; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}
