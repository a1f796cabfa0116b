// Part of the plain UnityEngine stand-in (not the engine): textures, fonts, GUITexture/GUIText
// and the immediate GUI, which records its draws for the host instead of rendering.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode
	{
		StretchToFill
	}

	public class Texture : Object
	{
		protected int m_width = 64;
		protected int m_height = 64;

		public virtual int width
		{
			get { return m_width; }
			set { m_width = value; }
		}

		public virtual int height
		{
			get { return m_height; }
			set { m_height = value; }
		}

		// Stable and unique per texture object.
		public int GetNativeTextureID() { return m_id; }
	}

	public class Texture2D : Texture
	{
		Color[] m_pixels;

		public Texture2D(int width, int height)
		{
			m_width = width;
			m_height = height;
		}

		public Color GetPixel(int x, int y)
		{
			if (m_pixels == null)
			{
				return Color.clear;
			}
			return m_pixels[Index(x, y)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (m_pixels == null)
			{
				m_pixels = new Color[m_width * m_height];
			}
			m_pixels[Index(x, y)] = color;
		}

		// Uploads the pixels to the GPU: nothing to draw here.
		public void Apply() { }

		// Clamped like Unity's default wrap.
		int Index(int x, int y)
		{
			x = Mathf.Clamp(x, 0, m_width - 1);
			y = Mathf.Clamp(y, 0, m_height - 1);
			return y * m_width + x;
		}

		public override int width
		{
			get { return m_width; }
			set { }
		}

		public override int height
		{
			get { return m_height; }
			set { }
		}
	}

	public class Font : Object
	{
		public Material material = new Material();
	}

	public class GUIElement : Behaviour
	{
		// Host extra: the element's rectangle in screen pixels (origin bottom-left).
		public virtual Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width, p.y * Screen.height, 0, 0);
		}

		// Host extra: enabled, active in hierarchy and not being destroyed.
		public bool IsShown()
		{
			return !m_dead && enabled && gameObject.activeInHierarchy && !gameObject.destroyPending && !m_destroyPending;
		}

		public bool HitTest(Vector3 screenPosition)
		{
			return IsShown() && GetScreenRect().Contains(screenPosition);
		}
	}

	public class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;

		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		string m_text = "";

		public Font font;

		public string text
		{
			get { return m_text; }
			set { m_text = value ?? ""; }
		}
	}

	public static class GUI
	{
		// One GUI.DrawTexture call of the current frame (host extra).
		public struct Draw
		{
			public Rect rect;
			public Texture texture;
			public Color color;
			public ScaleMode scaleMode;
			public float rotation;	// degrees from GUIUtility.RotateAroundPivot
			public Vector2 pivot;
			public MonoBehaviour caller;
		}

		// Host extra: the draws of the current frame; cleared at the start of each frame.
		public static readonly List<Draw> Draws = new List<Draw>();

		internal static float s_rotation;
		internal static Vector2 s_pivot;
		internal static MonoBehaviour s_caller;

		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image, scaleMode, true); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
		{
			Draws.Add(new Draw
			{
				rect = position,
				texture = image,
				color = color,
				scaleMode = scaleMode,
				rotation = s_rotation,
				pivot = s_pivot,
				caller = s_caller
			});
		}

		internal static void ClearDraws() { Draws.Clear(); }

		// Unity resets the GUI state before each OnGUI call.
		internal static void ResetState(MonoBehaviour caller = null)
		{
			color = Color.white;
			s_rotation = 0;
			s_pivot = Vector2.zero;
			s_caller = caller;
		}

		internal static void Reset()
		{
			Draws.Clear();
			ResetState();
		}
	}

	public static class GUIUtility
	{
		// Only recorded: the summed angle and the last pivot go into each draw.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			// Unity multiplies GUI.matrix, so turns about different pivots compose; here the
			// angles add and only the last pivot is kept.
			GUI.s_rotation += angle;
			GUI.s_pivot = pivotPoint;
		}
	}
}
