// Stand-in for the Unity engine API (UnityEngine): immediate-mode GUI. PlayerLoop runs every OnGUI
// once for each mouse press or release of a frame, then once to repaint. A button is clicked when
// the press and the release both land on it; what the repaint pass draws is recorded as the screen.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>One thing the last frame drew: a texture, label or button, with its rect.</summary>
	public class Drawn
	{
		public string kind, name, text;
		public Rect rect;

		public Vector2 center { get { return new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2); } }
		public override string ToString() { return kind + " " + name + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\"") + " " + rect; }
	}

	public static class GUI
	{
		internal enum Pass { Press, Release, Repaint }
		internal static Pass pass;
		internal static Vector2 point;
		internal static object owner, hotOwner;
		internal static int index, hotIndex = -1;
		internal static List<Drawn> drawn = new List<Drawn>();

		public static GUISkin skin { get; set; }
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }

		static void Record(string kind, Rect rect, string name, string text)
		{
			if (pass == Pass.Repaint) drawn.Add(new Drawn { kind = kind, rect = rect, name = name, text = text });
		}

		static string SkinName { get { return skin == null ? "default" : skin.name; } }

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture", position, image == null ? "(none)" : image.name, null);
		}

		/// <summary>Recorded with the part of the texture drawn as its text.</summary>
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			Record("texture", position, image == null ? "(none)" : image.name, string.Format("coords {0:0.##}, {1:0.##}, {2:0.##}x{3:0.##}", texCoords.x, texCoords.y, texCoords.width, texCoords.height));
		}

		public static void Label(Rect position, string text)
		{
			Record("label", position, SkinName, text);
		}

		/// <summary>True in the release pass for the enabled button that took the press, when the release lies on it too.</summary>
		public static bool Button(Rect position, string text)
		{
			int id = index++;
			Record(enabled ? "button" : "button(disabled)", position, SkinName, text);
			if (!enabled || !position.Contains(point)) return false;
			if (pass == Pass.Press && hotIndex < 0)
			{
				hotOwner = owner;
				hotIndex = id;
			}
			return pass == Pass.Release && hotOwner == owner && hotIndex == id;
		}
	}
}
