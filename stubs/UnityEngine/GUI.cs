// Stand-in for the Unity 4 engine (UnityEngine.dll): immediate-mode GUI (GUI, GUIStyle, GUISkin, GUIUtility),
// written from this project's callers. Nothing is drawn: every call of the frame's OnGUI pass is
// recorded in Host.GuiRecords; a host click makes the first GUI.Button under it return true, or focuses a TextArea.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class GuiRecord
	{
		public string Kind { get; set; }
		public Rect Rect { get; set; }
		public string Name { get; set; }
		public string Text { get; set; }
		public float Rotation { get; set; }

		static string N(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }
		public override string ToString()
		{
			string s = Kind + " (" + N(Rect.x) + ", " + N(Rect.y) + ", " + N(Rect.width) + ", " + N(Rect.height) + ")";
			if (Kind == "DrawTexture" || Name != null) s += " " + (Name ?? "null");
			if (Text != null) s += " \"" + Text + "\"";
			if (Rotation != 0) s += " rotation " + N(Rotation);
			return s;
		}
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public sealed class GUISkin : Object { }

	public static class GUI
	{
		internal static GUISkin s_default = new GUISkin { name = "GameSkin" };
		static GUISkin s_skin;
		static Matrix4x4 s_matrix = Matrix4x4.identity;
		static List<Vector2> s_groups = new List<Vector2>();
		static Vector2 s_offset;

		// frame state (set by the host's OnGUI pass)
		internal static bool s_inPass;
		internal static bool s_clickPending;
		internal static Vector2 s_click;
		internal static string s_typed;
		internal static object s_focusOwner;
		internal static int s_focusIndex = -1;
		internal static object s_curOwner;
		internal static int s_textIndex;

		public static GUISkin skin { get { return s_skin ?? s_default; } set { s_skin = value; } }
		public static Matrix4x4 matrix { get { return s_matrix; } set { s_matrix = value; } }

		// Before each behaviour's OnGUI, as Unity's GUIUtility.BeginGUI does.
		internal static void BeginBehaviour(object owner)
		{
			s_skin = null; s_matrix = Matrix4x4.identity; s_groups.Clear(); s_offset = Vector2.zero;
			s_curOwner = owner; s_textIndex = 0;
		}

		internal static void Reset()
		{
			BeginBehaviour(null);
			s_inPass = false; s_clickPending = false; s_typed = null; s_focusOwner = null; s_focusIndex = -1;
			s_default = new GUISkin { name = "GameSkin" };
		}

		static Rect Screen(Rect r) { return new Rect(r.x + s_offset.x, r.y + s_offset.y, r.width, r.height); }

		static float Rotation()
		{
			if (s_matrix.isIdentity) return 0f;
			float a = (float)(Math.Atan2(s_matrix.m10, s_matrix.m00) * 180.0 / Math.PI);
			return Math.Abs(a) < 1e-4f ? 0f : a;
		}

		static void Record(string kind, Rect r, Texture tex, string text)
		{
			if (!s_inPass) return;
			Host.GuiRecords.Add(new GuiRecord { Kind = kind, Rect = Screen(r), Name = tex == null ? null : tex.name, Text = text, Rotation = Rotation() });
		}

		// True when the pending click falls in the rect (the GUI matrix undone, group offsets applied); consumes it.
		static bool TakeClick(Rect r)
		{
			if (!s_inPass || !s_clickPending) return false;
			Vector3 p = s_matrix.inverse.MultiplyPoint3x4(new Vector3(s_click.x, s_click.y, 0));
			if (!Screen(r).Contains(new Vector2(p.x, p.y))) return false;
			s_clickPending = false;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, image, null); }

		public static bool Button(Rect position, string text) { return DoButton(position, text); }
		/// <summary>
		/// The style is ignored in this stub, unlike Unity, which draws the button with it.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) { return DoButton(position, text); }
		static bool DoButton(Rect r, string text)
		{
			Record("Button", r, null, text);
			// The host's click is taken in the frame of the press, so the button returns true
			// then; Unity's GUI.Button returns true when the mouse is released over it.
			return TakeClick(r);
		}

		public static void Label(Rect position, string text) { Record("Label", position, null, text); }

		/// <summary>
		/// The style is ignored here too, and typed text comes only from Host.Type, not from the
		/// keyboard.
		/// </summary>
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) { return DoText(position, text, maxLength); }

		static string DoText(Rect r, string text, int maxLength)
		{
			text = text ?? "";
			int index = s_textIndex++;
			if (TakeClick(r)) { s_focusOwner = s_curOwner; s_focusIndex = index; }
			if (s_inPass && s_typed != null && ReferenceEquals(s_focusOwner, s_curOwner) && s_focusIndex == index)
			{
				foreach (char ch in s_typed)
				{
					if (ch == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
					else text += ch;
				}
				s_typed = null;
			}
			if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
			Record("TextArea", r, null, text);
			return text;
		}

		public static void BeginGroup(Rect position)
		{
			s_groups.Add(s_offset);
			s_offset = new Vector2(s_offset.x + position.x, s_offset.y + position.y);
		}
		public static void EndGroup()
		{
			if (s_groups.Count == 0) { Debug.LogError("You are ending a group without starting one"); return; }
			s_offset = s_groups[s_groups.Count - 1];
			s_groups.RemoveAt(s_groups.Count - 1);
		}

		// Pivot is in the current group's coordinates.
		internal static Vector2 Unclip(Vector2 p) { return p + s_offset; }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Matrix4x4 mat = GUI.matrix;
			GUI.matrix = Matrix4x4.identity;
			Vector2 p = GUI.Unclip(pivotPoint);
			Vector3 p3 = new Vector3(p.x, p.y, 0);
			Matrix4x4 m = Matrix4x4.TRS(p3, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-p3, Quaternion.identity, Vector3.one);
			GUI.matrix = m * mat;
		}
	}
}
