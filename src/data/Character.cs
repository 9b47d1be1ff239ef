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
	public class Character
	{
		public Character(int id, string src) { throw new NotImplementedException(); }
		public bool Check(int flag) { throw new NotImplementedException(); }
		public bool CheckGroupCustomer() { throw new NotImplementedException(); }
		public bool CheckNormalCustomer() { throw new NotImplementedException(); }
		public int GetEstimationMax() { throw new NotImplementedException(); }
		public static int AGE_MIDDLE;
		public static int AGE_YOUNG;
		public static int FLAG_KFAMILY;
		public static int FLAG_SPECIAL;
		public static int STATE_FINDED;
		public static int STATE_UNFINDED;
		public static string[] VISITOREVENTSTR;
		public static int VISITOREVENT_LODGING;
		public int age_;
		public int claimLevel_;
		public int customerZone_;
		public int estimation_;
		public int gender_;
		public int id_;
		public static int[] interestsFacilitys_;
		public int lodgingCount_;
		public static int[] modelToInterestTable_;
		public int money_;
		public string name_;
		public bool new_;
		public int popularity_;
		public int state_;
		public int talk_;
		public int visitorEventType_;
	}
}
