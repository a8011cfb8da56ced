// Stand-in of the engine (UnityEngine): the immediate-mode GUI of the debug screens. Nothing is drawn and
// no button is ever pressed; scroll positions and selections come back as passed in.
namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.Identity;
		public static GUISkin skin { get; } = new GUISkin();

		public static void BeginGroup(Rect position, GUIStyle style) { }
		public static void EndGroup() { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style) { return selected; }
	}

	public sealed class GUISkin : ScriptableObject
	{
		public Font font { get; set; }
	}

	public sealed class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
		public Texture2D background { get; set; }
	}

	public sealed class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
		internal string m_name = "";

		/// <summary>
		/// Unity looks the name up as a style of the current skin; this stub makes a new default
		/// style that only keeps the name.
		/// </summary>
		public static implicit operator GUIStyle(string str) { return new GUIStyle { m_name = str }; }
	}

	public class GUIElement : Behaviour
	{
	}

	public sealed class GUIText : GUIElement
	{
		public string text { get; set; } = "";
	}

	public sealed class Event
	{
		public static Event current { get; } = new Event();

		public void Use() { }
	}
}
