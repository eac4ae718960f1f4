// Stand-in for the engine's rendering assets and settings (nothing is drawn here): materials, textures, sprites and renderers keep their state.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class RenderTexture : Texture { }

	// A sprite may be blank: `new Sprite { name = "x" }`.
	public class Sprite : Object { }

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		// Seen by the main camera: enabled, active and its position inside the screen in front of the camera.
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
				Vector3 p = cam.WorldToScreenPoint(transform.position);
				return p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
			}
		}
	}

	public class SkinnedMeshRenderer : Renderer { }

	public static class Graphics
	{
		// Rendering only: there is no image to copy here.
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}

	public static class QualitySettings
	{
		// No rendering: no quality to change.
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		// Editor drawing only.
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class GUILayout
	{
		// Nothing is drawn: the label's text is kept for the frame (EngineHost.GuiLabels).
		public static void Label(string text) { EngineHost.GuiLabels.Add(text); }
	}
}
