using System;
using java.io;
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
using form;
using surface;
namespace java.lang
{
	public class JTool
	{
		public static T MakeArray<T>(int[] dims) { throw new NotImplementedException(); }
	}
}
