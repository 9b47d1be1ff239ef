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
using form;
using surface;
namespace data
{
	public class EventData
	{
		public EventData(string src) { throw new NotImplementedException(); }
		public static void LoadStringTable(string table) { throw new NotImplementedException(); }
		public int id_;
		public int[][] termsScript_;
		public int[][] script_;
		public static int[][] ParseScript(string src) { throw new NotImplementedException(); }
	}
}
