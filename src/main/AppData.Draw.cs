/*
 * Converts between map cells and isometric screen pixels, keeps a depth-sorted list of game
 * objects, and draws sprites, digit strings, windows, command highlights, humans and chip models
 * with the given Graphics. A draw pass empties the list with ClearZSortObjects, adds entries with
 * InsertGameObject, then calls DrawZSortObjects, which walks the list in depth order and hands
 * each entry to DrawGameObject to pick a resource set by type. Sprite records are int arrays used
 * the same way throughout: index 1 picks the image, 2 and 3 are the source position, 4 and 5 the
 * size, and 6 and 7 the offset added to the draw position.
 */
using System;
using System.Collections.Generic;
using java.lang;
using kairo.unity.ui;
using game;
using data;
using form;
namespace main
{
	public partial class AppData
	{
		// resCom_ sprite sets (order of res/com.txt)
		public static int RESCOM_SEB_AFFINITY = 0, RESCOM_SEB_AMPM = 1, RESCOM_SEB_BARW = 2, RESCOM_SEB_BAR_BG = 3, RESCOM_SEB_BOX = 4,
			RESCOM_SEB_BTMBAR = 5, RESCOM_SEB_BTMINFOBAR = 6, RESCOM_SEB_BUILD_EFFECT = 7, RESCOM_SEB_BUILD_SELECT = 8, RESCOM_SEB_CALENDER = 9,
			RESCOM_SEB_CHARA = 10, RESCOM_SEB_CURSOR = 11, RESCOM_SEB_ESTIMATION_BAR = 12, RESCOM_SEB_ESTIMATION_BAR_BG = 13,
			RESCOM_SEB_ESTIMATION_STAR = 14, RESCOM_SEB_FINGER_D = 15, RESCOM_SEB_FINGER_L = 16, RESCOM_SEB_FINGER_R = 17, RESCOM_SEB_FUKITAIL = 18,
			RESCOM_SEB_GRBAR = 19, RESCOM_SEB_HEYA = 20, RESCOM_SEB_HOTEL = 21, RESCOM_SEB_HOTEL_POPULARITY = 22, RESCOM_SEB_ICON = 23,
			RESCOM_SEB_INVEST = 24, RESCOM_SEB_ITEM_USE_FAILURE = 25, RESCOM_SEB_ITEM_USE_SUCCESS = 26, RESCOM_SEB_LODGING_ICON = 27,
			RESCOM_SEB_MENU = 28, RESCOM_SEB_MENUPRGBAR = 29, RESCOM_SEB_MINI_ARW = 30, RESCOM_SEB_NEW = 31, RESCOM_SEB_NEWS = 32, RESCOM_SEB_NIN = 33,
			RESCOM_SEB_NUM1 = 34, RESCOM_SEB_NUM10 = 35, RESCOM_SEB_NUM11 = 36, RESCOM_SEB_NUM20 = 37, RESCOM_SEB_NUM21 = 38, RESCOM_SEB_NUM22 = 39,
			RESCOM_SEB_NUM4 = 40, RESCOM_SEB_NUM9 = 41, RESCOM_SEB_POPULARITY = 42, RESCOM_SEB_PUSH = 43, RESCOM_SEB_RESERVE = 44,
			RESCOM_SEB_SEASON = 45, RESCOM_SEB_STAR = 46, RESCOM_SEB_TROPHY = 47, RESCOM_SEB_WBAR = 48;
		// resGame_ sprite sets (order of res/game.txt)
		public static int RESGAME_SEB_BAG = 0, RESGAME_SEB_BALL = 1, RESGAME_SEB_BARTEN = 2, RESGAME_SEB_BAR_CHAIR = 3, RESGAME_SEB_BAR_DESK = 4,
			RESGAME_SEB_BATHHOUSE00_NOREN = 5, RESGAME_SEB_BED = 6, RESGAME_SEB_BUILD_ENABLE = 7, RESGAME_SEB_CHECK_IN = 8, RESGAME_SEB_CHEF_RUN = 9,
			RESGAME_SEB_CHEF_STAND = 10, RESGAME_SEB_CLERK_RUN = 11, RESGAME_SEB_CLERK_STAND = 12, RESGAME_SEB_DESTRUCT = 13,
			RESGAME_SEB_DESTRUCT_RUN = 14, RESGAME_SEB_ESTHETICIAN_RUN = 15, RESGAME_SEB_ESTHETICIAN_STAND = 16, RESGAME_SEB_ESTHE_BED = 17,
			RESGAME_SEB_FIRE = 18, RESGAME_SEB_FORTUNE_CHAIR = 19, RESGAME_SEB_FORTUNE_TELLER = 20, RESGAME_SEB_FUKIDASHI = 21, RESGAME_SEB_GRASS = 22,
			RESGAME_SEB_HUTONN = 23, RESGAME_SEB_KARAOKE_STAND = 24, RESGAME_SEB_KEY = 25, RESGAME_SEB_LOBBY_PARTS = 26, RESGAME_SEB_MAT = 27,
			RESGAME_SEB_PAN = 28, RESGAME_SEB_PINBALL_CHAIR = 29, RESGAME_SEB_PINGPONG_TABLE = 30, RESGAME_SEB_RANGE = 31,
			RESGAME_SEB_READING_DESK = 32, RESGAME_SEB_SBED = 33, RESGAME_SEB_SELECT = 34, RESGAME_SEB_TOUCH_ARROW = 35,
			RESGAME_SEB_TOUCH_SCR_ARW = 36, RESGAME_SEB_TOUCH_SCR_BAR = 37, RESGAME_SEB_TOWEL = 38;
		// resBody_ animations (res/body.txt)
		public static int RESBODY_WALK_D = 0, RESBODY_WALK_R = 1, RESBODY_STAND_D = 2, RESBODY_STAND_R = 3, RESBODY_BOW_R = 4,
			RESBODY_BATH = 5, RESBODY_BATH_D = 6, RESBODY_BUSTUP = 7;
		// resResident_: per talk variant t, sets t * RESRESIDENT_SEB_END + RESRESIDENT_SEB_*
		public static int RESRESIDENT_SEB_TALK = 0, RESRESIDENT_SEB_BUSTUP = 1, RESRESIDENT_SEB_END = 2;
		public static int RESGUIDE_SEB_GUIDE = 0;
		public static int RES_EVENT = 9;

