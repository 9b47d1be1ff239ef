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
		public Graphics BeginTempRender(Graphics g) { throw new NotImplementedException(); }
		public void ClearZSortObjects() { throw new NotImplementedException(); }
		public void DrawBox(Graphics g, int x1, int y1, int x2, int y2) { throw new NotImplementedException(); }
		public void DrawChipModel(Graphics g, ChipModel model, int x, int y, bool a) { throw new NotImplementedException(); }
		public void DrawChipModel(Graphics g, ChipModel model, int x, int y, bool a, int frame) { throw new NotImplementedException(); }
		public int[] DrawCommand(Graphics g, string str, float x, float y, int anchor, bool active, int margin, bool cursor, MyFormBase form, int loop) { throw new NotImplementedException(); }
		public void DrawFillArcRect(Graphics g, int x, int y, int w, int h, int r, int r1, int g1, int b1, int r2, int g2, int b2) { throw new NotImplementedException(); }
		public void DrawFukidashi(Graphics g, int x, int y, int no, int frame, int a) { throw new NotImplementedException(); }
		public void DrawHuman(Graphics g, int x, int y, int body, int frame, int type, Character chara) { throw new NotImplementedException(); }
		public void DrawHuman(Graphics g, int x, int y, int body, int frame, int type, Character chara, int flag) { throw new NotImplementedException(); }
		public void DrawIcon(Graphics g, int x, int y, int icon) { throw new NotImplementedException(); }
		public void DrawNumImage(Graphics g, int seb, int num, int x, int y, int space, int anchor) { throw new NotImplementedException(); }
		public void DrawNumImage(Graphics g, int seb, long num, int x, int y) { throw new NotImplementedException(); }
		public void DrawNumImage(Graphics g, int seb, string num, int x, int y) { throw new NotImplementedException(); }
		public void DrawNumImage(Graphics g, int seb, string num, int x, int y, int space) { throw new NotImplementedException(); }
		public void DrawNumImage(Graphics g, int seb, string num, int x, int y, int space, int anchor) { throw new NotImplementedException(); }
		public void DrawNumImage(Graphics g, int seb, string prefix, int num, string suffix, int x, int y, int space, int anchor) { throw new NotImplementedException(); }
		public void DrawResident(Graphics g, int x, int y, int seb, int frame, int talk) { throw new NotImplementedException(); }
		public void DrawSeb(Graphics g, int x, int y, Seb seb, Image[] img, int frame, int zoomX, int zoomY) { throw new NotImplementedException(); }
		public void DrawSeb(Graphics g, int x, int y, Seb seb, Image[] img, int frame, int zoomX, int zoomY, int width) { throw new NotImplementedException(); }
		public void DrawSebRepeat(Graphics g, int x, int y, Seb seb, int frame, int w) { throw new NotImplementedException(); }
		public void DrawSebScale(Graphics g, int x, int y, Seb seb, int frame, int w, int h) { throw new NotImplementedException(); }
		public void DrawTropy(Graphics g, GuideBookData gb, int x, int y, int frame) { throw new NotImplementedException(); }
		public int[] DrawWindow(Graphics g, int w, int h, int type, string title) { throw new NotImplementedException(); }
		public void DrawZSortObjects(Graphics g, bool statics) { throw new NotImplementedException(); }
		public void DrawZSortObjects(Graphics g, bool statics, int typeMask) { throw new NotImplementedException(); }
		public Graphics EndTempRender(Graphics g, int height) { throw new NotImplementedException(); }
		public int[] GetBRectSeb(Seb seb, int x, int y, int frame) { throw new NotImplementedException(); }
		public int[] GetCellCenter(int xi, int yi) { throw new NotImplementedException(); }
		public int[] GetCellCenter(int xi, int yi, int ofsX, int ofsY) { throw new NotImplementedException(); }
		public int[] GetCellLocation(int x, int y) { throw new NotImplementedException(); }
		public int[] GetEvenlyDivisionArea(int left, int right, int margin, int index, int num) { throw new NotImplementedException(); }
		public int[] GetIsometric(int xi, int yi) { throw new NotImplementedException(); }
		public int GetIsometricX(int xi, int yi) { throw new NotImplementedException(); }
		public int GetIsometricY(int xi, int yi) { throw new NotImplementedException(); }
		public void InsertGameObject(int type, int id, float depth, int seb, int frame, int x, int y) { throw new NotImplementedException(); }
		public void InsertGameObject(int type, int id, float depth, int seb, int frame, int x, int y, bool dark) { throw new NotImplementedException(); }
		public int[] TransormTopView(int x, int y) { throw new NotImplementedException(); }
		public static int BOUND_CENTER_X;
		public static int BOUND_CENTER_Y;
		public static int CURSOR_NO;
		public static int CURSOR_NORMAL;
		public static int[][] DIRECT1;
		public static int FILL_MARGIN_H;
		public static int FILL_MARGIN_W;
		public static int FUKIDASHI_IIYUDA;
		public static int FUKIDASHI_MATA_KOYOU;
		public static int FUKIDASHI_MICHIGANAI;
		public static int FUKIDASHI_YOROSIKU;
		public static int GOBJP_DEPTH;
		public static int GOBJP_FRAME;
		public static int GOBJP_ID;
		public static int GOBJP_SEB;
		public static int GOBJP_TYPE;
		public static int GOBJP_X;
		public static int GOBJP_Y;
		public static int GOBJTYPEBITS_ALL;
		public static int GOBJTYPE_BADGE;
		public static int GOBJTYPE_BUILD;
		public static int GOBJTYPE_BUILDTAIL;
		public static int GOBJTYPE_EFFECTSEB0;
		public static int GOBJTYPE_EFFECTSEB1;
		public static int GOBJTYPE_FUKIDASHI;
		public static int GOBJTYPE_LIGHT;
		public static int GOBJTYPE_STATUSBAR;
		public static int HUMANFLAG_BATHROBE;
		public static int HUMANFLAG_NUDE;
		public static int ICON_BUILD;
		public static int ICON_CUSTOMER;
		public static int ICON_INFO;
		public static int ICON_INVEST;
		public static int ICON_PURCHASE;
		public static int ICON_SYSTEM;
		public static int LOBBY_PARTS_DESK;
		public static int LOBBY_PARTS_DESK2;
		public static int LOBBY_PARTS_DESK3;
		public static int LOBBY_PARTS_TREE;
		public static int RESBODY_BATH;
		public static int RESBODY_BATH_D;
		public static int RESBODY_BOW_R;
		public static int RESBODY_BUSTUP;
		public static int RESBODY_STAND_D;
		public static int RESBODY_STAND_R;
		public static int RESBODY_WALK_D;
		public static int RESBODY_WALK_R;
		public static int RESCOM_SEB_AFFINITY;
		public static int RESCOM_SEB_AMPM;
		public static int RESCOM_SEB_BARW;
		public static int RESCOM_SEB_BAR_BG;
		public static int RESCOM_SEB_BOX;
		public static int RESCOM_SEB_BTMBAR;
		public static int RESCOM_SEB_BTMINFOBAR;
		public static int RESCOM_SEB_BUILD_EFFECT;
		public static int RESCOM_SEB_BUILD_SELECT;
		public static int RESCOM_SEB_CALENDER;
		public static int RESCOM_SEB_CHARA;
		public static int RESCOM_SEB_CURSOR;
		public static int RESCOM_SEB_ESTIMATION_BAR;
		public static int RESCOM_SEB_ESTIMATION_BAR_BG;
		public static int RESCOM_SEB_ESTIMATION_STAR;
		public static int RESCOM_SEB_FINGER_D;
		public static int RESCOM_SEB_FINGER_L;
		public static int RESCOM_SEB_FINGER_R;
		public static int RESCOM_SEB_FUKITAIL;
		public static int RESCOM_SEB_GRBAR;
		public static int RESCOM_SEB_HEYA;
		public static int RESCOM_SEB_HOTEL;
		public static int RESCOM_SEB_HOTEL_POPULARITY;
		public static int RESCOM_SEB_ICON;
		public static int RESCOM_SEB_INVEST;
		public static int RESCOM_SEB_ITEM_USE_FAILURE;
		public static int RESCOM_SEB_ITEM_USE_SUCCESS;
		public static int RESCOM_SEB_LODGING_ICON;
		public static int RESCOM_SEB_MENU;
		public static int RESCOM_SEB_MENUPRGBAR;
		public static int RESCOM_SEB_MINI_ARW;
		public static int RESCOM_SEB_NEW;
		public static int RESCOM_SEB_NEWS;
		public static int RESCOM_SEB_NIN;
		public static int RESCOM_SEB_NUM1;
		public static int RESCOM_SEB_NUM10;
		public static int RESCOM_SEB_NUM11;
		public static int RESCOM_SEB_NUM20;
		public static int RESCOM_SEB_NUM21;
		public static int RESCOM_SEB_NUM22;
		public static int RESCOM_SEB_NUM4;
		public static int RESCOM_SEB_NUM9;
		public static int RESCOM_SEB_POPULARITY;
		public static int RESCOM_SEB_PUSH;
		public static int RESCOM_SEB_RESERVE;
		public static int RESCOM_SEB_SEASON;
		public static int RESCOM_SEB_STAR;
		public static int RESCOM_SEB_TROPHY;
		public static int RESCOM_SEB_WBAR;
		public static int RESGAME_SEB_BAG;
		public static int RESGAME_SEB_BALL;
		public static int RESGAME_SEB_BARTEN;
		public static int RESGAME_SEB_BAR_CHAIR;
		public static int RESGAME_SEB_BAR_DESK;
		public static int RESGAME_SEB_BATHHOUSE00_NOREN;
		public static int RESGAME_SEB_BED;
		public static int RESGAME_SEB_BUILD_ENABLE;
		public static int RESGAME_SEB_CHECK_IN;
		public static int RESGAME_SEB_CHEF_RUN;
		public static int RESGAME_SEB_CHEF_STAND;
		public static int RESGAME_SEB_CLERK_RUN;
		public static int RESGAME_SEB_CLERK_STAND;
		public static int RESGAME_SEB_DESTRUCT;
		public static int RESGAME_SEB_DESTRUCT_RUN;
		public static int RESGAME_SEB_ESTHETICIAN_RUN;
		public static int RESGAME_SEB_ESTHETICIAN_STAND;
		public static int RESGAME_SEB_ESTHE_BED;
		public static int RESGAME_SEB_FIRE;
		public static int RESGAME_SEB_FORTUNE_CHAIR;
		public static int RESGAME_SEB_FORTUNE_TELLER;
		public static int RESGAME_SEB_FUKIDASHI;
		public static int RESGAME_SEB_GRASS;
		public static int RESGAME_SEB_HUTONN;
		public static int RESGAME_SEB_KARAOKE_STAND;
		public static int RESGAME_SEB_KEY;
		public static int RESGAME_SEB_LOBBY_PARTS;
		public static int RESGAME_SEB_MAT;
		public static int RESGAME_SEB_PAN;
		public static int RESGAME_SEB_PINBALL_CHAIR;
		public static int RESGAME_SEB_PINGPONG_TABLE;
		public static int RESGAME_SEB_RANGE;
		public static int RESGAME_SEB_READING_DESK;
		public static int RESGAME_SEB_SBED;
		public static int RESGAME_SEB_SELECT;
		public static int RESGAME_SEB_TOUCH_ARROW;
		public static int RESGAME_SEB_TOUCH_SCR_ARW;
		public static int RESGAME_SEB_TOUCH_SCR_BAR;
		public static int RESGAME_SEB_TOWEL;
		public static int RESGUIDE_SEB_GUIDE;
		public static int RESRESIDENT_SEB_BUSTUP;
		public static int RESRESIDENT_SEB_TALK;
		public static int RES_EVENT;
		public static int WINDOW10_HEIGHT;
		public static int WINDOW10_WIDTH;
		public static int WINDOW11_HEIGHT;
		public static int WINDOW11_WIDTH;
		public static int WINDOW17_HEIGHT;
		public static int WINDOW17_WIDTH;
		public static int WINDOW18_HEIGHT;
		public static int WINDOW18_WIDTH;
		public static int WINDOW1_HEIGHT;
		public static int WINDOW1_WIDTH;
		public static int WINDOW21_HEIGHT;
		public static int WINDOW21_WIDTH;
		public static int WINDOW22_HEIGHT;
		public static int WINDOW22_WIDTH;
		public static int WINDOW24_HEIGHT;
		public static int WINDOW24_WIDTH;
		public static int WINDOW26_HEIGHT;
		public static int WINDOW26_WIDTH;
		public static int WINDOW30_HEIGHT;
		public static int WINDOW30_WIDTH;
		public static int WINDOW31_HEIGHT;
		public static int WINDOW31_WIDTH;
		public static int WINDOW32_HEIGHT;
		public static int WINDOW32_WIDTH;
		public static int WINDOW33_HEIGHT;
		public static int WINDOW33_WIDTH;
		public static int WINDOW34_HEIGHT;
		public static int WINDOW34_WIDTH;
		public static int WINDOW35_HEIGHT;
		public static int WINDOW35_WIDTH;
		public static int WINDOW36_HEIGHT;
		public static int WINDOW36_WIDTH;
		public static int WINDOW4_HEIGHT;
		public static int WINDOW4_WIDTH;
	}
}
