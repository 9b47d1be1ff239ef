using System.Collections.Generic;
using kairo.unity.form;
using kairo.unity.surface;
using kairo.unity.ui;
using main;
namespace surface
{
	/// <summary>
	/// The game's view: a 240 x 240 screen. Forms register touch components while they draw (each form's draw
	/// starts by clearing them, so the top form's stay); a touch goes to the top-most component under it and
	/// to the top form's OnTouchEvent. When that returns true the
	/// component's own action runs on a tap: its key is clicked, or its values are set on the form
	/// (SetTouchValue(type, index) with the type in the high 16 bits); a select row (131072 | i) is selected
	/// by the first tap and confirmed (the confirm key) by a tap when it is already selected; a component
	/// with value 0 is a confirm button. Scroll bars and sliders also follow press and drag.
	/// </summary>
	public class GameView
	{
		// Touch values of type 65536 click a key.
		public static int KEYID_LEFT = 65537, KEYID_RIGHT = 65538, KEYID_SOFT2 = 65539;
		static int[] KEYS = { 0, AppData.CTRLKEY_LEFT, AppData.CTRLKEY_RIGHT, Canvas.KEY_SOFT2 };
		public static int TEX_LEFT_ARW_L = 0, TEX_RIGHT_ARW_L = 1;
		// TouchOption flag: a background component, hit only where no other component is.
		static int FLAG_BACK = 2;
		static int TYPE_KEY = 65536, TYPE_SELECT = 131072, TYPE_SCROLL = 262144;

		static GameView instance_;
		List<TouchComponent> comps_ = new List<TouchComponent>();
		TouchComponent pressed_;
		bool held_;
		public int lastTouchX;
		public int lastTouchY;
		public long notesEffect_;

		public GameView()
		{
			instance_ = this;
		}

		public static GameView GetInstance()
		{
			return instance_;
		}

		public int GetGameWidth()
		{
			return 240;
		}

		public int GetGameHeight()
		{
			return 240;
		}

		public int GetSideSoftWidth()
		{
			return 0;
		}

		public float GetScaleRatio()
		{
			return 1f;
		}

		//--------------------
		// Touch components (screen coordinates: the Graphics origin is added)
		//--------------------
		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h)
		{
			AddTouch(g, id, x, y, w, h, 0, null);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value)
		{
			AddTouch(g, id, x, y, w, h, value, null);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption opt)
		{
			instance_.Add(id, g.GetOriginX() + x, g.GetOriginY() + y, w, h, value, opt);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value)
		{
			AddTouch(g, id, x, y, seb, frame, value, null);
		}

