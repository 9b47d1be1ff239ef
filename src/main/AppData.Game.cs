/*
 * Keeps the hotel's game clock, money, income and expense totals, a capped lodging log and the
 * daily guest draw, and discovers items, investment plans and efficacies at random when their
 * appear terms pass. Time is stored as a week and a time within it and converted to a displayed
 * time of day that drives night and season checks. ResetReserve combines hotel popularity, monthly
 * demand and free rooms into counts per character in reserveCustomerNum_. NewGameTables sizes the
 * per-game tables from the loaded data, and SerializeTables and DeserializeTables must write and
 * read them in the same order.
 */
using java.io;
using java.util;
using kairo.unity.ui;
using kairo.unity.util;
using game;
using data;
using form;
namespace main
{
	public partial class AppData
	{
		//========================================
		// 時間
		//========================================
		// 1フレームで進む時間(表示上の1分)
		public const int FRAME_TIME = 240;
		// 表示上の1日(1ヶ月)が何週か
		public const int ONE_DAY_WEEK = 4;
		public const int CHECK_IN_HOUR = 10, CHECK_OUT_HOUR = 9;
		public const int NIGHT_HOUR = 18, MORNING_HOUR = 6;
		public const int SAMEDAY_HOUR_START = 6, SAMEDAY_HOUR_LAST = 21;
		public const int GW_MONTH = 5, INVEST_GREET_MONTH = 4;
		public const int ENDING_YEAR = 3;
		// 月ごとの客の入り(%)
		static int[] CUSTOMER_DEMAND = { 90, 70, 90, 100, 120, 80, 100, 130, 100, 110, 100, 120 };

		//========================================
		// フラグ(SAVEI_FLAG)
		//========================================
		public const int FLAG_GUIDEBOOK = 1, FLAG_MERCHANT = 2, FLAG_INVEST = 4, FLAG_EXPL_CUSTOMER_FOLLOW = 8, FLAG_EXPL_GUIDEBOOK = 16;

		//========================================
		// 収支
		//========================================
		public const int REPORTTERM_MONTH = 0, REPORTTERM_YEAR = 1;
		public const int REPORTTYPE_IN = 0, REPORTTYPE_OUT = 1;
		public const int REPORTFLAG_IN = 1, REPORTFLAG_OUT = 2;
		public const int REPORT_LODGING = 0, REPORT_FACILITY = 1, REPORT_BUILD = 2, REPORT_MAINTENANCE = 3,
			REPORT_PURCHASE = 4, REPORT_PRIZE = 5, REPORT_ETC = 6, REPORT_CUSTOMER = 7;
		public static string[] REPORTTEXT = { "宿泊料", "施設利用", "建設費", "維持費", "仕入れ", "賞金", "その他" };
		public static int[] REPORTFLAGS = { REPORTFLAG_IN, REPORTFLAG_IN, REPORTFLAG_OUT, REPORTFLAG_OUT, REPORTFLAG_OUT, REPORTFLAG_IN, REPORTFLAG_IN | REPORTFLAG_OUT,
			REPORTFLAG_IN | REPORTFLAG_OUT };
		public const int MONEY_MINIMUM_FIG = 100;

		//========================================
		// 宿泊記録
		//========================================
		public const int LOG_TYPE = 0, LOG_CHARA = 1, LOG_TIME = 2, LOG_ARG = 3;
		public const int LOGTYPE_CHECKIN = 0, LOGTYPE_CHECKOUT = 1, LOGTYPE_CONTINUE = 2, LOGTYPE_MONTH = 3;
		public const int LOGMAX = 50;

		//========================================
		// お客
		//========================================
		public const int CTASK_CHARA = 0, CTASK_INVEST = 1, CTASK_WAIT = 2, CTASK_EVENT = 3, CTASK_BOOM = 4, CTASK_END = 5;
		public const int CUSTOMER_SLOT_NUM = 3;
		// 人気いくつでお客一人か
		const int POPULARITY_PER_GUEST = 20;

		public const int TIMING_MONTH = 0, TIMING_WEEK = 1, TIMING_ALWAYS = 2;

		public int[] stock_;
		public int[] haveChipModels_;
		public int[] customerSlot_;
		public int[] reserveCustomerNum_;
		public Vector customerTask_ = new Vector();
		public long[][][] recordReports_ = NewReports();
		public Vector lodgingLog_ = new Vector();
		public Vector destructSmokes_ = new Vector();

