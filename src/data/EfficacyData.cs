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
using form;
using surface;
namespace data
{
	public class EfficacyData
	{
		public EfficacyData(int id, string src) { throw new NotImplementedException(); }
		public void Deserialize(InputStream s) { throw new NotImplementedException(); }
		public void NewGame() { throw new NotImplementedException(); }
		public static int RANK_MAX;
		public static int STATE_FINDED;
		public static int STATE_UNFINDED;
		public string explain_;
		public string name_;
		public int state_;
	}
}
