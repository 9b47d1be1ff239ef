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
namespace kairo.unity.graph
{
	public class Graph
	{
		public static int Easing(int from, int to, int frames, int frame, int type) { throw new NotImplementedException(); }
		public static long Easing(long from, long to, int frames, int frame, int type) { throw new NotImplementedException(); }
	}
}
