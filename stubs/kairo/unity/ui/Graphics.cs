// Stand-in for the framework's Graphics: draws nothing, it records what a frame draws (strings with their
// position after the origin; rects, lines, images and sprites one short line each).
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace kairo.unity.ui
{
	public class Graphics
	{
		public static int RENDER_ADD = 1;
		public static int TEXTALIGN_CENTER = 2;
		public static int TEXTALIGN_RIGHT = 4;
		private static readonly Font defaultFont_ = new Font(12);

		public class Item
		{
			/// <summary>"string" or the shape drawn (fill, rect, line, image, sprite).</summary>
			public string kind;
			public int x, y;
			public string text;
		}
		public readonly List<Item> items_ = new List<Item>();
		private int ox_, oy_, color_;
		private int[] clip_;

		public static int GetColorOfRGB(int r, int g, int b) { return (r << 16) | (g << 8) | b; }
		public static void SetAutoTextLayout(bool on) { }

		public int GetColor() { return color_; }
		public void SetColor(int color) { color_ = color; }
		public void SetColor(int r, int g, int b) { color_ = GetColorOfRGB(r, g, b); }
		public Font GetFont(Font f) { return f ?? defaultFont_; }
		public void SetOrigin(int x, int y) { ox_ = x; oy_ = y; }
		public int GetOriginX() { return ox_; }
		public int GetOriginY() { return oy_; }
		public void SetClip(int x, int y, int w, int h) { clip_ = new[] { x + ox_, y + oy_, w, h }; }
		public void SetClip(float x, float y, float w, float h) { SetClip((int)x, (int)y, (int)w, (int)h); }
		public void ClearClip() { clip_ = null; }
		public void SetCameraDepth(int depth) { }
		public void SetRenderMode() { }
		public void SetRenderMode(int mode, int alpha) { }
		public void SetRenderMode(int mode, int alpha, int param) { }
		public void SetSharpnessEnable(bool on) { }
		public void SetSharpnessEnable(bool on, int a, int b, int c) { }

		private bool Visible(int x, int y, int w, int h)
		{
			return clip_ == null || (x < clip_[0] + clip_[2] && clip_[0] < x + w && y < clip_[1] + clip_[3] && clip_[1] < y + h);
		}

		private void Add(string kind, int x, int y, int w, int h, string text)
		{
			x += ox_;
			y += oy_;
			if (Visible(x, y, w, h))
				items_.Add(new Item { kind = kind, x = x, y = y, text = text });
		}

		private string Color() { return "#" + color_.ToString("X6"); }

		/// <summary>anchor bit 2 centres the string on x, bit 4 ends it at x.</summary>
		public void DrawString(Font f, string s, int x, int y, int anchor)
		{
			f = GetFont(f);
			int w = f.StringWidth(s);
			if ((anchor & TEXTALIGN_CENTER) != 0)
				x -= w / 2;
			else if ((anchor & TEXTALIGN_RIGHT) != 0)
				x -= w;
			Add("string", x, y, w, f.size_, s);
		}
		public void DrawString(Font f, string s, int x, int y) { DrawString(f, s, x, y, 0); }
		public void DrawString(string s, int x, int y, int anchor) { DrawString(null, s, x, y, anchor); }
		public void DrawString(string s, int x, int y) { DrawString(null, s, x, y, 0); }
		public void DrawString(string s, float x, float y, int anchor) { DrawString(null, s, (int)x, (int)y, anchor); }
		public void DrawString(string s, float x, float y) { DrawString(null, s, (int)x, (int)y, 0); }
		public void DrawString(int value, int x, int y, int anchor) { DrawString(null, value.ToString(), x, y, anchor); }
		/// <summary>DrawString2 takes <co=RRGGBB>..</co> colour tags in the text; the recording drops them.</summary>
		public void DrawString2(Font f, string s, int x, int y) { DrawString(f, NoColourTags(s), x, y, 0); }
		public void DrawString2(string s, int x, int y, int anchor) { DrawString(null, NoColourTags(s), x, y, anchor); }
		private static string NoColourTags(string s) { return System.Text.RegularExpressions.Regex.Replace(s, "<co=[0-9A-Fa-f]{6}>|</co>", ""); }
		public void DrawStringBold(string s, int x, int y, int edgeColor, int anchor) { DrawString(null, s, x, y, anchor); }

		public void FillRect(int x, int y, int w, int h) { Add("fill", x, y, w, h, w + "x" + h + " " + Color()); }
		public void FillRect(float x, float y, float w, float h) { FillRect((int)x, (int)y, (int)w, (int)h); }
		public void DrawRect(int x, int y, int w, int h) { Add("rect", x, y, w, h, w + "x" + h + " " + Color()); }
		public void DrawRect(float x, float y, float w, float h) { DrawRect((int)x, (int)y, (int)w, (int)h); }
		public void DrawLine(int x1, int y1, int x2, int y2) { Add("line", x1, y1, 1, 1, "to " + (x2 + ox_) + "," + (y2 + oy_) + " " + Color()); }
		public void DrawLine(int x1, int y1, int x2, int y2, int width) { DrawLine(x1, y1, x2, y2); }
		public void DrawImage(Image img, int dx, int dy, int sx, int sy, int sw, int sh) { DrawScaledImage(img, dx, dy, sw, sh, sx, sy, sw, sh); }
		public void DrawScaledImage(Image img, int dx, int dy, int dw, int dh, int sx, int sy, int sw, int sh)
		{
			if (img.offscreen_ != null)
				img.offscreen_.DrawInto(this, dx + ox_, dy + oy_, (float)dw / sw, (float)dh / sh, sx, sy, dw, dh);
			Add("image", dx, dy, dw, dh, img.name_ + " " + dw + "x" + dh);
		}
		/// <summary>Records one sprite of a sprite set (Seb draws through this).</summary>
		public void DrawSprite(string record, int seb, int frame, int x, int y) { Add("sprite", x, y, 1, 1, record + " seb " + seb + " frame " + frame); }

		/// <summary>Adds what another recording holds (an offscreen's layers): a point p of it lands at
		/// (ox, oy) + p * scale, and only what falls inside the w x h area at (clipX, clipY) is kept.</summary>
		public void Append(Graphics g, float ox, float oy, float scaleX, float scaleY, int clipX, int clipY, int w, int h)
		{
			foreach (Item i in g.items_)
			{
				int x = (int)(ox + i.x * scaleX), y = (int)(oy + i.y * scaleY);
				if (x >= clipX && y >= clipY && x < clipX + w && y < clipY + h)
					items_.Add(new Item { kind = i.kind, x = x, y = y, text = i.text });
			}
		}

		/// <summary>The strings top to bottom ("x,y text"); with all, then "--" and the other lines in draw order.</summary>
		public string Dump(bool all)
		{
			StringBuilder sb = new StringBuilder();
			foreach (Item i in items_.Where(i => i.kind == "string").OrderBy(i => i.y).ThenBy(i => i.x))
				sb.Append(i.x).Append(',').Append(i.y).Append(' ').Append(i.text).Append('\n');
			if (all)
			{
				sb.Append("--\n");
				foreach (Item i in items_.Where(i => i.kind != "string"))
					sb.Append(i.kind).Append(' ').Append(i.x).Append(',').Append(i.y).Append(' ').Append(i.text).Append('\n');
			}
			return sb.ToString();
		}
	}
}
