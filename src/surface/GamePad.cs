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
namespace surface
{
	public class GamePad
	{
		public int GetMode() { throw new NotImplementedException(); }
		public float GetScaleRatio() { throw new NotImplementedException(); }
		public static int MODE_OVERLAP;
	}
}
