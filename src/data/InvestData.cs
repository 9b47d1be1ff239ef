/*
 * Holds one investment row parsed from a kept source line. The constructor stores the id and
 * source and then calls NewGame, which needs src_ already set. NewGame re-reads every column and
 * zeroes the development and re-appearance counters, so calling it again returns the object to its
 * start-of-game values.
 */
namespace data
{
	// invests.txt (id = row): name, explain, icon, type, cost, developTimeMax, finishTime,
	// inviteChara, client, reAppearInterval (weeks), reAppearCountMax, update, appearTerms,
	// finishScript, state
	public class InvestData
	{
		public static int STATE_UNFINDED = 0;
		public static int STATE_FINDED = 1;
		public static int STATE_DEVELOP = 2;
		public static int STATE_EXECUTE = 3;
		public static int STATE_COMPLETE = 4;

		public static int TYPE_NORMAL = 0;
		public static int TYPE_INVITE = 1;

		// discovery timing class (update_)
		public static int UPDATE_EVERY = 0;
		public static int UPDATE_3MONTH = 1;

		string src_;

		public int id_;
		public string name_;
		public string explain_;
		public int icon_;
		public int type_;
		public int cost_;
		public int state_;
		public bool new_;
		public int developTime_;
		public int developTimeMax_;
		public int finishTime_;
		public int inviteChara_;
		public int client_;
		public int reAppearInterval_;
		public int reAppearTime_;
		public int reAppearCount_;
		public int reAppearCountMax_;
		public int update_;
		// condition for being found; empty = none
		public int[][] appearTermScript_;
		public int[][] finishScript_;

		public InvestData(int id, string src)
		{
			id_ = id;
			src_ = src;
			NewGame();
		}

		public void NewGame()
		{
			DataRow r = new DataRow(src_);
			name_ = r.S(0);
			explain_ = r.S(1);
			icon_ = r.I(2);
			type_ = r.I(3);
			cost_ = r.I(4);
			developTimeMax_ = r.I(5);
			// finishTime_, inviteChara_ and update_ are read with a -1 fallback passed to
			// DataRow.I; the other integer columns use the plain overload.
			finishTime_ = r.I(6, -1);
			inviteChara_ = r.I(7, -1);
			client_ = r.I(8);
			reAppearInterval_ = r.I(9);
			reAppearCountMax_ = r.I(10);
			update_ = r.I(11, -1);
			appearTermScript_ = r.Script(12);
			finishScript_ = r.Script(13);
			// state_ comes from the row, so an entry can begin in a later state than
			// STATE_UNFINDED; the counters below are never read from the source and always restart
			// at zero.
			state_ = r.I(14);
			new_ = false;
			developTime_ = 0;
			reAppearTime_ = 0;
			reAppearCount_ = 0;
		}
	}
}
