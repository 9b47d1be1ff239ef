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
	public class ChipModel
	{
		public ChipModel(int id, string src) { throw new NotImplementedException(); }
		public bool Check(int flag) { throw new NotImplementedException(); }
		public int GetHeightNum() { throw new NotImplementedException(); }
		public int GetMood() { throw new NotImplementedException(); }
		public int GetWidthNum() { throw new NotImplementedException(); }
		public static int AFFINITY_MAX;
		public static int AFFINITY_UNIT;
		public static int CATEGORY_ENVIRONMENT;
		public static int CATEGORY_SIGHTSEEING;
		public static int CATEGORY_WORKSHOP;
		public static int DATA_BATHHOUSE_GENDER;
		public static int FLAG_BUILD_ENABLE;
		public static int FLAG_CONTINUE;
		public static int FLAG_DESTRUCT;
		public static int FLAG_DESTRUCT_DUST;
		public static int FLAG_GARDEN;
		public static int FLAG_GROUND;
		public static int FLAG_LAMP;
		public static int FLAG_LIGHT;
		public static int FLAG_LODGING_CUSTOMER;
		public static int FLAG_LOWEST;
		public static int FLAG_MERGE;
		public static int FLAG_ROAD;
		public static int FLAG_ROAD_CHECK;
		public static int FLAG_SELECT;
		public static int FLAG_UNIQUE;
		public static int FLAG_VISIT;
		public static int FLAG_WALK;
		public static int STATE_FINDED;
		public static int STATE_UNFINDED;
		public static int TYPE_BATH;
		public static int TYPE_BATHHOUSE;
		public static int TYPE_DINING;
		public static int TYPE_ENTRANCE;
		public static int TYPE_GATE;
		public static int TYPE_GUEST_ROOM;
		public int animationInterval_;
		public int bonusEarnings_;
		public int bonusSatisfaction_;
		public int[] buildGrounds_;
		public int category_;
		public int[] customerZoneAffinity_;
		public int[] data_;
		public int depth_;
		public int earningsMax_;
		public int earnings_;
		public int[] efficacies_;
		public string explain_;
		public int flag_;
		public int frame_;
		public int height_;
		public int id_;
		public sbyte[] itemUseNum_;
		public int jointMapChip_;
		public int lastMonthProfit_;
		public int moodBonus_;
		public string name_;
		public bool new_;
		public int parentMapChip_;
		public int[][] placements_;
		public int price_;
		public int[][] removalTermScript_;
		public int removal_;
		public int satisfaction_;
		public int seb_;
		public int sizeHeight_;
		public int sizeWidth_;
		public int sort_;
		public int state_;
		public int[][] structureTest_;
		public int[][] structure_;
		public int thisMonthProfit_;
		public int type_;
		public int upkeep_;
		public int useTime_;
	}
}
