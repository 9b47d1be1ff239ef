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
using main;
using game;
using data;
using form;
using surface;
namespace kairo.unity.graphics
{
	public class Offscreen
	{
		public delegate void LayoutCallback(out int a0, out int a1, out Image.Format a2, out Image.Filter a3);
		public delegate bool RenderCallback(Graphics a0, Offscreen a1);
		public static Offscreen CreateOffscreen(RenderCallback render, RenderCallback renderStatics, LayoutCallback layout, int flags) { throw new NotImplementedException(); }
		public void Dispose() { throw new NotImplementedException(); }
		public Image Image => throw new NotImplementedException();
		public bool IsEmpty => throw new NotImplementedException();
		public void RenderStatics() { throw new NotImplementedException(); }
		public static void SetLowDepthScaling(float v) { throw new NotImplementedException(); }
		public void SetStaticsTransform(int x, int y, int z, float sx, float sy) { throw new NotImplementedException(); }
	}
}
