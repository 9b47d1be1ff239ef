using System;
using java.io;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.graphics;
using main;
using game;
using data;
using form;
using surface;
namespace kairo.unity.surface
{
	public class TouchOption
	{
		public static TouchOption Create() { throw new NotImplementedException(); }
		public static TouchOption Create(int flags) { throw new NotImplementedException(); }
		public static TouchOption Create(int[] values) { throw new NotImplementedException(); }
		public static TouchOption Drag(int a, int b) { throw new NotImplementedException(); }
		public static TouchOption Drag(int x, int y, int w, int h, int a, int b) { throw new NotImplementedException(); }
		public TouchOption ExtendValues(int v) { throw new NotImplementedException(); }
		public TouchOption Flag(int flag) { throw new NotImplementedException(); }
		public TouchOption Margin(int l, int r, int t, int b) { throw new NotImplementedException(); }
	}
}
