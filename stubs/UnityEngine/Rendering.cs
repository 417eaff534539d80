// Stand-in for the Unity engine: cameras, renderers, materials, meshes, textures and lights. They keep the values they are given and draw nothing.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public float fieldOfView { get; set; } = 60f;
		public float depth { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture { get; set; }

		Rect pixelRect
		{
			get
			{
				float lWidth = targetTexture != null ? targetTexture.width : Screen.width;
				float lHeight = targetTexture != null ? targetTexture.height : Screen.height;
				return new Rect(rect.x * lWidth, rect.y * lHeight, rect.width * lWidth, rect.height * lHeight);
			}
		}
		float aspect { get { return pixelRect.height == 0f ? 1f : pixelRect.width / pixelRect.height; } }

		// Enabled cameras on active objects, the one tagged MainCamera is main.
		static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }

		// The viewport half-extents at view depth z.
		Vector2 HalfExtent(float iDepth)
		{
			float lHalfHeight = orthographic ? orthographicSize : iDepth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(lHalfHeight * aspect, lHalfHeight);
		}
		Vector3 ToView(Vector3 iWorld) { return Quaternion.Inverse(transform.rotation) * (iWorld - transform.position); }
		Vector3 FromView(Vector3 iView) { return transform.position + transform.rotation * iView; }

		Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 lView = ToView(position);
			Vector2 lHalf = HalfExtent(lView.z);
			return new Vector3((lView.x / lHalf.x + 1f) * 0.5f, (lView.y / lHalf.y + 1f) * 0.5f, lView.z);
		}
		Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 lHalf = HalfExtent(position.z);
			return FromView(new Vector3((position.x * 2f - 1f) * lHalf.x, (position.y * 2f - 1f) * lHalf.y, position.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect lPixels = pixelRect;
			return new Vector3(lPixels.x + position.x * lPixels.width, lPixels.y + position.y * lPixels.height, position.z);
		}
		Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect lPixels = pixelRect;
			return new Vector3((position.x - lPixels.x) / lPixels.width, (position.y - lPixels.y) / lPixels.height, position.z);
		}
		/// <summary>
		/// Gives a default Ray whatever the point, unlike Unity, which casts from the camera
		/// through the given screen point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }

		/// <summary>
		/// Draws nothing here, while Unity renders the camera's view into its target.
		/// </summary>
		public void Render() {}
	}

	public class Renderer : Component
	{
		Material material_;
		bool own_;

		// The renderer's own copy of its material, made on first use, as the engine does.
		public Material material
		{
			get
			{
				if (!own_ && material_ != null) {
					// The copy keeps the source's name, while Unity appends " (Instance)" to it.
					material_ = new Material(material_);
				}
				own_ = true;
				return material_;
			}
			set
			{
				material_ = value;
				own_ = false;
			}
		}
	}

	public class Material : Object
	{
		/// <summary>
		/// Copies only name, color and main texture, while Unity copies the shader and every
		/// material property.
		/// </summary>
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
	public enum RenderTextureFormat { ARGB32 = 0 }
	public enum RenderTextureReadWrite { Default = 0 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	// Pixels kept in an array, row by row from the bottom as in the engine.
	public sealed class Texture2D : Texture
	{
		readonly Color[] pixels_;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true, false) {}
		/// <summary>
		/// Format, mipmap and linear are ignored here, while Unity uses them to create the texture.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			this.width = width;
			this.height = height;
			pixels_ = new Color[width * height];
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var lOut = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) {
				Array.Copy(pixels_, (y + j) * width + x, lOut, j * blockWidth, blockWidth);
			}
			return lOut;
		}
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++) {
				Array.Copy(colors, j * blockWidth, pixels_, (y + j) * width + x, blockWidth);
			}
		}
		/// <summary>
		/// Does nothing, unlike Unity, which uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() {}
		// Nothing is ever drawn, so what is read from the active render target is clear.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int lWidth = Math.Max(0, Math.Min((int)source.width, width - destX));
			for (int j = destY; j < Math.Min(destY + (int)source.height, height); j++) {
				Array.Clear(pixels_, j * width + destX, lWidth);
			}
		}
	}

	public class RenderTexture : Texture
	{
		/// <summary>
		/// Depth, format and readWrite are ignored here, while Unity uses them to create the render
		/// texture.
		/// </summary>
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
		{
			this.width = width;
			this.height = height;
		}
		public static RenderTexture active { get; set; }
	}

	public sealed class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public sealed class AssetBundle : Object
	{
		/// <summary>
		/// Always null in this stub, while Unity returns the bundle's main asset.
		/// </summary>
		public Object mainAsset { get { return null; } }
	}

	public static class Caching
	{
		// Only asset bundles are cached, and none can be had.
		public static bool IsVersionCached(string url, int version) { return false; }
		public static bool CleanCache() { return true; }
	}

	public static class Profiler
	{
		/// <summary>
		/// Reports the managed heap from GC.GetTotalMemory, not the engine's native heap that Unity
		/// measures.
		/// </summary>
		public static uint usedHeapSize { get { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); } }
	}

	public class GUIStyle
	{
		public GUIStyle() {}
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
		public int fontSize { get; set; }
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle button { get; } = new GUIStyle();
	}

	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = "";
	}

	public static class GUI
	{
		public static GUISkin skin { get; } = new GUISkin();
		/// <summary>
		/// Never reports a click here, while Unity returns true in the frame the button is clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
	}
}
