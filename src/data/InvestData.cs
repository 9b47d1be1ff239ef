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
	public class InvestData
	{
		public InvestData(int id, string src) { throw new NotImplementedException(); }
		public static int STATE_COMPLETE;
		public static int STATE_DEVELOP;
		public static int STATE_EXECUTE;
		public static int STATE_FINDED;
		public static int STATE_UNFINDED;
		public static int TYPE_INVITE;
		public static int TYPE_NORMAL;
		public static int UPDATE_3MONTH;
		public static int UPDATE_EVERY;
		public int client_;
		public int cost_;
		public int developTimeMax_;
		public int developTime_;
		public string explain_;
		public int[][] finishScript_;
		public int finishTime_;
		public int icon_;
		public int id_;
		public int inviteChara_;
		public string name_;
		public bool new_;
		public int reAppearCountMax_;
		public int reAppearCount_;
		public int reAppearInterval_;
		public int reAppearTime_;
		public int state_;
		public int type_;
	}
}
