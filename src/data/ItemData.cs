/*
 * Holds one item row parsed from its source line, with id_ read from column 0. NewGame re-reads
 * all columns and zeroes the purchase, arrival and use counters, so it also serves as the reset.
 * Check tests the item's own flag bits, CheckCategory asks the shared AppData category table, and
 * SearchFacility turns a chip model id into the index of that facility's effect group in
 * useEffect_.
 */
using main;
namespace data
{
	// items.txt: id, name, explain, icon, category, flags, state, saleNum, price,
	// purchase(num,raise), arrival(interval,max,throwInterval,difficulty), purchaseScript,
	// useFacilities (chip ids), useEffects (per facility `/`, effects `;`, each `code,value`),
	// timing (AppData.TIMING_* that finds it, -1 scripts only), appearTerms
	public class ItemData
	{
		public static int FLAG_AUTO_ARRIVAL = 1;
		public static int FLAG_INFINITY = 2;
		public static int FLAG_UNIQUE = 4;

		public static int STATE_UNFINDED = 0;
		public static int STATE_FINDED = 1;

		public static int PURCHASE_NUM = 0;
		public static int PURCHASE_RAISE = 1;

		public static int ARRIVAL_INTERVAL = 0;
		public static int ARRIVAL_MAX = 1;
		public static int ARRIVAL_THROW_INTERVAL = 2;
		public static int ARRIVAL_DIFFICULTY = 3;

		string src_;
		int flag_;
		int[] useFacilities_;

		public int id_;
		public string name_;
		public string explain_;
		public int icon_;
		public int category_;
		public int state_;
		public bool new_;
		public int saleNum_;
		public int buyNum_;
		public int price_;
		public int[] purchaseData_;
		public int[] arrivalData_;
		public int arrivalMonth_;
		public int useNum_;
		public int[][] purchaseScript_;
		public int[][][] useEffect_;
		public int timing_;
		public int[][] appearTermScript_;

		public ItemData(int id, string src)
		{
			src_ = src;
			NewGame();
		}

		public void NewGame()
		{
			DataRow r = new DataRow(src_);
			id_ = r.I(0);
			name_ = r.S(1);
			explain_ = r.S(2);
			icon_ = r.I(3);
			category_ = r.I(4);
			flag_ = r.I(5);
			state_ = r.I(6);
			saleNum_ = r.I(7, -1);
			price_ = r.I(8);
			// Pad is given the lengths 2 and 4 that the PURCHASE_* and ARRIVAL_* indices address.
			purchaseData_ = DataRow.Pad(r.L(9), 2);
			arrivalData_ = DataRow.Pad(r.L(10), 4);
			purchaseScript_ = r.Script(11);
			useFacilities_ = r.L(12);
			// Effect groups are split on '/' and matched by position to useFacilities_: with 3
			// facilities and "a/b", the third facility gets an empty string parsed, and groups
			// beyond the facility count are ignored.
			string[] groups = r.S(13).Split('/');
			useEffect_ = new int[useFacilities_.Length][][];
			for (int i = 0; i < useEffect_.Length; i++)
				useEffect_[i] = EventData.ParseScript(i < groups.Length ? groups[i] : "");
			timing_ = r.I(14, -1);
			appearTermScript_ = r.Script(15);
			new_ = false;
			buyNum_ = 0;
			arrivalMonth_ = 0;
			useNum_ = 0;
		}

		public bool Check(int flag)
		{
			// True when any bit of flag is set, so a combined mask such as FLAG_AUTO_ARRIVAL |
			// FLAG_UNIQUE (5) matches an item with either bit.
			return (flag_ & flag) != 0;
		}

		public bool CheckCategory(int flag)
		{
			return AppData.GetInstance().categoryData_[category_].Check(flag);
		}

		public int GetPurchaseCost()
		{
			return price_;
		}

		// index into useEffect_ for the chip model, or -1
		public int SearchFacility(int modelId)
		{
			// Positions follow the order of the useFacilities column; if a model id appears twice,
			// the first position is returned.
			return System.Array.IndexOf(useFacilities_, modelId);
		}
	}
}
