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
	public class StringUtil
	{
		public static string FormatString(string s, int width, char pad) { throw new NotImplementedException(); }
		public static string[] LoadStringArray(JarInflater jar, string name) { throw new NotImplementedException(); }
		public static string Replace(string s, string from, string to) { throw new NotImplementedException(); }
		public static string Replace(string template, string args) { throw new NotImplementedException(); }
		public static string[] Split(string s, string sep) { throw new NotImplementedException(); }
		public static string[] Split(string s, string sep, bool a, bool b, bool c) { throw new NotImplementedException(); }
	}
}
