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
	public class Human
	{
		public Human() { }
		public Human(int type, int charaId) { throw new NotImplementedException(); }
		public void AddCommandMove(int[] pos, int a) { throw new NotImplementedException(); }
		public void AddCommandMoveStep(int x, int y, int a, bool upDown) { throw new NotImplementedException(); }
		public void AddCommandRemove() { throw new NotImplementedException(); }
		public void ChangeState(int state) { throw new NotImplementedException(); }
		public bool CheckSleepTime(int second) { throw new NotImplementedException(); }
		public void Control(int a) { throw new NotImplementedException(); }
		public int[] GetBoundingRect() { throw new NotImplementedException(); }
		public Character GetCharacter() { throw new NotImplementedException(); }
		public int GetDrawX() { throw new NotImplementedException(); }
		public int GetDrawY() { throw new NotImplementedException(); }
		public ResourceManager GetResource() { throw new NotImplementedException(); }
		public void RecordPosition() { throw new NotImplementedException(); }
		public void SetQueue(int type, int xi, int yi, int a) { throw new NotImplementedException(); }
		public void Update(int a) { throw new NotImplementedException(); }
		public void UpdatePaintInfo(int cx, int cy) { throw new NotImplementedException(); }
		public bool Visible() { throw new NotImplementedException(); }
		public bool VisitorEventCheck(int mask) { throw new NotImplementedException(); }
		public static int ACTRECINT_MONEY;
		public static int ACTRECINT_SATISFACTION;
		public static int ACTREC_INTARY;
		public static int ACTREC_NAME;
		public static int CUST_CHAR0;
		public static int FLAG_ALREADY_ROOM;
		public static int FLAG_CHECKOUT;
		public static int FLAG_ENTRANCE;
		public static int FLAG_EXIT;
		public static int FLAG_FIRE;
		public static int FLAG_NUDE;
		public static int FLAG_RECEIVED_KEY;
		public static int FLAG_RUN;
		public static int FUKIDASHI_HEIGHT;
		public static int QUEUETYPE_LOBBY_IN;
		public static int STATE_HOME;
		public static int STATE_NORMAL;
		public static int STATE_PINGPONG;
		public static int STATE_SHOP;
		public static int STATE_SLEEP;
		public static int STATE_VISIT;
		public static int TYPE_CUSTOMER;
		public Vector actionRecord_;
		public int addSatisfactionFrame_;
		public int bedtime_;
		public int characterIndex_;
		public bool draw_;
		public int flag_;
		public int frame_;
		public int fukidashiNo_;
		public int fukidashiTime_;
		public Human groupParent_;
		public int h_;
		public int headCenterX_;
		public int headTopY_;
		public Building home_;
		public int[] interests_;
		public int inviteInvest_;
		public int lodgingDaysMax_;
		public int lodgingDays_;
		public int lodgingEffectFrame_;
		public int money_;
		public int[][] paintInfo_;
		public int paintNum_;
		public Building reserve_;
		public int returnTime_;
		public int state_;
		public int type_;
		public int visitTime_;
		public Building visit_;
		public int wakeupTime_;
		public float x_;
		public float y_;
	}
}
