// owner: engrender
// Stand-in for the Unity engine's immediate-mode GUI: events, styles, GUI/GUILayout/GUIUtility.
// Nothing is drawn; the state that the game sets is kept, and the controls answer the current
// Event (a mouse-up inside a button's rect clicks it).
using System;
using System.Collections.Generic;
namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6,
		Repaint = 7, Layout = 8, Ignore = 11, Used = 12, ContextMenu = 16,
		mouseDown = 0, mouseUp = 1, mouseDrag = 3, repaint = 7
	}

	// The frame loop sets `current` and fills it for each OnGUI pass.
	public class Event
	{
		public static Event current { get; set; }
		public EventType type;
		public Vector2 mousePosition;
		public Vector2 delta;
		public KeyCode keyCode;
		public int button;
		public void Use() { type = EventType.Used; }
	}

	public class Font : Object { }

	[Serializable]
	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int horizontal => left + right;
		public int vertical => top + bottom;
	}

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text ?? ""; }
	}

	[Serializable]
	public class GUIStyle
	{
		// Text is measured without glyphs: a narrow (Latin) character is half the font size wide,
		// any other a full size; a size of 0 is the font's default.
		const int DefaultFontSize = 16;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState();
		public RectOffset border = new RectOffset(), padding = new RectOffset();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public float fixedWidth, fixedHeight;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			normal = Copy(other.normal); hover = Copy(other.hover); active = Copy(other.active);
			onNormal = Copy(other.onNormal); onHover = Copy(other.onHover); onActive = Copy(other.onActive);
			border = Copy(other.border); padding = Copy(other.padding);
			font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
			wordWrap = other.wordWrap; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
		}
		static GUIStyleState Copy(GUIStyleState s) => new GUIStyleState { background = s.background, textColor = s.textColor };
		static RectOffset Copy(RectOffset o) => new RectOffset(o.left, o.right, o.top, o.bottom);
		int Size => fontSize > 0 ? fontSize : DefaultFontSize;
		public float lineHeight => (float)Math.Ceiling(Size * 1.2f);
		float CharWidth(char c) => c < 0x2E80 ? Size * 0.5f : Size;
		float LineWidth(string s) { float w = 0; foreach (char c in s) w += CharWidth(c); return w; }
		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = (content?.text ?? "").Split('\n');
			float w = 0;
			foreach (string l in lines) w = Math.Max(w, LineWidth(l));
			return new Vector2(fixedWidth > 0 ? fixedWidth : w + padding.horizontal, fixedHeight > 0 ? fixedHeight : lines.Length * lineHeight + padding.vertical);
		}
		public float CalcHeight(GUIContent content, float width)
		{
			if (fixedHeight > 0) return fixedHeight;
			float inner = width - padding.horizontal;
			int count = 0;
			foreach (string l in (content?.text ?? "").Split('\n'))
			{
				if (!wordWrap || inner <= 0) { count++; continue; }
				float w = 0; int n = 1;
				foreach (char c in l) { float cw = CharWidth(c); if (w + cw > inner && w > 0) { n++; w = 0; } w += cw; }
				count += n;
			}
			return count * lineHeight + padding.vertical;
		}
		/// <summary>
		/// Draws nothing in this stub, whereas Unity renders the style's background and text into
		/// the rectangle.
		/// </summary>
		public void Draw(Rect position, string text, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle toggle = new GUIStyle();
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Vector2 pixelOffset;
	}

	public static class GUI
	{
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static string sNextControlName, sFocused = "";
		static GUISkin sSkin;
		// The skin set last, or a blank default one.
		public static GUISkin skin { get { if (!sSkin) sSkin = new GUISkin { name = "GameSkin" }; return sSkin; } set { sSkin = value; } }
		// Screen-space origins of the open groups and scroll views.
		static readonly Stack<Vector2> sOrigins = new Stack<Vector2>();
		static Event sEvent;
		// Groups left open by an earlier event's pass are dropped.
		static Stack<Vector2> Origins { get { if (sEvent != Event.current) { sEvent = Event.current; sOrigins.Clear(); } return sOrigins; } }
		internal static Vector2 Origin => Origins.Count > 0 ? Origins.Peek() : Vector2.zero;

		// The current mouse event, if any, and where it is in the open group's space.
		internal static bool MouseEvent(out Event e, out Vector2 local)
		{
			e = Event.current;
			local = Vector2.zero;
			if (e == null) return false;
			local = (Vector2)matrix.inverse.MultiplyPoint3x4(e.mousePosition) - Origin;
			return e.type == EventType.MouseDown || e.type == EventType.MouseUp || e.type == EventType.MouseDrag;
		}
		static bool Clicked(Rect r)
		{
			if (MouseEvent(out Event e, out Vector2 p) && e.type == EventType.MouseUp && r.Contains(p)) { e.Use(); return true; }
			return false;
		}

		/// <summary>
		/// The name is stored, but no control in this stub reads it. In Unity it is attached to the
		/// next control so that FocusControl can find that control.
		/// </summary>
		public static void SetNextControlName(string name) { sNextControlName = name; }
		// Keyboard focus goes to the control of that name ("" clears it).
		public static void FocusControl(string name) { sFocused = name ?? ""; }
		public static void BeginGroup(Rect position) { Origins.Push(Origin + new Vector2(position.x, position.y)); }
		public static void EndGroup() { if (Origins.Count > 0) Origins.Pop(); }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => BeginScrollView(position, scrollPosition, viewRect, false, false);
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			// The position stays inside the content: 0 to content size less view size.
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0f, Math.Max(0f, viewRect.width - position.width));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0f, Math.Max(0f, viewRect.height - position.height));
			Origins.Push(Origin + new Vector2(position.x - viewRect.x - scrollPosition.x, position.y - viewRect.y - scrollPosition.y));
			return scrollPosition;
		}
		public static void EndScrollView() { EndGroup(); }
		/// <summary>
		/// Label and Box show nothing here. Unity draws their text with the skin's label or box
		/// style.
		/// </summary>
		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
		/// <summary>
		/// Every DrawTexture overload ignores its arguments and draws nothing, unlike Unity, which
		/// draws the texture fitted to the rectangle by scaleMode.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
		/// <summary>
		/// Any mouse-up inside the rectangle counts as a click here, and text and style are
		/// ignored. Unity also requires the press to have started on the same button.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) => Clicked(position);
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) => Clicked(position) ? !value : value;
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
		{
			int n = texts == null ? 0 : texts.Length;
			if (n == 0 || xCount <= 0 || !(MouseEvent(out Event e, out Vector2 p) && e.type == EventType.MouseUp && position.Contains(p))) return selected;
			int rows = (n + xCount - 1) / xCount;
			int col = (int)((p.x - position.x) / (position.width / xCount)), row = (int)((p.y - position.y) / (position.height / rows));
			int i = row * xCount + col;
			if (i < 0 || i >= n) return selected;
			e.Use();
			return i;
		}
		// A press or drag inside the bar moves the value to the mouse.
		static float Slider(Rect r, float value, float start, float end, bool horizontal)
		{
			if (!(MouseEvent(out Event e, out Vector2 p) && e.type != EventType.MouseUp && r.Contains(p))) return value;
			float t = horizontal ? (r.width > 0 ? (p.x - r.x) / r.width : 0) : (r.height > 0 ? (p.y - r.y) / r.height : 0);
			e.Use();
			return start + (end - start) * Mathf.Clamp01(t);
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) => Slider(position, value, leftValue, rightValue, true);
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb) => Slider(position, value, topValue, bottomValue, false);
	}

	// Controls placed one under another from the group's corner, each a line high; the stack starts
	// again with every new event.
	public static class GUILayout
	{
		const float LineHeight = 21f, Width = 200f;
		static Event sEvent;
		static EventType sType;
		static float sY;
		/// <summary>
		/// Each control gets a fixed 200 by 21 rectangle, stacked down from the group's corner, so
		/// the third call in a pass gets y = 42. Unity instead sizes controls from their content
		/// and style in a separate Layout pass.
		/// </summary>
		static Rect Next()
		{
			Event e = Event.current;
			if (e != sEvent || (e != null && e.type != sType && e.type != EventType.Used)) { sEvent = e; sY = 0f; }
			if (e != null) sType = e.type;
			Rect r = new Rect(0f, sY, Width, LineHeight);
			sY += LineHeight;
			return r;
		}
		public static bool Button(string text) => GUI.Button(Next(), text, null);
		/// <summary>
		/// Keyboard input is never applied here, unlike Unity, which edits the focused field. The
		/// text only comes back cut to maxLength, so "abcdef" with 4 gives "abcd".
		/// </summary>
		public static string TextField(string text, int maxLength)
		{
			Next();
			return text != null && text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}
	}

	public static class GUIUtility
	{
		public static Vector2 GUIToScreenPoint(Vector2 guiPoint) => GUI.matrix.MultiplyPoint3x4(guiPoint + GUI.Origin);
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector2 p = GUIToScreenPoint(pivotPoint);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0f, 0f, angle), Vector3.one) * Matrix4x4.TRS(-(Vector3)p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Vector2 p = GUIToScreenPoint(pivotPoint);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, new Vector3(scale.x, scale.y, 1f)) * Matrix4x4.TRS(-(Vector3)p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
}
