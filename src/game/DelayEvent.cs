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
using data;
using form;
using surface;
namespace game
{
	public class DelayEvent
	{
		public DelayEvent() { }
		public DelayEvent(int delayId, int line, int wait, int hour, int rideChara, string args, int[] argi) { throw new NotImplementedException(); }
		public int[] argi_;
		public string args_;
		public int delayId_;
		public int hour_;
		public int line_;
		public int rideChara_;
		public int wait_;
	}
}