		//========================================
		// 時間
		//========================================
		public int GetTime()
		{
			return GetTime(save_.ints[SAVEI_WEEK], save_.ints[SAVEI_TIME]);
		}

		// 週を含めた表示上の時刻(秒)
		public int GetTime(int week, int time)
		{
			// A displayed day spans ONE_DAY_WEEK weeks, so each week adds a quarter of a day.
			// Example: week 1, time 0 gives 86400 / 4 = 21600 seconds, 6:00.
			return (week * 60 * 60 * 24 + time) / ONE_DAY_WEEK;
		}

		public bool CheckNightTime()
		{
			return CheckNightTime(GetTime());
		}

		public bool CheckNightTime(int time)
		{
			// Night runs from 18:00 up to but not including 6:00.
			int hour = time / (60 * 60);
			return hour >= NIGHT_HOUR || hour < MORNING_HOUR;
		}

		// 0:春 1:夏 2:秋 3:冬
		public int GetSeason(int month)
		{
			// Month values 2 to 4 map to 0, 5 to 7 to 1, 8 to 10 to 2, and 11, 0 and 1 to 3.
			return (month + 10) % 12 / 3;
		}

		//========================================
		// お金
		//========================================
		public void SubMoney(int v)
		{
			// Money is a long and is changed with no lower bound.
			save_.lngs[SAVEL_MONEY] -= v;
		}

		public void AddMoney(int v)
		{
			save_.lngs[SAVEL_MONEY] += v;
		}

		public void AddReport(int type, int kind, int amount)
		{
			// Each amount is added to both the month and the year totals, indexed
			// [term][type][kind].
			recordReports_[REPORTTERM_MONTH][type][kind] += amount;
			recordReports_[REPORTTERM_YEAR][type][kind] += amount;
		}

		static long[][][] NewReports()
		{
			// Two terms of two types, each with REPORT_CUSTOMER + 1 = 8 kinds; the save format
			// reads back exactly this many longs.
			long[][][] r = new long[2][][];
			for (int i = 0; i < r.Length; i++)
				r[i] = new long[][] { new long[REPORT_CUSTOMER + 1], new long[REPORT_CUSTOMER + 1] };
			return r;
		}

		public int GetTotalUpkeep()
		{
			int upkeep = 0;
			// Each model's upkeep is multiplied by the number of its placements in modelTable_;
			// null model slots add nothing.
			for (int i = 0; i < chipModels_.Length; i++)
			{
				if (chipModels_[i] != null)
					upkeep += chipModels_[i].upkeep_ * map_.modelTable_[i].Size();
			}
			return upkeep;
		}

		public void AddLodgingLog(int chara, int type, int arg)
		{
			// Newest entries go first, with the time stored in displayed minutes; past LOGMAX the
			// oldest are dropped from the end.
			lodgingLog_.InsertElementAt(new int[] { type, chara, GetTime() / 60, arg }, 0);
			while (lodgingLog_.Size() > LOGMAX)
				lodgingLog_.RemoveElementAt(lodgingLog_.Size() - 1);
		}

		//========================================
		// お客
		//========================================
		public int GetCustomerSlot(int chara)
		{
			// ResetReserve reads a result of -1 as the character holding no customer slot.
			return SearchInteger(customerSlot_, chara);
		}

		public int GetCustomerDemand(int month)
		{
			return CUSTOMER_DEMAND[month];
		}

		// 見つけた一般客の人気の合計
		public int GetHotelPopularity()
		{
			int popularity = 0;
			for (int i = 0; i < characters_.Length; i++)
			{
				if (characters_[i].state_ != Character.STATE_UNFINDED && characters_[i].CheckNormalCustomer())
					popularity += characters_[i].popularity_;
			}
			return popularity;
		}

