/*
 * Holds the fixed ids of chip models, characters and data kinds, and turns each loaded data table
 * into an array indexed by id. It also resets, saves and loads the tables' runtime state.
 * SerializeData and DeserializeData walk the tables in the same order: chip models, characters,
 * items, investments, then guidebooks. They skip null chip models and items at the same positions.
 * A save can therefore only be read back with tables that have the same null holes and ordering.
 */
using java.io;
using java.util;
using kairo.unity.util;
using data;
namespace main
{
	public partial class AppData
	{
		// chip model ids (rows of chips.txt)
		public static int CHIP_GROUND = 0;
		public static int CHIP_SIDEWALK = 1;
		public static int CHIP_WALL = 2;
		public static int CHIP_GATE_LEFT = 3;
		public static int CHIP_GATE_RIGHT = 4;
		public static int CHIP_GATE_TOP = 5;
		public static int CHIP_GATE_BOTTOM = 6;
		public static int CHIP_KOUZI = 7;
		public static int CHIP_ROAD = 8;
		public static int CHIP_ENTRANCE = 9;
		public static int CHIP_LOBBY_OUTCOUNTER = 10;
		public static int CHIP_LOBBY_INCOUNTER = 11;
		public static int CHIP_ROOM00 = 12;
		public static int CHIP_ROOM01 = 13;
		public static int CHIP_VIP_ROOM = 14;
		public static int CHIP_BATH_MALE = 15;
		public static int CHIP_BATH_FEMALE = 16;
		public static int CHIP_BATH_MALE_H = 17;
		public static int CHIP_BATH_FEMALE_H = 18;
		public static int CHIP_LBATH_MALE = 19;
		public static int CHIP_LBATH_FEMALE = 20;
		public static int CHIP_BATHHOUSE_MALE = 21;
		public static int CHIP_BATHHOUSE_FEMALE = 22;
		public static int CHIP_BATHHOUSE_MALE_H = 23;
		public static int CHIP_BATHHOUSE_FEMALE_H = 24;
		public static int CHIP_LBATHHOUSE_MALE = 25;
		public static int CHIP_LBATHHOUSE_FEMALE = 26;
		public static int CHIP_BATHTUB = 27;
		public static int CHIP_KITCHEN = 28;
		public static int CHIP_SHOP_REGI = 29;
		public static int CHIP_BAR = 30;
		public static int CHIP_FORTUNE = 31;
		public static int CHIP_KARAOKE = 32;
		public static int CHIP_PINBALL = 33;
		public static int CHIP_PINGPONG_R = 34;
		public static int CHIP_READING = 35;
		public static int CHIP_ESTHE_ROOM = 36;
		public static int CHIP_UME = 37;
		public static int CHIP_AZALEA = 38;
		public static int CHIP_HYDRANGEA = 39;

		// character ids (rows of charas.txt)
		public static int CHARA_WAITRESS = 0;
		public static int CHARA_EDITOR = 1;

		// AdjustDataList kinds
		public static int DATA_EVENT = 0;
		public static int DATA_CHARA = 1;
		public static int DATA_CHIP = 2;
		public static int DATA_ITEM = 3;
		public static int DATA_CATEGORY = 4;

		public string[] manualTexts_;
		public int[] newsTypes_;
		public string[] newsTitles_;
		public string[] newsTexts_;
		public EventData[] eventData_;
		public string[] characterSource_;
		public Character[] characters_;
		public ChipModel[] chipModels_;
		public ItemData[] itemData_;
		public CategoryData[] categoryData_;
		public InvestData[] investData_;
		public CustomerZone[] customerZone_;
		public EfficacyData[] efficacyData_;
		public GuideBookData[] guideBookData_;
		public CombinationData[] combinationData_;

