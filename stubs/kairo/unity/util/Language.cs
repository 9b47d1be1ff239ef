using System;
using java.io;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.surface;
using kairo.unity.graphics;
using main;
using game;
using data;
using form;
using surface;
namespace kairo.unity.util
{
	public class Language
	{
		public static string GetLanguageCode() { throw new NotImplementedException(); }
		public static bool IsJapaneseStyleCalendar() { throw new NotImplementedException(); }
	}
}
