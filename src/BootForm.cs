/*
 * Runs the boot screen. Init loads the system save, copies old save-slot summaries into it, loads
 * the loading-screen graphics and starts a worker thread on Run. Run moves state_ from BOOT
 * through an optional REGIST step to LOAD, where Load reads the text archive and resource records,
 * and then to FINISH. Any failure moves it to ERROR instead. On the UI side, Update and Draw read
 * the fields the worker writes (state_, loadCnt_, loadMax_, bowWait_, error_, e_). Update shows
 * the error dialog or switches to the title form, and Draw shows progress, dots and a small
 * animation.
 */
using java.io;
using java.lang;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using panel;
using game;
using data;

namespace form
{
	public class BootForm : MyFormBase, JRunnable
	{
		/// <summary>
		/// frame_ cycles from 0 to WAIT*4-1 in Update and is reset by ChangeState. loop_ picks the
		/// animation frame in LoadBox. bowWait_ counts down 50 ms ticks after loading; while it is
		/// above zero, the dots are hidden and the still pose is drawn.
		/// </summary>
		private int frame_, loop_, bowWait_;
		
		/// <summary>
		/// Progress shown by LoadBox: Load sets loadMax_ to 25 and raises loadCnt_ once per step,
		/// ending at 25.
		/// </summary>
		private int loadMax_, loadCnt_;
		
		/// <summary>
		/// Number of trailing dots, from 0 to 3, advanced in Draw.
		/// </summary>
		private int loadDotNum_;
		
		/// <summary>
		/// Time of the last dot change in milliseconds; 0 means the dot clock has not started yet.
		/// </summary>
		private long loadDotTime_;
		
		/// <summary>
		/// Response bytes from the registration call, or null when registration did not run; Run
		/// parses its second line as a version number.
		/// </summary>
		private byte[] regist_;

		/// <summary>
		/// Sets the period of frame_: with WAIT at 4, frame_ wraps every 16 updates.
		/// </summary>
		private static int WAIT = 4;

		/// <summary>
		/// Message shown in the error dialog, set by Run just before it switches to STATE_ERROR.
		/// </summary>
		private string error_;

		/// <summary>
		/// Worker thread running Run; Run's finally block clears it, also on early returns.
		/// </summary>
		private JThread th_;
		
		/// <summary>
		/// Exception kept for SpForm, which Update pushes when keypad bit 2048 is held on the error
		/// screen.
		/// </summary>
		private System.Exception e_;

		/// <summary>
		/// Loading-screen resources read in Init and disposed in Finish.
		/// </summary>
		public ResourceManager resLoad_;
		
		/// <summary>
		/// Sprite set indexes into resLoad_.seb: the loading frame and the two character poses.
		/// </summary>
		private static int RESLOAD_SEB_LOAD = 0;
		
		private static int RESLOAD_SEB_MINAKO1 = 1, RESLOAD_SEB_MINAKO2 = 2;
		
		/// <summary>
		/// Besides naming states, these values index softLabels_, so every state needs a row there.
		/// </summary>
		private static int STATE_BOOT = 0, STATE_LOAD = 1, STATE_REGIST = 2, STATE_ERROR = 3, STATE_FINISH = 4;
		
		private int state_;

		/// <summary>
		/// One row of two label indexes per state, in STATE_ order; every state shows SOFT_NONE on
		/// both soft keys.
		/// </summary>
		private static int[][] softLabels_ = {new int[] {AppData.SOFT_NONE, AppData.SOFT_NONE}, new int[] {AppData.SOFT_NONE, AppData.SOFT_NONE}, new int[] {AppData.SOFT_NONE, AppData.SOFT_NONE}, new int[] {AppData.SOFT_NONE, AppData.SOFT_NONE}, new int[] {AppData.SOFT_NONE, AppData.SOFT_NONE},};

		public BootForm():base(AppData.FORMID_BOOT)
		{
		}

		public override string ToString()
		{
			return "BootForm:" + state_;
		}

		/// <summary>
		/// Prepares saves and resources on the UI thread, then hands the slow work to Run on a
		/// worker thread.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			
			Image.DEFAULT_FORMAT = Image.Format.ARGB;
			
			// システムセーブの読み込み
			if (!apdat_.LoadSystem())
			{
				// 失敗したらでフォルトをセットする
				InitApp();
			}
			// The saved volumes go to the sound player, as a change in the settings does.
			SetTouchValue(SubForm.CONFIG_VALUES[SubForm.CONFIG_BGM], GetTouchValue(SubForm.CONFIG_VALUES[SubForm.CONFIG_BGM]));
			SetTouchValue(SubForm.CONFIG_VALUES[SubForm.CONFIG_SE], GetTouchValue(SubForm.CONFIG_VALUES[SubForm.CONFIG_SE]));
			
