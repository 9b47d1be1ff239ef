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
	public class TouchEffect
	{
		public static int ID_BUILDTAB;
		public static int ID_BUTTON;
		public static int ID_HUMAN;
		public static int ID_MAPCHIP;
		public object arg_;
		public float vx_;
	}
}
