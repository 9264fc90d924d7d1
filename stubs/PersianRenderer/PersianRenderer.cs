// Stand-in for the PersianRenderer script library: turns Persian/Arabic text in logical order into
// the string a font without a shaping engine (Unity 4's GUI) draws correctly. Written from this
// project's callers (ScrollMenu, Interface_1, ArchiveController) and the Unicode tables:
// - each letter takes its isolated/final/initial/medial presentation form (Arabic Presentation
//   Forms-B FE70-FEFF; Forms-A FB50-FDFF for Persian پ چ ژ ک گ ی ۀ) from its joining context, and
//   lam + alef becomes the lam-alef ligature; ZWNJ breaks the joining and is then dropped;
// - the line is put in visual left-to-right order for a right-to-left paragraph: right-to-left
//   runs are reversed (a letter keeps its combining marks after it, brackets are mirrored), runs of
//   left-to-right letters and of numbers keep their own order;
// - digits (ASCII, Arabic-Indic or Persian) are written in the digits of the NumberMode.
// The class has the namespace's name, so a file with `using PersianRenderer;` reaches it as
// PersianRenderer.PersianRenderer.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace PersianRenderer
{
	// The digits RenderStr writes. The first member is default(NumberMode), which is all the
	// scripts use: Persian digits (U+06F0-06F9), as Persian text is written.
	public enum NumberMode
	{
		Persian,	// ۰۱۲۳۴۵۶۷۸۹ (U+06F0-06F9)
		Arabic		// ٠١٢٣٤٥٦٧٨٩ (U+0660-0669)
	}

	public static class PersianRenderer
	{
		// letter, isolated, final, initial, medial (initial and medial 0: joins on its right only)
		private static readonly char[,] forms = {
			{ '\u0621', '\uFE80', '\u0000', '\u0000', '\u0000' },	// ء hamza: joins neither side
			{ '\u0622', '\uFE81', '\uFE82', '\u0000', '\u0000' },	// آ
			{ '\u0623', '\uFE83', '\uFE84', '\u0000', '\u0000' },	// أ
			{ '\u0624', '\uFE85', '\uFE86', '\u0000', '\u0000' },	// ؤ
			{ '\u0625', '\uFE87', '\uFE88', '\u0000', '\u0000' },	// إ
			{ '\u0626', '\uFE89', '\uFE8A', '\uFE8B', '\uFE8C' },	// ئ
			{ '\u0627', '\uFE8D', '\uFE8E', '\u0000', '\u0000' },	// ا
			{ '\u0628', '\uFE8F', '\uFE90', '\uFE91', '\uFE92' },	// ب
			{ '\u0629', '\uFE93', '\uFE94', '\u0000', '\u0000' },	// ة
			{ '\u062A', '\uFE95', '\uFE96', '\uFE97', '\uFE98' },	// ت
			{ '\u062B', '\uFE99', '\uFE9A', '\uFE9B', '\uFE9C' },	// ث
			{ '\u062C', '\uFE9D', '\uFE9E', '\uFE9F', '\uFEA0' },	// ج
			{ '\u062D', '\uFEA1', '\uFEA2', '\uFEA3', '\uFEA4' },	// ح
			{ '\u062E', '\uFEA5', '\uFEA6', '\uFEA7', '\uFEA8' },	// خ
			{ '\u062F', '\uFEA9', '\uFEAA', '\u0000', '\u0000' },	// د
			{ '\u0630', '\uFEAB', '\uFEAC', '\u0000', '\u0000' },	// ذ
			{ '\u0631', '\uFEAD', '\uFEAE', '\u0000', '\u0000' },	// ر
			{ '\u0632', '\uFEAF', '\uFEB0', '\u0000', '\u0000' },	// ز
			{ '\u0633', '\uFEB1', '\uFEB2', '\uFEB3', '\uFEB4' },	// س
			{ '\u0634', '\uFEB5', '\uFEB6', '\uFEB7', '\uFEB8' },	// ش
			{ '\u0635', '\uFEB9', '\uFEBA', '\uFEBB', '\uFEBC' },	// ص
			{ '\u0636', '\uFEBD', '\uFEBE', '\uFEBF', '\uFEC0' },	// ض
			{ '\u0637', '\uFEC1', '\uFEC2', '\uFEC3', '\uFEC4' },	// ط
			{ '\u0638', '\uFEC5', '\uFEC6', '\uFEC7', '\uFEC8' },	// ظ
			{ '\u0639', '\uFEC9', '\uFECA', '\uFECB', '\uFECC' },	// ع
			{ '\u063A', '\uFECD', '\uFECE', '\uFECF', '\uFED0' },	// غ
			{ '\u0641', '\uFED1', '\uFED2', '\uFED3', '\uFED4' },	// ف
			{ '\u0642', '\uFED5', '\uFED6', '\uFED7', '\uFED8' },	// ق
			{ '\u0643', '\uFED9', '\uFEDA', '\uFEDB', '\uFEDC' },	// ك
			{ '\u0644', '\uFEDD', '\uFEDE', '\uFEDF', '\uFEE0' },	// ل
			{ '\u0645', '\uFEE1', '\uFEE2', '\uFEE3', '\uFEE4' },	// م
			{ '\u0646', '\uFEE5', '\uFEE6', '\uFEE7', '\uFEE8' },	// ن
			{ '\u0647', '\uFEE9', '\uFEEA', '\uFEEB', '\uFEEC' },	// ه
			{ '\u0648', '\uFEED', '\uFEEE', '\u0000', '\u0000' },	// و
			{ '\u0649', '\uFEEF', '\uFEF0', '\uFBE8', '\uFBE9' },	// ى
			{ '\u064A', '\uFEF1', '\uFEF2', '\uFEF3', '\uFEF4' },	// ي
			{ '\u067E', '\uFB56', '\uFB57', '\uFB58', '\uFB59' },	// پ
			{ '\u0686', '\uFB7A', '\uFB7B', '\uFB7C', '\uFB7D' },	// چ
			{ '\u0698', '\uFB8A', '\uFB8B', '\u0000', '\u0000' },	// ژ
			{ '\u06A9', '\uFB8E', '\uFB8F', '\uFB90', '\uFB91' },	// ک
			{ '\u06AF', '\uFB92', '\uFB93', '\uFB94', '\uFB95' },	// گ
			{ '\u06C0', '\uFBA4', '\uFBA5', '\u0000', '\u0000' },	// ۀ
			{ '\u06CC', '\uFBFC', '\uFBFD', '\uFBFE', '\uFBFF' },	// ی
		};

		// alef after lam, lam-alef isolated, lam-alef final
		private static readonly char[,] lamAlef = {
			{ '\u0622', '\uFEF5', '\uFEF6' },	// لآ
			{ '\u0623', '\uFEF7', '\uFEF8' },	// لأ
			{ '\u0625', '\uFEF9', '\uFEFA' },	// لإ
			{ '\u0627', '\uFEFB', '\uFEFC' },	// لا
		};

		private static readonly string mirrored = "()[]{}<>\u00AB\u00BB";

		private const char ZWNJ = '\u200C';
		private const char TATWEEL = '\u0640';

		private static Dictionary<char, int> formIndex;

		public static string RenderStr(string str, NumberMode mode)
		{
			if (str == null)
				return null;
			string[] lines = str.Split('\n');
			for (int i = 0; i < lines.Length; i++)
				lines[i] = Visual(Shape(Digits(lines[i], mode)));
			return string.Join("\n", lines);
		}

		private static string Digits(string s, NumberMode mode)
		{
			char zero = mode == NumberMode.Persian ? '\u06F0' : mode == NumberMode.Arabic ? '\u0660' : '0';
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				int d = DigitValue(c);
				sb.Append(d >= 0 ? (char)(zero + d) : c);
			}
			return sb.ToString();
		}

		private static int DigitValue(char c)
		{
			if (c >= '0' && c <= '9')
				return c - '0';
			if (c >= '\u0660' && c <= '\u0669')
				return c - '\u0660';
			if (c >= '\u06F0' && c <= '\u06F9')
				return c - '\u06F0';
			return -1;
		}

		// ---- shaping -------------------------------------------------------------------------

		private static int Letter(char c)
		{
			if (formIndex == null)
			{
				Dictionary<char, int> index = new Dictionary<char, int>();
				for (int i = 0; i < forms.GetLength(0); i++)
					index[forms[i, 0]] = i;
				formIndex = index;
			}
			int n;
			return formIndex.TryGetValue(c, out n) ? n : -1;
		}

		private static bool IsMark(char c)
		{
			UnicodeCategory cat = CharUnicodeInfo.GetUnicodeCategory(c);
			return cat == UnicodeCategory.NonSpacingMark || cat == UnicodeCategory.EnclosingMark;
		}

		// Joins to the letter after it (in reading order).
		private static bool JoinsNext(char c)
		{
			if (c == TATWEEL)
				return true;
			int n = Letter(c);
			return n >= 0 && forms[n, 3] != '\u0000';
		}

		// Joins to the letter before it.
		private static bool JoinsPrev(char c)
		{
			if (c == TATWEEL)
				return true;
			int n = Letter(c);
			return n >= 0 && forms[n, 2] != '\u0000';
		}

		private static int LamAlef(char c)
		{
			for (int i = 0; i < lamAlef.GetLength(0); i++)
				if (lamAlef[i, 0] == c)
					return i;
			return -1;
		}

		// The letter before position i, skipping combining marks ('\0' if none).
		private static char Before(string s, int i)
		{
			for (int j = i - 1; j >= 0; j--)
				if (!IsMark(s[j]))
					return s[j];
			return '\u0000';
		}

		// Index of the letter after position i, skipping combining marks (-1 if none).
		private static int After(string s, int i)
		{
			for (int j = i + 1; j < s.Length; j++)
				if (!IsMark(s[j]))
					return j;
			return -1;
		}

		private static string Shape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == ZWNJ)
					continue;
				int n = Letter(c);
				if (n < 0)
				{
					sb.Append(c);
					continue;
				}
				bool prev = JoinsPrev(c) && JoinsNext(Before(s, i));
				int next = After(s, i);
				if (c == '\u0644' && next >= 0 && LamAlef(s[next]) >= 0)
				{
					// lam + alef: one ligature that joins on its right only; the lam's marks stay
					// after it, the alef's marks follow.
					int la = LamAlef(s[next]);
					sb.Append(prev ? lamAlef[la, 2] : lamAlef[la, 1]);
					sb.Append(s, i + 1, next - i - 1);
					i = next;
					continue;
				}
				bool nxt = next >= 0 && JoinsNext(c) && JoinsPrev(s[next]);
				char form;
				if (prev && nxt)
					form = forms[n, 4];
				else if (nxt)
					form = forms[n, 3];
				else if (prev)
					form = forms[n, 2];
				else
					form = forms[n, 1];
				sb.Append(form);
			}
			return sb.ToString();
		}

		// ---- visual order --------------------------------------------------------------------

		private enum Dir { R, L, N, Neutral }	// right-to-left letter, left-to-right letter, number, other

		private static bool IsRtl(char c)
		{
			return (c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF')
				|| (c >= '\uFE70' && c <= '\uFEFF') || c == '\u200F';
		}

		private static Dir Kind(char c)
		{
			if (DigitValue(c) >= 0)
				return Dir.N;
			if (IsRtl(c))
				return Dir.R;
			if (char.IsLetter(c) || c == '\u200E')
				return Dir.L;
			return Dir.Neutral;
		}

		private static string Visual(string s)
		{
			int len = s.Length;
			if (len == 0)
				return s;
			Dir[] kind = new Dir[len];
			for (int i = 0; i < len; i++)
				kind[i] = Kind(s[i]);
			// A combining mark goes with the character it sits on.
			for (int i = 1; i < len; i++)
				if (IsMark(s[i]))
					kind[i] = kind[i - 1];
			// A single separator between two digits belongs to the number (1.5, 12:30, 1/2).
			for (int i = 1; i < len - 1; i++)
				if (kind[i] == Dir.Neutral && ".,:/\u066B\u066C".IndexOf(s[i]) >= 0
					&& kind[i - 1] == Dir.N && kind[i + 1] == Dir.N)
					kind[i] = Dir.N;
			// Levels for a right-to-left paragraph: 1 for right-to-left, 2 for left-to-right
			// letters and numbers. A number after left-to-right letters counts as left-to-right;
			// otherwise it counts as right-to-left when placing the neutrals around it.
			int[] level = new int[len];
			Dir lastStrong = Dir.R;
			Dir[] strong = new Dir[len];
			for (int i = 0; i < len; i++)
			{
				if (kind[i] == Dir.R || kind[i] == Dir.L)
					lastStrong = kind[i];
				if (kind[i] == Dir.N)
					strong[i] = lastStrong == Dir.L ? Dir.L : Dir.R;
				else
					strong[i] = kind[i];
				level[i] = kind[i] == Dir.R ? 1 : kind[i] == Dir.Neutral ? -1 : 2;
			}
			// Neutrals between two left-to-right sides go with them, any others with the paragraph.
			for (int i = 0; i < len; i++)
			{
				if (level[i] >= 0)
					continue;
				int j = i;
				while (j < len && level[j] < 0)
					j++;
				bool leftL = i > 0 && strong[i - 1] == Dir.L;
				bool rightL = j < len && strong[j] == Dir.L;
				for (int k = i; k < j; k++)
					level[k] = leftL && rightL ? 2 : 1;
				i = j - 1;
			}
			// Mirror brackets that read right to left.
			char[] chars = s.ToCharArray();
			for (int i = 0; i < len; i++)
			{
				int m = mirrored.IndexOf(chars[i]);
				if (m >= 0 && level[i] == 1)
					chars[i] = mirrored[m ^ 1];
			}
			// Units: a character with the combining marks after it, so marks stay on their base.
			List<string> units = new List<string>();
			List<int> unitLevel = new List<int>();
			for (int i = 0; i < len; )
			{
				int j = i + 1;
				while (j < len && IsMark(chars[j]))
					j++;
				units.Add(new string(chars, i, j - i));
				unitLevel.Add(level[i]);
				i = j;
			}
			// Reverse every run at level 2, then the whole line (all of it is at level 1 or more):
			// left-to-right runs come out in their own order, everything else reversed.
			for (int i = 0; i < units.Count; )
			{
				if (unitLevel[i] < 2)
				{
					i++;
					continue;
				}
				int j = i;
				while (j < units.Count && unitLevel[j] >= 2)
					j++;
				units.Reverse(i, j - i);
				i = j;
			}
			units.Reverse();
			return string.Concat(units);
		}
	}
}
