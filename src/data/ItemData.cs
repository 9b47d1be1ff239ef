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
	public class ItemData
	{
		public ItemData(int id, string src) { throw new NotImplementedException(); }
		public bool Check(int flag) { throw new NotImplementedException(); }
		public bool CheckCategory(int flag) { throw new NotImplementedException(); }
		public int GetPurchaseCost() { throw new NotImplementedException(); }
		public int SearchFacility(int modelId) { throw new NotImplementedException(); }
		public static int ARRIVAL_DIFFICULTY;
		public static int ARRIVAL_INTERVAL;
		public static int ARRIVAL_MAX;
		public static int ARRIVAL_THROW_INTERVAL;
		public static int FLAG_AUTO_ARRIVAL;
		public static int FLAG_INFINITY;
		public static int FLAG_UNIQUE;
		public static int PURCHASE_NUM;
		public static int PURCHASE_RAISE;
		public static int STATE_FINDED;
		public static int STATE_UNFINDED;
		public int[] arrivalData_;
		public int arrivalMonth_;
		public int buyNum_;
		public int category_;
		public string explain_;
		public int icon_;
		public int id_;
		public string name_;
		public bool new_;
		public int price_;
		public int[] purchaseData_;
		public int[][] purchaseScript_;
		public int saleNum_;
		public int state_;
		public int[][][] useEffect_;
		public int useNum_;
	}
}
