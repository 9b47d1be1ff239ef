using System;
using java.io;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.graphics;
using main;
using game;
using data;
using form;
using surface;
namespace kairo.unity.form
{
	public interface IApplication
	{
		public static IApplication GetCurrentApp() { throw new NotImplementedException(); }
		int GetOrientation();
		string GetPackageName();
		void ResetOrientation();
		void RunOnUiThread(Action action, bool wait);
		void SetOrientation(int orientation);
	}
}
