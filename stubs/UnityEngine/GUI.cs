// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI. Nothing is rendered: each call records what
// it drew in the frame's draw list (Host.draws), and a Button answers the frame's click.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 600, height = 450;
	}

	public static class GUI
	{
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		public static GUISkin skin;
		public static Matrix4x4 matrix;

		static Rect Add(string kind, Rect r, string text)
		{
			var onScreen = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			Host.draws.Add(new Draw(kind, onScreen, text, matrix.angle));
			return onScreen;
		}

		/// <summary>True when the frame's click falls in it; the first Button that takes the click uses it up.</summary>
		public static bool Button(Rect position, string text, GUIStyle style = null)
		{
			if (!Add("Button", position, text).Contains(Host.mouse) || !Host.guiClick)
				return false;
			Host.guiClick = false;
			return true;
		}

		public static void Label(Rect position, string text) => Add("Label", position, text);
		public static void Box(Rect position, string text) => Add("Box", position, text);
		public static void DrawTexture(Rect position, Texture2D image) => Add("Texture", position, image?.name);

		/// <summary>The text that the host typed in this frame, cut to maxLength, else the text given.</summary>
		public static string TextField(Rect position, string text, int maxLength)
		{
			if (Host.typed != null)
				text = Host.typed.Length > maxLength ? Host.typed.Substring(0, maxLength) : Host.typed;
			Add("TextField", position, text);
			return text;
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup() => offset = groups.Pop();
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.matrix.angle += angle;
	}
}