		// Puts each entry at the index of its id (length max id + 1, holes null), keeping the
		// array's element type.
		public object[] AdjustDataList(object[] list, int dataType)
		{
			// Ids are collected in a first pass so the result's length is known before it is made.
			// For example, ids 0, 2 and 5 give n = 6, with slots 1, 3 and 4 left null. An empty
			// list gives a zero-length array.
			int[] ids = new int[list.Length];
			int n = 0;
			for (int i = 0; i < list.Length; i++)
			{
				object o = list[i];
				ids[i] = dataType == DATA_EVENT ? ((EventData)o).id_
					: dataType == DATA_CHARA ? ((Character)o).id_
					: dataType == DATA_CHIP ? ((ChipModel)o).id_
					: dataType == DATA_ITEM ? ((ItemData)o).id_
					: ((CategoryData)o).id_;
				n = System.Math.Max(n, ids[i] + 1);
			}
			// The array is created with the input's own element type, such as ChipModel, so
			// callers can cast the result back to that typed array.
			object[] r = (object[])System.Array.CreateInstance(list.GetType().GetElementType(), n);
			for (int i = 0; i < list.Length; i++)
				r[ids[i]] = list[i];
			return r;
		}

		// Runtime state of the data tables back to the file values.
		public void NewGameData()
		{
			foreach (ChipModel m in chipModels_)
			{
				if (m == null)
					continue;
				m.NewGame();
				// Affinity and efficacy rows are run through DataRow.Pad with the current customer
				// zone and efficacy table lengths.
				m.customerZoneAffinity_ = DataRow.Pad(m.customerZoneAffinity_, customerZone_.Length);
				m.efficacies_ = DataRow.Pad(m.efficacies_, efficacyData_.Length);
				// There is one use counter per item slot, holes included, and each starts at zero.
				m.itemUseNum_ = new sbyte[itemData_.Length];
			}
			foreach (Character c in characters_)
				c.NewGame();
			// itemData_ can hold null holes left by AdjustDataList, so null entries are skipped
			// here and in both the save and load methods.
			foreach (ItemData d in itemData_)
				d?.NewGame();
			foreach (InvestData d in investData_)
				d.NewGame();
			foreach (GuideBookData d in guideBookData_)
				d.NewGame();
		}

		public void SerializeData(OutputStream os)
		{
			foreach (ChipModel m in chipModels_)
			{
				if (m == null)
					continue;
				// Each chip model record is a length-prefixed block of seven ints, then the
				// affinity and efficacy arrays. After those come the item use count and one byte
				// per counter. DeserializeData reads the first block by position, so this order
				// must not change.
				WriteInts(os, m.state_, m.new_ ? 1 : 0, m.bonusEarnings_, m.bonusSatisfaction_, m.moodBonus_, m.thisMonthProfit_, m.lastMonthProfit_);
				WriteInts(os, m.customerZoneAffinity_);
				WriteInts(os, m.efficacies_);
				StreamUtil.WriteInt(os, m.itemUseNum_.Length);
				foreach (sbyte b in m.itemUseNum_)
					StreamUtil.WriteByte(os, (byte)b);
			}
			foreach (Character c in characters_)
				WriteInts(os, c.state_, c.new_ ? 1 : 0, c.popularity_, c.estimation_, c.lodgingCount_);
			foreach (ItemData d in itemData_)
			{
				if (d != null)
					WriteInts(os, d.state_, d.new_ ? 1 : 0, d.saleNum_, d.buyNum_, d.price_, d.arrivalMonth_, d.useNum_);
			}
			foreach (InvestData d in investData_)
				WriteInts(os, d.state_, d.new_ ? 1 : 0, d.developTime_, d.reAppearTime_, d.reAppearCount_);
			foreach (GuideBookData d in guideBookData_)
			{
				// Each guidebook record holds eleven ints, with booleans written as 1 or 0. Then
				// come the named vote records and a count of vote-point arrays, each array
				// followed by its own ints.
				WriteInts(os, d.state_, d.new_ ? 1 : 0, d.entry_ ? 1 : 0, d.reEntryCount_, d.passageMonth_, d.points_,
					d.score_, d.lastScore_, d.ranking_, d.lastRanking_, d.acquiredTrophy_ ? 1 : 0);
				WriteNamedInts(os, d.votes_);
				StreamUtil.WriteInt(os, d.buildingVotePoints_.Size());
				for (int i = 0; i < d.buildingVotePoints_.Size(); i++)
					WriteInts(os, (int[])d.buildingVotePoints_.ElementAt(i));
			}
		}