		// Draw list: an entry's type is a bit position in the DrawZSortObjects mask.
		public static int GOBJTYPE_FUKIDASHI = 0, GOBJTYPE_BODY = 1, GOBJTYPE_BUILD = 2, GOBJTYPE_BUILDTAIL = 3, GOBJTYPE_EFFECTSEB0 = 4,
			GOBJTYPE_EFFECTSEB1 = 5, GOBJTYPE_STATUSBAR = 6, GOBJTYPE_HEAD = 7, GOBJTYPE_LIGHT = 8, GOBJTYPE_BADGE = 9, GOBJTYPEBITS_ALL = 1023;
		public static int GOBJP_TYPE = 0, GOBJP_ID = 1, GOBJP_DEPTH = 2, GOBJP_SEB = 3, GOBJP_FRAME = 4, GOBJP_X = 5, GOBJP_Y = 6;

		public static int WINDOW1_WIDTH = 220, WINDOW1_HEIGHT = 220, WINDOW4_WIDTH = 220, WINDOW4_HEIGHT = 220,
			WINDOW10_WIDTH = 220, WINDOW10_HEIGHT = 210, WINDOW11_WIDTH = 220, WINDOW11_HEIGHT = 220,
			WINDOW17_WIDTH = 220, WINDOW17_HEIGHT = 210, WINDOW18_WIDTH = 220, WINDOW18_HEIGHT = 210,
			WINDOW21_WIDTH = 220, WINDOW21_HEIGHT = 220, WINDOW22_WIDTH = 220, WINDOW22_HEIGHT = 220,
			WINDOW24_WIDTH = 220, WINDOW24_HEIGHT = 210, WINDOW26_WIDTH = 200, WINDOW26_HEIGHT = 180,
			WINDOW30_WIDTH = 220, WINDOW30_HEIGHT = 210, WINDOW31_WIDTH = 220, WINDOW31_HEIGHT = 210,
			WINDOW32_WIDTH = 220, WINDOW32_HEIGHT = 220, WINDOW33_WIDTH = 220, WINDOW33_HEIGHT = 220,
			WINDOW34_WIDTH = 220, WINDOW34_HEIGHT = 220, WINDOW35_WIDTH = 220, WINDOW35_HEIGHT = 220,
			WINDOW36_WIDTH = 220, WINDOW36_HEIGHT = 220;
		/// <summary>
		/// Title bar height: DrawWindow paints this many rows in the outline colour and starts the
		/// returned box just below them.
		/// </summary>
		public static int WINDOW_TITLE_H = 18;