		// 本日の宿泊客をキャラクターごとに決める
		public void ResetReserve(bool gw)
		{
			// Only finished rooms with no reserved customer count. During the holiday every such
			// room is filled; otherwise popularity scaled by monthly demand gives the number of
			// guests, capped at the room count.
			for (int i = 0; i < reserveCustomerNum_.Length; i++)
				reserveCustomerNum_[i] = 0;
			int rooms = 0;
			foreach (Building room in map_.GetTypeMapChips(ChipModel.TYPE_GUEST_ROOM))
			{
				if (!room.IsConstructing() && room.reserveCustomer_ == null)
					rooms++;
			}
			int num = rooms;
			if (!gw)
				num = ClampMax((GetHotelPopularity() * GetCustomerDemand(save_.ints[SAVEI_MONTH]) / 100 + Random(POPULARITY_PER_GUEST)) / POPULARITY_PER_GUEST, rooms);
			int[] weights = new int[characters_.Length];
			int sum = 0;
			for (int i = 0; i < characters_.Length; i++)
			{
				Character c = characters_[i];
				if (c.state_ == Character.STATE_UNFINDED || !c.CheckNormalCustomer())
					continue;
				// ターゲット客層は来やすい
				weights[i] = ClampMin(c.popularity_, 1) * (GetCustomerSlot(i) != -1 ? 2 : 1);
				sum += weights[i];
			}
			// Weighted draw with replacement, so one character can get several guests. Example:
			// weights {3, 0, 5} with r = 4 steps past index 0 (r becomes 1), past the zero weight,
			// and stops at index 2. A zero weight is never picked, and the loop ends early if no
			// character is eligible.
			for (; num > 0 && sum > 0; num--)
			{
				int r = Random(sum);
				int i = 0;
				while (r >= weights[i])
					r -= weights[i++];
				reserveCustomerNum_[i]++;
			}
		}

		//========================================
		// アイテム・投資・ガイドブック・効能
		//========================================
		// 条件なしなら常に見つかる
		bool CheckAppearTerms(int[][] terms)
		{
			return terms.Length == 0 || CheckTermScript(terms);
		}

		// timingで見つかるアイテムを一つ見つける
		public bool UpdateFindItems(int timing, bool popup, bool mark)
		{
			// Gathers every unfound item whose timing matches and whose terms pass, then marks one
			// chosen at random as found; returns false when none qualify.
			Vector found = new Vector();
			for (int i = 0; i < itemData_.Length; i++)
			{
				ItemData item = itemData_[i];
				if (item != null && item.state_ == ItemData.STATE_UNFINDED && item.timing_ == timing && CheckAppearTerms(item.appearTermScript_))
					found.AddElement(item);
			}
			if (found.Size() == 0)
				return false;
			ItemData data = (ItemData)found.ElementAt(Random(found.Size()));
			data.state_ = ItemData.STATE_FINDED;
			data.new_ = mark;
			if (popup)
				AddPopupMessage(POPUP_ASSIST, MyFormBase.LT("新しいｱｲﾃﾑ『<co=008000><0></co>』が入荷", data.name_));
			return true;
		}

		// timingで見つかる投資計画を一つ見つける(見つけた数を返す)
		public int UpdateFindInvest(bool popup, bool mark, int timing)
		{
			// Same selection as UpdateFindItems for investment plans, returning 0 or 1, and with
			// no null check on the entries.
			Vector found = new Vector();
			for (int i = 0; i < investData_.Length; i++)
			{
				InvestData invest = investData_[i];
				if (invest.state_ == InvestData.STATE_UNFINDED && invest.update_ == timing && CheckAppearTerms(invest.appearTermScript_))
					found.AddElement(invest);
			}
			if (found.Size() == 0)
				return 0;
			InvestData data = (InvestData)found.ElementAt(Random(found.Size()));
			data.state_ = InvestData.STATE_FINDED;
			data.new_ = mark;
			if (popup)
				AddPopupMessage(POPUP_ASSIST, MyFormBase.LT("投資計画『<co=008000><0></co>』が届きました", data.name_));
			return 1;
		}

		public void StartInvest(InvestData invest)
		{
			// Pays the cost without checking the balance, books it as an "other" expense and
			// starts development from zero.
			SubMoney(invest.cost_);
			AddReport(REPORTTYPE_OUT, REPORT_ETC, invest.cost_);
			invest.state_ = InvestData.STATE_DEVELOP;
			invest.developTime_ = 0;
			invest.new_ = false;
		}

		public void SetFindEfficacy(int index, bool find)
		{
			EfficacyData efficacy = efficacyData_[index];
			// Computed before the state is overwritten, so the popup form is pushed only on the
			// change from unfound to found; repeat calls, or calls with find false, push nothing.
			bool newly = find && efficacy.state_ == EfficacyData.STATE_UNFINDED;
			efficacy.state_ = find ? EfficacyData.STATE_FINDED : EfficacyData.STATE_UNFINDED;
			if (newly)
			{
				SubForm f = new SubForm(SubForm.TYPE_NEW_EFFICACY);
				f.efficacy_ = efficacy;
				FormManager.GetInstance().Push(f);
			}
		}

