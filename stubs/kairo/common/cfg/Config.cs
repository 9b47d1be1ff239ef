using System;
using java.io;
using java.lang;
using java.util;
using kairo.unity.form;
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
namespace kairo.common.cfg
{
	public class Config
	{
		public static bool ADMOB_ENABLE;
		public static bool DEBUG;
		public static bool DEBUG_FAST;
		public static bool DEBUG_MONEYUP;
		public static bool PRINT;
		public static bool PTW;
		public static bool REGIST_ENABLE;
		public static bool SHOW_DEBUG;
		public static bool SHOW_FPS;
		public static bool SHOW_MEM;
		public static bool TRIAL_VERSION;
		public static string URL_SITE;
	}
}