		// Frames of RESCOM_SEB_ICON, RESGAME_SEB_FUKIDASHI, RESCOM_SEB_CURSOR and RESGAME_SEB_LOBBY_PARTS
		public static int ICON_BUILD = 14, ICON_CUSTOMER = 15, ICON_PURCHASE = 16, ICON_INVEST = 17, ICON_INFO = 18, ICON_SYSTEM = 19;
		public static int FUKIDASHI_IIYUDA = 0, FUKIDASHI_MATA_KOYOU = 1, FUKIDASHI_YOROSIKU = 2, FUKIDASHI_MICHIGANAI = 3;
		public static int CURSOR_NORMAL = 0, CURSOR_NO = 1;
		public static int LOBBY_PARTS_DESK = 0, LOBBY_PARTS_DESK2 = 1, LOBBY_PARTS_DESK3 = 2, LOBBY_PARTS_TREE = 3;
		public static int HUMANFLAG_NUDE = 1, HUMANFLAG_BATHROBE = 2;
		public static int FILL_MARGIN_W = 2, FILL_MARGIN_H = 1;
		public static int BOUND_CENTER_X = 16, BOUND_CENTER_Y = 24;
		/// <summary>
		/// Four unit steps in cell coordinates, one per entry, so an index 0 to 3 selects one of a
		/// cell's four edge neighbours.
		/// </summary>
		public static int[][] DIRECT1 = new int[][] { new int[] { 0, -1 }, new int[] { 1, 0 }, new int[] { 0, 1 }, new int[] { -1, 0 } };

		/// <summary>
		/// One draw-list entry. For status bars id_ indexes humans_, and for badges seb_ carries
		/// the number to show rather than a sprite set.
		/// </summary>
		class ZObj
		{
			internal int type_, id_, seb_, frame_, x_, y_;
			internal float depth_;
		}
		/// <summary>
		/// Shared by the draw-list methods; InsertGameObject keeps it sorted and ClearZSortObjects
		/// empties it.
		/// </summary>
		List<ZObj> zobjs_ = new List<ZObj>();

		//--------------------
		// Isometric geometry
		//--------------------
		public int GetIsometricX(int xi, int yi)
		{
			// The projection puts cell (xi, yi)'s top vertex here: each step in xi moves right and
			// down, each step in yi moves left and down, so cell (1, 1) lies straight below (0,
			// 0), 2 * STEP_Y lower.
			return (xi - yi) * Map.STEP_X;
		}

		public int GetIsometricY(int xi, int yi)
		{
			return (xi + yi) * Map.STEP_Y;
		}

		public int[] GetIsometric(int xi, int yi)
		{
			return new int[] { GetIsometricX(xi, yi), GetIsometricY(xi, yi) };
		}

		// Cell whose diamond holds the point: the inverse of GetIsometric measured from the top vertex.
		public int[] GetCellLocation(int x, int y)
		{
			// Worked through at the centre of cell (2, 1): a + b comes to 5 * STEP_X * STEP_Y and
			// b - a to 3 * STEP_X * STEP_Y, so dividing by d gives 2.5 and 1.5, which floor to (2,
			// 1).
			long a = (long)(x - Map.STEP_X) * Map.STEP_Y, b = (long)y * Map.STEP_X, d = 2L * Map.STEP_X * Map.STEP_Y;
			return new int[] { (int)FloorDiv(a + b, d), (int)FloorDiv(b - a, d) };
		}

		/// <summary>
		/// Integer division rounded toward negative infinity. Plain C# division rounds toward zero,
		/// which would put points left of or above the map origin into cell 0. Example: n = -3, d =
		/// 2 gives q = -1 with a nonzero remainder and differing signs, so -2 is returned.
		/// </summary>
		static long FloorDiv(long n, long d)
		{
			long q = n / d;
			return (n % d != 0 && (n < 0) != (d < 0)) ? q - 1 : q;
		}

