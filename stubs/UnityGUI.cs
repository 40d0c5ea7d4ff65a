// Stand-in for the Unity engine's immediate-mode GUI (namespace UnityEngine): GUI.Label, GUIStyle, Rect,
// Color, Texture2D and Screen. Nothing is drawn: GUI keeps the labels of the last frame for the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static List<string> sLabels = new List<string>();

		public static List<string> LastFrameLabels
		{
			get { return sLabels; }
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			sLabels.Add(text);
		}
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class Texture2D
	{
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}
}