		public void DeserializeData(InputStream @is)
		{
			foreach (ChipModel m in chipModels_)
			{
				if (m == null)
					continue;
				int[] v = ReadInts(@is);
				m.state_ = v[0];
				m.new_ = v[1] != 0;
				m.bonusEarnings_ = v[2];
				m.bonusSatisfaction_ = v[3];
				m.moodBonus_ = v[4];
				m.thisMonthProfit_ = v[5];
				m.lastMonthProfit_ = v[6];
				m.customerZoneAffinity_ = ReadInts(@is);
				m.efficacies_ = ReadInts(@is);
				// The saved counter count, not the current item table length, sizes this array.
				m.itemUseNum_ = new sbyte[StreamUtil.ReadInt(@is)];
				for (int i = 0; i < m.itemUseNum_.Length; i++)
					m.itemUseNum_[i] = StreamUtil.ReadByte(@is);
			}
			foreach (Character c in characters_)
			{
				int[] v = ReadInts(@is);
				c.state_ = v[0];
				c.new_ = v[1] != 0;
				c.popularity_ = v[2];
				c.estimation_ = v[3];
				c.lodgingCount_ = v[4];
			}
			foreach (ItemData d in itemData_)
			{
				if (d == null)
					continue;
				int[] v = ReadInts(@is);
				d.state_ = v[0];
				d.new_ = v[1] != 0;
				d.saleNum_ = v[2];
				d.buyNum_ = v[3];
				d.price_ = v[4];
				d.arrivalMonth_ = v[5];
				d.useNum_ = v[6];
			}
			foreach (InvestData d in investData_)
			{
				int[] v = ReadInts(@is);
				d.state_ = v[0];
				d.new_ = v[1] != 0;
				d.developTime_ = v[2];
				d.reAppearTime_ = v[3];
				d.reAppearCount_ = v[4];
			}
			foreach (GuideBookData d in guideBookData_)
			{
				int[] v = ReadInts(@is);
				d.state_ = v[0];
				d.new_ = v[1] != 0;
				d.entry_ = v[2] != 0;
				d.reEntryCount_ = v[3];
				d.passageMonth_ = v[4];
				d.points_ = v[5];
				d.score_ = v[6];
				d.lastScore_ = v[7];
				d.ranking_ = v[8];
				d.lastRanking_ = v[9];
				d.acquiredTrophy_ = v[10] != 0;
				d.votes_ = ReadNamedInts(@is);
				d.buildingVotePoints_ = new Vector();
				// The saved count drives the loop, so a count of zero leaves an empty Vector.
				for (int i = StreamUtil.ReadInt(@is); i > 0; i--)
					d.buildingVotePoints_.AddElement(ReadInts(@is));
			}
		}

		public static void WriteInts(OutputStream os, params int[] v)
		{
			// The layout is a count, then the values. For example, {3, 7} is written as 2, 3, 7.
			// Because the parameter uses params, callers can pass field lists inline.
			StreamUtil.WriteInt(os, v.Length);
			foreach (int i in v)
				StreamUtil.WriteInt(os, i);
		}

		public static int[] ReadInts(InputStream @is)
		{
			// The leading count sizes the array. A count of zero returns an empty array and reads
			// nothing more.
			int[] v = new int[StreamUtil.ReadInt(@is)];
			for (int i = 0; i < v.Length; i++)
				v[i] = StreamUtil.ReadInt(@is);
			return v;
		}

		// A list of {string, int[]} records: guidebook votes, a guest's action record.
		public static void WriteNamedInts(OutputStream os, Vector list)
		{
			// Each record must be an object[] with a string at index 0 and an int[] at index 1.
			// Each one is written as the string followed by a WriteInts block.
			StreamUtil.WriteInt(os, list.Size());
			for (int i = 0; i < list.Size(); i++)
			{
				object[] r = (object[])list.ElementAt(i);
				StreamUtil.WriteString(os, (string)r[0]);
				WriteInts(os, (int[])r[1]);
			}
		}

		public static Vector ReadNamedInts(InputStream @is)
		{
			Vector list = new Vector();
			// The count is read first. Each record is rebuilt as a {name, int[]} pair in the shape
			// WriteNamedInts expects.
			for (int i = StreamUtil.ReadInt(@is); i > 0; i--)
			{
				string name = StreamUtil.ReadString(@is);
				list.AddElement(new object[] { name, ReadInts(@is) });
			}
			return list;
		}
	}
}