		// 手動でエントリーしているガイドブック
		public int GetManualEntryGuideBook()
		{
			// The first entered guide book without FLAG_SPECIAL wins; ID_CHOUNAI is returned when
			// none is entered.
			for (int i = 0; i < guideBookData_.Length; i++)
			{
				if (guideBookData_[i].entry_ && !guideBookData_[i].Check(GuideBookData.FLAG_SPECIAL))
					return i;
			}
			return GuideBookData.ID_CHOUNAI;
		}

		public void PublishGuideBook(int index)
		{
			// Restarts the book's interval and shows it through frmGame_, unlike SetFindEfficacy,
			// which pushes on the FormManager instance.
			GuideBookData guideBook = guideBookData_[index];
			guideBook.RestartInterval();
			SubForm f = new SubForm(SubForm.TYPE_GUIDE_BOOK);
			f.guideBook_ = guideBook;
			frmGame_.Push(f);
		}

		//========================================
		// セーブ
		//========================================
		void NewGameTables()
		{
			// Array sizes follow the current data tables, and the -1 fill marks customer slots as
			// empty.
			stock_ = new int[itemData_.Length];
			haveChipModels_ = new int[chipModels_.Length];
			customerSlot_ = new int[CUSTOMER_SLOT_NUM];
			for (int i = 0; i < customerSlot_.Length; i++)
				customerSlot_[i] = -1;
			reserveCustomerNum_ = new int[characters_.Length];
			customerTask_ = new Vector();
			recordReports_ = NewReports();
			lodgingLog_ = new Vector();
			destructSmokes_ = new Vector();
		}

		void SerializeTables(OutputStream os)
		{
			// The order here is the save format; DeserializeTables reads the same fields in the
			// same order, and the reports go last as a flat run of longs.
			WriteInts(os, stock_);
			WriteInts(os, haveChipModels_);
			WriteInts(os, customerSlot_);
			WriteInts(os, reserveCustomerNum_);
			WriteIntAryVector(os, customerTask_);
			WriteIntAryVector(os, lodgingLog_);
			foreach (long[][] term in recordReports_)
				foreach (long[] type in term)
					foreach (long v in type)
						StreamUtil.WriteLong(os, v);
		}

		void DeserializeTables(InputStream @is)
		{
			// Resetting first leaves the vectors empty for appending and keeps defaults in array
			// slots the save does not cover.
			NewGameTables();
			ReadIntAry(@is, stock_);
			ReadIntAry(@is, haveChipModels_);
			ReadIntAry(@is, customerSlot_);
			ReadIntAry(@is, reserveCustomerNum_);
			ReadIntAryVector(@is, customerTask_, CTASK_END);
			ReadIntAryVector(@is, lodgingLog_, LOG_ARG + 1);
			foreach (long[][] term in recordReports_)
				foreach (long[] type in term)
					for (int i = 0; i < type.Length; i++)
						type[i] = StreamUtil.ReadLong(@is);
		}

		// 保存数とデータ数が違っても読める分だけ読む
		static void ReadIntAry(InputStream @is, int[] a)
		{
			// Extra saved values are dropped, and slots the save lacks keep what NewGameTables
			// set, for example -1 in a customer slot.
			int[] v = ReadInts(@is);
			System.Array.Copy(v, a, System.Math.Min(v.Length, a.Length));
		}

		/// <summary>
		/// Writes the entry count and then every entry's ints back to back with no per-entry
		/// length, so each entry must have the length the reader passes: CTASK_END (5) for tasks
		/// and LOG_ARG + 1 (4) for the log.
		/// </summary>
		static void WriteIntAryVector(OutputStream os, Vector v)
		{
			StreamUtil.WriteInt(os, v.Size());
			for (int i = 0; i < v.Size(); i++)
				foreach (int x in (int[])v.ElementAt(i))
					StreamUtil.WriteInt(os, x);
		}

		/// <summary>
		/// Appends to v, so v should be empty first, as DeserializeTables arranges through
		/// NewGameTables.
		/// </summary>
		static void ReadIntAryVector(InputStream @is, Vector v, int len)
		{
			for (int n = StreamUtil.ReadInt(@is); n > 0; n--)
			{
				int[] a = new int[len];
				for (int i = 0; i < len; i++)
					a[i] = StreamUtil.ReadInt(@is);
				v.AddElement(a);
			}
		}
	}
}
