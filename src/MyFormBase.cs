using System;
using java.io;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.graphics;
using main;
using game;
using data;
using surface;
namespace form
{
	public class MyFormBase : FormBase
	{
		public MyFormBase(int formId) { throw new NotImplementedException(); }
		public bool Active() { throw new NotImplementedException(); }
		public int[] DrawWindow(Graphics g, int w, int h, string title, int a, int b, int c, int d, int flag) { throw new NotImplementedException(); }
		public int[] DrawWindow(Graphics g, int w, int h, string title, int a, int b, int c, int flag) { throw new NotImplementedException(); }
		public int GetBoxFooterY(int bottom) { throw new NotImplementedException(); }
		public int GetBoxHeaderY(int top) { throw new NotImplementedException(); }
		public int GetTouchValue(int type) { throw new NotImplementedException(); }
		public static bool Jp() { throw new NotImplementedException(); }
		public static Font LF(string spec) { throw new NotImplementedException(); }
		public static string LT(string text) { throw new NotImplementedException(); }
		public static string LT(string text, int arg) { throw new NotImplementedException(); }
		public static string LT(string text, string args) { throw new NotImplementedException(); }
		public bool Pop() { throw new NotImplementedException(); }
		public bool Push(FormBase f) { throw new NotImplementedException(); }
		public void SetSoftLabel(string left, string right, string a, string b) { throw new NotImplementedException(); }
		public int Tv(int type, int value) { throw new NotImplementedException(); }
		public static string YEN(string unit, long value) { throw new NotImplementedException(); }
		public static int RESULT_FACILITY_DISPLAY;
		public static int RESULT_LODGING_PLAN;
		public const int RESULT_OK = 1;
		public static int WNDFLAG_BOX;
		public static int WNDFLAG_LEFT_ARW;
		public static int WNDFLAG_RIGHT_ARW;
		public static int WNDRET_BOTTOM;
		public static int WNDRET_BOX_BOTTOM;
		public static int WNDRET_BOX_HEIGHT;
		public static int WNDRET_BOX_LEFT;
		public static int WNDRET_BOX_RIGHT;
		public static int WNDRET_BOX_TOP;
		public static int WNDRET_BOX_WIDTH;
		public AppData apdat_;
		public IApplication app_;
		public Canvas canvas_;
		public SubForm dialog_;
		public FormManager formMan_;
		public GamePad pad_;
		public GameView view_;
		public string softLeft_, softRight_;
	}
}
