using System.Globalization;
using kairo.unity.form;
using kairo.unity.surface;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using surface;
namespace form
{
	/// <summary>
	/// Base of the game's forms: the framework singletons, form stack helpers, soft labels, text helpers,
	/// windows laid out on the 240 x 240 screen, and the settings behind the touch values 393216.. (the
	/// config screen's CONFIG_VALUES).
	/// </summary>
	public class MyFormBase : FormBase
	{
		public const int RESULT_OK = FormIS.RESULT_OK;
		// Results a list form returns to the hotel info / main menu.
		public static int RESULT_FACILITY_DISPLAY = 1;
		public static int RESULT_LODGING_PLAN = 1;

		public static int WNDFLAG_BOX = 1, WNDFLAG_LEFT_ARW = 2, WNDFLAG_RIGHT_ARW = 4;
		// Indices of the int[] DrawWindow returns: the window, then the box inside it.
		public static int WNDRET_LEFT = 0, WNDRET_TOP = 1, WNDRET_RIGHT = 2, WNDRET_BOTTOM = 3, WNDRET_BOX_LEFT = 4, WNDRET_BOX_TOP = 5,
			WNDRET_BOX_RIGHT = 6, WNDRET_BOX_BOTTOM = 7, WNDRET_BOX_WIDTH = 8, WNDRET_BOX_HEIGHT = 9, WNDRET_END = 10;

		public AppData apdat_;
		public IApplication app_;
		public Canvas canvas_;
		public SubForm dialog_;
		public FormManager formMan_;
		public GamePad pad_;
		public GameView view_;
		public string softLeft_, softRight_;
		// The labels the soft keys showed when this form was last drawn: a press means what it showed.
		public string shownSoftLeft_, shownSoftRight_;

		public MyFormBase(int formId) : base(formId)
		{
			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
			view_ = GameView.GetInstance();
			pad_ = new GamePad();
			app_ = IApplication.GetCurrentApp();
		}

		// Forms draw bottom to top, each starting here: the touch components left are the top form's.
		public override void Draw(Graphics g)
		{
			view_.ClearTouchComponent();
			shownSoftLeft_ = softLeft_;
			shownSoftRight_ = softRight_;
		}

		// True lets the touched component's own action run (GameView).
		public override bool OnTouchEvent(TouchEvent e)
		{
			return true;
		}

		public bool Push(FormBase f)
		{
			return formMan_.Push(f);
		}

		public bool Pop()
		{
			return formMan_.Pop(this);
		}

		public bool Active()
		{
			return formMan_.GetTopForm() == this;
		}

		public void SetSoftLabel(string left, string right, string a, string b)
		{
			softLeft_ = left;
			softRight_ = right;
		}

		//--------------------
		// Text
		//--------------------
		public static string LT(string text)
		{
			return text;
		}

		public static string LT(string text, int arg)
		{
			return LT(text, arg.ToString());
		}

		// <0>, <1>.. are replaced by the tab-separated args; an empty text gives the args themselves.
		public static string LT(string text, string args)
		{
			if (args == null || text == "")
				return args ?? text;
			string[] a = args.Split('\t');
			for (int i = 0; i < a.Length; i++)
				text = text.Replace("<" + i + ">", a[i]);
			return text;
		}

		// spec "size[,..]": the font of that size; size -1 is the default size (12).
		public static Font LF(string spec)
		{
			int size = int.Parse(spec.Split(',')[0]);
			return new Font(size < 0 ? 12 : size);
		}

		public static bool Jp()
		{
			return Language.GetLanguageCode() == "ja-JP";
		}

		// Money with commas and the unit ("\" before the number, others after). With the currency set to
		// dollars (100 yen = $1) it is "$" and the dollars.
		public static string YEN(string unit, long value)
		{
			AppData ad = AppData.GetInstance();
			if (ad != null && ad.sysSave_ != null && ad.sysSave_.ints[AppData.SYSSAVEI_CURRENCY] == 1)
			{
				long v = System.Math.Abs(value);
				string d = AppData.CommaSeparate(v / 100) + (v % 100 != 0 ? "." + (v % 100).ToString("00") : "");
				return (value < 0 ? "-" : "") + (unit.Length > 0 ? "$" : "") + d;
			}
			string n = AppData.CommaSeparate(value);
			return unit == "\\" ? unit + n : n + unit;
		}

