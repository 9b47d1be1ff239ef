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
	public class GuideBookData
	{
		public GuideBookData(int id, string src) { throw new NotImplementedException(); }
		public bool Check(int flag) { throw new NotImplementedException(); }
		public void Entry() { throw new NotImplementedException(); }
		public int[][] Publish() { throw new NotImplementedException(); }
		public static int FLAG_SPECIAL;
		public static int ID_CHOUNAI;
		public static int STATE_FINDED;
		public static int VOTEINT_CHARA;
		public static int VOTEINT_POINT;
		public static int VOTE_INTARY;
		public static int VOTE_VISIT;
		public bool acquiredTrophy_;
		public Vector buildingVotePoints_;
		public int circulation_;
		public bool entry_;
		public string explain_;
		public int[][] hintScript_;
		public int hotels_;
		public int icon_;
		public int id_;
		public int lastRanking_;
		public int lastScore_;
		public string name_;
		public bool new_;
		public int passageMonth_;
		public int points_;
		public int publishInterval_;
		public int ranking_;
		public int reEntryCount_;
		public int score_;
		public int state_;
		public int trophyIcon_;
		public int[][] trophyScript_;
		public Vector votes_;
	}
}
