/*
 * Holds the shared constants, fields and factory methods of a multi-purpose popup form whose
 * integer type_ decides what it shows: talk pages, yes/no dialogs, menus, event sequences, news
 * pages and many game info screens. Each Make* factory creates a SubForm, sets type_, position and
 * selection, then fills only the fields that type uses, such as button labels, tab-split text
 * pages with a configured TextLayout, parallel event id/text arrays, or a news page count. Most
 * lookup tables here are indexed by one family of constants, so a table and its constants must
 * keep the same length and order. Many public fields (value1_, human_, item_, list1_ and others)
 * are argument slots that callers fill after construction.
 */
using System;
using java.lang;
using java.util;
using text = System.Text;
using kairo.unity.ui;
using kairo.unity;
using game;
using data;
using main;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// The TYPE_ codes run 0 to 44 with no gaps and double as row indexes into configData_, so
		/// a new type needs a row appended at the matching position.
		/// </summary>
		public static int TYPE_TALK = 0;
		public static int TYPE_DIALOG = 1;
		public static int TYPE_MAIN_MENU = 2;
		public static int TYPE_INFO_MENU = 3;
		public static int TYPE_SYSTEM_MENU = 4;
		public static int TYPE_EVENT = 5;
		public static int TYPE_CONFIG = 6;
		public static int TYPE_MANUAL = 7;
		public static int TYPE_SAVE = 8;
		public static int TYPE_NEWS = 9;
		public static int TYPE_WAIT = 10;
		public static int TYPE_CLEARPOINT = 11;
		public static int TYPE_ENDING = 12;
		public static int TYPE_NO_MYMENU = 13;
		public static int TYPE_SAVE_MENU = 14;
		public static int TYPE_BUILD = 15;
		public static int TYPE_BUILD_INFO = 16;
		public static int TYPE_NEW_BUILD = 17;
		public static int TYPE_HOTEL_INFO = 18;
		public static int TYPE_REPORT = 19;
		public static int TYPE_CUSTOMER_LIST = 20;
		public static int TYPE_CUSTOMER = 21;
		public static int TYPE_PURCHASE = 22;
		public static int TYPE_CUSTOMER_TARGET = 23;
		public static int TYPE_GUIDE_BOOK = 24;
		public static int TYPE_USE_FACILITY = 25;
		public static int TYPE_COME_INVITE_CUSTOMER = 26;
		public static int TYPE_ITEM = 27;
		public static int TYPE_USE_ITEM = 28;
		public static int TYPE_INVEST_LIST = 29;
		public static int TYPE_INVEST_INFO = 30;
		public static int TYPE_UPKEEP = 31;
		public static int TYPE_GUIDEBOOK_LIST = 32;
		public static int TYPE_GUIDEBOOK_ENTRY = 33;
		public static int TYPE_PRIZE = 34;
		public static int TYPE_NEW_CUSTOMER = 35;
		public static int TYPE_FACILITY_GROUP_LIST = 36;
		public static int TYPE_FACILITY_LIST = 37;
		public static int TYPE_LODGING_GROUP_LIST = 38;
		public static int TYPE_LODGING_LIST = 39;
		public static int TYPE_MOOD_TOP10 = 40;
		public static int TYPE_NEW_EFFICACY = 41;
		public static int TYPE_DICTIONARY = 42;
		public static int TYPE_SORT_MENU = 43;
		public static int TYPE_NOTES = 44;

		/// <summary>
		/// Holds one row per TYPE_ code (45 rows): two AppData.SOFT_ values and a third integer.
		/// For example, TYPE_MAIN_MENU (2) maps to {SOFT_SAVE, SOFT_MODORU, 3} and TYPE_NOTES (44)
		/// maps to {SOFT_NONE, SOFT_MODORU, 13}.
		/// </summary>
		static int[][] configData_ = new int[][] {
			new int[] { AppData.SOFT_NONE, AppData.SOFT_NONE, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_SAVE, AppData.SOFT_MODORU, 3},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 3},
			new int[] { AppData.SOFT_SITE, AppData.SOFT_MODORU, 3},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_NONE, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 12},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_NONE, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 0},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_NONE, 0},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_NONE, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 0},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 0},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_NONE, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_NONE, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_NONE, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_NONE, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_HINT, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_HINT, AppData.SOFT_NONE, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_NONE, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_NONE, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_SORT, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_NONE, 13},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
			new int[] { AppData.SOFT_MODORU, AppData.SOFT_MODORU, 0},
			new int[] { AppData.SOFT_NONE, AppData.SOFT_MODORU, 13},
		};
		/// <summary>
		/// The MENU_ indices 0 to 26 address MENU_STR, which holds exactly 27 labels in the same
		/// order.
		/// </summary>
		static int MENU_SYSTEM = 0;
		static int MENU_SAVE = 1;
		static int MENU_CONFIG = 2;
		static int MENU_TUTORIAL = 3;
		static int MENU_RANKING = 4;
		static int MENU_EXIT = 5;
		static int MENU_CONTINUE = 6;
		static int MENU_NEWGAME = 7;
		static int MENU_DELETE = 8;
		static int MENU_BUILD = 9;
		static int MENU_INFO = 10;
		static int MENU_HOTEL_INFO = 11;
		static int MENU_REPORT = 12;
		static int MENU_CUSTOMER = 13;
		static int MENU_PURCHASE = 14;
		static int MENU_INVEST = 15;
		static int MENU_ITEM = 16;
		static int MENU_TITLE = 17;
		static int MENU_GUIDEBOOK = 18;
		static int MENU_FACILITY_LIST = 19;
		static int MENU_CUSTOMER_LIST = 20;
		static int MENU_DICTIONARY = 21;
		static int MENU_SORT_POPULARITY = 22;
		static int MENU_SORT_MOOD = 23;
		static int MENU_SORT_CHARGE = 24;
		static int MENU_SORT_VISITOR = 25;
		static int MENU_SORT_PROFIT = 26;

		/// <summary>
		/// Holds the label text for each MENU_ index, so MENU_STR[MENU_SAVE] is the second string.
		/// </summary>
		static string[] MENU_STR = new string[] {
			"ｼｽﾃﾑ", "セーブ", "設定変更", "遊び方", "ハイスコア", "ｹﾞｰﾑ終了",
			"続きから", "最初から", "削除する", "建築", "情報", "旅館情報", "収支報告", "客層", "購入", "投資", "ｱｲﾃﾑ", "ﾀｲﾄﾙへ",
			"ｶﾞｲﾄﾞﾌﾞｯｸ", "施設一覧", "宿泊一覧", "相性辞典", "人気", "景色", "料金", "利用", "利益",
		};
		static int MENUSTATE_DISABLE = 0;
		static int MENUSTATE_ENABLE = 1;
		static int DICTIONARY_SPEED = 30;
		/// <summary>
		/// InitDialog splits this on the tab into two buttons; select_ 0 is the first label and 1
		/// is the second.
		/// </summary>
		public static string BUTTONSTR_HAI_IIE = "はい\tいいえ";
		/// <summary>
		/// MENUHEIGHT_L is declared further down, but static fields are initialized before any
		/// instance exists, so this always starts at 26.
		/// </summary>
		int menuHeight_ = MENUHEIGHT_L;
		static int SHOW_UPKEEP_H = 7;
		static int SHOW_TRADE_H = 5;
		static int SHOW_INVEST_H = 6;
		static int SHOW_BUILD_RECORD_H = 6;
		static int SHOW_CUSTOMER_TARGET_H = 5;
		static int SHOW_BUILD_ITEM_H = 7;
		static int SHOW_ITEM_H = 5;
		static int SHOW_ACTREC_H = 7;
		static int SHOW_FACILITY_H = 7;
		static int SHOW_LODGING_H = 7;
		static int SHOW_MOOD10_H = 7;
		static int SHOW_COMBINATION_H = 7;
		static int SHOW_LOG_H = 7;

		/// <summary>
		/// Holds event categories numbered 0 to 6.
		/// </summary>
		public static int EVENT_HAPPY = 0;
		public static int EVENT_UNHAPPY = 1;
		public static int EVENT_SPECIAL = 2;
		public static int EVENT_REPORT_START = 3;
		public static int EVENT_REPORT_RESULT = 4;
		public static int EVENT_PRIZE = 5;
		public static int EVENT_END = 6;

		static int RESHAPPY_SEB_BG = 0;
		static int RESHAPPY_SEB_CHARA = 1;

		static int RESSPECIAL_SEB_BOX = 1;
		static int RESSPECIAL_SEB_MINIHAPPY = 2;

		static int RESRESULT_SEB_TV = 1;

		static int RESPRIZE_SEB_BG = 0;
		static int RESPRIZE_SEB_CONFETTI = 1;
		static int RESPRIZE_SEB_TROPHY_PLINTH = 2;
		static int RESPRIZE_SEB_HOLE = 3;
		static int RESPRIZE_SEB_PLAYER_STAND = 4;
		static int RESPRIZE_SEB_PLAYER_JUMP = 5;
		static int RESPRIZE_SEB_CHARA = 6;

		static int PRIZECHARA_MASTER = 0;
		static int PRIZECHARA_MASTER_PAPER = 1;
		static int PRIZECHARA_DESK_DARK = 2;
		static int PRIZECHARA_DESK = 3;
		static int PRIZECHARA_DESK_GLASSES = 4;
		static int PRIZECHARA_MINAKO_DARK = 5;
		static int PRIZECHARA_MINAKO_HAPPY1 = 6;
		static int PRIZECHARA_MINAKO_HAPPY2 = 7;
		static int PRIZECHARA_NAKAI_DARK = 8;
		static int PRIZECHARA_NAKAI_HAPPY1 = 9;
		static int PRIZECHARA_NAKAI_HAPPY2 = 10;
		static int PRIZECHARA_WRITER_DARK = 11;
		static int PRIZECHARA_WRITER_HAPPY1 = 12;
		static int PRIZECHARA_WRITER_HAPPY2 = 13;

		static int PRIZESTATE_TROPHY = 0;
		static int PRIZESTATE_GET= 1;

		/// <summary>
		/// Sets the lines per news page that MakeNews uses to round its page count up.
		/// </summary>
		static int NEWS_LINES = 6;

		/// <summary>
		/// The POINT_ indices 0 to 10 address POINT_ADD, POINT_MUL, POINT_STR and POINT_LINES,
		/// which have 11 entries each; POINT_END (11) equals that count.
		/// </summary>
		static int POINT_MONEY = 0;
		static int POINT_COMBINATION = 1;
		static int POINT_INVESTS = 2;
		static int POINT_CUSTOMERTYPE = 3;
		static int POINT_CUSTOMERS = 4;
		static int POINT_TOTAL1 = 5;
		static int POINT_POPULARITY = 6;
		static int POINT_TROPHY = 7;
		static int POINT_SPRING = 8;
		static int POINT_MOOD = 9;
		static int POINT_TOTAL2 = 10;
		static int POINT_END = 11;

		/// <summary>
		/// Only the two subtotal rows, POINT_TOTAL1 (5) and POINT_TOTAL2 (10), hold 1000000 here,
		/// and their POINT_MUL entries are 1.
		/// </summary>
		static int[] POINT_ADD = new int[] {
			400, 400, 400, 400, 400, 1000000, 400, 400, 400, 400, 1000000,
		};
		static int[] POINT_MUL = new int[]{
			1, 800, 300, 350, 10, 1, 100, 5000, 3000, 90, 1,
		};
		/// <summary>
		/// Each label carries a "&lt;0&gt;" placeholder for its value, in POINT_ index order.
		/// </summary>
		static string[] POINT_STR = new string[] {
			"最終資金  <0>", "相性辞典  <0>個", "投資      <0>種", "客層      <0>種", "来客      <0>人", "小計 <0>P",
			"旅館人気  <0>  ", "ﾄﾛﾌｨｰ     <0>個", "最高温泉  効能<0>個", "最高景色  <0>  ", "合計 <0>P !!",
		};
		/// <summary>
		/// Holds 6 and 11, the indices right after the two subtotal rows POINT_TOTAL1 (5) and
		/// POINT_TOTAL2 (10).
		/// </summary>
		static int[] POINT_PAGE = new int[] { POINT_POPULARITY, POINT_END };
		/// <summary>
		/// Only entries 0, 8 and 9 take two lines; all others take one.
		/// </summary>
		static int[] POINT_LINES = new int[] {
			2, 1, 1, 1, 1, 1, 1, 1, 2, 2, 1,
		};
		int saveState_;

		string[] edItems_;
		long[] edPoints_;
		long[] edEffectPoints_;

		/// <summary>
		/// BCATEGORY_END (3) is the count of the three build categories before it.
		/// </summary>
		static int BCATEGORY_ENVIRONMENT = 0;
		static int BCATEGORY_WORKSHOP = 1;
		static int BCATEGORY_SIGHTSEEING = 2;
		static int BCATEGORY_END = 3;
		int buildCategory_;
		int[][][] buildList_;
		/// <summary>
		/// BUILDINFOPAGE_END (6) is the count of the six page codes before it.
		/// </summary>
		public static int BUILDINFOPAGE_DEFAULT = 0;
		public static int BUILDINFOPAGE_EFFICACY = 1;
		public static int BUILDINFOPAGE_AFFINITY = 2;
		public static int BUILDINFOPAGE_RECORD = 3;
		public static int BUILDINFOPAGE_ITEM = 4;
		public static int BUILDINFOPAGE_MOOD = 5;
		public static int BUILDINFOPAGE_END = 6;
		public int[] buildInfoPages_;

		public static int BUILDUPMODE_SELECT = 0;
		public static int BUILDUPMODE_POWERUP = 1;

		/// <summary>
		/// HOTELINFOPAGE_END (3) is the count of the three page codes before it.
		/// </summary>
		public static int HOTELINFOPAGE_MAIN = 0;
		public static int HOTELINFOPAGE_REPORT = 1;
		public static int HOTELINFOPAGE_LOG = 2;
		public static int HOTELINFOPAGE_END = 3;

		/// <summary>
		/// The CONFIG_ indices 0 to 5 address CONFIG_NAMES, CONFIG_VALUE_NAMES, CONFIG_VALUES,
		/// CONFIG_VALUE_REVERSE and CONFIG_VALUE_MAX, which have six entries each.
		/// </summary>
		internal static int CONFIG_QUALITY = 0;
		internal static int CONFIG_SPEED = 1;
		internal static int CONFIG_BGM = 2;
		internal static int CONFIG_SE = 3;
		internal static int CONFIG_CURRENCY = 4;
		internal static int CONFIG_ORIENTATION = 5;
		internal static string[] CONFIG_NAMES = new string[] {
			"画面", "ｽﾋﾟｰﾄﾞ", "BGM", "効果音", "通貨単位", "画面回転",
		};
		/// <summary>
		/// The BGM and SE rows are empty arrays while their CONFIG_VALUE_MAX is 6; each other row
		/// has two names, matching its maximum of 2.
		/// </summary>
		internal static string[][] CONFIG_VALUE_NAMES = new string[][] {
			new string[] {"描画優先", "速度優先"},
			new string[] {"高速", "普通"},
			new string[] {},
			new string[] {},
			new string[] {"円", "ドル"},
			new string[] {"自動", "固定"},
		};
		internal static int[] CONFIG_VALUES = new int[] {393216, 458752, 524288, 589824, 655360, 720896,};
		internal static bool[] CONFIG_VALUE_REVERSE = new bool[] {true, true, false, false, false, false,};
		internal static int[] CONFIG_VALUE_MAX = new int[] {2, 2, 6, 6, 2, 2,};

		static int MENUHEIGHT_L = 26;
		static int MENUHEIGHT_M = 24;

		/// <summary>
		/// Holds a TYPE_ code. It is set by a constructor or overwritten by a factory after
		/// construction.
		/// </summary>
		public int type_;
		int scrollMaximum_;
		int scrollValue_;
		/// <summary>
		/// Every constructor sets this to true.
		/// </summary>
		public bool untilActiveHide_;
		int select_;
		int[] selectPosition_;
		int x_;
		int y_;
		int loopCounter_;
		int frame_;
		int loopFrame_;
		string name_;
		TextLayout textLay_;
		int[][] menus_;
		string[] selectButtons_;
		public int value1_;
		public int value2_;
		public int value3_;
		string text_;
		string[] textAry_;
		int textIdx_;
		int pagesNum_;
		public int page_;
		public int humanCharaIndex_;
		string talkArg_;
		int nextIndex_;
		public int humanIndex_;
		public Human human_;
		public MapChip mapchip_;
		public ItemData item_;
		public Character chara_;
		public ChipModel chipModel_;
		public InvestData invest_;
		public GuideBookData guideBook_;
		public EfficacyData efficacy_;
		bool guideBookExplain_;
		int guideBookExplainFrame_;

		/// <summary>
		/// Leaves type_ at 0, which is TYPE_TALK, so the factories that use this constructor always
		/// assign type_ afterwards.
		/// </summary>
		public SubForm() : base(AppData.FORMID_SUB)
		{
			untilActiveHide_ = true;
		}

		public SubForm (int type) : base(AppData.FORMID_SUB)
		{
			type_ = type;
			select_ = 0;
			untilActiveHide_ = true;
		}

		public SubForm (int type, int x, int y) : base(AppData.FORMID_SUB)
		{
			type_ = type;
			x_ = x;
			y_ = y;
			select_ = 0;
			untilActiveHide_ = true;
		}

		public override string ToString()
		{
			return "SubForm:" + type_;
		}
		/// <summary>
		/// Resets position and selection, then builds the button labels by splitting on tabs. An
		/// empty string becomes a single default label, so "A\tB" gives two buttons and "" gives
		/// one.
		/// </summary>
		public void InitDialog(string text, string buttons)
		{
			x_ = 0;
			y_ = 0;
			select_ = 0;
			text_ = text;
			if (StringEx.Length(buttons) == 0) {
				buttons = "了解";
			}
			selectButtons_ = kairo.unity.util.StringUtil.Split(buttons, "\t");
		}
		public static SubForm MakeDialog(string text, string buttons)
		{
			SubForm form = new SubForm();
			form.type_ = TYPE_DIALOG;
			form.InitDialog(text, buttons);
			return form;
		}
		/// <summary>
		/// An empty button string makes InitDialog fall back to its single default label.
		/// </summary>
		public static SubForm MakeDialog(string text)
		{
			return MakeDialog(text, string.Empty);
		}
		/// <summary>
		/// Stores defaultSelect as given, after InitDialog has reset select_ to 0. For example, 1
		/// with BUTTONSTR_HAI_IIE preselects the second button.
		/// </summary>
		public static SubForm MakeDialog(string text, string buttons, int defaultSelect)
		{
			SubForm form = MakeDialog(text, buttons);
			form.select_ = defaultSelect;
			return form;
		}
		public static SubForm MakeNoMymenu(string text)
		{
			// The type is overwritten after MakeDialog, so InitDialog still builds the two
			// buttons.
			SubForm form = MakeDialog(text, BUTTONSTR_HAI_IIE);
			form.type_ = TYPE_NO_MYMENU;
			return form;
		}
		/// <summary>
		/// A value of -1 means no id has been assigned.
		/// </summary>
		public int dialogId_ = -1;
		/// <summary>
		/// The object initializer sets wait_ after the constructor has set type_ to TYPE_WAIT.
		/// </summary>
		public static SubForm MakeWait(int wait)
		{
			return new SubForm(TYPE_WAIT) {
				wait_ = wait
			};
		}
		/// <summary>
		/// msgId indexes AppData.talks_, whose entries use the tab format parsed by the string
		/// overload.
		/// </summary>
		public static SubForm MakeTalkForm(int msgId, string arg)
		{
			return MakeTalkForm(AppData.talks_[msgId], arg);
		}
		/// <summary>
		/// Tab-split text has the form character index, next index, then one or more text pages.
		/// For example, "-1\t5\tHi\tBye" gives a character from the save slot, nextIndex_ 5 and
		/// pages {"Hi","Bye"}. At least three pieces are needed because page 0 is loaded at once.
		/// </summary>
		public static SubForm MakeTalkForm(string text, string arg)
		{
			AppData app = AppData.GetInstance();
			if (arg != null) {
                text = kairo.unity.util.StringUtil.Replace(text, arg);
			}
            string[] talks = kairo.unity.util.StringUtil.Split(text, "\t");
            // とりあえず対象の人のインデックスが来るのでここで置き換え
            int charaIndex = JInteger.ParseInt(talks[0]);
            // A -1 in the text defers to the character stored in the save data; if that is also
            // -1, the check below uses index 0.
            if ((charaIndex) == -1)
                charaIndex = app.save_.ints[AppData.SAVEI_RIDE_TALK_CHARA];
            // 仮決め処理
            if (-1 == charaIndex) {
                charaIndex = 0;
            }
			Character chara = app.characters_[charaIndex];
            
			SubForm subForm = new SubForm ();
			subForm.talkArg_ = arg;
			subForm.type_ = TYPE_TALK;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.humanCharaIndex_ = charaIndex;
			subForm.nextIndex_ = JInteger.ParseInt(talks[1]);
            // The first two pieces are consumed as indices, so a four-piece text yields two pages.
            subForm.textAry_ = new string[talks.Length - 2];
            JSystem.Arraycopy(talks, 2, subForm.textAry_, 0, talks.Length - 2);
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			// Sets the size, speed, colour and line spacing, which are identical in the other talk
			// overload.
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(37, 35, 54));
			subForm.textLay_.SetLineSpace(4);
			// Only the current page, textAry_[textIdx_], is put into the layout; later pages are
			// loaded by advancing textIdx_.
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.textLay_.SetTextCheckSize(-1);
			return subForm;
		}
		/// <summary>
		/// Unlike the parsed overload, this takes the character directly, treats every tab piece as
		/// a page, and sets nextIndex_ to -1.
		/// </summary>
		public static SubForm MakeTalkForm(int characterIndex, string text, string arg)
		{
			if (arg != null) {
                text = kairo.unity.util.StringUtil.Replace(text, arg);
			}

			SubForm subForm = new SubForm ();
			subForm.talkArg_ = arg;
			subForm.type_ = TYPE_TALK;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.humanCharaIndex_ = characterIndex;
			subForm.nextIndex_ = -1;
			subForm.textAry_ = kairo.unity.util.StringUtil.Split(text, "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(37, 35, 54));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.textLay_.SetTextCheckSize(-1);
			return subForm;
		}
		/// <summary>
		/// Each tab piece must be "id&amp;text" and fills eventIds_ and eventTexts_ at the same
		/// index. For example, "3&amp;Hi\t0&amp;Bye" gives ids {3,0} and texts {"Hi","Bye"}. A
		/// piece without "&amp;" leaves no eventData[1] to read.
		/// </summary>
		public static SubForm MakeEvent(string evt, string arg)
		{
			evt = kairo.unity.util.StringUtil.Replace(evt, arg);
            string[] data = kairo.unity.util.StringUtil.Split(evt, "\t");
			SubForm subForm = new SubForm ();
			subForm.eventIds_ = new int[data.Length];
			subForm.eventTexts_ = new string[data.Length];
            for (int i = 0; i < data.Length; i++) {
                string[] eventData = kairo.unity.util.StringUtil.Split(data [i], "&", false, false, false);
                subForm.eventIds_ [i] = JInteger.ParseInt(eventData [0]);
                subForm.eventTexts_ [i] = eventData [1];
            }

			subForm.type_ = TYPE_EVENT;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			// Holds four animation counters for the event display, starting at zero.
			subForm.eventAnim_ = new int[4];
			return subForm;
		}
		/// <summary>
		/// Pages the news text by measuring the laid-out height after Flush, converting it to
		/// lines, then rounding up to NEWS_LINES per page.
		/// </summary>
		public static SubForm MakeNews(int id, string arg)
		{
			AppData app = AppData.GetInstance();
			string news = kairo.unity.util.StringUtil.Replace(app.newsTexts_[id], arg);
			SubForm subForm = new SubForm ();
			subForm.type_ = TYPE_NEWS;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.text_ = news;
			subForm.textLay_ = new TextLayout(false, true);
			subForm.textLay_.SetSize(146f, 106f);
			subForm.textLay_.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(37, 35, 54));
			subForm.textLay_.SetLineSpace(6);
			subForm.textLay_.SetText(news);
			subForm.textLay_.Flush();
			subForm.page_ = 0;
			// For a height of 120, this gives (120 + 6) / 18 = 7 lines and (7 + 5) / 6 = 2 pages.
			// A height of 102 gives 6 lines and 1 page.
			int lines = (subForm.textLay_.GetHeight() + 6) / 18;
			subForm.pagesNum_ = (lines + (NEWS_LINES - 1)) / NEWS_LINES;
			return subForm;
		}
		public int[] list1_;
		public int[] list2_;
		public int[] list3_;
		public int[][] qlist1_;
		public Vector ary1_;
		public Vector ary2_;
		public bool[] selectList_;
		public DelayEvent delayEvent_;
		/// <summary>
		/// Holds parallel arrays filled by MakeEvent, where index i of each belongs to the same
		/// event step.
		/// </summary>
		int[] eventIds_;
		int[] eventAnim_;
		string[] eventTexts_;
		int jingle_;

		ResourceManager[] resEvents_;

		int prizeState_;
		int prizeFrame_;

		public int buildFrame_;
		public int workerFrame_;

		public int arg1_;
		public int arg2_;

		/// <summary>
		/// Set only by MakeWait in this code.
		/// </summary>
		public int wait_;

		private bool inputMode_;
		private int inputFig_;

		public int buildupMode_;
		public int buildupValue_;

		public long touchInvalidTime_;

		public object notes_;

		private SubForm submenuParent_;
		private int submenuIndex_;

		/// <summary>
		/// One static array is shared by every SubForm instance instead of each form having its
		/// own.
		/// </summary>
		private static object[] getNotes_result = new object[3];
	}
}