		//--------------------
		// Windows
		//--------------------
		// A centred window with its title; the box is inset insetX left/right, insetTop below the title bar
		// and insetBottom above the bottom; shadeAlpha > 0 shades the screen behind it (alpha). flag:
		// WNDFLAG_BOX draws the box, the arrow flags draw page arrows that touch as the left/right keys.
		public int[] DrawWindow(Graphics g, int w, int h, string title, int insetX, int insetTop, int insetBottom, int shadeAlpha, int flag)
		{
			if (shadeAlpha > 0)
			{
				g.SetColor(0);
				g.SetRenderMode(0, shadeAlpha);
				g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
				g.SetRenderMode();
			}
			int[] ret = apdat_.DrawWindow(g, w, h, 0, title);
			AppData.SetBox(ret, ret[WNDRET_LEFT] + insetX, ret[WNDRET_TOP] + AppData.WINDOW_TITLE_H + insetTop, ret[WNDRET_RIGHT] - insetX, ret[WNDRET_BOTTOM] - insetBottom);
			if ((flag & WNDFLAG_BOX) != 0)
				apdat_.DrawBox(g, ret[WNDRET_BOX_LEFT], ret[WNDRET_BOX_TOP], ret[WNDRET_BOX_RIGHT], ret[WNDRET_BOX_BOTTOM]);
			if ((flag & WNDFLAG_LEFT_ARW) != 0)
				DrawPageArrow(g, ret[WNDRET_LEFT] + 12, ret[WNDRET_TOP] + 9, 3, GameView.KEYID_LEFT);
			if ((flag & WNDFLAG_RIGHT_ARW) != 0)
				DrawPageArrow(g, ret[WNDRET_RIGHT] - 12, ret[WNDRET_TOP] + 9, 1, GameView.KEYID_RIGHT);
			return ret;
		}

		void DrawPageArrow(Graphics g, int x, int y, int frame, int key)
		{
			Seb arw = apdat_.resCom_.seb[AppData.RESCOM_SEB_BARW];
			arw.DrawFrame(g, x, y, apdat_.resCom_.img, frame);
			GameView.AddTouch(g, 1, x, y, arw, frame, key);
		}

		public int[] DrawWindow(Graphics g, int w, int h, string title, int insetX, int insetTop, int insetBottom, int flag)
		{
			return DrawWindow(g, w, h, title, insetX, insetTop, insetBottom, 0, flag);
		}

		// The line above the box (under the title bar) and the line below it.
		public int GetBoxHeaderY(int top)
		{
			return top - 17;
		}

		public int GetBoxFooterY(int bottom)
		{
			return bottom + 4;
		}

		//--------------------
		// Settings (touch values: the type in the high 16 bits, the value in the low 16 bits)
		//--------------------
		public int Tv(int type, int value)
		{
			return type | (value & 65535);
		}

		public int GetTouchValue(int type)
		{
			return GetTouchValue(type, 0);
		}

		public override int GetTouchValue(int type, int index)
		{
			int i = System.Array.IndexOf(SubForm.CONFIG_VALUES, type & -65536);
			if (i == SubForm.CONFIG_QUALITY)
				return apdat_.save_.ints[AppData.SAVEI_QUALITY];
			if (i == SubForm.CONFIG_SPEED)
				return apdat_.save_.ints[AppData.SAVEI_GAME_SPEED];
			if (i >= 0)
				return apdat_.sysSave_.ints[SysIndex(i)];
			return 0;
		}

		public override void SetTouchValue(int type, int value)
		{
			int i = System.Array.IndexOf(SubForm.CONFIG_VALUES, type & -65536);
			if (i == SubForm.CONFIG_QUALITY)
			{
				apdat_.save_.ints[AppData.SAVEI_QUALITY] = value;
			}
			else if (i == SubForm.CONFIG_SPEED)
			{
				// 高速 (1) opens with SYSSAVEI_OPEN_HIGHSPEED.
				if (value == 0 || apdat_.sysSave_.ints[AppData.SYSSAVEI_OPEN_HIGHSPEED] != 0)
					apdat_.save_.ints[AppData.SAVEI_GAME_SPEED] = value;
			}
			else if (i == SubForm.CONFIG_BGM || i == SubForm.CONFIG_SE)
			{
				int v = System.Math.Clamp(value, 0, SubForm.CONFIG_VALUE_MAX[i]);
				apdat_.sysSave_.ints[SysIndex(i)] = v;
				SoundPlayer.GetInstance().SetVolume(i == SubForm.CONFIG_BGM ? 0 : 1, v * 100 / SubForm.CONFIG_VALUE_MAX[i]);
			}
			else if (i == SubForm.CONFIG_CURRENCY)
			{
				apdat_.sysSave_.ints[AppData.SYSSAVEI_CURRENCY] = value;
			}
			else if (i == SubForm.CONFIG_ORIENTATION)
			{
				apdat_.sysSave_.ints[AppData.SYSSAVEI_SCREEN_ORIENTATION] = value;
				app_.SetOrientation(value);
			}
		}

		static int SysIndex(int config)
		{
			if (config == SubForm.CONFIG_BGM)
				return AppData.SYSSAVEI_BGM_VOLUME;
			if (config == SubForm.CONFIG_SE)
				return AppData.SYSSAVEI_SE_VOLUME;
			if (config == SubForm.CONFIG_CURRENCY)
				return AppData.SYSSAVEI_CURRENCY;
			return AppData.SYSSAVEI_SCREEN_ORIENTATION;
		}
	}
}
