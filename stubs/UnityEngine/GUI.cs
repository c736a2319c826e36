// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI that records each control drawn and takes the host's click and typing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Draws nothing, unlike Unity's GUI: each control call records its kind, group-offset
	/// rectangle, text and disabled state, and Scene.Frame swaps that list into drawn. A click and
	/// typed text set through Click and Type are taken by the first control that falls under them.
	/// Styles, skin and color are never read.
	/// </summary>
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState();
		public TextAnchor alignment;
		public FontStyle fontStyle;
	}

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle();
	}

	public static class GUI
	{
		public class Control
		{
			public string kind, text;
			public Rect rect;
			public bool disabled;
			public override string ToString()
			{
				return string.Format("{0} [{1},{2},{3},{4}] {5}{6}", kind, rect.x, rect.y, rect.width, rect.height, text, disabled ? " (disabled)" : "");
			}
		}

		public static GUISkin skin = new GUISkin();
		public static bool enabled = true;
		public static Color color = Color.white;

		// what the last OnGUI pass drew, and what the host sends to the next one
		public static List<Control> drawn = new List<Control>();
		static List<Control> _drawing = new List<Control>();
		static Stack<Vector2> _offsets = new Stack<Vector2>();
		static Vector2? _click;
		static string _typed;
		static int _focus = -1;

		public static void Click(float x, float y) { _click = new Vector2(x, y); }
		public static void Type(string text) { _typed = text; }

		internal static void BeginFrame()
		{
			_drawing = new List<Control>();
			_offsets.Clear();
			_offsets.Push(Vector2.zero);
			enabled = true;
		}

		internal static void EndFrame()
		{
			drawn = _drawing;
			_click = null;
			_typed = null;
		}

		// records the control; true when the host's click falls on it
		static bool Draw(string kind, Rect r, string text, bool interactive, out Vector2 local)
		{
			Vector2 o = _offsets.Peek();
			Rect abs = new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
			_drawing.Add(new Control { kind = kind, rect = abs, text = text, disabled = !enabled });
			local = Vector2.zero;
			if (!interactive || !enabled || _click == null || !abs.Contains(_click.Value)) return false;
			local = new Vector2(_click.Value.x - abs.x, _click.Value.y - abs.y);
			_click = null;
			return true;
		}

		public static void Label(Rect r, string text) { Label(r, text, null); }
		public static void Label(Rect r, string text, GUIStyle style) { Vector2 l; Draw("Label", r, text, false, out l); }
		public static void Box(Rect r, string text) { Vector2 l; Draw("Box", r, text, false, out l); }

		public static bool Button(Rect r, string text) { Vector2 l; return Draw("Button", r, text, true, out l); }

		public static bool Toggle(Rect r, bool value, string text)
		{
			Vector2 l;
			return Draw("Toggle", r, text + " = " + value, true, out l) ? !value : value;
		}

		public static int Toolbar(Rect r, int selected, string[] texts) { return SelectionGrid(r, selected, texts, texts.Length, "Toolbar"); }
		public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount) { return SelectionGrid(r, selected, texts, xCount, "SelectionGrid"); }

		static int SelectionGrid(Rect r, int selected, string[] texts, int xCount, string kind)
		{
			Vector2 l;
			int rows = (texts.Length + xCount - 1) / xCount;
			if (!Draw(kind, r, string.Join("|", texts) + " = " + selected, true, out l)) return selected;
			int cell = (int)(l.y / (r.height / rows)) * xCount + (int)(l.x / (r.width / xCount));
			return cell < texts.Length ? cell : selected;
		}

		public static string TextField(Rect r, string text)
		{
			Vector2 l;
			int id = _drawing.Count;
			if (Draw("TextField", r, "\"" + text + "\"", true, out l)) _focus = id;
			if (id != _focus || _typed == null) return text;
			string typed = _typed;
			_typed = null;
			_drawing[id].text = "\"" + typed + "\"";
			return typed;
		}

		public static void BeginGroup(Rect r) { BeginGroup(r, null); }
		public static void BeginGroup(Rect r, GUIStyle style)
		{
			Vector2 o = _offsets.Peek();
			_offsets.Push(new Vector2(o.x + r.x, o.y + r.y));
		}
		public static void EndGroup() { _offsets.Pop(); }

		/// <summary>
		/// Unlike Unity, neither groups nor scroll views clip their contents, and the scroll
		/// position comes back unchanged.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scroll, Rect view)
		{
			Vector2 o = _offsets.Peek();
			_offsets.Push(new Vector2(o.x + position.x - scroll.x, o.y + position.y - scroll.y));
			return scroll;
		}
		public static void EndScrollView() { _offsets.Pop(); }
	}
}
