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
		public void AddPopupMessage(int type, string text) { throw new NotImplementedException(); }
		public void AddPopupMessage(int type, string text, int a, int b, int c, int d) { throw new NotImplementedException(); }
		public void AddPopupScriptBuffer(int[] command, int type, string text) { throw new NotImplementedException(); }
		public bool CheckAlreadyEvent(int eventId) { throw new NotImplementedException(); }
		public bool CheckTermScript(int[][] script) { throw new NotImplementedException(); }
		public void DrawEffect(Graphics g, int ofsX, int ofsY) { throw new NotImplementedException(); }
		public void DrawPopupMessage(Graphics g, int bottom) { throw new NotImplementedException(); }
		public void DrawPopupMessage(Graphics g, int bottom, bool second) { throw new NotImplementedException(); }
		public void ExecEvent(int eventId, string args, int[] argi) { throw new NotImplementedException(); }
		public SubForm ExecuteScript(int[] command, bool run, string args, int[] argi) { throw new NotImplementedException(); }
		public SubForm ExecuteScript(int[][] script, bool run, string args, int[] argi, int line) { throw new NotImplementedException(); }
		public int GetDelayId(int[][] script) { throw new NotImplementedException(); }
		public int[][] GetDelayScript(int delayId) { throw new NotImplementedException(); }
		public void RemovePopupMessages(int id) { throw new NotImplementedException(); }
		public void UpdateEffect() { throw new NotImplementedException(); }
		public void UpdatePassiveScript() { throw new NotImplementedException(); }
		public void UpdatePopupMessage() { throw new NotImplementedException(); }
		public static int EVENT_BLOOM;
		public static int EVENT_ED_START;
		public static int EVENT_EXPL_BUILD;
		public static int EVENT_EXPL_INVEST;
		public static int EVENT_EXPL_ITEM;
		public static int EVENT_EXPL_MOOD;
		public static int EVENT_EXPL_TARGET_CUSTOMER;
		public static int EVENT_GOURMET_GUIDEBOOK;
		public static int EVENT_GUIDEBOOK;
		public static int EVENT_GUIDEBOOK_CONQUEST1;
		public static int EVENT_GUIDEBOOK_CONQUEST2;
		public static int EVENT_GUIDEBOOK_ENTRY;
		public static int EVENT_GUIDEBOOK_ENTRY2;
		public static int EVENT_GUIDEBOOK_ENTRY_FINISH;
		public static int EVENT_GUIDEBOOK_RESULT;
		public static int EVENT_GUIDE_ROOM;
		public static int EVENT_GW;
		public static int EVENT_INVEST_GREET;
		public static int EVENT_INVEST_KAIRO;
		public static int EVENT_MERCHANT_IN;
		public static int EVENT_MERCHANT_OUT;
		public static int EVENT_MOOD_GUIDEBOOK;
		public static int EVENT_NEW_MERCHANT;
		public static int EVENT_PUMPKIN_INVEST;
		public static int EVENT_PUMPKIN_INVEST2;
		public static int EVENT_PURCHASE_FINISH;
		public static int EVENT_PURCHASE_LOT;
		public static int EVENT_RANKING_PREMIUM;
		public static int EVENT_SECRET_MONEY1;
		public static int EVENT_SPRING_GUIDEBOOK;
		public static int POPLENGTH;
		public static int POPUP_ASSIST;
		public Vector delayEvents_;
		public string[] eventMsgs_;
		public Vector popupMessages_;
		public Vector popupScriptBuffer_;
		public int scriptArgCharacter_;
		public MapChip scriptArgMapChip_;
		public int scriptArgVisitMoney_;
		public int scriptArgVisitSatisfaction_;
		public static string[] talks_;
		public void NewGameScript() { throw new NotImplementedException(); }
		public void SerializeScript(OutputStream os) { throw new NotImplementedException(); }
		public void DeserializeScript(InputStream @is) { throw new NotImplementedException(); }
	}
}