		public int[] GetCellCenter(int xi, int yi)
		{
			return GetCellCenter(xi, yi, 0, 0);
		}

		// Offsets are along the cell axes (xi, yi), projected like the cells.
		public int[] GetCellCenter(int xi, int yi, int ofsX, int ofsY)
		{
			// Equal offsets on both axes cancel horizontally and move straight down: ofsX = ofsY =
			// k shifts the point 2k * STEP_Y / STEP_X pixels, with the integer division done after
			// the multiplication.
			return new int[] { GetIsometricX(xi, yi) + Map.STEP_X + ofsX - ofsY, GetIsometricY(xi, yi) + Map.STEP_Y + (ofsX + ofsY) * Map.STEP_Y / Map.STEP_X };
		}

		// Turns the cell diamonds into axis-aligned squares of side 2 * STEP_X * STEP_Y.
		public int[] TransformTopView(int x, int y)
		{
			// A cell's top vertex (xi, yi) lands at (2 * xi * STEP_X * STEP_Y, 2 * yi * STEP_X *
			// STEP_Y), so the first result grows only with xi and the second only with yi.
			return new int[] { x * Map.STEP_Y + y * Map.STEP_X, y * Map.STEP_X - x * Map.STEP_Y };
		}

		/// <summary>
		/// Union of the frame's sprite rectangles as {x, y, w, h}. The empty check follows the loop
		/// because an empty frame leaves the min and max at their extreme values, so it is answered
		/// with a zero-size rectangle at (x, y).
		/// </summary>
		public int[] GetBRectSeb(Seb seb, int x, int y, int frame)
		{
			int[][] sprs = seb.GetSprites(frame);
			int x1 = int.MaxValue, y1 = int.MaxValue, x2 = int.MinValue, y2 = int.MinValue;
			foreach (int[] s in sprs)
			{
				x1 = Math.Min(x1, x + s[6]);
				y1 = Math.Min(y1, y + s[7]);
				x2 = Math.Max(x2, x + s[6] + s[4]);
				y2 = Math.Max(y2, y + s[7] + s[5]);
			}
			if (sprs.Length == 0)
			{
				return new int[] { x, y, 0, 0 };
			}
			return new int[] { x1, y1, x2 - x1, y2 - y1 };
		}

		// Slot index of num equal slots between left and right, margin apart: {x1, x2}.
		public int[] GetEvenlyDivisionArea(int left, int right, int margin, int index, int num)
		{
			// num must be at least 1. Example: left 0, right 100, margin 4, num 3 gives w = 92 / 3
			// = 30, and index 2 starts at 2 * 34 = 68, so {68, 98}; the 2 pixels lost to rounding
			// stay unused at the right.
			int w = (right - left - margin * (num - 1)) / num;
			int x = left + index * (w + margin);
			return new int[] { x, x + w };
		}

		//--------------------
		// Draw list
		//--------------------
		public void ClearZSortObjects()
		{
			zobjs_.Clear();
		}

		public void InsertGameObject(int type, int id, float depth, int seb, int frame, int x, int y)
		{
			InsertGameObject(type, id, depth, seb, frame, x, y, false);
		}

		// Kept in ascending depth; equal depths keep their insertion order. The placeholder art has no dark variant.
		public void InsertGameObject(int type, int id, float depth, int seb, int frame, int x, int y, bool dark)
		{
			// Binary search for the first entry deeper than depth; testing <= moves past equal
			// depths, so the new entry goes after them. Drawing runs from the front of the list,
			// so deeper entries are painted later and appear on top.
			int lo = 0, hi = zobjs_.Count;
			while (lo < hi)
			{
				int mid = (lo + hi) / 2;
				if (zobjs_[mid].depth_ <= depth)
					lo = mid + 1;
				else
					hi = mid;
			}
			zobjs_.Insert(lo, new ZObj { type_ = type, id_ = id, depth_ = depth, seb_ = seb, frame_ = frame, x_ = x, y_ = y });
		}

		public void DrawZSortObjects(Graphics g, bool statics)
		{
			DrawZSortObjects(g, statics, GOBJTYPEBITS_ALL);
		}