			// Set when at least one slot was copied, so the system save is written once after the
			// loop rather than per slot.
			bool converted = false;
			// レガシーデータの変換。
			int[][] legacySlots =
				{new[]
				          {
				          	AppData.SYSSAVEI_SAVE1_DATE,
				          	AppData.SYSSAVES_SAVE1_NAME,
				          	AppData.SYSSAVES_SAVE1_MONEY,
				          	AppData.RSSYS_SAVE1
				          },
				 new[]
				          {
				          	AppData.SYSSAVEI_SAVE2_DATE,
				          	AppData.SYSSAVES_SAVE2_NAME,
				          	AppData.SYSSAVES_SAVE2_MONEY,
				          	AppData.RSSYS_SAVE2
				          },
				 new[]
				          {
				          	AppData.SYSSAVEI_AUTO1_DATE,
				          	AppData.SYSSAVES_AUTO1_NAME,
				          	AppData.SYSSAVES_AUTO1_MONEY,
				          	AppData.RSSYS_AUTO1
				          },
				 new[]
				          {
				          	AppData.SYSSAVEI_AUTO2_DATE,
				          	AppData.SYSSAVES_AUTO2_NAME,
				          	AppData.SYSSAVES_AUTO2_MONEY,
				          	AppData.RSSYS_AUTO2
				          },
				 };
			// Each row holds the system-save index for the slot's date, name and money, then the
			// record number of the old save.
			foreach (int[] slot in legacySlots)
			{
				int saves_date = slot[0];
				int saves_name = slot[1];
				int saves_money = slot[2];
				int rsSys = slot[3];

				// A date other than -1 means the slot summary already exists, so the old record is
				// not read again.
				if (apdat_.sysSave_.ints[saves_date] != -1)
				{
					continue;
				}
                
				// A missing or unreadable old record is ignored and that slot stays unset.
				try
				{
					byte[] legacyRecord = RecordStore.ReadRecord(AppData.RS_SYSTEM, rsSys);
                    
					Property legacySave = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
					legacySave.Load(legacyRecord);
                    
					// Packs the date as year*10000 + month*100 + week; for example, year 12, month
					// 3, week 2 gives 120302.
					apdat_.sysSave_.ints[saves_date] = legacySave.ints[AppData.SAVEI_YEAR] * 100 * 100 + legacySave.ints[AppData.SAVEI_MONTH] * 100 + legacySave.ints[AppData.SAVEI_WEEK];
					// The money value is kept as its decimal string, so 1500 becomes "1500".
					apdat_.sysSave_.strs[saves_money] = JString.ValueOf(legacySave.lngs[AppData.SAVEL_MONEY]);
					apdat_.sysSave_.strs[saves_name] = legacySave.strs[AppData.SAVES_NAME];
					converted = true;
				}
				catch (System.Exception)
				{
				}
			}
			if(converted) // 必要であれば、セーブする。
				apdat_.SaveSystem();
			
			
			canvas_.SetKeyRepeatInterval(10);
			canvas_.SetKeyDoubleInterval(4);

			// The loading screen uses its own resource set, so Draw can show progress before Load
			// has read anything.
			resLoad_ = new ResourceManager(null, null, null, null, null, null, null);
			resLoad_.Load(Storage.Read(3, false, "load.dat"), 3);

			// オートレイアウトを許可する
			Graphics.SetAutoTextLayout(true);
			
			// Counters and the BOOT state are set before the thread starts, because Run branches
			// on state_ from its first line.
			loop_ = bowWait_ = 0;
			loadDotNum_ = 0;
			loadDotTime_ = 0;
			ChangeState(STATE_BOOT);
			
			error_ = null;
			regist_ = null;
			// スレッドを立ち上げて処理を開始する
			th_ = new JThread(this);
			th_.Start();
			
			return true;
		}

