// Stand-in for Unity's rendering, screen and input types (the Unity player is not rebuilt; nothing is drawn):
// materials hold their values, renderers and colliders their state, the main camera maps viewport points to the
// world orthographically, and the screen and mouse are what the player's console sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		readonly Shader shader;
		public Color color { get; set; } = Color.white;

		public Material(Shader shader) { this.shader = shader; name = shader?.name; }

		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			name = source.name;
			floats = new Dictionary<string, float>(source.floats);
		}

		public void SetFloat(string name, float value) { lock (floats) floats[name] = value; }
		public float GetFloat(string name) { lock (floats) return floats.TryGetValue(name, out var v) ? v : 0f; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	public class CanvasRenderer : Component
	{
		float alpha = 1f;
		public void SetAlpha(float alpha) { this.alpha = alpha; }
		public float GetAlpha() => alpha;
	}

	public class Camera : Behaviour
	{
		float? _aspect;

		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float aspect { get => _aspect ?? (float)Screen.width / Screen.height; set => _aspect = value; }

		// The first enabled, active camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (var g in Player.Objects())
					if (g.tag == "MainCamera" && g.GetComponent<Camera>() is Camera c && c.isActiveAndEnabled)
						return c;
				return null;
			}
		}

		// Viewport (0..1) to world: the camera sees 2 * orthographicSize high around its position; z is the distance.
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2f * orthographicSize, c.z + p.z);
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	// A 1920x1080 screen; SetResolution sizes the window within it.
	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen { get; set; }
		public static Resolution currentResolution => new Resolution { width = 1920, height = 1080, refreshRate = 60 };

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}
}