		/// <summary>
		/// Bit type_ of typeMask lets an entry through; GOBJTYPEBITS_ALL is 1023, bits 0 to 9,
		/// which covers all ten GOBJTYPE values.
		/// </summary>
		public void DrawZSortObjects(Graphics g, bool statics, int typeMask)
		{
			foreach (ZObj o in zobjs_)
			{
				if ((typeMask & (1 << o.type_)) == 0)
					continue;
				DrawGameObject(g, o);
			}
		}

		/// <summary>
		/// Build, build-tail and light entries go through the chip sets, the rest to the resource
		/// named per type; a type with no branch draws nothing.
		/// </summary>
		void DrawGameObject(Graphics g, ZObj o)
		{
			int t = o.type_;
			if (t == GOBJTYPE_BUILD || t == GOBJTYPE_BUILDTAIL || t == GOBJTYPE_LIGHT)
			{
				DrawChipSeb(g, o.x_, o.y_, o.seb_, o.frame_);
			}
			else if (t == GOBJTYPE_EFFECTSEB0 || t == GOBJTYPE_FUKIDASHI)
			{
				resGame_.DrawSeb(g, o.x_, o.y_, o.seb_, o.frame_);
			}
			else if (t == GOBJTYPE_EFFECTSEB1)
			{
				resCom_.DrawSeb(g, o.x_, o.y_, o.seb_, o.frame_);
			}
			else if (t == GOBJTYPE_BODY)
			{
				resBody_.DrawSeb(g, o.x_, o.y_, o.seb_, o.frame_);
			}
			else if (t == GOBJTYPE_HEAD)
			{
				resHead_.DrawSeb(g, o.x_, o.y_, o.seb_, o.frame_);
			}
			else if (t == GOBJTYPE_STATUSBAR)
			{
				Character chara = ((Human)humans_.ElementAt(o.id_)).GetCharacter();
				Seb bar = resCom_.seb[RESCOM_SEB_BAR_BG];
				resCom_.DrawSeb(g, o.x_, o.y_, RESCOM_SEB_BAR_BG, 4);
				// Fill width is proportional to estimation clamped to 0..max; Math.Max keeps a
				// zero maximum from dividing by zero. Example: a 40-pixel sprite with estimation
				// 30 of 60 gives 20, and DrawSeb then crops the bar to those 20 source pixels.
				int w = bar.GetSprite(0)[4] * Math.Clamp(chara.estimation_, 0, chara.GetEstimationMax()) / Math.Max(chara.GetEstimationMax(), 1);
				DrawSeb(g, o.x_, o.y_, bar, resCom_.img, 0, 1000, 1000, w);
			}
			else if (t == GOBJTYPE_BADGE)
			{
				resCom_.DrawSeb(g, o.x_, o.y_, RESCOM_SEB_LODGING_ICON, 0);
				// The badge number is seb_, drawn over the lodging icon at the same position.
				DrawNumImage(g, RESCOM_SEB_NUM1, o.seb_, o.x_, o.y_, 0, 0);
			}
		}

		//--------------------
		// Sprites
		//--------------------
		public void DrawSeb(Graphics g, int x, int y, Seb seb, Image[] img, int frame, int zoomX, int zoomY)
		{
			DrawSeb(g, x, y, seb, img, frame, zoomX, zoomY, -1);
		}

		// Zoom in 1/1000; width (>= 0) crops every sprite to that many source pixels.
		public void DrawSeb(Graphics g, int x, int y, Seb seb, Image[] img, int frame, int zoomX, int zoomY, int width)
		{
			// Unscaled, uncropped frames go straight to Seb.DrawFrame; the loop below is only used
			// when a zoom or crop applies.
			if (zoomX == 1000 && zoomY == 1000 && width < 0)
			{
				seb.DrawFrame(g, x, y, img, frame);
				return;
			}
			foreach (int[] s in seb.GetSprites(frame))
			{
				int sw = width < 0 ? s[4] : Math.Min(s[4], width);
				// Positions and sizes scale by zoom / 1000, so zoom 500 halves them; cropping
				// keeps the left sw source pixels of each sprite.
				g.DrawScaledImage(img[s[1]], x + s[6] * zoomX / 1000, y + s[7] * zoomY / 1000, sw * zoomX / 1000, s[5] * zoomY / 1000, s[2], s[3], sw, s[5]);
			}
		}

