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
	public class TouchEvent
	{
		public TouchComponent component;
		public int dx;
		public int dy;
		public int pinch;
		public int type;
		public int x;
		public int y;
	}
}
