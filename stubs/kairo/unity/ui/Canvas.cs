using System;
using java.io;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.graphics;
using main;
using game;
using data;
using form;
using surface;
namespace kairo.unity.ui
{
	public class Canvas
	{
		public bool CheckKeyPulse(int key) { throw new NotImplementedException(); }
		public bool CheckKeyRepeat(int key) { throw new NotImplementedException(); }
		public bool CheckKeyState(int key) { throw new NotImplementedException(); }
		public static Canvas GetInstance() { throw new NotImplementedException(); }
		public int GetKeypadState() { throw new NotImplementedException(); }
		public void KeyClick(int key) { throw new NotImplementedException(); }
		public void KeyDown(int key, bool on) { throw new NotImplementedException(); }
		public static void OpenBrowser(string url) { throw new NotImplementedException(); }
		public void SetKeyDoubleInterval(int v) { throw new NotImplementedException(); }
		public void SetKeyRepeatInterval(int v) { throw new NotImplementedException(); }
		public static int KEY_SOFT1 = 2097152, KEY_SOFT2 = 4194304;
		public static System.Collections.Generic.List<string> openedUrls = new System.Collections.Generic.List<string>();
	}
}