		// Draws the frame's first sprite with its top-left at x, y, stretched to w x h (-1 = natural size).
		public void DrawSebScale(Graphics g, int x, int y, Seb seb, int frame, int w, int h)
		{
			int[] s = seb.GetSprite(frame);
			g.DrawScaledImage(ImageOf(seb, s), x, y, w < 0 ? s[4] : w, h < 0 ? s[5] : h, s[2], s[3], s[4], s[5]);
		}

		// Tiles the frame's first sprite from x over w pixels.
		public void DrawSebRepeat(Graphics g, int x, int y, Seb seb, int frame, int w)
		{
			int[] s = seb.GetSprite(frame);
			// The s[4] > 0 test stops a zero-width sprite from looping forever; the last tile is
			// trimmed to the remaining width. Example: w = 50 with a 20-pixel sprite draws tiles
			// at 0, 20 and 40, the last 10 pixels wide.
			for (int dx = 0; dx < w && s[4] > 0; dx += s[4])
			{
				int sw = Math.Min(s[4], w - dx);
				g.DrawImage(ImageOf(seb, s), x + dx, y, s[2], s[3], sw, s[5]);
			}
		}

		// DrawSebScale/DrawSebRepeat are given sets of resCom_ or resGame_.
		Image ImageOf(Seb seb, int[] s)
		{
			// Array.IndexOf compares the Seb references of resCom_.seb; anything not found there
			// is taken from resGame_'s images.
			return (Array.IndexOf(resCom_.seb, seb) >= 0 ? resCom_ : resGame_).img[s[1]];
		}

		//--------------------
		// Numbers
		//--------------------
		public void DrawNumImage(Graphics g, int seb, long num, int x, int y)
		{
			// These overloads convert or concatenate to a string and default space and anchor to 0
			// before calling the full form.
			DrawNumImage(g, seb, JString.ValueOf(num), x, y, 0, 0);
		}

		public void DrawNumImage(Graphics g, int seb, int num, int x, int y, int space, int anchor)
		{
			DrawNumImage(g, seb, JString.ValueOf(num), x, y, space, anchor);
		}

		public void DrawNumImage(Graphics g, int seb, string prefix, int num, string suffix, int x, int y, int space, int anchor)
		{
			DrawNumImage(g, seb, prefix + num + suffix, x, y, space, anchor);
		}

		public void DrawNumImage(Graphics g, int seb, string num, int x, int y)
		{
			DrawNumImage(g, seb, num, x, y, 0, 0);
		}

		public void DrawNumImage(Graphics g, int seb, string num, int x, int y, int space)
		{
			DrawNumImage(g, seb, num, x, y, space, 0);
		}

		// Digits are frames 0-9 and ':' frame 10 of resCom_.seb[seb]; anchor 2 centres, 4 right-aligns.
		// The number is also drawn as a string at the same place.
		public void DrawNumImage(Graphics g, int seb, string num, int x, int y, int space, int anchor)
		{
			// Two passes: the first collects frames and total width so the anchor can shift the
			// start, the second draws. The width includes one trailing space after the last glyph.
			Seb s = resCom_.seb[seb];
			List<int> frames = new List<int>();
			int w = 0;
			foreach (char c in num)
			{
				// Characters other than digits and ':' are skipped without taking room, so a minus
				// sign or letters add no image.
				int f = c == ':' ? 10 : (c >= '0' && c <= '9' ? c - '0' : -1);
				if (f < 0)
					continue;
				frames.Add(f);
				w += s.GetSprite(f)[4] + space;
			}
			int px = x;
			if ((anchor & Graphics.TEXTALIGN_CENTER) != 0)
				px -= w / 2;
			else if ((anchor & Graphics.TEXTALIGN_RIGHT) != 0)
				px -= w;
			foreach (int f in frames)
			{
				// The sprite offsets are subtracted so each glyph's top-left lands at px, y
				// whatever offset the frame carries.
				s.DrawFrame(g, px - s.GetSprite(f)[6], y - s.GetSprite(f)[7], resCom_.img, f);
				px += s.GetSprite(f)[4] + space;
			}
			g.DrawString(num, x, y, anchor);
		}

