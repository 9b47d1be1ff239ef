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
using form;
using surface;
namespace kairo.unity.math
{
	public class KairoMath
	{
		public static bool CheckHitPointRect(int px, int py, int x, int y, int w, int h) { throw new NotImplementedException(); }
		public static bool CheckHitRect(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2) { throw new NotImplementedException(); }
	}
}
