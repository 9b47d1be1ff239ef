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
	public class CustomerZone
	{
		public CustomerZone(int id, string src) { throw new NotImplementedException(); }
		public static int[][] GENDER_SEPARATE_LIST;
		public string age_;
		public int id_;
	}
}
