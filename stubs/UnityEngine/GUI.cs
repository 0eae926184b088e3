// Stand-in of Unity's immediate-mode GUI: one OnGUI pass per event (MouseDown, MouseDrag, MouseUp, Repaint) ordered by
// GUI.depth, groups, GUI.matrix, control ids, and a record of what each Repaint draws (not what a group or the screen hides wholly).
// Leaves out fonts, partial clipping and layout events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// One thing drawn in a Repaint pass: kind (Label, Box, Button, Texture, Draw), screen rect (top-left origin), text, style name.
	public class DrawRecord
	{
		public string Kind;
		public Rect Rect;
		public string Text;
		public string Style;
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1:0.#} {2:0.#} {3:0.#} {4:0.#} {5}", Kind, Rect.x, Rect.y, Rect.width, Rect.height, Text) + (string.IsNullOrEmpty(Style) ? "" : " [" + Style + "]");
		}
	}

	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, Repaint = 7, Used = 12 }
	public enum FocusType { Native, Keyboard, Passive }

	public class Event
	{
		internal Vector2 screenMouse;   // top-left origin, before GUI.matrix
		public EventType type;
		public int button;
		public static Event current { get; internal set; }
		// The pointer in the GUI space of the current group.
		public Vector2 mousePosition
		{
			get { return GUIUtility.ScreenToGUIPoint(screenMouse); }
			set { screenMouse = GUIUtility.GUIToScreenPoint(value); }
		}
		public void Use() { type = EventType.Used; }
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text ?? ""; }
		public GUIContent(Texture image) { this.image = image; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	// A blank style: it keeps what the game sets, measures text with a fixed character size, and records what it draws.
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
		public RectOffset border = new RectOffset(), margin = new RectOffset(), padding = new RectOffset(), overflow = new RectOffset();
		public int fontSize;
		public bool wordWrap;
		public float fixedWidth, fixedHeight;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			name = other.name; fontSize = other.fontSize; wordWrap = other.wordWrap; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
			normal = Copy(other.normal); hover = Copy(other.hover); active = Copy(other.active); focused = Copy(other.focused);
			onNormal = Copy(other.onNormal); onHover = Copy(other.onHover); onActive = Copy(other.onActive); onFocused = Copy(other.onFocused);
			border = Copy(other.border); margin = Copy(other.margin); padding = Copy(other.padding); overflow = Copy(other.overflow);
		}
		static GUIStyleState Copy(GUIStyleState s) { GUIStyleState r = new GUIStyleState(); r.background = s.background; return r; }
		static RectOffset Copy(RectOffset o) { return new RectOffset(o.left, o.right, o.top, o.bottom); }

		public static GUIStyle none { get { return new GUIStyle(); } }
		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }

		/// <summary>
		/// Text size comes from fixed factors of fontSize, unlike Unity, which measures the font's
		/// glyphs. A fontSize of 0 gives 16 px lines and 7 px characters; a 10-character line at
		/// fontSize 20 measures 110 by 25 before padding.
		/// </summary>
		public float lineHeight { get { return fontSize > 0 ? (float)Math.Round(fontSize * 1.25f) : 16f; } }
		float CharWidth { get { return fontSize > 0 ? fontSize * 0.55f : 7f; } }
		float TextWidth(string line) { return line.Length * CharWidth; }

		public Vector2 CalcSize(GUIContent content)
		{
			float w = 0, h = 0;
			if (content.image != null) { w = content.image.width; h = content.image.height; }
			string[] lines = (content.text ?? "").Split('\n');
			float tw = 0;
			foreach (string l in lines) tw = Math.Max(tw, TextWidth(l));
			if (content.text != null && content.text.Length > 0) { w += tw; h = Math.Max(h, lines.Length * lineHeight); }
			w += padding.horizontal; h += padding.vertical;
			if (fixedWidth > 0) w = fixedWidth;
			if (fixedHeight > 0) h = fixedHeight;
			return new Vector2(w, h);
		}
		public float CalcHeight(GUIContent content, float width)
		{
			if (fixedHeight > 0) return fixedHeight;
			float inner = Math.Max(1, width - padding.horizontal);
			int lines = 0;
			foreach (string l in (content.text ?? "").Split('\n'))
				lines += wordWrap ? Math.Max(1, (int)Math.Ceiling(TextWidth(l) / inner)) : 1;
			float h = lines * lineHeight;
			if (content.image != null) h = Math.Max(h, content.image.height);
			return h + padding.vertical;
		}

		public void Draw(Rect position, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { GUI.Record("Draw", position, "", this); }
		public void Draw(Rect position, string text, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { GUI.Record("Draw", position, text, this); }
		/// <summary>
		/// Only the rect, the text and the style name are recorded, and the state flags are
		/// ignored, whereas Unity renders the style in the given state.
		/// </summary>
		public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { GUI.Record("Draw", position, content.text, this); }
	}

	// The default skin: blank styles looked up by name ("label", "button", "window", ...).
	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);
		public GUIStyle label { get { return GetStyle("label"); } }
		public GUIStyle button { get { return GetStyle("button"); } }
		/// <summary>
		/// A missing name makes a new blank style under that name, unlike Unity, which logs an
		/// error and gives the skin's error style.
		/// </summary>
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s;
			if (!styles.TryGetValue(styleName, out s)) { s = new GUIStyle(); s.name = styleName.ToLowerInvariant(); styles[styleName] = s; }
			return s;
		}
	}

	public static class GUIUtility
	{
		internal static int nextId, idBase;
		public static int hotControl;
		/// <summary>
		/// hint and focus are ignored, and ids only count up from a base set per behaviour, unlike
		/// Unity, which uses focus to decide whether the control can take keyboard focus.
		/// </summary>
		public static int GetControlID(int hint, FocusType focus) { return idBase + ++nextId; }
		// Screen point (top-left origin) to the GUI space of the current group, and back.
		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint)
		{
			Vector3 p = GUI.inverse.MultiplyPoint3x4(new Vector3(screenPoint.x, screenPoint.y, 0));
			return new Vector2(p.x, p.y) - GUI.groupOffset;
		}
		public static Vector2 GUIToScreenPoint(Vector2 guiPoint)
		{
			Vector2 g = guiPoint + GUI.groupOffset;
			Vector3 p = GUI.matrix.MultiplyPoint3x4(new Vector3(g.x, g.y, 0));
			return new Vector2(p.x, p.y);
		}
	}

	public static class GUI
	{
		static Matrix4x4 m = Matrix4x4.identity, mInv = Matrix4x4.identity;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static readonly Stack<Rect> clips = new Stack<Rect>();
		internal static Vector2 groupOffset;
		static Rect clip;	// the screen part that a group lets show: what lies wholly outside it is not drawn
		static List<DrawRecord> drawing = new List<DrawRecord>();
		internal static List<DrawRecord> lastDrawn = new List<DrawRecord>();
		static GUISkin defaultSkin;

		/// <summary>
		/// color is only stored and no record carries it, unlike Unity, which tints what it draws.
		/// </summary>
		public static Color color = Color.white;
		public static bool enabled = true;
		public static int depth;
		public static GUISkin skin { get { if (defaultSkin == null) defaultSkin = new GUISkin(); return defaultSkin; } }
		internal static Matrix4x4 inverse { get { return mInv; } }
		// Unity ignores a matrix that cannot be inverted.
		public static Matrix4x4 matrix
		{
			get { return m; }
			set
			{
				if (Math.Abs(value.determinant) < 1e-12f) { Debug.LogError("Ignoring invalid matrix assinged to GUI.matrix - the matrix needs to be invertible. Did you scale by 0 on Z-axis?"); return; }
				m = value; mInv = value.inverse;
			}
		}

		internal static void Reset()
		{
			lastDrawn = new List<DrawRecord>(); drawing = new List<DrawRecord>();
			GUIUtility.hotControl = 0;
			defaultSkin = null;
			Event.current = null;
			GUILayout.Reset();
		}

		internal static void Record(string kind, Rect r, string text, GUIStyle style)
		{
			if (Event.current == null || Event.current.type != EventType.Repaint) return;
			Vector2 a = GUIUtility.GUIToScreenPoint(new Vector2(r.x, r.y)), b = GUIUtility.GUIToScreenPoint(new Vector2(r.xMax, r.yMax));
			DrawRecord d = new DrawRecord();
			d.Kind = kind;
			d.Rect = Rect.MinMaxRect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Max(a.x, b.x), Math.Max(a.y, b.y));
			if (d.Rect.xMax <= clip.xMin || d.Rect.xMin >= clip.xMax || d.Rect.yMax <= clip.yMin || d.Rect.yMin >= clip.yMax) return;
			d.Text = text ?? "";
			d.Style = style == null ? "" : style.name;
			drawing.Add(d);
		}

		// ---- the per-frame GUI passes ----
		internal static void RunFrame(List<MonoBehaviour> behaviours)
		{
			List<MonoBehaviour> withGui = behaviours.FindAll(b => World.FindMethod(b.GetType(), "OnGUI", false) != null);
			List<Event> events = new List<Event>();
			foreach (int b in Input.MouseDownNow()) events.Add(NewEvent(EventType.MouseDown, b));
			if (Input.PointerMoved && Input.GetMouseButton(0)) events.Add(NewEvent(EventType.MouseDrag, 0));
			foreach (int b in Input.MouseUpNow()) events.Add(NewEvent(EventType.MouseUp, b));
			events.Add(NewEvent(EventType.Repaint, 0));
			foreach (Event e in events)
			{
				bool repaint = e.type == EventType.Repaint;
				if (repaint) drawing = new List<DrawRecord>();
				List<MonoBehaviour> order = new List<MonoBehaviour>(withGui);
				// Repaint back to front (higher depth first); input front to back.
				Comparison<MonoBehaviour> cmp = (x, y) => repaint ? y.guiDepth.CompareTo(x.guiDepth) : x.guiDepth.CompareTo(y.guiDepth);
				MergeSort(order, cmp);
				Event.current = e;
				foreach (MonoBehaviour b in order)
				{
					if (b.destroyed || !b.enabled || b.go == null || !b.go.isActive || !b.started) continue;
					BeginOnGUI(b);
					World.Call(b, "OnGUI", null, false);
					b.guiDepth = depth;
				}
				EndOnGUI();
				if (repaint) lastDrawn = drawing;
			}
		}
		static void MergeSort(List<MonoBehaviour> l, Comparison<MonoBehaviour> cmp)
		{
			for (int i = 1; i < l.Count; i++)
			{
				MonoBehaviour x = l[i]; int j = i - 1;
				while (j >= 0 && cmp(l[j], x) > 0) { l[j + 1] = l[j]; j--; }
				l[j + 1] = x;
			}
		}
		static Event NewEvent(EventType t, int button)
		{
			Event e = new Event();
			e.type = t; e.button = button;
			e.screenMouse = Input.GuiPointer;
			return e;
		}
		static void BeginOnGUI(MonoBehaviour b)
		{
			matrix = Matrix4x4.identity;
			color = Color.white;
			enabled = true;
			depth = b.guiDepth;
			groups.Clear(); groupOffset = Vector2.zero;
			clips.Clear(); clip = new Rect(0, 0, Screen.width, Screen.height);
			GUIUtility.nextId = 0; GUIUtility.idBase = (b.GetInstanceID() % 200000) * 10000;
			GUILayout.Reset();
		}
		static void EndOnGUI()
		{
			matrix = Matrix4x4.identity;
			groups.Clear(); groupOffset = Vector2.zero;
		}

		// ---- controls ----
		static GUIStyle Check(GUIStyle style)
		{
			if (style == null) throw new ArgumentException("GUIStyle is null");
			return style;
		}
		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Check(style); Record("Label", position, text, style); }
		public static void Label(Rect position, Texture image) { Label(position, image, skin.label); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Check(style); Record("Texture", position, image == null ? "" : image.name, style); }
		/// <summary>
		/// The image of content is not recorded, unlike Unity, which draws it with the text.
		/// </summary>
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Check(style); Record("Label", position, content.text, style); }
		public static void DrawTexture(Rect position, Texture image)
		{
			if (image == null) { Debug.LogError("DrawTexture: texture is null"); return; }
			Record("Texture", position, image.name, null);
		}

		public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text), skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text), style); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, new GUIContent(image), style); }
		// True on the MouseUp inside the rect after a MouseDown inside it.
		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			Check(style);
			int id = GUIUtility.GetControlID(0, FocusType.Native);
			Event e = Event.current;
			switch (e.type)
			{
				case EventType.MouseDown:
					if (enabled && position.Contains(e.mousePosition)) { GUIUtility.hotControl = id; e.Use(); }
					break;
				case EventType.MouseUp:
					if (GUIUtility.hotControl == id)
					{
						GUIUtility.hotControl = 0;
						e.Use();
						if (position.Contains(e.mousePosition)) return true;
					}
					break;
				case EventType.Repaint:
					Record("Button", position, content.text != "" || content.image == null ? content.text : content.image.name, style);
					break;
			}
			return false;
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(groupOffset);
			clips.Push(clip);
			groupOffset += new Vector2(position.x, position.y);
			Vector2 a = GUIUtility.GUIToScreenPoint(Vector2.zero), b = GUIUtility.GUIToScreenPoint(new Vector2(position.width, position.height));
			clip = Rect.MinMaxRect(Math.Max(clip.xMin, Math.Min(a.x, b.x)), Math.Max(clip.yMin, Math.Min(a.y, b.y)), Math.Min(clip.xMax, Math.Max(a.x, b.x)), Math.Min(clip.yMax, Math.Max(a.y, b.y)));
		}
		public static void EndGroup()
		{
			if (groups.Count == 0) { Debug.LogError("EndGroup: You are popping more GUIClips than you are pushing. Make sure they are balanced."); return; }
			groupOffset = groups.Pop();
			clip = clips.Pop();
		}
	}

	// A plain top-to-bottom layout inside areas and scroll views.
	public static class GUILayout
	{
		class Area { public float width, y, x; }
		static readonly Stack<Area> areas = new Stack<Area>();
		static readonly Stack<float> scrolls = new Stack<float>();
		internal static void Reset() { areas.Clear(); scrolls.Clear(); }
		static Area Current
		{
			get
			{
				if (areas.Count == 0) { Area a = new Area(); a.width = Screen.width; areas.Push(a); }
				return areas.Peek();
			}
		}

		static Rect Next(GUIContent content, GUIStyle style)
		{
			Area a = Current;
			float w = a.width, h = style.CalcHeight(content, w);
			Rect r = new Rect(a.x + style.margin.left, a.y + style.margin.top, w - style.margin.horizontal, h);
			a.y += h + style.margin.vertical;
			return r;
		}

		public static void Label(string text)
		{
			GUIContent c = new GUIContent(text);
			GUI.Label(Next(c, GUI.skin.label), c, GUI.skin.label);
		}

		public static void BeginArea(Rect screenRect, GUIStyle style) { BeginArea(screenRect, new GUIContent(""), style); }
		public static void BeginArea(Rect screenRect, string text, GUIStyle style) { BeginArea(screenRect, new GUIContent(text), style); }
		public static void BeginArea(Rect screenRect, GUIContent content, GUIStyle style)
		{
			if (content.text != "" || style.normal.background != null) GUI.Record("Box", screenRect, content.text, style);
			GUI.BeginGroup(screenRect);
			Area a = new Area();
			a.x = style.padding.left;
			a.y = style.padding.top + (content.text != "" ? style.lineHeight : 0);
			a.width = screenRect.width - style.padding.horizontal;
			areas.Push(a);
		}
		public static void EndArea()
		{
			if (areas.Count > 0) areas.Pop();
			GUI.EndGroup();
		}

		/// <summary>
		/// The position is returned unchanged and nothing is clipped or scrollable, unlike Unity,
		/// which draws scrollbars and returns the position the user scrolled to.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition)
		{
			Area a = Current;
			scrolls.Push(scrollPosition.y);
			a.y -= scrollPosition.y;
			return scrollPosition;
		}
		public static void EndScrollView()
		{
			if (scrolls.Count > 0) Current.y += scrolls.Pop();
		}
	}
}
