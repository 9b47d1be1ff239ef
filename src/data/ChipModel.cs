/*
 * Holds a placeable model's definition parsed from one tab-separated row, plus runtime values such
 * as bonuses, item use and monthly profit. The constructor keeps the source line so that NewGame
 * can re-parse it, returning every field to its start value. The footprint and mood getters
 * combine parsed values with defaults and bonuses.
 */
namespace data
{
	// chips.txt: id, name, explain, type, flags, category, sort, state, price, removal, upkeep,
	// seb, frame, depth, height, size(w,h), structure, structureTest, buildGrounds, removalTerms,
	// data, joint, parent, placements, useTime, animationInterval, earnings, earningsMax,
	// satisfaction, mood, zoneAffinity, efficacies
	public class ChipModel
	{
		/// <summary>
		/// Bit flags tested with Check. A model can carry several, and Check is true if any passed
		/// bit is set.
		/// </summary>
		public static int FLAG_GROUND = 1;
		public static int FLAG_WALK = 2;
		public static int FLAG_ROAD = 4;
		public static int FLAG_CONTINUE = 8;
		public static int FLAG_MERGE = 16;
		public static int FLAG_LIGHT = 32;
		public static int FLAG_LAMP = 64;
		public static int FLAG_LOWEST = 128;
		public static int FLAG_SELECT = 256;
		public static int FLAG_UNIQUE = 512;
		public static int FLAG_VISIT = 1024;
		public static int FLAG_BUILD_ENABLE = 2048;
		public static int FLAG_DESTRUCT = 4096;
		public static int FLAG_DESTRUCT_DUST = 8192;
		public static int FLAG_GARDEN = 16384;
		public static int FLAG_ROAD_CHECK = 32768;
		public static int FLAG_LODGING_CUSTOMER = 65536;

		public static int TYPE_GUEST_ROOM = 1;
		public static int TYPE_BATH = 2;
		public static int TYPE_BATHHOUSE = 3;
		public static int TYPE_DINING = 4;
		public static int TYPE_ENTRANCE = 5;
		public static int TYPE_GATE = 6;

		public static int CATEGORY_ENVIRONMENT = 0;
		public static int CATEGORY_WORKSHOP = 1;
		public static int CATEGORY_SIGHTSEEING = 2;

		public static int STATE_UNFINDED = 0;
		public static int STATE_FINDED = 1;

		// data_[DATA_BATHHOUSE_GENDER]: 0 male, 1 female
		public static int DATA_BATHHOUSE_GENDER = 0;

		public static int AFFINITY_UNIT = 10;
		public static int AFFINITY_MAX = 100;

		/// <summary>
		/// The raw row, kept so that NewGame can re-read it.
		/// </summary>
		string src_;
		/// <summary>
		/// Read through GetMood, which adds moodBonus_.
		/// </summary>
		int mood_;

		public int id_;
		public string name_;
		public string explain_;
		public int type_;
		public int flag_;
		public int category_;
		public int sort_;
		public int state_;
		public bool new_;
		public int price_;
		public int removal_;
		public int upkeep_;
		public int seb_;
		public int frame_;
		public int depth_;
		public int height_;
		public int sizeWidth_;
		public int sizeHeight_;
		public int[][] structure_;
		public int[][] structureTest_;
		public int[] buildGrounds_;
		public int[][] removalTermScript_;
		public int[] data_;
		public int jointMapChip_;
		public int parentMapChip_;
		public int[][] placements_;
		public int useTime_;
		public int animationInterval_;
		public int earnings_;
		public int earningsMax_;
		public int satisfaction_;
		public int bonusEarnings_;
		public int bonusSatisfaction_;
		public int moodBonus_;
		public int[] customerZoneAffinity_;
		public int[] efficacies_;
		public sbyte[] itemUseNum_;
		public int thisMonthProfit_;
		public int lastMonthProfit_;

		public ChipModel(int id, string src)
		{
			src_ = src;
			NewGame();
		}

		// Every field back to the file's values (runtime parts included).
		public void NewGame()
		{
			DataRow r = new DataRow(src_);
			id_ = r.I(0);
			name_ = r.S(1);
			explain_ = r.S(2);
			type_ = r.I(3);
			flag_ = r.I(4);
			category_ = r.I(5);
			sort_ = r.I(6);
			state_ = r.I(7);
			new_ = false;
			// A blank price reads as -1, not 0.
			price_ = r.I(8, -1);
			removal_ = r.I(9);
			upkeep_ = r.I(10);
			seb_ = r.I(11);
			frame_ = r.I(12);
			depth_ = r.I(13);
			height_ = r.I(14);
			// An empty size gives 1 x 1, and one value makes a square: "2" gives 2 x 2, while
			// "2,3" gives width 2 and height 3.
			int[] size = r.L(15);
			sizeWidth_ = size.Length > 0 ? size[0] : 1;
			sizeHeight_ = size.Length > 1 ? size[1] : sizeWidth_;
			structure_ = r.G(16);
			// An empty grid becomes one cell holding this model's own id. Grid rows are never
			// empty, so structure_[0] always exists for the footprint getters.
			if (structure_.Length == 0)
				structure_ = new int[][] { new int[] { id_ } };
			structureTest_ = r.G(17);
			if (structureTest_.Length == 0)
				structureTest_ = new int[][] { new int[] { id_ } };
			buildGrounds_ = r.L(18);
			removalTermScript_ = r.Script(19);
			data_ = r.L(20);
			// Joint and parent read -1 when blank.
			jointMapChip_ = r.I(21, -1);
			parentMapChip_ = r.I(22, -1);
			placements_ = r.G(23);
			useTime_ = r.I(24);
			animationInterval_ = r.I(25);
			earnings_ = r.I(26);
			earningsMax_ = r.I(27);
			satisfaction_ = r.I(28);
			mood_ = r.I(29);
			customerZoneAffinity_ = r.L(30);
			efficacies_ = r.L(31);
			// These runtime values are not in the file and are reset on each new game;
			// lastMonthProfit_ starts at -1, not 0.
			bonusEarnings_ = 0;
			bonusSatisfaction_ = 0;
			moodBonus_ = 0;
			itemUseNum_ = new sbyte[0];
			thisMonthProfit_ = 0;
			lastMonthProfit_ = -1;
		}

		public bool Check(int flag)
		{
			return (flag_ & flag) != 0;
		}

		// Footprint in cells: the structure grid for a multi-part model, else the part's size.
		public int GetWidthNum()
		{
			// A grid of more than one cell gives the first row's length (grid "1,2/3,4" gives 2);
			// a one-cell grid falls back to sizeWidth_.
			return structure_.Length * structure_[0].Length > 1 ? structure_[0].Length : sizeWidth_;
		}

		public int GetHeightNum()
		{
			// Same rule for height: the grid's row count, or sizeHeight_ for a one-cell grid.
			return structure_.Length * structure_[0].Length > 1 ? structure_.Length : sizeHeight_;
		}

		public int GetMood()
		{
			// The file's mood plus the runtime bonus.
			return mood_ + moodBonus_;
		}
	}
}