		/// <summary>
		/// Called each frame. It animates the loading sprite, lets key pulse 2 toggle the debug
		/// display and reacts to the states the worker thread has set.
		/// </summary>
		public override bool Update()
		{
			base.Update();
			
			if (resLoad_ != null)
				resLoad_.seb[RESLOAD_SEB_LOAD].Frame();
			
			if (canvas_.CheckKeyPulse(2))
				Config.SHOW_DEBUG = !Config.SHOW_DEBUG;
			
			// タイムカウント
			frame_ = (frame_ + 1) % (WAIT * 4);
			
			// エラー
			if (state_ == STATE_ERROR)
			{
				// ダイアログ表示中はにどと表示しない。
				if (dialog_ != null)
				{
					// Once the dialog exists, every later frame clears the form stack; holding
					// keypad bit 2048 pushes SpForm with the saved exception.
					formMan_.RemoveAllForms();
					//ダイアログThread中はDispayのオブジェクトが何かとバリバリに制限され
					//これをパスしてもうまくないのでdispatchKeyEvent()を無視することにした。
					if (0 != (canvas_.GetKeypadState() & 2048))
						formMan_.Push(new SpForm(e_));
					
					return true;
				}
				
				// ダイアログを表示する。
				if (apdat_.resCom_ != null)
				{
					// resCom_ is non-null only when common resources were loaded, so a failure
					// before that point uses the plain Dialog below instead.
					dialog_ = SubForm.MakeDialog(error_);
					return formMan_.Push(dialog_);
				}
				else
				{
					// Fallback dialog shown directly; it does not go through formMan_.
					Dialog dialog = new Dialog(0, "ｴﾗｰ");
					dialog.SetText(error_);
					dialog.Show();
					// マルチスレッドのダイアログは何かと問題がある、ので展開を分けてみる。
					formMan_.RemoveAllForms();
					if (0 != (canvas_.GetKeypadState() & 2048))
						formMan_.Push(new SpForm(e_));
					return true;
				}
			}

			// 終了
			if (state_ == STATE_FINISH)
			{
				// ロードが完了したらタイトルフォームへ飛ばしてBootの破棄
				formMan_.ChangeCurrentForm(apdat_.frmTitle_);
			}
			
			return true;
		}

		/// <summary>
		/// Fills the screen and centres a 240x240 drawing area; for example, a 480x800 game area
		/// gives an origin of (120, 280). Draw resets the origin afterwards.
		/// </summary>
		public void SmartBeginPaint(Graphics g)
		{
			g.SetColor(Graphics.GetColorOfRGB(70, 28, 142));
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
			g.SetOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2);
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			
			SmartBeginPaint(g);
			
			if (state_ == STATE_LOAD || state_ == STATE_REGIST)
			{
				// The dot clock starts on the first LOAD or REGIST frame drawn.
				if (loadDotTime_ == 0)
					loadDotTime_ = JSystem.CurrentTimeMillis();
				
				// After 200 ms or more, the dot count advances and wraps from 3 back to 0.
				if (JSystem.CurrentTimeMillis() - loadDotTime_ >= 200)
				{
					loadDotNum_ = (loadDotNum_ + 1) % 4;
					loadDotTime_ = JSystem.CurrentTimeMillis();
				}
			}
			
			if (state_ == STATE_BOOT)
			{
			}
			else if (state_ == STATE_LOAD)
			{
				string str = MyFormBase.LT("ｱﾌﾟﾘ起動中");
				if (bowWait_ == 0)
				{
					for (int i = 0; i < loadDotNum_; i++)
						str += ".";
				}
				// During REGIST, LoadBox gets a max of 0, so only text and animation are drawn,
				// with no bar.
				LoadBox(g, str, loadCnt_, loadMax_);
			}
			else if (state_ == STATE_REGIST)
			{
				string str = MyFormBase.LT("認証中");
				if (bowWait_ == 0)
				{
					for (int i = 0; i < loadDotNum_; i++)
						str += ".";
				}
				LoadBox(g, str, 0, 0);
			}
			
