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
using data;
using form;
using surface;
namespace game
{
	public class Building
	{
		public bool Check(int flag) { throw new NotImplementedException(); }
		public static int[] GetAroundRect(ChipModel model, int xi, int yi, int margin) { throw new NotImplementedException(); }
		public int GetBonusEarnings() { throw new NotImplementedException(); }
		public int GetBonusSatisfaction() { throw new NotImplementedException(); }
		public int GetBuildFrame() { throw new NotImplementedException(); }
		public int GetDestructCost() { throw new NotImplementedException(); }
		public int GetFrame() { throw new NotImplementedException(); }
		public int GetHeight() { throw new NotImplementedException(); }
		public ChipModel GetModel() { throw new NotImplementedException(); }
		public ChipModel GetModel(bool a) { throw new NotImplementedException(); }
		public int GetModelId() { throw new NotImplementedException(); }
		public int GetMoodCharge() { throw new NotImplementedException(); }
		public static int GetMoodEffectPower(int x, int y, int w, int h) { throw new NotImplementedException(); }
		public int GetMoodSatisfaction() { throw new NotImplementedException(); }
		public int GetTotalEarnings() { throw new NotImplementedException(); }
		public int GetTotalSatisfaction() { throw new NotImplementedException(); }
		public int GetUpkeep() { throw new NotImplementedException(); }
		public int GetVisitorRecordNum() { throw new NotImplementedException(); }
		public bool IsConstructing() { throw new NotImplementedException(); }
		public void RemoveVisitorRecord(int month) { throw new NotImplementedException(); }
		public bool Update() { throw new NotImplementedException(); }
		public void UpdateEntrancies() { throw new NotImplementedException(); }
		public int UpdateMood() { throw new NotImplementedException(); }
		public static int FUKIDASHI_HEIGHT;
		public static int VRECORD_CHARA;
		public static int VRECORD_MONEY;
		public static int VRECORD_SATISFACTION;
		public int bonusCharge_;
		public int bonusSatisfaction_;
		public int checkInOutFrame_;
		public int[] combinations_;
		public int[] customerZoneAffinity_;
		public int drawFukidashiNo_;
		public int drawFukidashiTimeMax_;
		public int drawFukidashiTime_;
		public int[] efficacies_;
		public int fukidashiNo_;
		public int fukidashiTimeMax_;
		public int fukidashiTime_;
		public int highestCharge_;
		public int highestSatisfaction_;
		public Vector humans_;
		public int inviteInvestId_;
		public bool isNameChange_;
		public int lastMonthProfit_;
		public int[] linkAppearsDist_;
		public MapChip[] linkAppears_;
		public int[] linkRoomsDist_;
		public MapChip[] linkRooms_;
		public int mood_;
		public string name_;
		public int[] popularity_;
		public Human reserveCustomer_;
		public int sleepingCount_;
		public bool sleeping_;
		public int thisMonthProfit_;
		public bool updateEntranceReserved_;
		public Vector[] visitorRecord_;
		public int xi_;
		public int yi_;
	}
}
