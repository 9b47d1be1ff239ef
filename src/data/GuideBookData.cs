using main;
using java.util;
namespace data
{
	// guideBooks.txt (id = row): name, explain, icon, trophyIcon, flags, publishInterval (months),
	// circulation, hotels, target (points for first place), prizes (`-1,money;itemId,n;...`,
	// money first), trophyScript, hintScript, state
	public class GuideBookData
	{
		public static int FLAG_SPECIAL = 1;

		public static int STATE_UNFINDED = 0;
		public static int STATE_FINDED = 1;

		public static int ID_CHOUNAI = 0;

		// a vote is object[]{string visit, int[]{chara, point}}
		public static int VOTE_VISIT = 0;
		public static int VOTE_INTARY = 1;
		public static int VOTEINT_CHARA = 0;
		public static int VOTEINT_POINT = 1;

		string src_;
		int flag_;
		int target_;
		int[][] prizes_;

		public int id_;
		public string name_;
		public string explain_;
		public int icon_;
		public int trophyIcon_;
		public int publishInterval_;
		public int circulation_;
		public int hotels_;
		public int[][] trophyScript_;
		public int[][] hintScript_;
		public int state_;
		public bool new_;
		public bool entry_;
		public int reEntryCount_;
		public int passageMonth_;
		public int points_;
		public int score_;
		public int lastScore_;
		public int ranking_;
		public int lastRanking_;
		public bool acquiredTrophy_;
		public Vector votes_;
		// int[] elements
		public Vector buildingVotePoints_;

		public GuideBookData(int id, string src)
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
			trophyIcon_ = r.I(3);
			flag_ = r.I(4);
			publishInterval_ = r.I(5, 1);
			circulation_ = r.I(6);
			hotels_ = r.I(7, 1);
			target_ = r.I(8, 1);
			prizes_ = r.Script(9);
			trophyScript_ = r.Script(10);
			hintScript_ = r.Script(11);
			state_ = r.I(12);
			new_ = false;
			entry_ = false;
			reEntryCount_ = 0;
			passageMonth_ = 0;
			points_ = 0;
			score_ = -1;
			lastScore_ = -1;
			ranking_ = -1;
			lastRanking_ = -1;
			acquiredTrophy_ = false;
			votes_ = new Vector();
			buildingVotePoints_ = new Vector();
		}

		public bool Check(int flag)
		{
			return (flag_ & flag) != 0;
		}

		public void Entry()
		{
			entry_ = true;
			reEntryCount_++;
			points_ = 0;
			RestartInterval();
		}

		// The next issue comes publishInterval_ months from now; the menu bar's month is the manual entry's.
		public void RestartInterval()
		{
			passageMonth_ = 0;
			if (Check(FLAG_SPECIAL))
				return;
			AppData apdat = AppData.GetInstance();
			apdat.save_.ints[AppData.SAVEI_NEXT_GUIDEBOOK_MONTH] = (apdat.save_.ints[AppData.SAVEI_MONTH] + publishInterval_) % 12;
		}

		// Ranks the hotel by the points gathered since entry and returns the prize rows
		// {itemId or -1 for money, amount}; row 0 is the money. Items go to the winner only.
		public int[][] Publish()
		{
			lastScore_ = score_;
			lastRanking_ = ranking_;
			score_ = points_;
			ranking_ = hotels_ - (hotels_ - 1) * System.Math.Min(points_, target_) / target_;
			passageMonth_ = 0;
			if (Check(FLAG_SPECIAL))
				entry_ = false;
			int n = ranking_ == 1 ? prizes_.Length : 1;
			int[][] r = new int[n][];
			r[0] = new int[] { -1, prizes_[0][1] / ranking_ / 1000 * 1000 };
			for (int i = 1; i < n; i++)
				r[i] = prizes_[i];
			return r;
		}
	}
}
