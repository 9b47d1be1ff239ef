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
using game;
using data;
using form;
using surface;
namespace main
{
	public partial class AppData
	{
		public Human GetQueueHuman(int xi, int yi, int type, int index) { throw new NotImplementedException(); }
		public int GetQueueNum(int xi, int yi, int type) { throw new NotImplementedException(); }
		public Vector humans_;
		public void NewGameHumans() { throw new NotImplementedException(); }
		public void SerializeHumans(OutputStream os) { throw new NotImplementedException(); }
		public void DeserializeHumans(InputStream @is) { throw new NotImplementedException(); }
	}
}
