using main;
namespace data
{
	// charas.txt: id, name, talk, state, flags, popularity, money, estimationMax, claimLevel,
	// visitorEventType, customerZone, age, gender, group (companion character ids)
	public class Character
	{
		public static int FLAG_SPECIAL = 1;
		public static int FLAG_KFAMILY = 2;

		public static int STATE_UNFINDED = 0;
		public static int STATE_FINDED = 1;

		public static int AGE_YOUNG = 0;
		public static int AGE_MIDDLE = 1;

		// Bit positions of Human visitor events; VISITOREVENTSTR names them.
		public static int VISITOREVENT_LODGING = 0;
		public static string[] VISITOREVENTSTR = { "また泊まりに来る", "知人に宣伝する" };

		// Facilities a customer can want; index = interest slot.
		public static int[] interestsFacilitys_ = {
			AppData.CHIP_BATH_MALE, AppData.CHIP_BATH_FEMALE, AppData.CHIP_BATH_MALE_H, AppData.CHIP_BATH_FEMALE_H,
			AppData.CHIP_LBATH_MALE, AppData.CHIP_LBATH_FEMALE, AppData.CHIP_KITCHEN, AppData.CHIP_SHOP_REGI,
			AppData.CHIP_BAR, AppData.CHIP_FORTUNE, AppData.CHIP_KARAOKE, AppData.CHIP_PINBALL,
			AppData.CHIP_PINGPONG_R, AppData.CHIP_READING, AppData.CHIP_ESTHE_ROOM,
		};
		// chip model id -> interest slot or -1 (built by BootForm.Load)
		public static int[] modelToInterestTable_;

		string src_;
		int flag_;
		int estimationMax_;

		public int id_;
		public string name_;
		public int talk_;
		public int state_;
		public bool new_;
		public int popularity_;
		public int money_;
		public int estimation_;
		public int claimLevel_;
		public int lodgingCount_;
		public int visitorEventType_;
		public int customerZone_;
		public int age_;
		public int gender_;
		public int[] group_;

		public Character(int id, string src)
		{
			src_ = src;
			NewGame();
		}

		public void NewGame()
		{
			DataRow r = new DataRow(src_);
			id_ = r.I(0);
			name_ = r.S(1);
			talk_ = r.I(2, -1);
			state_ = r.I(3);
			flag_ = r.I(4);
			popularity_ = r.I(5);
			money_ = r.I(6);
			estimationMax_ = r.I(7);
			claimLevel_ = r.I(8);
			visitorEventType_ = r.I(9, -1);
			customerZone_ = r.I(10);
			age_ = r.I(11);
			gender_ = r.I(12);
			group_ = r.L(13);
			new_ = false;
			estimation_ = 0;
			lodgingCount_ = 0;
		}

		public bool Check(int flag)
		{
			return (flag_ & flag) != 0;
		}

		// An ordinary guest type: not a resident/NPC, not special, not a family member.
		public bool CheckNormalCustomer()
		{
			return talk_ == -1 && !Check(FLAG_SPECIAL | FLAG_KFAMILY);
		}

		public bool CheckGroupCustomer()
		{
			return group_.Length > 0;
		}

		public int GetEstimationMax()
		{
			return estimationMax_;
		}
	}
}