			g.SetOrigin(0, 0);
		}

		public override bool Resume()
		{
			base.Resume();
			return true;
		}

		/// <summary>
		/// Disposes the loading-screen resources; Update checks resLoad_ for null before using it.
		/// </summary>
		public override bool Finish()
		{
			base.Finish();
			
			if (resLoad_ != null)
				resLoad_.Dispose();
			
			resLoad_ = null;
			return true;
		}

		/// <summary>
		/// ロード中のメニュー表示。
		/// </summary>
		public void LoadBox(Graphics g, string text, int count, int max)
		{
			// Nothing is drawn while the form is not active.
			if (!Active())
				return;
			
			g.SetSharpnessEnable(true, 1, 48, 48);
			resLoad_.DrawSeb(g, 0, 0, RESLOAD_SEB_LOAD);

			if (max > 0)
			{
				int BAR_WIDTH = 83;
				g.SetColor(Graphics.GetColorOfRGB(0xa0, 0x00, 0xa4));
				// The bar width scales progress onto 83 px. For example, 12 of 25 gives 12*83/25 =
				// 39 px. A max of zero or less skips the bar, which avoids dividing by zero.
				g.FillRect(58, 130, count * BAR_WIDTH / max, 4);
                
				// Four one-pixel lines in lighter pinks are drawn from y 129 to 132 over the bar
				// to shade it.
				g.SetColor(Graphics.GetColorOfRGB(0xff, 0x47, 0xbc));
				g.FillRect(58, 129, count * BAR_WIDTH / max, 1);
                
				g.SetColor(Graphics.GetColorOfRGB(0xff, 0x59, 0xc2));
				g.FillRect(58, 130, count * BAR_WIDTH / max, 1);
				g.SetColor(Graphics.GetColorOfRGB(0xff, 0x70, 0xc9));
				g.FillRect(58, 131, count * BAR_WIDTH / max, 1);
				g.SetColor(Graphics.GetColorOfRGB(0xff, 0x8c, 0xd4));
				g.FillRect(58, 132, count * BAR_WIDTH / max, 1);
			}
			
			// The text is drawn twice, dark one pixel lower and then light, to give a drop shadow.
			g.SetColor(Graphics.GetColorOfRGB(0x3f, 0x14, 0x78));
			g.DrawString(text, 58, 110);
			g.SetColor(Graphics.GetColorOfRGB(0xf0, 0xf0, 0xf0));
			g.DrawString(text, 58, 109);
			
			// The modulo wraps loop_ to 0 before it can overflow; the pose frame is loop_ modulo
			// the sprite's frame count.
			loop_ = (loop_ + 1) % int.MaxValue;
			
			// minako
			if (bowWait_ > 0)
				resLoad_.DrawSeb(g, 170, 134, RESLOAD_SEB_MINAKO2, 0);
			else
				resLoad_.DrawSeb(g, 170, 134, RESLOAD_SEB_MINAKO1, loop_ % resLoad_.seb[RESLOAD_SEB_MINAKO1].GetMaxFrame());
			
			g.SetSharpnessEnable(false);
		}

		/// <summary>
		/// Called from both the worker thread and Init. It sets the soft keys from the state's
		/// softLabels_ row and restarts frame_.
		/// </summary>
		private void ChangeState(int state)
		{
			int[] sl = softLabels_[state];
			
			SetSoftLabel(AppData.softLabels_[sl[0]], AppData.softLabels_[sl[1]], null, null);
			state_ = state;
			frame_ = 0;
		}

		/// <summary>
		/// アプリケーションの初期設定。
		/// </summary>
		private void InitApp()
		{
			// Runs when the system save cannot be loaded. It creates the store, adds five records
			// (one given 2048 and four given 100352), then writes default system save data.
			RecordStore.CreateRecordStore();
			
			RecordStore rs = null;
			try
			{
				rs = RecordStore.OpenRecordStore(AppData.RS_SYSTEM);
				
				rs.AddRecord(2048);
				rs.AddRecord(100352);
				rs.AddRecord(100352);
				rs.AddRecord(100352);
				rs.AddRecord(100352);
			}
			finally
			{
				// The store is closed even when adding a record fails.
				if (rs != null)
					rs.CloseRecordStore();
				rs = null;
			}
			
			apdat_.InitSystemSaveData();
			apdat_.SaveSystem();
		}
		/// <summary>
		/// Worker-thread body. Each phase checks state_ as left by the previous phase, so one call
		/// runs BOOT, REGIST and LOAD in turn. Any failure stores the message and exception,
		/// switches to STATE_ERROR and returns, which leaves Update to show the dialog.
		/// </summary>
		public void Run()
		{
			loadMax_ = loadCnt_ = 0;
			
			try
			{
				if (state_ == STATE_BOOT)
				{
					SubForm sf1 = new SubForm();
					SubForm sf2 = new SubForm();
					RankForm sf3 = new RankForm();
					DelayEvent sf4 = new DelayEvent();
					Human sf5 = new Human();
					Map sf6 = new Map();
					MapChip sf7 = new MapChip();
					MainPanel sf8 = new MainPanel();
					TextLayout sf9 = new TextLayout();
					DelayEvent sf10 = new DelayEvent();

					//========================
					//●システムセーブの読み込み
					try
					{
						// データーベージョンアップ処理
						if (apdat_.sysSave_.ints[AppData.SYSSAVEI_VER] < AppData.APPLI_VERSION)
						{
							// A save from an older version gets the current version number written
							// back.
							apdat_.sysSave_.ints[AppData.SYSSAVEI_VER] = AppData.APPLI_VERSION;
							apdat_.SaveSystem();
						}
						
						// The wait counter drops by one on each boot and is saved at once. With a
						// value of 1, it becomes 0 and registration runs, if enabled.
						apdat_.sysSave_.ints[AppData.SYSSAVEI_REGIST_WAIT]--;
						apdat_.SaveSystem();
						if (apdat_.sysSave_.ints[AppData.SYSSAVEI_REGIST_WAIT] <= 0 && Config.REGIST_ENABLE)
						{
							ChangeState(STATE_REGIST);
						}
						else
						{
							ChangeState(STATE_LOAD);
						}
					}
					catch (System.Exception e)
					{
						if (Config.PRINT)
							Log.Info(e);
						e_ = e;
						error_ = "読み込みに失敗しました。";
						ChangeState(STATE_ERROR);
						return;
					}
				}
				
				if (state_ == STATE_REGIST)
				{
					try
					{
						// On success, the counter is reset to REGIST_WAIT. On failure it stays at
						// 0 or below, so the next boot tries again.
						regist_ = apdat_.CgiRegist("-1", "0");
						
						//---登録成功=========================================================
						apdat_.sysSave_.ints[AppData.SYSSAVEI_REGIST_WAIT] = AppData.REGIST_WAIT;
						apdat_.SaveSystem();
						
						ChangeState(STATE_LOAD);
					}
					catch (System.Exception e)
					{
						if (Config.PRINT)
							Log.Info(e);
						e_ = e;
						error_ = apdat_.GetHttpErrorText();
						ChangeState(STATE_ERROR);
						return;
					}
				}
				
				if (state_ == STATE_LOAD)
				{
					try
					{
						// The system save is written after Load, because Load may fill its byte
						// arrays for characters.
						Load();
						apdat_.SaveSystem();
					}
					catch (System.Exception e)
					{
						if (Config.PRINT)
							Log.Info(e);
						e_ = e;
						error_ = "読み込みに失敗しました。";
						ChangeState(STATE_ERROR);
						return;
					}
				}
				
				// 少々ウエイトをもたせる
				try
				{
					// Five 50 ms ticks give a pause of about 250 ms. It is skipped when the
					// registration reply's second line holds a higher version than APPLI_VERSION,
					// or when parsing that reply fails.
					bowWait_ = 5;
					if (regist_ != null)
					{
						string[] values = StringUtil.Split(JString.New(regist_), "\n");
						if (JInteger.ParseInt(values[1]) > AppData.APPLI_VERSION)
							// バージョンアップの場合、アンケート表示
							bowWait_ = 0;
					}
				}
				catch (System.Exception)
				{
					bowWait_ = 0;
				}
				
				while (bowWait_ > 0)
				{
					try
					{
						JThread.Sleep(50);
					}
					catch (System.Threading.ThreadAbortException)
					{
					}
					bowWait_--;
					// The input key ends the pause early.
					if (canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT))
						bowWait_ = 0;
				}
				
				// FINISH makes the next Update switch to the title form.
				ChangeState(STATE_FINISH);
			}
			finally
			{
				th_ = null;
			}
		}
		/// <summary>
		/// Loads all game data into apdat_, raising loadCnt_ after each step. It first reads the
		/// text files from one archive record, then the image resource records, then the sound. It
		/// ends by restoring saved combination and efficacy state. Any exception propagates to Run.
		/// </summary>
		public void Load()
		{
			loadMax_ = 25;
			loadCnt_ = 0;
			
			// Common resources are dropped first, so an error before they are reloaded shows the
			// plain dialog in Update.
			if (apdat_.resCom_ != null)
				apdat_.resCom_.Dispose();
			apdat_.resCom_ = null;
			
			// Text data comes from one packed archive record. The record store is closed before
			// the archive is read, also when the read fails.
			RecordStore rs = RecordStore.OpenRecordStore(AppData.RS_RESOURCE);
			byte[] pack;
			try
			{
				pack = rs.ReadRecord(AppData.RSRES_XLS);
			}
			finally
			{
				rs.CloseRecordStore();
			}
			
			string[] values;
			
			loadCnt_++; // 1
			
			JarInflater jar = null;
			
			try
			{
				jar = new JarInflater(pack);
				
				// まにゅある
				// 半角カナ禁止
				InputStream @is = null;
				try
				{
					@is = jar.GetInputStream("manual.txt");
					byte[] manualText = StreamUtil.Read(@is);
					apdat_.manualTexts_ = StringUtil.Split(JString.New(manualText), "|");
				}
				finally
				{
					if (@is != null)
						@is.Close();
					@is = null;
				}
				
				loadCnt_++; // 2
				
				// 会話
				try
				{
					@is = jar.GetInputStream("talk.txt");
					byte[] talkText = StreamUtil.Read(@is);
					AppData.talks_ = StringUtil.Split(JString.New(talkText), "|");
				}
				finally
				{
					if (@is != null)
						@is.Close();
					@is = null;
				}
				
				loadCnt_++; // 3
				
				// ニュース
				try
				{
					@is = jar.GetInputStream("news.txt");
					byte[] newsText = StreamUtil.Read(@is);
					string[] news = StringUtil.Split(JString.New(newsText), "|");

					// Each news entry holds type, title and text separated by tabs; for example,
					// "2\tTitle\tBody" gives type 2.
					apdat_.newsTypes_ = new int[news.Length];
					apdat_.newsTitles_ = new string[news.Length];
					apdat_.newsTexts_ = new string[news.Length];
					for (int i = 0; i < news.Length; i++)
					{
						string[] fields = StringUtil.Split(news[i], "\t");
						apdat_.newsTypes_[i] = JInteger.ParseInt(fields[0]);
						apdat_.newsTitles_[i] = fields[1];
						apdat_.newsTexts_[i] = fields[2];
					}

				}
				finally
				{
					if (@is != null)
						@is.Close();
					@is = null;
				}

				loadCnt_++; // 4
				
				// イベント
				values = StringUtil.LoadStringArray(jar, "events.txt");
				apdat_.eventData_ = new EventData[values.Length];
				for (int i = 0; i < values.Length; i++)
					apdat_.eventData_[i] = new EventData(values[i]);
				apdat_.eventData_ = (EventData[])apdat_.AdjustDataList(apdat_.eventData_, AppData.DATA_EVENT);
				
				loadCnt_++; // 5
				
				// イベントメッセージ
				try
				{
					@is = jar.GetInputStream("evtmsgs.txt");
					byte[] evtMsgText = StreamUtil.Read(@is);
					apdat_.eventMsgs_ = StringUtil.Split(JString.New(evtMsgText), "|");
				}
				finally
				{
					if (@is != null)
						@is.Close();
					@is = null;
				}
				
				loadCnt_++; // 6
				
				// イベントの文字テーブル
				try
				{
					@is = jar.GetInputStream("strtbl.txt");
					byte[] strTable = StreamUtil.Read(@is);
					EventData.LoadStringTable(JString.New(strTable));
				}
				finally
				{
					if (@is != null)
						@is.Close();
					@is = null;
				}
				
				loadCnt_++; // 7
				
				// 登場人物
				apdat_.characterSource_ = StringUtil.LoadStringArray(jar, "charas.txt");
				apdat_.characters_ = new Character[apdat_.characterSource_.Length];
				for (int i = 0; i < apdat_.characterSource_.Length; i++)
					apdat_.characters_[i] = new Character(i, apdat_.characterSource_[i]);
				apdat_.characters_ = (Character[])apdat_.AdjustDataList(apdat_.characters_, AppData.DATA_CHARA);
				
				loadCnt_++; // 8
				
				// モデル
				values = StringUtil.LoadStringArray(jar, "chips.txt");
				apdat_.chipModels_ = new ChipModel[values.Length];
				for (int i = 0; i < apdat_.chipModels_.Length; i++)
					apdat_.chipModels_[i] = new ChipModel(i, values[i]);
				apdat_.chipModels_ = (ChipModel[])apdat_.AdjustDataList(apdat_.chipModels_, AppData.DATA_CHIP);
				
				loadCnt_++; // 9
				
				// 商品
				values = StringUtil.LoadStringArray(jar, "items.txt");
				apdat_.itemData_ = new ItemData[values.Length];
				for (int i = 0; i < values.Length; i++)
					apdat_.itemData_[i] = new ItemData(i, values[i]);
				apdat_.itemData_ = (ItemData[])apdat_.AdjustDataList(apdat_.itemData_, AppData.DATA_ITEM);
				
				loadCnt_++; // 10
				values = StringUtil.LoadStringArray(jar, "category.txt");
				apdat_.categoryData_ = new CategoryData[values.Length];
				for (int i = 0; i < values.Length; i++)
					apdat_.categoryData_[i] = new CategoryData(i, values[i]);
				apdat_.categoryData_ = (CategoryData[])apdat_.AdjustDataList(apdat_.categoryData_, AppData.DATA_CATEGORY);
				
				loadCnt_++; // 11
				
				// 投資ファンド
				values = StringUtil.LoadStringArray(jar, "invests.txt");
				apdat_.investData_ = new InvestData[values.Length];
				for (int i = 0; i < values.Length; i++)
					apdat_.investData_[i] = new InvestData(i, values[i]);
				
				loadCnt_++; // 12
				
				// ターゲット市場
				values = StringUtil.LoadStringArray(jar, "customerZones.txt");
				apdat_.customerZone_ = new CustomerZone[values.Length];
				for (int i = 0; i < values.Length; i++)
					apdat_.customerZone_[i] = new CustomerZone(i, values[i]);
				
				loadCnt_++; // 13
				
				// 特効効果
				values = StringUtil.LoadStringArray(jar, "efficacies.txt");
				apdat_.efficacyData_ = new EfficacyData[values.Length];
				for (int i = 0; i < values.Length; i++)
					apdat_.efficacyData_[i] = new EfficacyData(i, values[i]);
				
				loadCnt_++; // 14
				
				// ガイドブック
				values = StringUtil.LoadStringArray(jar, "guideBooks.txt");
				apdat_.guideBookData_ = new GuideBookData[values.Length];
				for (int i = 0; i < values.Length; i++)
					apdat_.guideBookData_[i] = new GuideBookData(i, values[i]);
				
				loadCnt_++; // 15
				
				// 組み合わせデータ
				values = StringUtil.LoadStringArray(jar, "combinations.txt");
				apdat_.combinationData_ = new CombinationData[values.Length];
				for (int i = 0; i < values.Length; i++)
					apdat_.combinationData_[i] = new CombinationData(i, values[i]);
				
				loadCnt_++; // 16
				
				// 好きなものテーブル
				Character.modelToInterestTable_ = new int[apdat_.chipModels_.Length];
				for (int i = 0; i < Character.modelToInterestTable_.Length; i++)
				{
					Character.modelToInterestTable_[i] = -1;
					for (int j = 0; j < Character.interestsFacilitys_.Length; j++)
					{
						if (i == Character.interestsFacilitys_[j])
						{
							Character.modelToInterestTable_[i] = j;
							break;
						}
					}
				}
			}
			catch (System.Exception e)
			{
				// The log shows loadCnt_, the last step reached, before the exception is thrown on
				// to Run.
				if (Config.PRINT)
					Log.Info("読み込み=" + loadCnt_, null);
				throw e;
			}
			finally
			{
				// The archive is closed on both success and failure.
				if (jar != null)
					jar.Close();
				jar = null;
			}

			if (apdat_.resCom_ != null)
				apdat_.resCom_.Dispose();
			
			// 共通リソース読み込み
			apdat_.resCom_ = new ResourceManager(null, null, null, null, null, null, null);
			apdat_.resCom_.Load(RecordStore.ReadRecord(AppData.RS_RESOURCE, AppData.RSRES_COM), 3);
			
			loadCnt_++;
			
			if (apdat_.resGame_ != null)
				apdat_.resGame_.Dispose();
			
			// ゲーム画像読み込み
			apdat_.resGame_ = new ResourceManager(null, null, null, null, null, null, null);
			apdat_.resGame_.Load(RecordStore.ReadRecord(AppData.RS_RESOURCE, AppData.RSRES_GAME), 3);
			
			loadCnt_++; // 18

			if (apdat_.resChip_ != null)
				apdat_.resChip_.Dispose();

			// チップ画像読み込み
			apdat_.resChip_ = new ResourceManager(null, null, null, null, null, null, null);
			apdat_.resChip_.Load(RecordStore.ReadRecord(AppData.RS_RESOURCE, AppData.RSRES_CHIP), 3);
			
			loadCnt_++;
			
			if (apdat_.resBody_ != null)
				apdat_.resBody_.Dispose();

			// 身体画像読み込み
			apdat_.resBody_ = new ResourceManager(null, null, null, null, null, null, null);
			apdat_.resBody_.Load(RecordStore.ReadRecord(AppData.RS_RESOURCE, AppData.RSRES_BODY), 3);
			// For each body sprite set, the sprites of frame 0 whose field 1 is 0 (the head icon)
			// give a height equal to minus field 7; a value of -36 stores 36. The last match wins,
			// and a set with no match keeps 0.
			apdat_.bodyHeadHeight_ = new int[apdat_.resBody_.seb.Length];
			for (int i = 0; i < apdat_.bodyHeadHeight_.Length; i++)
			{
				int[][] sprs = apdat_.resBody_.seb[i].GetSprites(0);
				for(int j = 0; j < sprs.Length; j++)
				{ // 頭アイコン
					if (sprs[j][1] != 0)
						continue;
					
					apdat_.bodyHeadHeight_[i] = -sprs[j][7];
				}
			}
			
			loadCnt_++;
			
			if (apdat_.resHead_ != null)
				apdat_.resHead_.Dispose();

			// 頭画像読み込み
			apdat_.resHead_ = new ResourceManager(null, null, null, null, null, null, null);
			apdat_.resHead_.Load(RecordStore.ReadRecord(AppData.RS_RESOURCE, AppData.RSRES_HEAD), 3);

			loadCnt_++;
			
			if (apdat_.resResident_ != null)
				apdat_.resResident_.Dispose();

			// 常設画像読み込み
			apdat_.resResident_ = new ResourceManager(null, null, null, null, null, null, null);
			apdat_.resResident_.Load(RecordStore.ReadRecord(AppData.RS_RESOURCE, AppData.RSRES_RESIDENT), 3);

			loadCnt_++; // 22
			
			if (apdat_.resGuide_ != null)
				apdat_.resGuide_.Dispose();
			
			// 案内画像読み込み
			apdat_.resGuide_ = new ResourceManager(null, null, null, null, null, null, null);
			apdat_.resGuide_.Load(RecordStore.ReadRecord(AppData.RS_RESOURCE, AppData.RSRES_GUIDE), 3);
			
			loadCnt_++;
			// Two steps are counted here, so the sound step below brings the total to exactly 25.
			loadCnt_++;
			
			// 音はメインスレッドで読み込む
			IApplication.GetCurrentApp().RunOnUiThread(delegate
		                                             {
		                                             	// サウンドリソース読み込み
		                                             	if (apdat_.resSound_ != null)
		                                             		apdat_.resSound_.Dispose();
		                                             	// The old sound set is disposed and the field
		                                             	// cleared before the new one is built.
		                                             	apdat_.resSound_ = null; // 解放してから
		                                             	apdat_.resSound_ = new ResourceManager(null, null, null, null, null, null, null);
		                                             	apdat_.resSound_.Load(AppData.RSFILENAMESS[AppData.RS_RESOURCE][AppData.RSRES_SOUND], 3);
		                                             	
		                                             	for (int i = 0; i < AppData.BGM.Length; i++)
		                                             	{
		                                             		// BGM entries get a loop value of -1 and sound type
		                                             		// 0, and effects get type 1.
		                                             		apdat_.resSound_.sound[AppData.BGM[i]].SetLoop(-1);
		                                             		apdat_.resSound_.sound[AppData.BGM[i]].SetSoundType(0);
		                                             	}
		                                             	
		                                             	for (int i = 0; i < AppData.SE.Length; i++)
		                                             		apdat_.resSound_.sound[AppData.SE[i]].SetSoundType(1);
		                                             },true);
			loadCnt_++;
			
			// A new save gets one byte per character.
			if (apdat_.sysSave_.bins[AppData.SYSSAVEB_CHARAS].Length == 0)
			{
				apdat_.sysSave_.bins[AppData.SYSSAVEB_CHARAS] = new byte[apdat_.characters_.Length];
			}
			
			// 組み合わせごとに組み合わせ元となったモデルを探して数を増加させる。
			if (apdat_.sysSave_.bins[AppData.SYSSAVEB_COMBINATIONS].Length == 0)
			{
				// With no saved data, every combination starts fresh. Otherwise the first byte is
				// a count n, and only the first min(n, defined count) entries are read back. With
				// n=3 and 5 defined, entries 3 and 4 are left as constructed.
				for (int i = 0; i < apdat_.combinationData_.Length; i++)
					apdat_.combinationData_[i].NewGame();
			}
			else
			{
				ByteArrayInputStream bais = new ByteArrayInputStream(apdat_.sysSave_.bins[AppData.SYSSAVEB_COMBINATIONS]);
				for (int n = StreamUtil.ReadByte(bais), i = 0; i < n && i < apdat_.combinationData_.Length; i++)
					apdat_.combinationData_[i].Deserialize(bais);
				bais.Close();
			}
			
			// 特効効果テーブル
			if (apdat_.sysSave_.bins[AppData.SYSSAVEB_EFFICACIES].Length == 0)
			{
				for (int i = 0; i < apdat_.efficacyData_.Length; i++)
					apdat_.efficacyData_[i].NewGame();
			}
			else
			{
				ByteArrayInputStream bais = new ByteArrayInputStream(apdat_.sysSave_.bins[AppData.SYSSAVEB_EFFICACIES]);
				// Same scheme as the combinations, except that the count is read as an int rather
				// than a byte.
				for (int n = StreamUtil.ReadInt(bais), i = 0; i < apdat_.efficacyData_.Length && i < n; i++)
					apdat_.efficacyData_[i].Deserialize(bais);
				bais.Close();
			}
			
			// グラフィックスを使う前に設定しておく。
			TextLayout.AddPictograph("num20", apdat_.resCom_.seb[AppData.RESCOM_SEB_NUM20], -1, 1, 0, 0, 0); // 株数用
			
			if (Config.PRINT)
				Log.Info("読み込み=" + loadCnt_ + "/" + loadMax_, null);
		}
	}
}
