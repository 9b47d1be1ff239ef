using System;
using java.io;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.graphics;
using main;
using game;
using data;
using form;
using surface;
namespace kairo.unity.io
{
	public class Storage
	{
		public static byte[] Read(int area, bool a, string name) { throw new NotImplementedException(); }
	}
}
