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
		public void AddLodgingLog(int chara, int type, int arg) { throw new NotImplementedException(); }
		public void AddMoney(int v) { throw new NotImplementedException(); }
		public void AddReport(int type, int kind, int amount) { throw new NotImplementedException(); }
		public bool CheckNightTime() { throw new NotImplementedException(); }
		public bool CheckNightTime(int time) { throw new NotImplementedException(); }
		public int GetCustomerDemand(int month) { throw new NotImplementedException(); }
		public int GetCustomerSlot(int chara) { throw new NotImplementedException(); }
		public int GetHotelPopularity() { throw new NotImplementedException(); }
		public int GetManualEntryGuideBook() { throw new NotImplementedException(); }
		public int GetSeason(int month) { throw new NotImplementedException(); }
		public int GetTime() { throw new NotImplementedException(); }
		public int GetTime(int week, int time) { throw new NotImplementedException(); }
		public int GetTotalUpkeep() { throw new NotImplementedException(); }
		public void PublishGuideBook(int index) { throw new NotImplementedException(); }
		public void ResetReserve(bool gw) { throw new NotImplementedException(); }
		public void SetFindEfficacy(int index, bool find) { throw new NotImplementedException(); }
		public void StartInvest(InvestData invest) { throw new NotImplementedException(); }
		public void SubMoney(int v) { throw new NotImplementedException(); }
		public int UpdateFindInvest(bool a, bool b, int timing) { throw new NotImplementedException(); }
		public bool UpdateFindItems(int timing, bool a, bool b) { throw new NotImplementedException(); }
		public static int CHECK_IN_HOUR;
		public static int CHECK_OUT_HOUR;
		public static int CTASK_BOOM;
		public static int CTASK_CHARA;
		public static int CTASK_END;
		public static int CTASK_EVENT;
		public static int CTASK_INVEST;
		public static int CTASK_WAIT;
		public static int ENDING_YEAR;
		public static int FLAG_EXPL_CUSTOMER_FOLLOW;
		public static int FLAG_EXPL_GUIDEBOOK;
		public static int FLAG_GUIDEBOOK;
		public static int FLAG_INVEST;
		public static int FLAG_MERCHANT;
		public static int FRAME_TIME;
		public static int GW_MONTH;
		public static int INVEST_GREET_MONTH;
		public static int LOGMAX;
		public static int LOGTYPE_CHECKIN;
		public static int LOGTYPE_CHECKOUT;
		public static int LOGTYPE_CONTINUE;
		public static int LOGTYPE_MONTH;
		public static int LOG_ARG;
		public static int LOG_CHARA;
		public static int LOG_TIME;
		public static int LOG_TYPE;
		public static int MONEY_MINIMUM_FIG;
		public static int NIGHT_HOUR;
		public static int ONE_DAY_WEEK;
		public static int[] REPORTFLAGS;
		public static int REPORTFLAG_IN;
		public static int REPORTFLAG_OUT;
		public static int REPORTTERM_MONTH;
		public static int REPORTTERM_YEAR;
		public static string[] REPORTTEXT;
		public static int REPORTTYPE_IN;
		public static int REPORTTYPE_OUT;
		public static int REPORT_BUILD;
		public static int REPORT_CUSTOMER;
		public static int REPORT_ETC;
		public static int REPORT_MAINTENANCE;
		public static int REPORT_PRIZE;
		public static int REPORT_PURCHASE;
		public static int SAMEDAY_HOUR_LAST;
		public static int SAMEDAY_HOUR_START;
		public static int TIMING_ALWAYS;
		public static int TIMING_MONTH;
		public static int TIMING_WEEK;
		public int[] customerSlot_;
		public Vector customerTask_;
		public Vector destructSmokes_;
		public int[] haveChipModels_;
		public Vector lodgingLog_;
		public long[][][] recordReports_;
		public int[] reserveCustomerNum_;
		public int[] stock_;
	}
}
