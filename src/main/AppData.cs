/*
 * Holds the app-wide singleton with its game and system saves, forms, sound resources and small
 * helpers. NewGame builds fresh save values and resets data, script, tables, map and humans in
 * turn. SaveGame serializes each part into its own byte blob in the game Property and writes it to
 * a slot record. It then stores the slot's date, name and money in the system save and writes that
 * too. LoadGame reads the blobs back in the same order. The system save also carries the
 * characters ever found, along with the combination and efficacy data, across games.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using java.io;
using java.lang;
using java.util;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using game;
using form;
namespace main
{
	public partial class AppData
	{
		//========================================
		// 共通
		//========================================
		public const int APPLI_VERSION = 100;
		// 起動何回ごとに認証を行うか
		public const int REGIST_WAIT = 10;
		public const string DEFAULT_REGIST_URL = "http://127.0.0.1:8089/regist";

		public const int FORMID_BOOT = 0, FORMID_TITLE = 1, FORMID_GAME = 2, FORMID_SUB = 3, FORMID_RANK = 4;

		/// <summary>
		/// Each key is its own bit, from 1 &lt;&lt; 16 to 1 &lt;&lt; 20, so keys can be combined in
		/// one mask.
		/// </summary>
		public const int CTRLKEY_LEFT = 65536, CTRLKEY_UP = 131072, CTRLKEY_RIGHT = 262144, CTRLKEY_DOWN = 524288, CTRLKEY_INPUT = 1048576;

		public const int SOFT_NONE = 0, SOFT_SAVE = 1, SOFT_MENU = 2, SOFT_MODORU = 3, SOFT_CANCEL = 4, SOFT_ROTATE = 5,
			SOFT_HINT = 6, SOFT_SITE = 7, SOFT_SORT = 8, SOFT_KAIMEI = 9, SOFT_SYOUSAI = 10;
		/// <summary>
		/// Indexed by the SOFT_ constants; IsPushSoftLabel compares these strings with the labels
		/// the top form shows.
		/// </summary>
		public static string[] softLabels_ = { "", "ｾｰﾌﾞ", "ﾒﾆｭｰ", "戻る", "ｷｬﾝｾﾙ", "回転", "ﾋﾝﾄ", "ｻｲﾄ", "ｿｰﾄ", "改名", "詳細" };

		//========================================
		// レコードストア
		//========================================
		public const int RS_SYSTEM = 0, RS_RESOURCE = 1;
		public const int RSSYS_SYSTEM = 0, RSSYS_SAVE1 = 1, RSSYS_SAVE2 = 2, RSSYS_AUTO1 = 3, RSSYS_AUTO2 = 4;
		/// <summary>
		/// Indexes into RSFILENAMESS[RS_RESOURCE]; e.g. RSRES_SOUND = 10 names the eleventh file.
		/// </summary>
		public const int RSRES_XLS = 0, RSRES_COM = 1, RSRES_GAME = 2, RSRES_CHIP = 3, RSRES_BODY = 4, RSRES_HEAD = 5,
			RSRES_RESIDENT = 6, RSRES_GUIDE = 7, RSRES_SEASON_CHIP = 8, RSRES_SOUND = 10;
		public static string[][] RSFILENAMESS = {
			new string[] { "system" },
			new string[] { "xls.zip", "com.txt", "game.txt", "chip.txt", "body.txt", "head.txt", "resident.txt", "guide.txt", "season.txt", "event.txt", "sound.txt" },
		};

		//========================================
		// サウンド
		//========================================
		public const int RESSOUND_BGM_DAY = 0, RESSOUND_BGM_NIGHT = 1, RESSOUND_SND_SE01 = 2, RESSOUND_SND_SE02 = 3,
			RESSOUND_SND_DENKYU = 4, RESSOUND_SND_LHAPPY1 = 5, RESSOUND_SND_HAPPY = 6, RESSOUND_SND_SAD = 7, RESSOUND_SND_LHAPPY2 = 8;
		public static int[] BGM = { RESSOUND_BGM_DAY, RESSOUND_BGM_NIGHT };
		public static int[] SE = { RESSOUND_SND_SE01, RESSOUND_SND_SE02, RESSOUND_SND_DENKYU, RESSOUND_SND_LHAPPY1, RESSOUND_SND_HAPPY, RESSOUND_SND_SAD, RESSOUND_SND_LHAPPY2 };

		//========================================
		// システムセーブ
		//========================================
		public const int SYSSAVEI_VER = 0, SYSSAVEI_REGIST_WAIT = 1, SYSSAVEI_SAVE1_DATE = 2, SYSSAVEI_SAVE2_DATE = 3,
			SYSSAVEI_AUTO1_DATE = 4, SYSSAVEI_AUTO2_DATE = 5, SYSSAVEI_OPEN_HIGHSPEED = 6, SYSSAVEI_SCREEN_ORIENTATION = 7,
			SYSSAVEI_VIPROOM = 8, SYSSAVEI_HIGH_SCORE = 9,
			SYSSAVEI_BGM_VOLUME = 10, SYSSAVEI_SE_VOLUME = 11, SYSSAVEI_CURRENCY = 12;
		public const int SYSSAVES_SAVE1_NAME = 0, SYSSAVES_SAVE1_MONEY = 1, SYSSAVES_SAVE2_NAME = 2, SYSSAVES_SAVE2_MONEY = 3,
			SYSSAVES_AUTO1_NAME = 4, SYSSAVES_AUTO1_MONEY = 5, SYSSAVES_AUTO2_NAME = 6, SYSSAVES_AUTO2_MONEY = 7;
		public const int SYSSAVEB_CHARAS = 0, SYSSAVEB_COMBINATIONS = 1, SYSSAVEB_EFFICACIES = 2;
		static string[] defSysSaveP_ = { "system" };
		/// <summary>
		/// One default per SYSSAVEI_ constant, in order: the four slot dates and the screen
		/// orientation start at -1, and both volumes at 6.
		/// </summary>
		static int[] defSysSaveI_ = { APPLI_VERSION, REGIST_WAIT, -1, -1, -1, -1, 0, -1, 0, 0, 6, 6, 0 };
		static long[] defSysSaveL_ = { };
		static string[] defSysSaveS_ = { "", "", "", "", "", "", "", "" };
		static byte[][] defSysSaveB_ = { new byte[0], new byte[0], new byte[0] };

		// スロット(0..3 = SAVE1, SAVE2, AUTO1, AUTO2)ごとの {レコード, 日付, 名前, 所持金}
		internal static int[][] SLOTS = {
			new int[] { RSSYS_SAVE1, SYSSAVEI_SAVE1_DATE, SYSSAVES_SAVE1_NAME, SYSSAVES_SAVE1_MONEY },
			new int[] { RSSYS_SAVE2, SYSSAVEI_SAVE2_DATE, SYSSAVES_SAVE2_NAME, SYSSAVES_SAVE2_MONEY },
			new int[] { RSSYS_AUTO1, SYSSAVEI_AUTO1_DATE, SYSSAVES_AUTO1_NAME, SYSSAVES_AUTO1_MONEY },
			new int[] { RSSYS_AUTO2, SYSSAVEI_AUTO2_DATE, SYSSAVES_AUTO2_NAME, SYSSAVES_AUTO2_MONEY },
		};
		/// <summary>
		/// Indexes into SLOTS used by the automatic save.
		/// </summary>
		public const int SLOT_AUTO1 = 2, SLOT_AUTO2 = 3;

		//========================================
		// ゲームセーブ
		//========================================
		public const int SAVEI_YEAR = 0, SAVEI_MONTH = 1, SAVEI_WEEK = 2, SAVEI_TIME = 3, SAVEI_CURSOR_X = 4, SAVEI_CURSOR_Y = 5,
			SAVEI_FLAG = 6, SAVEI_GAME_SPEED = 7, SAVEI_QUALITY = 8, SAVEI_BUILD_HINT = 9, SAVEI_CHECKIN_TIME_COUNT = 10,
			SAVEI_DAY_LODGING_CUSTOMERS = 11, SAVEI_TOTAL_LODGING_CUSTOMERS = 12, SAVEI_LODGING_BOOM = 13, SAVEI_SAMEDAY_BOOM = 14,
			SAVEI_SAMEDAY_BOOM_WAIT = 15, SAVEI_RACK_ROOM = 16, SAVEI_RACK_MONEY_COUNT = 17, SAVEI_RIDE_TALK_CHARA = 18,
			SAVEI_ENDING = 19, SAVEI_LAMP_FRAME = 20, SAVEI_NOTICE_GUIDE = 21, SAVEI_NEXT_GUIDEBOOK_MONTH = 22,
			SAVEI_UPDATEITEM_WAIT = 23, SAVEI_UPDATE_FIND_INVEST = 24, SAVEI_UPDATE_FIND_INVEST_NUM = 25, SAVEI_UPDATE_INVEST_WAIT = 26,
			SAVEI_ARRIVAL_SPEED = 27, SAVEI_ARRIVAL_MAX = 28, SAVEI_BEST_EFFICACY = 29, SAVEI_BEST_MOOD = 30;
		public const int SAVEL_MONEY = 0;
		public const int SAVES_NAME = 0, SAVES_LODGING = 1, SAVES_BEST_EFFICACY = 2, SAVES_BEST_MOOD = 3;
		// 各パートのデータ
		public const int SAVEB_DATA = 0, SAVEB_SCRIPT = 1, SAVEB_MAP = 2, SAVEB_HUMANS = 3, SAVEB_GAME = 4;
		public static string[] defSaveP_ = { "game" };
		/// <summary>
		/// One default per SAVEI_ constant, in order; e.g. BUILD_HINT starts at 1, RIDE_TALK_CHARA,
		/// NOTICE_GUIDE and NEXT_GUIDEBOOK_MONTH at -1, UPDATEITEM_WAIT at 20 and
		/// UPDATE_INVEST_WAIT at 25.
		/// </summary>
		public static int[] defSaveI_ = {
			0, 0, 0, 0, 0, 0,
			0, 0, 0, 1, 0,
			0, 0, 0, 0,
			0, 0, 0, -1,
			0, 0, -1, -1,
			20, 0, 0, 25,
			0, 0, 0, 0,
		};
		public static long[] defSaveL_ = { 0 };
		public static string[] defSaveS_ = { "", "", "", "" };
		/// <summary>
		/// One empty blob per SAVEB_ part; SaveGame fills them.
		/// </summary>
		public static byte[][] defSaveB_ = { new byte[0], new byte[0], new byte[0], new byte[0], new byte[0] };

		public const int START_MONEY = 300000;
		public const string DEFAULT_HOTEL_NAME = "つばき旅館";

		//========================================
		// インスタンス
		//========================================
		static AppData instance_;
		static System.Random random_ = new System.Random();

		public Property save_;
		public Property sysSave_;
		public Map map_;
		public GameForm frmGame_;
		public FormBase frmTitle_;
		public int loadedChipResourceSeason_;
		public int[] bodyHeadHeight_;
		public ResourceManager resCom_, resGame_, resChip_, resChipSeason_, resBody_, resHead_, resResident_, resGuide_, resSound_;
		/// <summary>
		/// Id of the playing BGM, or -1 for none; reset when a game starts or loads, so the next
		/// PlayBgm starts a track.
		/// </summary>
		int bgm_ = -1;

		public static AppData GetInstance()
		{
			return instance_;
		}

		public static AppData NewInstance()
		{
			// Replaces any earlier instance; GetInstance returns null until this has been called.
			instance_ = new AppData();
			instance_.frmTitle_ = new TitleForm();
			return instance_;
		}

		//========================================
		// 汎用
		//========================================
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static int ClampMin(int v, int min) { return v < min ? min : v; }
		public static int ClampMax(int v, int max) { return v > max ? max : v; }
		/// <summary>
		/// Clamps to max first and then to min, so when min &gt; max the result is min.
		/// </summary>
		public static int Clamp(int v, int min, int max) { return ClampMin(ClampMax(v, max), min); }

		public static int Random(int n)
		{
			// Zero or a negative n gives 0 instead of an exception from Random.Next.
			if (n <= 0)
				return 0;
			// System.Random is not thread-safe, so every call goes through one lock.
			lock (random_)
				return random_.Next(n);
		}

		public static int SearchInteger(int[] array, int value)
		{
			return System.Array.IndexOf(array, value);
		}

		public static string CommaSeparate(long v)
		{
			// Invariant culture gives comma grouping on any device, e.g. 1234567 becomes
			// 1,234,567.
			return v.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
		}

		public static void Gc()
		{
			GC.Collect();
		}

		public int[] IntegerVectorToIntAry(Vector v)
		{
			int[] ary = new int[v.Size()];
			for (int i = 0; i < ary.Length; i++)
				ary[i] = ((JInteger)v.ElementAt(i)).IntValue();
			return ary;
		}

		//========================================
		// フォーム
		//========================================
		public bool IsTopForm(FormBase form)
		{
			return FormManager.GetInstance().GetTopForm() == form;
		}

		public bool IsPushSoftLabel(int label)
		{
			MyFormBase top = FormManager.GetInstance().GetTopForm() as MyFormBase;
			if (label == SOFT_NONE || top == null)
				return false;
			Canvas canvas = Canvas.GetInstance();
			// A soft key counts only when the top form shows this label on that side, with the
			// labels compared as strings.
			return (top.shownSoftLeft_ == softLabels_[label] && canvas.CheckKeyPulse(Canvas.KEY_SOFT1))
				|| (top.shownSoftRight_ == softLabels_[label] && canvas.CheckKeyPulse(Canvas.KEY_SOFT2));
		}

		public bool IsPushSoftLabel(int label, int key)
		{
			return IsPushSoftLabel(label) || Canvas.GetInstance().CheckKeyPulse(key);
		}

		//========================================
		// サウンド
		//========================================
		public int GetMainBGM()
		{
			return CheckNightTime() ? RESSOUND_BGM_NIGHT : RESSOUND_BGM_DAY;
		}

		public void PlayBgm(int id)
		{
			// The same track or no sound loaded does nothing, so repeated calls do not restart the
			// music.
			if (bgm_ == id || resSound_ == null)
				return;
			if (bgm_ != -1)
				resSound_.sound[bgm_].Stop();
			bgm_ = id;
			resSound_.sound[id].Play();
		}

		public void PlaySe(int id)
		{
			if (resSound_ != null)
				resSound_.sound[id].Play();
		}

		public void PlayJingle(int id)
		{
			if (resSound_ == null)
				return;
			// Kept in Main.jingle_ as well as played; the current BGM is left as it is.
			Main.jingle_ = resSound_.sound[id];
			resSound_.sound[id].Play();
		}

		//========================================
		// 認証
		//========================================
		public byte[] CgiRegist(string a, string b)
		{
			// The environment variable replaces the built-in address when it is set and not empty.
			string url = Environment.GetEnvironmentVariable("GAME_REGIST_URL");
			if (string.IsNullOrEmpty(url))
				url = DEFAULT_REGIST_URL;
			using (HttpClient client = new HttpClient())
			{
				client.Timeout = TimeSpan.FromSeconds(5);
				FormUrlEncodedContent content = new FormUrlEncodedContent(new Dictionary<string, string> { { "a", a }, { "b", b } });
				// Blocks until the reply comes or the 5-second timeout passes; a failure or a
				// non-success status throws to the caller.
				HttpResponseMessage res = client.PostAsync(url, content).GetAwaiter().GetResult();
				res.EnsureSuccessStatusCode();
				return res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
			}
		}

		public string GetHttpErrorText()
		{
			return "通信エラーが発生しました。\n電波状況の良い場所で\n再度お試しください。";
		}

		//========================================
		// システムセーブ
		//========================================
		public void InitSystemSaveData()
		{
			sysSave_ = new Property(defSysSaveP_, defSysSaveI_, defSysSaveL_, defSysSaveS_, defSysSaveB_);
		}

		public bool LoadSystem()
		{
			try
			{
				Property p = new Property(defSysSaveP_, defSysSaveI_, defSysSaveL_, defSysSaveS_, defSysSaveB_);
				// Loads into a fresh Property, so sysSave_ is replaced only if the read succeeds;
				// any exception returns false and the old values stay.
				p.Load(RecordStore.ReadRecord(RS_SYSTEM, RSSYS_SYSTEM));
				sysSave_ = p;
				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
		}

		public void SaveSystem()
		{
			if (characters_ != null)
			{
				// Merged with the stored flags, so a character found in any earlier game stays
				// marked.
				byte[] charas = new byte[characters_.Length];
				byte[] old = sysSave_.bins[SYSSAVEB_CHARAS];
				for (int i = 0; i < charas.Length; i++)
				{
					// 一度でも見つけたキャラクター
					if ((i < old.Length && old[i] != 0) || characters_[i].state_ != data.Character.STATE_UNFINDED)
						charas[i] = 1;
				}
				sysSave_.bins[SYSSAVEB_CHARAS] = charas;
			}
			if (combinationData_ != null)
			{
				ByteArrayOutputStream os = new ByteArrayOutputStream();
				// The combination count is written as a single byte, while the efficacy count
				// below uses a full int.
				StreamUtil.WriteByte(os, (byte)combinationData_.Length);
				for (int i = 0; i < combinationData_.Length; i++)
					combinationData_[i].Serialize(os);
				sysSave_.bins[SYSSAVEB_COMBINATIONS] = os.ToByteArray();
			}
			if (efficacyData_ != null)
			{
				ByteArrayOutputStream os = new ByteArrayOutputStream();
				StreamUtil.WriteInt(os, efficacyData_.Length);
				for (int i = 0; i < efficacyData_.Length; i++)
					efficacyData_[i].Serialize(os);
				sysSave_.bins[SYSSAVEB_EFFICACIES] = os.ToByteArray();
			}
			// Every call rewrites the whole system record.
			RecordStore.WriteRecord(RS_SYSTEM, RSSYS_SYSTEM, sysSave_.Save());
		}

		//========================================
		// ゲームセーブ
		//========================================
		public void NewGame()
		{
			save_ = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
			save_.lngs[SAVEL_MONEY] = START_MONEY;
			save_.ints[SAVEI_YEAR] = 0;
			save_.ints[SAVEI_MONTH] = 0;
			save_.strs[SAVES_NAME] = DEFAULT_HOTEL_NAME;
			NewGameData();
			NewGameScript();
			NewGameTables();
			bgm_ = -1;
			frmGame_ = new GameForm();
			map_ = new Map();
			map_.NewGame();
			NewGameHumans();
		}

		// オートセーブ: 古い方のオートセーブへ
		public void SaveGame(bool auto)
		{
			// Dates are packed so a smaller value is older, and the smaller one is picked. When
			// both are -1 or equal, AUTO1 is used, and an empty AUTO1 (-1) is also chosen over a
			// filled AUTO2.
			SaveGame(sysSave_.ints[SYSSAVEI_AUTO2_DATE] < sysSave_.ints[SYSSAVEI_AUTO1_DATE] ? SLOT_AUTO2 : SLOT_AUTO1);
		}

		public void SaveGame(int slot)
		{
			// Each part goes into its own blob, and LoadGame reads each one through its own
			// stream.
			save_.bins[SAVEB_DATA] = PackPart(SerializeData);
			save_.bins[SAVEB_SCRIPT] = PackPart(SerializeScript);
			save_.bins[SAVEB_MAP] = PackPart(map_.Serialize);
			save_.bins[SAVEB_HUMANS] = PackPart(SerializeHumans);
			save_.bins[SAVEB_GAME] = PackPart(SerializeTables);
			RecordStore.WriteRecord(RS_SYSTEM, SLOTS[slot][0], save_.Save());
			// e.g. year 2, month 5, week 3 gives 2*10000 + 5*100 + 3 = 20503.
			sysSave_.ints[SLOTS[slot][1]] = save_.ints[SAVEI_YEAR] * 100 * 100 + save_.ints[SAVEI_MONTH] * 100 + save_.ints[SAVEI_WEEK];
			sysSave_.strs[SLOTS[slot][2]] = save_.strs[SAVES_NAME];
			// Money is stored as text for the slot list.
			sysSave_.strs[SLOTS[slot][3]] = JString.ValueOf(save_.lngs[SAVEL_MONEY]);
			SaveSystem();
		}

		public bool LoadGame(int slot)
		{
			try
			{
				Property p = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
				// save_ is replaced only after the record parses. The map is read before the
				// humans because DeserializeHumans looks up buildings in map_.
				p.Load(RecordStore.ReadRecord(RS_SYSTEM, SLOTS[slot][0]));
				save_ = p;
				DeserializeData(new ByteArrayInputStream(p.bins[SAVEB_DATA]));
				DeserializeScript(new ByteArrayInputStream(p.bins[SAVEB_SCRIPT]));
				bgm_ = -1;
				frmGame_ = new GameForm();
				map_ = new Map();
				map_.Deserialize(new ByteArrayInputStream(p.bins[SAVEB_MAP]));
				DeserializeHumans(new ByteArrayInputStream(p.bins[SAVEB_HUMANS]));
				DeserializeTables(new ByteArrayInputStream(p.bins[SAVEB_GAME]));
				frmGame_.ResetOffscreen();
				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
		}

		public void DeleteGame(int slot)
		{
			// -1 marks the slot as empty, the same as the default date values.
			sysSave_.ints[SLOTS[slot][1]] = -1;
			sysSave_.strs[SLOTS[slot][2]] = "";
			sysSave_.strs[SLOTS[slot][3]] = "";
			// The record is overwritten with an empty array rather than deleted.
			RecordStore.WriteRecord(RS_SYSTEM, SLOTS[slot][0], new byte[0]);
			SaveSystem();
		}

		static byte[] PackPart(Action<OutputStream> serialize)
		{
			// Runs one serializer into memory and returns its bytes for a Property blob.
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			serialize(os);
			return os.ToByteArray();
		}
	}
}
