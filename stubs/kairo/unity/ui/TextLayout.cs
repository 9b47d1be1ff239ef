// Stand-in for the framework's text layout: wraps text into lines of the set width and draws them as strings.
// <br> (and a newline) breaks a line, <co=RRGGBB>..</co> colour tags are dropped, pictograph tags draw nothing.
// The whole text shows at once whatever the speed.
using System.Collections.Generic;
using System.Text;
namespace kairo.unity.ui
{
	public class TextLayout
	{
		private static readonly List<string> pictographs_ = new List<string>();
		private float w_, h_;
		private int color_, lineSpace_, fontSize_ = 12;
		private string text_ = "";

		public TextLayout() { }
		public TextLayout(bool a, bool b) { }

		public static void AddPictograph(string name, Seb seb, int a, int b, int c, int d, int e)
		{
			lock (pictographs_)
				if (!pictographs_.Contains(name))
					pictographs_.Add(name);
		}

		private static bool IsPictograph(string tag)
		{
			lock (pictographs_)
				foreach (string p in pictographs_)
					if (tag.StartsWith(p))
						return true;
			return false;
		}

		/// <summary>Splits text into lines no wider than width px (no limit when width &lt;= 0).</summary>
		public static List<string> Lines(Font f, string text, int width)
		{
			List<string> lines = new List<string>();
			StringBuilder cur = new StringBuilder();
			int cw = 0;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '<')
				{
					int end = text.IndexOf('>', i);
					string tag = end < 0 ? null : text.Substring(i + 1, end - i - 1);
					if (tag == "br" || tag == "br/")
					{
						lines.Add(cur.ToString());
						cur.Clear();
						cw = 0;
						i = end;
						continue;
					}
					if (tag != null && (tag.StartsWith("co=") || tag == "/co" || IsPictograph(tag)))
					{
						i = end;
						continue;
					}
				}
				if (c == '\r')
					continue;
				if (c == '\n')
				{
					lines.Add(cur.ToString());
					cur.Clear();
					cw = 0;
					continue;
				}
				int w = f.CharWidth(c);
				if (width > 0 && cw > 0 && cw + w > width)
				{
					lines.Add(cur.ToString());
					cur.Clear();
					cw = 0;
				}
				cur.Append(c);
				cw += w;
			}
			if (cur.Length > 0)
				lines.Add(cur.ToString());
			return lines;
		}

		/// <summary>Draws the lines whose top lies in [scrollY, scrollY + h) and that fit there (h &lt;= 0: all).</summary>
		private static void DrawLines(Font f, Graphics g, List<string> lines, int x, int y, int w, int h, int color, int lineSpace, int flags, int scrollY)
		{
			int step = f.size_ + lineSpace;
			int total = lines.Count == 0 ? 0 : lines.Count * step - lineSpace;
			if ((flags & 32) != 0 && h > 0)
				y += (h - total) / 2;
			int old = g.GetColor();
			g.SetColor(color);
			for (int i = 0; i < lines.Count; i++)
			{
				int top = i * step - scrollY;
				if (top < 0 || (h > 0 && top + f.size_ > h && (flags & 32) == 0))
					continue;
				int lx = x;
				int lw = f.StringWidth(lines[i]);
				if ((flags & Graphics.TEXTALIGN_CENTER) != 0)
					lx += (w - lw) / 2;
				else if ((flags & Graphics.TEXTALIGN_RIGHT) != 0)
					lx += w - lw;
				g.DrawString(f, lines[i], lx, y + top);
			}
			g.SetColor(old);
		}

		public static void Draw(Font f, Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int flags)
		{
			f = g.GetFont(f);
			DrawLines(f, g, Lines(f, text, w), x, y, w, h, color, lineSpace, flags, 0);
		}
		public static void Draw(Font f, Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace) { Draw(f, g, text, x, y, w, h, color, lineSpace, 0); }
		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int flags) { Draw(null, g, text, x, y, w, h, color, lineSpace, flags); }
		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace) { Draw(null, g, text, x, y, w, h, color, lineSpace, 0); }
		public static void Draw(Graphics g, string text, float x, float y, float w, float h, int color, int lineSpace, int flags) { Draw(null, g, text, (int)x, (int)y, (int)w, (int)h, color, lineSpace, flags); }

		private Font Font() { return new Font(fontSize_); }
		public void Draw(Graphics g, int x, int y) { Draw(g, x, y, 0); }
		public void Draw(Graphics g, int x, int y, int scrollY)
		{
			Font f = Font();
			DrawLines(f, g, Lines(f, text_, (int)w_), x, y, (int)w_, (int)h_, color_, lineSpace_, 0, scrollY);
		}

		public void SetSize(float w, float h) { w_ = w; h_ = h; }
		public void SetSpeed(int speed) { }
		public void SetColor(int color) { color_ = color; }
		public void SetFontSize(int size) { fontSize_ = size; }
		public void SetLineSpace(int space) { lineSpace_ = space; }
		public void SetText(string text) { text_ = text ?? ""; }
		public void SetTextCheckSize(int size) { }
		public void Flush() { }
		public bool IsEnd() { return true; }
		/// <summary>Height in px of the laid-out text: lines * font size + the spaces between them.</summary>
		public int GetHeight()
		{
			int n = Lines(Font(), text_, (int)w_).Count;
			return n == 0 ? 0 : n * (fontSize_ + lineSpace_) - lineSpace_;
		}
	}
}