		// The area is the bounds of the sprite frame drawn at x, y.
		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value, TouchOption opt)
		{
			int[] r = AppData.GetInstance().GetBRectSeb(seb, x, y, frame);
			TouchComponent c = instance_.Add(id, g.GetOriginX() + r[0], g.GetOriginY() + r[1], r[2], r[3], value, opt);
			c.paintX = g.GetOriginX() + x;
			c.paintY = g.GetOriginY() + y;
		}

		// Without an area the component covers the screen behind the others.
		public static void AddTouch(int id)
		{
			AddTouch(id, 0, null);
		}

		public static void AddTouch(int id, TouchOption opt)
		{
			AddTouch(id, 0, opt);
		}

		public static void AddTouch(int id, int value, TouchOption opt)
		{
			opt = opt ?? TouchOption.Create();
			opt.flags |= FLAG_BACK;
			instance_.Add(id, 0, 0, instance_.GetGameWidth(), instance_.GetGameHeight(), value, opt);
		}

		TouchComponent Add(int id, int x, int y, int w, int h, int value, TouchOption opt)
		{
			TouchComponent c = new TouchComponent { id = id, value = value, option = opt ?? TouchOption.Create(), paintX = x, paintY = y };
			c.x = x - c.option.marginL;
			c.y = y - c.option.marginT;
			c.w = w + c.option.marginL + c.option.marginR;
			c.h = h + c.option.marginT + c.option.marginB;
			comps_.Add(c);
			return c;
		}

		public void ClearTouchComponent()
		{
			comps_.Clear();
		}

		public TouchComponent GetComponent(int id, int value)
		{
			return comps_.Find(c => c.id == id && c.value == value);
		}

		// True while the touch that is down was pressed on a component of that id.
		public bool CheckFirstTouch(int id)
		{
			return held_ && pressed_ != null && pressed_.id == id;
		}

		public TouchEffect AddEffect(int id, int x, int y, int tex, object arg)
		{
			return new TouchEffect { arg_ = arg };
		}

		TouchComponent Hit(int x, int y)
		{
			for (int back = 0; back < 2; back++)
			{
				for (int i = comps_.Count - 1; i >= 0; i--)
				{
					TouchComponent c = comps_[i];
					if (((c.option.flags & FLAG_BACK) != 0) == (back == 1) && x >= c.x && y >= c.y && x < c.x + c.w && y < c.y + c.h)
						return c;
				}
			}
			return null;
		}

		/// <summary>Host: a touch of type 0 press, 8 move, 1 release, 5 tap or 12 pinch at (x, y).</summary>
		public void DispatchTouch(int type, int x, int y, int pinch)
		{
			TouchComponent c;
			if (type == 0 || type == 12)
			{
				c = Hit(x, y);
				if (type == 0)
				{
					pressed_ = c;
					held_ = true;
					lastTouchX = x;
					lastTouchY = y;
				}
			}
			else
			{
				c = pressed_ ?? Hit(x, y);
			}
			TouchEvent e = new TouchEvent { type = type, x = x, y = y, dx = x - lastTouchX, dy = y - lastTouchY, pinch = pinch, component = c };
			lastTouchX = x;
			lastTouchY = y;
			if (type == 1)
				held_ = false;
			FormBase top = FormManager.GetInstance().GetTopForm();
			if (c == null || top == null || !top.OnTouchEvent(e))
				return;
			if (type == 5)
				Tap(top, c);
			else if (type == 0 || type == 8)
				Follow(top, c, x, y);
		}

		void Tap(FormBase form, TouchComponent c)
		{
			int t = c.value & -65536;
			if (c.value == 0)
				Canvas.GetInstance().KeyClick(AppData.CTRLKEY_INPUT);
			else if (t == TYPE_SELECT && c.option.extendValues.Count == 0 && form.GetTouchValue(t, 0) == (short)c.value)
				Canvas.GetInstance().KeyClick(AppData.CTRLKEY_INPUT);
			else if (c.option.values == null && !c.option.drag)
				Apply(form, c.value);
			foreach (int v in c.option.extendValues)
				Apply(form, v);
		}

		void Apply(FormBase form, int value)
		{
			int t = value & -65536;
			if (t == TYPE_KEY)
				Canvas.GetInstance().KeyClick(KEYS[value & 65535]);
			else
				form.SetTouchValue(t, (short)value);
		}

		// A scroll bar (values {rows, shown rows, ...}) or a slider (drag rect, dragSteps) follows the finger.
		void Follow(FormBase form, TouchComponent c, int x, int y)
		{
			TouchOption o = c.option;
			int t = c.value & -65536;
			if (o.values != null && t == TYPE_SCROLL && c.h > 0)
			{
				int max = System.Math.Max(o.values[0] - o.values[1], 0);
				form.SetTouchValue(t, System.Math.Clamp((y - c.y) * (max + 1) / c.h, 0, max));
			}
			else if (o.drag && o.dragRect != null && o.dragRect[2] > 0)
			{
				int v = ((x - o.dragRect[0]) * o.dragSteps + o.dragRect[2] / 2) / o.dragRect[2];
				form.SetTouchValue(t, System.Math.Clamp(v, 0, o.dragSteps));
				foreach (int ev in o.extendValues)
					Apply(form, ev);
			}
		}
	}
}