		//--------------------
		// Windows and boxes
		//--------------------
		// A window of w x h centred on the 240 x 240 screen with its title bar.
		// Returns MyFormBase.WNDRET_* positions; the box is the area under the title bar.
		public int[] DrawWindow(Graphics g, int w, int h, int type, string title)
		{
			// Example: a 220 x 210 window gets left 10 and top 15; type 11 only changes the fill
			// colour.
			int left = (240 - w) / 2, top = (240 - h) / 2;
			g.SetColor(type == 11 ? Graphics.GetColorOfRGB(255, 236, 200) : Graphics.GetColorOfRGB(246, 240, 226));
			g.FillRect(left, top, w, h);
			g.SetColor(Graphics.GetColorOfRGB(90, 43, 32));
			g.DrawRect(left, top, w - 1, h - 1);
			g.FillRect(left, top, w, WINDOW_TITLE_H);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(title, 120, top + 3, Graphics.TEXTALIGN_CENTER);
			int[] ret = new int[MyFormBase.WNDRET_END];
			ret[MyFormBase.WNDRET_LEFT] = left;
			ret[MyFormBase.WNDRET_TOP] = top;
			ret[MyFormBase.WNDRET_RIGHT] = left + w;
			ret[MyFormBase.WNDRET_BOTTOM] = top + h;
			// The right and bottom edges are exclusive (left + w, top + h), and the box starts
			// WINDOW_TITLE_H below the window top.
			SetBox(ret, left, top + WINDOW_TITLE_H, left + w, top + h);
			return ret;
		}

		/// <summary>
		/// Fills the box slots of a MyFormBase.WNDRET_* array and derives its width and height from
		/// the four edges.
		/// </summary>
		internal static void SetBox(int[] ret, int left, int top, int right, int bottom)
		{
			ret[MyFormBase.WNDRET_BOX_LEFT] = left;
			ret[MyFormBase.WNDRET_BOX_TOP] = top;
			ret[MyFormBase.WNDRET_BOX_RIGHT] = right;
			ret[MyFormBase.WNDRET_BOX_BOTTOM] = bottom;
			ret[MyFormBase.WNDRET_BOX_WIDTH] = right - left;
			ret[MyFormBase.WNDRET_BOX_HEIGHT] = bottom - top;
		}

		public void DrawBox(Graphics g, int x1, int y1, int x2, int y2)
		{
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.FillRect(x1, y1, x2 - x1, y2 - y1);
			g.SetColor(Graphics.GetColorOfRGB(160, 140, 120));
			g.DrawRect(x1, y1, x2 - x1, y2 - y1);
		}

		// Filled rectangle (fill r1,g1,b1) with an edge (r2,g2,b2); r is the corner cut.
		public void DrawFillArcRect(Graphics g, int x, int y, int w, int h, int r, int r1, int g1, int b1, int r2, int g2, int b2)
		{
			g.SetColor(Graphics.GetColorOfRGB(r1, g1, b1));
			// The fill is inset by r on every side while the outline spans the full w x h.
			g.FillRect(x + r, y + r, w - r * 2, h - r * 2);
			g.SetColor(Graphics.GetColorOfRGB(r2, g2, b2));
			g.DrawRect(x, y, w - 1, h - 1);
		}

		// A command string with its highlight and, for the active form, the pointing finger.
		// Returns the touch rectangle {x, y, w, h}.
		public int[] DrawCommand(Graphics g, string str, float x, float y, int anchor, bool active, int margin, bool cursor, MyFormBase form, int loop)
		{
			// The touch area is the string width plus a margin on each side, 14 pixels high and
			// starting one pixel above y. For the left anchor the box starts margin before x so
			// the text sits inside it.
			int w = g.GetFont(null).StringWidth(str) + margin * 2;
			int h = 14;
			int left = (int)x - margin;
			if ((anchor & Graphics.TEXTALIGN_CENTER) != 0)
				left = (int)x - w / 2;
			else if ((anchor & Graphics.TEXTALIGN_RIGHT) != 0)
				left = (int)x - w + margin;
			// The caller's colour is saved and put back before the text, so the highlight fill
			// does not tint the string.
			int color = g.GetColor();
			if (active)
			{
				g.SetColor(Graphics.GetColorOfRGB(255, 157, 187));
				g.FillRect(left, (int)y - 1, w, h);
			}
			g.SetColor(color);
			g.DrawString(str, x, y, anchor);
			if (cursor && active && form.Active())
			{
				// loop % 20 / 5 runs 0 to 3, so the finger steps up to 3 pixels left and back
				// every 20 calls; loop 13 puts it at left - 6.
				resCom_.DrawSeb(g, left - 4 - loop % 20 / 5, (int)y + 6, RESCOM_SEB_FINGER_R, 0);
			}
			return new int[] { left, (int)y - 1, w, h };
		}

