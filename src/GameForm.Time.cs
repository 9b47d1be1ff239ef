/*
 * Advances the game clock by `add` seconds and runs everything that depends on the clock crossing
 * a boundary. The old time, week, month and year are captured first. The time is then carried into
 * weeks (four per month) and months (twelve per year). Each later block either compares the old
 * and new calendar values or checks whether a fixed second of the day lies in the window from
 * oldSeconds (exclusive) to newSeconds (inclusive). All effects go through shared state in apdat_:
 * the save ints, map buildings, humans, investment, guidebook and item data, plus the popup queue
 * that several blocks check before acting.
 */
using System;
using System.Collections.Generic;
using kairo;
using game;
using main;
using java.lang;
using java.util;
using kairo.unity.ui;
using kairo.unity.io;
using kairo.unity.util;
using data;

namespace form
{
	//========================================
	// ゲーム画面
	//========================================
	public partial class GameForm : MyFormBase
	{
		//========================================
		// ●時間経過
		//========================================
		public void ProgressTime(int add, int frameCount)
		{
			// Snapshot the calendar before it is changed; every boundary check below compares
			// against these values.
			int oldTime = apdat_.save_.ints[AppData.SAVEI_TIME];
			int oldYear = apdat_.save_.ints[AppData.SAVEI_YEAR];
			int oldMonth = apdat_.save_.ints[AppData.SAVEI_MONTH];
			int oldWeek = apdat_.save_.ints[AppData.SAVEI_WEEK];
			// A single call may add more than a day, so the loop carries repeatedly; e.g. 80000 +
			// 20000 = 100000 gives one pass, leaving week+1 and time 13600.
			apdat_.save_.ints[AppData.SAVEI_TIME] += add;
			while (apdat_.save_.ints[AppData.SAVEI_TIME] >= 60 * 60 * 24)
			{
				apdat_.save_.ints[AppData.SAVEI_WEEK]++;
				apdat_.save_.ints[AppData.SAVEI_TIME] -= 60 * 60 * 24;
				// A month here is four weeks: week 3 rolling to 4 resets to 0 and advances the
				// month, and month 11 rolling to 12 resets to 0 and advances the year.
				if (apdat_.save_.ints[AppData.SAVEI_WEEK] >= 4)
				{
					apdat_.save_.ints[AppData.SAVEI_WEEK] = 0;
					apdat_.save_.ints[AppData.SAVEI_MONTH]++;
					if (apdat_.save_.ints[AppData.SAVEI_MONTH] >= 12)
					{
						apdat_.save_.ints[AppData.SAVEI_MONTH] = 0;
						apdat_.save_.ints[AppData.SAVEI_YEAR]++;
					}
				}
			}
			// 日付が変わったらオートセーブ
			int oldSeconds = apdat_.GetTime(oldWeek, oldTime);
			int newSeconds = apdat_.GetTime();
			// Whole hours by integer division, e.g. 43200 / 3600 = 12; an hour lower than before
			// means the seconds value wrapped.
			int oldHour = oldSeconds / (60 * 60);
			int newHour = newSeconds / (60 * 60);
			if (newHour < oldHour)
			{
				autoSave_ = true;
			}
			// 季節更新
			if (oldMonth != apdat_.save_.ints[AppData.SAVEI_MONTH] && apdat_.loadedChipResourceSeason_ != apdat_.GetSeason(apdat_.save_.ints[AppData.SAVEI_MONTH]))
			{
				// 古いリソースを破棄
				if (apdat_.resChipSeason_ != null)
				{
					apdat_.resChipSeason_.Dispose();
				}
				// The field is cleared even when no resource was loaded, so it is never left
				// pointing at a disposed manager.
				apdat_.resChipSeason_ = null;
				// 新しいリソースを読み込み
				apdat_.loadedChipResourceSeason_ = apdat_.GetSeason(apdat_.save_.ints[AppData.SAVEI_MONTH]);
				// The file name is built from the season index, e.g. season 2 gives "img2.inf";
				// loadedChipResourceSeason_ is set first so later month changes within the same
				// season skip the reload.
				apdat_.resChipSeason_ = new ResourceManager("img" + apdat_.loadedChipResourceSeason_ + ".inf", null, null, null, null, null, null);
				apdat_.resChipSeason_.Load(RecordStore.ReadRecord(AppData.RS_RESOURCE, AppData.RSRES_SEASON_CHIP), 3);
				// 強制GC
				AppData.Gc();
				// 季節更新時専用処理
				ResetOffscreen();
				// The offscreen image and map mood are refreshed only after the new seasonal chips
				// are loaded.
				apdat_.map_.UpdateMood();
				if (!apdat_.CheckAlreadyEvent(AppData.EVENT_BLOOM))
				{
					int season = apdat_.GetSeason(apdat_.save_.ints[AppData.SAVEI_MONTH]);
					// Indexed by the season value 0–3; the event parameter is the chip name and
					// the season name separated by a tab.
					string[] seasonName = new string[] { LT("春"), LT("夏"), LT("秋"), LT("冬") };
					// The else-if chain fires at most one bloom event per season change,
					// preferring the plum chip over azalea in season 0.
					if (season == 0 
					&& apdat_.map_.modelTable_[AppData.CHIP_UME].Size() > 0)
					{
						apdat_.ExecEvent(AppData.EVENT_BLOOM, apdat_.chipModels_[AppData.CHIP_UME].name_ + "\t" + seasonName[season], null);
					}
					else if (season == 0 
					&& apdat_.map_.modelTable_[AppData.CHIP_AZALEA].Size() > 0)
					{
						apdat_.ExecEvent(AppData.EVENT_BLOOM, apdat_.chipModels_[AppData.CHIP_AZALEA].name_ + "\t" + seasonName[season], null);
					}
					else if (season == 1 
					&& apdat_.map_.modelTable_[AppData.CHIP_HYDRANGEA].Size() > 0)
					{
						apdat_.ExecEvent(AppData.EVENT_BLOOM, apdat_.chipModels_[AppData.CHIP_HYDRANGEA].name_ + "\t" + seasonName[season], null);
					}
				}
			}
			// Night state is compared between the old and new times; when it flips, the offscreen
			// image and mood are redrawn and seasonFrame_ restarts from 0.
			if (apdat_.CheckNightTime(apdat_.GetTime(oldWeek, oldTime)) != apdat_.CheckNightTime(apdat_.GetTime(apdat_.save_.ints[AppData.SAVEI_WEEK], apdat_.save_.ints[AppData.SAVEI_TIME])))
			{
				ResetOffscreen();
				apdat_.map_.UpdateMood();
				seasonFrame_ = 0;
			}
			// 新月末
			if (oldMonth != apdat_.save_.ints[AppData.SAVEI_MONTH])
			{
				// Every monthly report counter is zeroed when the month index changes; the
				// finished month (oldMonth) is then logged.
				for (int i = 0; i < apdat_.recordReports_[AppData.REPORTTERM_MONTH].Length; i++)
				{
					for (int j = 0; j < apdat_.recordReports_[AppData.REPORTTERM_MONTH][i].Length; j++)
					{
						apdat_.recordReports_[AppData.REPORTTERM_MONTH][i][j] = 0;
					}
				}
				apdat_.AddLodgingLog(-1, AppData.LOGTYPE_MONTH, oldMonth);

				// マップチップ毎の宿泊客リセット
				for (int i = 0; i < apdat_.map_.buildings_.Size(); i++)
				{
					Building building = (Building)apdat_.map_.buildings_.ElementAt(i);
					// Each building receives the new month index so it can drop its visitor record
					// for that month.
					building.RemoveVisitorRecord(apdat_.save_.ints[AppData.SAVEI_MONTH]);
				}
			}
			// 新年末
			if (oldYear != apdat_.save_.ints[AppData.SAVEI_YEAR])
			{
				// Yearly report counters are zeroed only when the year value changed during the
				// carry loop.
				for (int i = 0; i < apdat_.recordReports_[AppData.REPORTTERM_YEAR].Length; i++)
				{
					for (int j = 0; j < apdat_.recordReports_[AppData.REPORTTERM_YEAR][i].Length; j++)
					{
						apdat_.recordReports_[AppData.REPORTTERM_YEAR][i][j] = 0;
					}
				}
			}
			//========================================
			// ガイドブックの月更新
			//========================================
			int guideBookUpdateTime = 60 * 60 * 12 + 60 * 10;
			// Fires on the call where the clock passes 12:10 (43800 seconds); the half-open window
			// keeps it from firing twice.
			if (oldSeconds < guideBookUpdateTime && guideBookUpdateTime <= newSeconds)
			{
				for (int i = 0; i < apdat_.guideBookData_.Length; i++)
				{
					GuideBookData data = apdat_.guideBookData_[i];
					// Only guidebooks that have been entered count months.
					if (!data.entry_)
					{
						continue;
					}
					// 時間経過
					data.passageMonth_++;
					// ●発行月
					if (data.passageMonth_ >= data.publishInterval_)
					{
						// ●自動発行
						apdat_.PublishGuideBook(i);
					}
					// ●発行間近
					else if (data.passageMonth_ == data.publishInterval_ - 1 && !data.Check(GuideBookData.FLAG_SPECIAL))
					{
						// Flags the guidebook one month before publishing, e.g. interval 3: month
						// 2 sets the notice and month 3 publishes; with several candidates the
						// highest index wins because later ones overwrite.
						apdat_.save_.ints[AppData.SAVEI_NOTICE_GUIDE] = i;
					}
				}
				//========================================
				// 月初更新イベント起動
				//========================================
				if (!apdat_.CheckAlreadyEvent(AppData.EVENT_EXPL_INVEST) 
				&& BitUtil.Check(apdat_.save_.ints[AppData.SAVEI_FLAG], AppData.FLAG_INVEST))
				{
					apdat_.ExecEvent(AppData.EVENT_EXPL_INVEST, null, null);
				}
				// oldMonth is zero-based, so +1 gives the calendar month; e.g. oldMonth 5 matches
				// month 6.
				if (!apdat_.CheckAlreadyEvent(AppData.EVENT_INVEST_GREET) 
				&& oldMonth + 1 == AppData.INVEST_GREET_MONTH)
				{
					apdat_.ExecEvent(AppData.EVENT_INVEST_GREET, null, new int[]{AppData.FLAG_INVEST});
				}
				// The guidebook event also sets FLAG_GUIDEBOOK and opens the entry form, which
				// enables the feature checks below from then on.
				if (!apdat_.CheckAlreadyEvent(AppData.EVENT_GUIDEBOOK) && oldMonth + 1 == 6)
				{
					apdat_.ExecEvent(AppData.EVENT_GUIDEBOOK, null, null);
					apdat_.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_GUIDEBOOK;
					Push(new SubForm(SubForm.TYPE_GUIDEBOOK_ENTRY));
				}
				// The merchant flag set here enables the monthly item arrivals further down.
				if (!apdat_.CheckAlreadyEvent(AppData.EVENT_NEW_MERCHANT) && oldMonth + 1 == 7)
				{
					apdat_.ExecEvent(AppData.EVENT_NEW_MERCHANT, null, null);
					apdat_.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_MERCHANT;
				}
				//========================================
				// ガイドブックのチェック
				//========================================
				if (BitUtil.Check(apdat_.save_.ints[AppData.SAVEI_FLAG], AppData.FLAG_GUIDEBOOK))
				{
					// ●剣岐の取材が来ているか?
					bool ready = false;
					// ＝＝温泉特集
					if (!ready && !apdat_.CheckAlreadyEvent(AppData.EVENT_SPRING_GUIDEBOOK))
					{
						// Every loop stops once `ready` is set, and each feature requires
						// `!ready`, so at most one feature event fires per pass.
						for (int i = 0; i < apdat_.map_.buildings_.Size() && !ready; i++)
						{
							Building building = (Building)apdat_.map_.buildings_.ElementAt(i);
							// 温泉？
							if (building.GetModel(true).type_ != ChipModel.TYPE_BATH)
							{
								continue;
							}
							// それぞれの効能がお客様満足度に影響する指標なので「温泉宿として良い」温泉の基準には効能の総計で良い
							int sumAllEfficacies = 0;
							// Efficacy values are summed with no weighting; e.g. [2, 1, 1] totals
							// 4 and qualifies.
							for (int j = 0; j < building.efficacies_.Length; j++)
							{
								sumAllEfficacies += building.efficacies_[j];
							}
							if (sumAllEfficacies >= 4)
							{
								ready = true;
							}
						}
						if (ready)
						{
							apdat_.ExecEvent(AppData.EVENT_SPRING_GUIDEBOOK, null, null);
						}
					}
					// ＝＝グルメ特集
					if (!ready && !apdat_.CheckAlreadyEvent(AppData.EVENT_GOURMET_GUIDEBOOK))
					{
						for (int i = 0; i < apdat_.map_.buildings_.Size() && !ready; i++)
						{
							Building building = (Building)apdat_.map_.buildings_.ElementAt(i);
							// A dining building qualifies when its bonus earnings reach three
							// times its base earnings; e.g. earnings 100 needs a bonus of at least
							// 300.
							ChipModel model = building.GetModel();
							// 飲食店？
							if (model.type_ != ChipModel.TYPE_DINING)
							{
								continue;
							}
							// 飲食店の場合、ボーナス収益額に基づいて判定
							if (model.bonusEarnings_ >= model.earnings_ * 3)
							{
								ready = true;
							}
						}
						if (ready)
						{
							apdat_.ExecEvent(AppData.EVENT_GOURMET_GUIDEBOOK, null, null);
						}
					}
					// ＝＝人気施設特集
					if (!ready && !apdat_.CheckAlreadyEvent(AppData.EVENT_MOOD_GUIDEBOOK))
					{
						for (int i = 0; i < apdat_.map_.buildings_.Size() && !ready; i++)
						{
							// Any building with mood 91 or higher qualifies.
							Building building = (Building)apdat_.map_.buildings_.ElementAt(i);
							// ムード値が大人気判定になるか?
							if (building.mood_ >= 91)
							{
								ready = true;
							}
						}
						if (ready)
						{
							apdat_.ExecEvent(AppData.EVENT_MOOD_GUIDEBOOK, null, null);
						}
					}
				}
			}
			//========================================
			// 毎月1日！
			//========================================
			int monthlyEventTime = 60 * 60 * 16;
			// Fires on the call where the clock passes 16:00 (57600 seconds).
			if (oldSeconds < monthlyEventTime && monthlyEventTime <= newSeconds)
			{
				// 伊東の看板娘紹介
				if (!apdat_.CheckAlreadyEvent(AppData.EVENT_EXPL_MOOD) 
				&& oldMonth + 1 == 5)
				{
					// Runs only when the month that just ended, counted from one, is 5.
					apdat_.ExecEvent(AppData.EVENT_EXPL_MOOD, null, null);
				}
				// 出資呼びかけ
				if (apdat_.sysSave_.ints[AppData.SYSSAVEI_VIPROOM] == 0 
				&& !apdat_.CheckAlreadyEvent(AppData.EVENT_INVEST_KAIRO))
				{
					// Only while the VIP room system value is 0. `ready` starts true, and any
					// normal-customer character still undiscovered or below popularity 90 clears
					// it; other characters are skipped, so with no normal customers the event
					// fires.
					bool ready = true;
					int invitePopularity = 90;
					for (int i = 0; i < apdat_.characters_.Length && ready; i++)
					{
						Character character = apdat_.characters_[i];
						if (!character.CheckNormalCustomer())
						{
							continue;
						}
						if (character.state_ == Character.STATE_UNFINDED || character.popularity_ < invitePopularity)
						{
							ready = false;
						}
					}
					if (ready)
					{
						apdat_.ExecEvent(AppData.EVENT_INVEST_KAIRO, null, null);
					}
				}
			}
			// A boom decays only while it is positive. Elapsed seconds accumulate until they reach
			// a week of game days; the boom is then halved with integer division (5 → 2, 1 → 0)
			// and any surplus wait is discarded.
			if (apdat_.save_.ints[AppData.SAVEI_SAMEDAY_BOOM] > 0)
			{
				apdat_.save_.ints[AppData.SAVEI_SAMEDAY_BOOM_WAIT] += add;
				// 1週間かけて半減
				if (apdat_.save_.ints[AppData.SAVEI_SAMEDAY_BOOM_WAIT] >= 60 * 60 * 24 * AppData.ONE_DAY_WEEK)
				{
					apdat_.save_.ints[AppData.SAVEI_SAMEDAY_BOOM_WAIT] = 0;
					apdat_.save_.ints[AppData.SAVEI_SAMEDAY_BOOM] /= 2;
				}
			}
			//========================================
			// 予約
			//========================================
			if (oldHour < 4 && 4 <= newHour)
			{
				// ●サポーターお客様の予約はクリア
				Building[] buildings = apdat_.map_.GetTypeMapChips(ChipModel.TYPE_GUEST_ROOM);
				// At 04:00, earlier reservations are cleared on both sides, so neither the room
				// nor the guest keeps a stale link.
				for (int i = 0; i < buildings.Length; i++)
				{
					Building building = buildings[i];
					if (building.reserveCustomer_ != null)
					{
						building.reserveCustomer_.reserve_ = null;
					}
					building.reserveCustomer_ = null;
				}
				// 予約を行えるお客様を集める
				List<Human> reserveCustomers = new List<Human>();
				// Candidates come only from occupied guest rooms that are not reserved for an
				// investment invite, and only the first occupant is considered.
				for (int i = 0; i < buildings.Length; i++)
				{
					Building building = buildings[i];
					if (building.humans_.Size() == 0 || building.inviteInvestId_ != -1)
					{
						continue;
					}
					Human human = (Human)building.humans_.FirstElement();
					if (apdat_.humans_.IndexOf(human) == -1 
					|| human.inviteInvest_ != -1 
					|| !human.GetCharacter().CheckNormalCustomer())
					{
						continue;
					}
					// 既に予約していたら
					if (human.VisitorEventCheck(1 << Character.VISITOREVENT_LODGING))
					{
						// 直接予約
						human.home_.reserveCustomer_ = human;
						// Guests whose lodging visitor event is already set re-reserve their own
						// room directly and do not count against reserveNum.
						human.reserve_ = human.home_;
					}
					// 予約前
					else
					{
						reserveCustomers.Add(human);
					}
				}
				int popularity = apdat_.GetHotelPopularity();
				// Demand rises as customer demand falls, e.g. customer demand 80 gives 120, then
				// shifts by −10 plus AppData.Random(20).
				int demand = 100 + (100 - apdat_.GetCustomerDemand(apdat_.save_.ints[AppData.SAVEI_MONTH]));
				int diffMax = 20;
				demand = demand - diffMax / 2 + AppData.Random(diffMax);
				// e.g. popularity 300 at demand 120 becomes 360.
				popularity = popularity * demand / 100;
				// 新しく予約を行えるお客様
				int reserveNum = AppData.ClampMax(popularity / 20, reserveCustomers.Count / 2);
				// Iterates backwards so that RemoveAt does not skip the element that shifts into
				// the removed slot.
				for (int i = reserveCustomers.Count - 1; i >= 0; i--)
				{
					Human human = reserveCustomers[i];
					// お金がない
					if (human.money_ < 1000)
					{
						reserveCustomers.RemoveAt(i);
					}
				}
				// ●お金が多い順
				for (int i = 0; i < reserveCustomers.Count - 1; i++)
				{
					for (int j = reserveCustomers.Count - 1; j > i; j--)
					{
						if (reserveCustomers[j - 1].money_ < reserveCustomers[j].money_)
						{
							Human temp = reserveCustomers[j];
							reserveCustomers[j] = reserveCustomers[j - 1];
							reserveCustomers[j - 1] = temp;
						}
					}
				}
				// Picks a random candidate and removes it, so nobody is chosen twice; stops when
				// the quota or the list runs out.
				while (reserveNum > 0 && reserveCustomers.Count > 0)
				{
					int num = reserveCustomers.Count;
					int index = AppData.Random(num);
					Human human = reserveCustomers[index];
					human.home_.reserveCustomer_ = human;
					human.reserve_ = human.home_;
					reserveNum--;
					reserveCustomers.RemoveAt(index);
				}
			}
			//========================================
			// おこづかい（出資者特典）
			//========================================
			if (BitUtil.Check(apdat_.save_.ints[AppData.SAVEI_FLAG], AppData.FLAG_INVEST))
			{
				// Every third month (indices 0, 3, 6, 9), at the 16:00 crossing, a quarterly
				// search is armed with its counter reset.
				if ((apdat_.save_.ints[AppData.SAVEI_MONTH] % 3) == 0
				&& oldHour < 16 && 16 <= newHour)
				{
					apdat_.save_.ints[AppData.SAVEI_UPDATE_FIND_INVEST] = 1;
					apdat_.save_.ints[AppData.SAVEI_UPDATE_FIND_INVEST_NUM] = 0;
				}
				// While armed, a search runs on each call that has no pending popups; it disarms
				// when nothing is found or after three successful finds.
				if (apdat_.save_.ints[AppData.SAVEI_UPDATE_FIND_INVEST] == 1
				&& apdat_.popupMessages_.Size() == 0)
				{
					int foundCount = apdat_.UpdateFindInvest(true, true, InvestData.UPDATE_3MONTH);
					if (foundCount == 0)
					{
						apdat_.save_.ints[AppData.SAVEI_UPDATE_FIND_INVEST] = 0;
					}
					else
					{
						apdat_.save_.ints[AppData.SAVEI_UPDATE_FIND_INVEST_NUM]++;
						if (apdat_.save_.ints[AppData.SAVEI_UPDATE_FIND_INVEST_NUM] >= 3)
						{
							apdat_.save_.ints[AppData.SAVEI_UPDATE_FIND_INVEST] = 0;
						}
					}
				}
				// Counts down once per call rather than per second, and is reloaded to 65 after a
				// find or to 25 otherwise.
				apdat_.save_.ints[AppData.SAVEI_UPDATE_INVEST_WAIT]--;
				if (apdat_.save_.ints[AppData.SAVEI_UPDATE_INVEST_WAIT] <= 0
				&& apdat_.popupMessages_.Size() == 0)
				{
					int foundCount = apdat_.UpdateFindInvest(true, true, InvestData.UPDATE_EVERY);
					if (foundCount > 0)
					{
						apdat_.save_.ints[AppData.SAVEI_UPDATE_INVEST_WAIT] = 65; 
					}
					else
					{
						apdat_.save_.ints[AppData.SAVEI_UPDATE_INVEST_WAIT] = 25; 
					}
				}
				//--------------------
				// リセットされた出資
				//--------------------
				for (int i = 0; i < apdat_.investData_.Length; i++)
				{
					// Only completed investments with remaining reappearances accumulate time;
					// reAppearCountMax_ of −1 means no limit.
					InvestData data = apdat_.investData_[i];
					if (data.state_ != InvestData.STATE_COMPLETE)
					{
						continue;
					}
					if (data.reAppearCountMax_ != -1 && data.reAppearCount_ >= data.reAppearCountMax_)
					{
						continue;
					}
					// The threshold is reAppearInterval_ quarter-months of game days; e.g. an
					// interval of 8 is 2 × 86400 × ONE_DAY_WEEK seconds. The timer is reset only
					// when the investment completes again.
					data.reAppearTime_ += add;
					// 再出現
					if (data.reAppearTime_ >= data.reAppearInterval_ * 24 * 60 * 60 * AppData.ONE_DAY_WEEK / 4)
					{
						data.state_ = InvestData.STATE_UNFINDED;
						apdat_.AddPopupScriptBuffer(new int[]{18, data.id_}, AppData.POPUP_ASSIST, null);
						data.reAppearCount_++;
					}
				}
				//--------------------
				// 開発している出資の完了
				//--------------------
				for (int i = 0; i < apdat_.investData_.Length; i++)
				{
					InvestData data = apdat_.investData_[i];
					if (data.state_ != InvestData.STATE_DEVELOP)
					{
						continue;
					}
					// Progress is capped at developTimeMax_, so the completion test below is an
					// equality check in practice.
					data.developTime_ = AppData.ClampMax(data.developTime_ + add, data.developTimeMax_);
					if (data.developTime_ >= data.developTimeMax_)
					{
						if (data.finishTime_ == -1)
						{
							// 夜やイベント進行中だったら完成を遅らせる
							if (apdat_.CheckNightTime() || apdat_.popupMessages_.Size() > 0)
							{
								// For investments with finishTime_ of −1, completion is deferred
								// at night or while popups are pending; stepping one second back
								// keeps the investment below the maximum so it is retried on the
								// next call.
								data.developTime_--;
								continue;
							}
						}
						// 通常出資
						if (data.type_ == InvestData.TYPE_NORMAL)
						{
							// Only normal-type investments are completed here; others stay in
							// develop state at the maximum.
							data.state_ = InvestData.STATE_COMPLETE;
							apdat_.AddPopupMessage(AppData.POPUP_ASSIST, LT("『<co=008000><0></co>』が完了", data.name_));
							if (data.finishTime_ == -1)
							{
								// キャラクターの登場を遅らせる
								apdat_.save_.ints[AppData.SAVEI_RIDE_TALK_CHARA] = data.inviteChara_ != -1 ? data.inviteChara_ : data.client_;
								// With finishTime_ of −1, the finish script is queued as a delayed
								// event for the invited character (or the client when there is
								// none); otherwise it runs immediately below.
								DelayEvent delayEvent = new DelayEvent(apdat_.GetDelayId(data.finishScript_), 0, 50, -1, apdat_.save_.ints[AppData.SAVEI_RIDE_TALK_CHARA], null, null);
								apdat_.delayEvents_.AddElement(delayEvent);
							}
							else
							{
								apdat_.save_.ints[AppData.SAVEI_RIDE_TALK_CHARA] = data.inviteChara_ != -1 ? data.inviteChara_ : data.client_;
								apdat_.ExecuteScript(data.finishScript_, true, null, null, 0);
							}
							// The reappear timer restarts only while reappearances remain.
							if (data.reAppearCountMax_ == -1 || data.reAppearCount_ < data.reAppearCountMax_)
							{
								data.reAppearTime_ = 0;
							}
						}
					}
				}
			}
			//========================================
			// 維持費・利益リセット
			//========================================
			if (oldMonth != apdat_.save_.ints[AppData.SAVEI_MONTH])
			{
				// Upkeep is charged and reported once per month change, and only when positive.
				int upkeep = apdat_.GetTotalUpkeep();
				if (upkeep > 0)
				{
					apdat_.SubMoney(upkeep);
					apdat_.AddReport(AppData.REPORTTYPE_OUT, AppData.REPORT_MAINTENANCE, upkeep);
					apdat_.AddPopupMessage(AppData.POPUP_ASSIST, LT("維持費が<0> ひかれました", YEN("円", upkeep)));
				}
				for (int i = 0; i < apdat_.chipModels_.Length; i++)
				{
					if (apdat_.chipModels_[i] == null)
					{
						continue;
					}
					ChipModel model = apdat_.chipModels_[i];
					// Last month's profit subtracts upkeep times the number of placed copies; e.g.
					// profit 5000, upkeep 1000, 3 placed gives 2000. Null model slots are skipped.
					model.lastMonthProfit_ = model.thisMonthProfit_ - model.upkeep_ * apdat_.map_.modelTable_[i].Size();
					model.thisMonthProfit_ = 0;
				}
				for (int i = 0; i < apdat_.map_.buildings_.Size(); i++)
				{
					Building building = (Building)apdat_.map_.buildings_.ElementAt(i);
					// The per-building figure uses that building's own upkeep.
					building.lastMonthProfit_ = building.thisMonthProfit_ - building.GetUpkeep();
					building.thisMonthProfit_ = 0;
				}
				//--------------------
				// 搬入
				//--------------------
				if (BitUtil.Check(apdat_.save_.ints[AppData.SAVEI_FLAG], AppData.FLAG_MERCHANT))
				{
					for (int i = 0; i < apdat_.itemData_.Length; i++)
					{
						ItemData data = apdat_.itemData_[i];
						// ●条件を満たしていない -> 自動的に仕入れが可能か予めチェック　OR　個数がまだ購入されていない
						if (!data.Check(ItemData.FLAG_AUTO_ARRIVAL) || data.state_ == ItemData.STATE_UNFINDED
						|| data.purchaseData_[ItemData.PURCHASE_NUM] == 0)
						{
							continue;
						}
						// The arrival speed shortens the interval, floored at 2; e.g. 5 − 4 clamps
						// to 2. The arrival max bonus widens the random stock range.
						int thisInterval = AppData.ClampMin(data.arrivalData_[ItemData.ARRIVAL_INTERVAL] - apdat_.save_.ints[AppData.SAVEI_ARRIVAL_SPEED], 2);
						int thisMax = data.arrivalData_[ItemData.ARRIVAL_MAX] + apdat_.save_.ints[AppData.SAVEI_ARRIVAL_MAX];
						data.arrivalMonth_++;
						// 捨てる
						if (data.arrivalMonth_ == data.arrivalData_[ItemData.ARRIVAL_THROW_INTERVAL] && data.saleNum_ > 0)
						{
							// Unsold stock is discarded only in the exact month that equals the
							// throw interval.
							data.saleNum_ = 0;
						}
						// 売り切れてから、搬入条件を満たしたときのみ売れ残りがない
						else if (data.arrivalMonth_ >= thisInterval && data.saleNum_ == 0)
						{
							// Restocking needs the interval reached and no stock left; difficulty
							// 0, 1 and 2 give 100%, 30% and 10% chances, and any other value gives
							// 0.
							int thisDifficulty = data.arrivalData_[ItemData.ARRIVAL_DIFFICULTY];
							int arrivalChance = 0;
							// かんたん
							if (thisDifficulty == 0)
							{
								arrivalChance = 100;
							}
							// ノーマル
							else if (thisDifficulty == 1)
							{
								arrivalChance = 30;
							}
							// むずかしい
							else if (thisDifficulty == 2)
							{
								arrivalChance = 10;
							}
							// 搬入
							if (AppData.Random(100) < arrivalChance)
							{
								int arrivalNum = 1;
								// At arrival max level 2 the base becomes 2 while the random range
								// shrinks by one, so the stock is base plus
								// AppData.Random(thisMax).
								if (apdat_.save_.ints[AppData.SAVEI_ARRIVAL_MAX] == 2)
								{
									arrivalNum++;
									thisMax--;
								}
								data.saleNum_ = arrivalNum + AppData.Random(thisMax);
								if (data.saleNum_ > 0)
								{
									// The month counter restarts only when stock is actually
									// placed on sale.
									data.arrivalMonth_ = 0;
								}
							}
						}
					}
				}
			}
			//========================================
			// 週初め
			//========================================
			if (oldWeek != apdat_.save_.ints[AppData.SAVEI_WEEK]
			|| (oldTime < 60 * 60 * 12 
			&& 60 * 60 * 12 <= apdat_.save_.ints[AppData.SAVEI_TIME]))
			{
				//--------------------
				// ●道路で迷っている人がまだいたら、メッセージ表示
				//--------------------
				Building[] buildings = apdat_.map_.GetMapChips(ChipModel.FLAG_ROAD_CHECK);
				// Runs on a week change or when the raw time passes noon. Buildings still under
				// construction are skipped.
				for (int i = 0; i < buildings.Length; i++)
				{
					// 建築？
					if (buildings[i].IsConstructing())
					{
						continue;
					}
					bool roadFound = false;
					ChipModel model = buildings[i].GetModel();
					for (int y = 0; y < model.sizeHeight_ && !roadFound; y++)
					{
						for (int x = 0; x < model.sizeWidth_ && !roadFound; x++)
						{
							// xi_ and yi_ mark the bottom-right tile of the footprint; e.g. a 2×2
							// building at (10,10) covers x 9–10 and y 9–10.
							int xPos = buildings[i].xi_ - (model.sizeWidth_ - 1) + x;
							int yPos = buildings[i].yi_ - (model.sizeHeight_ - 1) + y;
							for (int j = 0; j < AppData.DIRECT1.Length && !roadFound; j++)
							{
								int xPos2 = xPos + AppData.DIRECT1[j][0];
								int yPos2 = yPos + AppData.DIRECT1[j][1];
								// ●範囲外
								if (!apdat_.map_.CheckLot(xPos2, yPos2))
								{
									// CheckLot guards the mapchips_[y][x] lookup for neighbours
									// off the map edge.
									continue;
								}
								// ●道
								if (apdat_.map_.mapchips_[yPos2][xPos2].Check(ChipModel.FLAG_WALK))
								{
									roadFound = true;
								}
							}
						}
					}
					if (!roadFound)
					{
						// Buildings with no walkable tile next to any footprint tile get the
						// no-road speech bubble for 40 ticks, restarting from 0.
						buildings[i].fukidashiNo_ = AppData.FUKIDASHI_MICHIGANAI;
						buildings[i].fukidashiTimeMax_ = 40;
						buildings[i].fukidashiTime_ = 0;
					}
				}
			}
			//========================================
			// 樺子
			//========================================
			if (AppData.CHECK_IN_HOUR > oldHour && AppData.CHECK_IN_HOUR <= newHour)
			{
				// Check-in runs on the call where the hour passes CHECK_IN_HOUR.
				CheckIn();
			}
			if (apdat_.CheckNightTime())
			{
				// The lamp frame fades by one step per call within 0–40: upward at night, downward
				// by day.
				apdat_.save_.ints[AppData.SAVEI_LAMP_FRAME] = AppData.Clamp(apdat_.save_.ints[AppData.SAVEI_LAMP_FRAME] + 1, 0, 40);
			}
			else
			{
				apdat_.save_.ints[AppData.SAVEI_LAMP_FRAME] = AppData.Clamp(apdat_.save_.ints[AppData.SAVEI_LAMP_FRAME] - 1, 0, 40);
			}
			//========================================
			// 宿泊客日数
			//========================================
			if (oldHour != newHour && newHour == 0)
			{
				// Each guest's stay lengthens by one day on the call where the hour becomes 0.
				for (int i = 0; i < apdat_.humans_.Size(); i++)
				{
					Human human = (Human)apdat_.humans_.ElementAt(i);
					if (human.type_ == Human.TYPE_CUSTOMER)
					{
						human.lodgingDays_++;
					}
				}
			}

			// 夜になったら画像を更新
			if (apdat_.CheckNightTime(apdat_.GetTime()) != apdat_.CheckNightTime(apdat_.GetTime(oldWeek, oldTime)))
			{
				// The offscreen image is redrawn again when night state differs, using the final
				// time after all the blocks above have run.
				ResetOffscreen();
			}
		}
	}
}
