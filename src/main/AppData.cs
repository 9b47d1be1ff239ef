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
		public byte[] CgiRegist(string a, string b) { throw new NotImplementedException(); }
		public static int Clamp(int v, int min, int max) { throw new NotImplementedException(); }
		public static int ClampMax(int v, int max) { throw new NotImplementedException(); }
		public static int ClampMin(int v, int min) { throw new NotImplementedException(); }
		public static string CommaSeparate(long v) { throw new NotImplementedException(); }
		public static void Gc() { throw new NotImplementedException(); }
		public string GetHttpErrorText() { throw new NotImplementedException(); }
		public static AppData GetInstance() { throw new NotImplementedException(); }
		public int GetMainBGM() { throw new NotImplementedException(); }
		public void InitSystemSaveData() { throw new NotImplementedException(); }
		public int[] IntegerVectorToIntAry(Vector v) { throw new NotImplementedException(); }
		public bool IsPushSoftLabel(int label) { throw new NotImplementedException(); }
		public bool IsPushSoftLabel(int label, int key) { throw new NotImplementedException(); }
		public bool IsTopForm(FormBase form) { throw new NotImplementedException(); }
		public bool LoadSystem() { throw new NotImplementedException(); }
		public static int Max(int a, int b) { throw new NotImplementedException(); }
		public static int Min(int a, int b) { throw new NotImplementedException(); }
		public void PlayBgm(int id) { throw new NotImplementedException(); }
		public void PlayJingle(int id) { throw new NotImplementedException(); }
		public void PlaySe(int id) { throw new NotImplementedException(); }
		public static int Random(int n) { throw new NotImplementedException(); }
		public void SaveGame(bool auto) { throw new NotImplementedException(); }
		public void SaveSystem() { throw new NotImplementedException(); }
		public static int SearchInteger(int[] array, int value) { throw new NotImplementedException(); }
		public static int APPLI_VERSION;
		public static int[] BGM;
		public static int CTRLKEY_DOWN;
		public static int CTRLKEY_INPUT;
		public static int CTRLKEY_LEFT;
		public static int CTRLKEY_RIGHT;
		public static int CTRLKEY_UP;
		public static int FORMID_BOOT;
		public static int FORMID_GAME;
		public static int FORMID_RANK;
		public static int FORMID_SUB;
		public static int FORMID_TITLE;
		public static int REGIST_WAIT;
		public static int RESSOUND_SND_DENKYU;
		public static int RESSOUND_SND_HAPPY;
		public static int RESSOUND_SND_LHAPPY1;
		public static int RESSOUND_SND_LHAPPY2;
		public static int RESSOUND_SND_SAD;
		public static int RESSOUND_SND_SE01;
		public static int RESSOUND_SND_SE02;
		public static string[][] RSFILENAMESS;
		public static int RSRES_BODY;
		public static int RSRES_CHIP;
		public static int RSRES_COM;
		public static int RSRES_GAME;
		public static int RSRES_GUIDE;
		public static int RSRES_HEAD;
		public static int RSRES_RESIDENT;
		public static int RSRES_SEASON_CHIP;
		public static int RSRES_SOUND;
		public static int RSRES_XLS;
		public static int RSSYS_AUTO1;
		public static int RSSYS_AUTO2;
		public static int RSSYS_SAVE1;
		public static int RSSYS_SAVE2;
		public static int RS_RESOURCE;
		public static int RS_SYSTEM;
		public static int SAVEI_ARRIVAL_MAX;
		public static int SAVEI_ARRIVAL_SPEED;
		public static int SAVEI_BEST_EFFICACY;
		public static int SAVEI_BEST_MOOD;
		public static int SAVEI_BUILD_HINT;
		public static int SAVEI_CHECKIN_TIME_COUNT;
		public static int SAVEI_CURSOR_X;
		public static int SAVEI_CURSOR_Y;
		public static int SAVEI_DAY_LODGING_CUSTOMERS;
		public static int SAVEI_ENDING;
		public static int SAVEI_FLAG;
		public static int SAVEI_GAME_SPEED;
		public static int SAVEI_LAMP_FRAME;
		public static int SAVEI_LODGING_BOOM;
		public static int SAVEI_MONTH;
		public static int SAVEI_NEXT_GUIDEBOOK_MONTH;
		public static int SAVEI_NOTICE_GUIDE;
		public static int SAVEI_QUALITY;
		public static int SAVEI_RACK_MONEY_COUNT;
		public static int SAVEI_RACK_ROOM;
		public static int SAVEI_RIDE_TALK_CHARA;
		public static int SAVEI_SAMEDAY_BOOM;
		public static int SAVEI_SAMEDAY_BOOM_WAIT;
		public static int SAVEI_TIME;
		public static int SAVEI_TOTAL_LODGING_CUSTOMERS;
		public static int SAVEI_UPDATEITEM_WAIT;
		public static int SAVEI_UPDATE_FIND_INVEST;
		public static int SAVEI_UPDATE_FIND_INVEST_NUM;
		public static int SAVEI_UPDATE_INVEST_WAIT;
		public static int SAVEI_WEEK;
		public static int SAVEI_YEAR;
		public static int SAVEL_MONEY;
		public static int SAVES_BEST_EFFICACY;
		public static int SAVES_BEST_MOOD;
		public static int SAVES_LODGING;
		public static int SAVES_NAME;
		public static int[] SE;
		public static int SOFT_CANCEL;
		public static int SOFT_HINT;
		public static int SOFT_KAIMEI;
		public static int SOFT_MENU;
		public static int SOFT_MODORU;
		public static int SOFT_NONE;
		public static int SOFT_ROTATE;
		public static int SOFT_SAVE;
		public static int SOFT_SITE;
		public static int SOFT_SORT;
		public static int SOFT_SYOUSAI;
		public static int SYSSAVEB_CHARAS;
		public static int SYSSAVEB_COMBINATIONS;
		public static int SYSSAVEB_EFFICACIES;
		public static int SYSSAVEI_AUTO1_DATE;
		public static int SYSSAVEI_AUTO2_DATE;
		public static int SYSSAVEI_OPEN_HIGHSPEED;
		public static int SYSSAVEI_REGIST_WAIT;
		public static int SYSSAVEI_SAVE1_DATE;
		public static int SYSSAVEI_SAVE2_DATE;
		public static int SYSSAVEI_SCREEN_ORIENTATION;
		public static int SYSSAVEI_VER;
		public static int SYSSAVEI_VIPROOM;
		public static int SYSSAVES_AUTO1_MONEY;
		public static int SYSSAVES_AUTO1_NAME;
		public static int SYSSAVES_AUTO2_MONEY;
		public static int SYSSAVES_AUTO2_NAME;
		public static int SYSSAVES_SAVE1_MONEY;
		public static int SYSSAVES_SAVE1_NAME;
		public static int SYSSAVES_SAVE2_MONEY;
		public static int SYSSAVES_SAVE2_NAME;
		public int[] bodyHeadHeight_;
		public static byte[][] defSaveB_;
		public static int[] defSaveI_;
		public static long[] defSaveL_;
		public static string[] defSaveP_;
		public static string[] defSaveS_;
		public GameForm frmGame_;
		public FormBase frmTitle_;
		public int loadedChipResourceSeason_;
		public Map map_;
		public ResourceManager resBody_;
		public ResourceManager resChipSeason_;
		public ResourceManager resChip_;
		public ResourceManager resCom_;
		public ResourceManager resGame_;
		public ResourceManager resGuide_;
		public ResourceManager resHead_;
		public ResourceManager resResident_;
		public ResourceManager resSound_;
		public Property save_;
		public static string[] softLabels_;
		public Property sysSave_;
		public static AppData NewInstance() { throw new NotImplementedException(); }
		public void NewGame() { throw new NotImplementedException(); }
		public bool LoadGame(int slot) { throw new NotImplementedException(); }
		public void DeleteGame(int slot) { throw new NotImplementedException(); }
		public void SaveGame(int slot) { throw new NotImplementedException(); }
		public static int SYSSAVEI_HIGH_SCORE;
	}
}