		public void DrawIcon(Graphics g, int x, int y, int icon)
		{
			resCom_.DrawSeb(g, x, y, RESCOM_SEB_ICON, icon);
		}

		public void DrawFukidashi(Graphics g, int x, int y, int no, int frame, int a)
		{
			resGame_.DrawSeb(g, x, y, RESGAME_SEB_FUKIDASHI, no);
		}

		public void DrawTrophy(Graphics g, GuideBookData gb, int x, int y, int frame)
		{
			resCom_.DrawSeb(g, x, y, RESCOM_SEB_TROPHY, gb.trophyIcon_);
		}

		// Body from resBody_, and the character's head (resHead_ set = character id) on the body's head anchor.
		public void DrawHuman(Graphics g, int x, int y, int body, int frame, int type, Character chara)
		{
			DrawHuman(g, x, y, body, frame, type, chara, 0);
		}

		public void DrawHuman(Graphics g, int x, int y, int body, int frame, int type, Character chara, int flag)
		{
			resBody_.DrawSeb(g, x, y, body, frame);
			if (chara != null)
			{
				// The head is raised by the body pose's bodyHeadHeight_ entry, and character ids
				// beyond the number of head sets wrap around by the modulo.
				resHead_.DrawSeb(g, x, y - bodyHeadHeight_[body], chara.id_ % resHead_.seb.Length, 0);
			}
		}

		public void DrawResident(Graphics g, int x, int y, int seb, int frame, int talk)
		{
			// Sets come in groups of RESRESIDENT_SEB_END per talk variant. Example: 6 sets give 3
			// variants, and talk 4 with seb 1 picks 4 % 3 * 2 + 1 = 3.
			int variants = resResident_.seb.Length / RESRESIDENT_SEB_END;
			resResident_.DrawSeb(g, x, y, talk % variants * RESRESIDENT_SEB_END + seb, frame);
		}

		// Every part of the model's structure, the anchor (x, y) being its last (bottom-right) part.
		public void DrawChipModel(Graphics g, ChipModel model, int x, int y, bool a)
		{
			// A negative model frame is drawn as frame 0.
			DrawChipModel(g, model, x, y, a, Math.Max(model.frame_, 0));
		}

		public void DrawChipModel(Graphics g, ChipModel model, int x, int y, bool a, int frame)
		{
			int[][] st = model.structureTest_;
			for (int i = 0; i < st.Length; i++)
			{
				for (int j = 0; j < st[i].Length; j++)
				{
					ChipModel part = chipModels_[st[i][j]];
					// Offsets count back from the last row and column, so they are zero or
					// negative. In a 2-row, 3-column structure the part at (0, 0) gets dxi = -2,
					// dyi = -1. Every part uses its own seb_ but shares the one frame.
					int dxi = j - (st[i].Length - 1), dyi = i - (st.Length - 1);
					DrawChipSeb(g, x + GetIsometricX(dxi, dyi), y + GetIsometricY(dxi, dyi), part.seb_, frame);
				}
			}
		}

		// A chip sprite: seb 100 and up is entry seb % 100 of the seasonal chips.
		void DrawChipSeb(Graphics g, int x, int y, int seb, int frame)
		{
			// Example: seb 105 draws entry 5 of resChipSeason_, seb 42 entry 42 of resChip_.
			ResourceManager res = seb < 100 ? resChip_ : resChipSeason_;
			res.DrawSeb(g, x, y, seb % 100, frame);
		}

		// The recording Graphics takes the temporary render directly.
		public Graphics BeginTempRender(Graphics g)
		{
			return g;
		}

		public Graphics EndTempRender(Graphics g, int height)
		{
			return g;
		}
	}
}
