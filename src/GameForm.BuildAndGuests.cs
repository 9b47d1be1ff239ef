/*
 * Plans each day's lodging guests, spawns lodging guests and walk-by visitors on the map, and
 * enters the build, destroy, catch, lot-purchase and guide-room modes of the game form. CheckIn
 * turns investments, same-day bookings and reserved counts into int[] tasks indexed by the CTASK_*
 * constants and appends them to apdat_.customerTask_. AppearReserve turns one such task into a
 * Human queued at an entrance and tied to a room. BuildMode and DestructMode fill
 * buildPermissions_ with one flag per map cell, and GetBuildRoadList derives a straight run of
 * cells from buildRoadStartX_/Y_ and the cursor for the road price methods. Each mode entry resets
 * the shared focus_ and catch fields before the form runs in its new state.
 */
using System;
using java.lang;
using java.util;

using kairo.unity.form;
using kairo.unity.surface;
using kairo.unity.ui;
using kairo.unity.util;

using data;
using game;
using main;

namespace form {
	public partial class GameForm : MyFormBase {
		/// <summary>
		/// Order matters here: invited guests are collected first, then reserved counts are reduced
		/// to make room for invited guests and bookings, then invited, booked and regular tasks are
		/// appended to customerTask_ in that order. Only the regular section is time-sorted and
		/// then reordered to follow customerSlot_.
		/// </summary>
		private void CheckIn() {
			int booming = apdat_.save_.ints[AppData.SAVEI_LODGING_BOOM];
			// The year must be above 0, so the first year never counts. The stored month is
			// compared after adding 1.
			bool gw = 0 < apdat_.save_.ints[AppData.SAVEI_YEAR] &&
				apdat_.save_.ints[AppData.SAVEI_MONTH] + 1 == AppData.GW_MONTH;
			if (gw) {
				apdat_.ExecEvent(AppData.EVENT_GW, null, null);
				
				// Only this call's scheduling is forced into boom mode; SAVEI_LODGING_BOOM itself
				// is not written.
				booming = 1;
			}
			
			// reserveCustomerNum_ is read only after this call.
			apdat_.ResetReserve(gw);
			
			// 宿泊用固定客
			Vector taskv = new Vector();
			for (int i = 0; i < apdat_.investData_.Length; i++) {
				InvestData invest = apdat_.investData_[i];
				// An invite investment qualifies on its last development step: with
				// developTimeMax_ 5, a developTime_ of 4 or more matches. It is moved to
				// STATE_EXECUTE below, so later check-ins skip it.
				if (invest.type_ == InvestData.TYPE_INVITE &&
					invest.state_ == InvestData.STATE_DEVELOP &&
					invest.developTimeMax_ - 1 <= invest.developTime_) {
					// Fields not set here (WAIT, EVENT, BOOM) start at 0.
					int[] task = new int[AppData.CTASK_END];
					task[AppData.CTASK_CHARA] = invest.inviteChara_;
					task[AppData.CTASK_INVEST] = invest.id_;
					// Invited guests go to the front of taskv, and invitedTaskCount counts them. Later steps
					// rely on indices below invitedTaskCount being invited guests only.
					taskv.InsertElementAt(task, 0);
					
					invest.state_ = InvestData.STATE_EXECUTE;
				}
			}
			int invitedTaskCount = taskv.Size();
			
			// 当日予約客人数
			int rackN = 0;
			// Entries are comma separated with "&" fields: a first field of 1 marks a check-in
			// today, and the second field is read later as the character index.
			string[] racks = StringUtil.Split(apdat_.save_.strs[AppData.SAVES_LODGING], ",");
			for (int i = 0; i < racks.Length; i++) {
				string[] rack = StringUtil.Split(racks[i], "&");
				if (JInteger.ParseInt(rack[0]) == 1) {
					// 当日チェックイン予約者
					rackN++;
				}
			}
			
			// 施設投資宿泊客
			for (int i = taskv.Size() + rackN; i > 0; i--) {
				Vector enableV = new Vector();
				// Characters not occupying a customer slot (GetCustomerSlot returns -1) are
				// preferred; the fallback below allows any character that still has reserved
				// guests.
				for (int j = 0; j < apdat_.reserveCustomerNum_.Length; j++) {
					if (apdat_.reserveCustomerNum_[j] > 0 &&
						apdat_.GetCustomerSlot(j) == -1) {
						enableV.AddElement(new JInteger(j));
					}
				}
				
				if (enableV.Size() == 0) {
					// 接客範囲外にお客がいない場合
					for (int j = 0; j < apdat_.reserveCustomerNum_.Length; j++) {
						if (apdat_.reserveCustomerNum_[j] > 0) {
							enableV.AddElement(new JInteger(j));
						}
					}
				}
				if (enableV.Size() == 0) {
					break;
				}
				
				// The pick is uniform over eligible character indices, not weighted by how many
				// guests each has reserved.
				int idx = AppData.Random(enableV.Size());
				int charaNo = ((JInteger)enableV.ElementAt(idx)).IntValue();
				apdat_.reserveCustomerNum_[charaNo]--;
			}
			
			// Each remaining reserved count becomes that many regular tasks, with CTASK_INVEST -1
			// marking them as not invited.
			for (int i = 0; i < apdat_.reserveCustomerNum_.Length; i++) {
				if (apdat_.reserveCustomerNum_[i] <= 0) continue;
				
				for (int j = 0; j < apdat_.reserveCustomerNum_[i]; j++) {
					int[] task = new int[AppData.CTASK_END];
					task[AppData.CTASK_CHARA] = i;
					task[AppData.CTASK_INVEST] = -1;
					taskv.AddElement(task);
				}
			}
			// The day's total counts invited and regular tasks, plus each guest room whose
			// reserved customer still points back to that room.
			apdat_.save_.ints[AppData.SAVEI_DAY_LODGING_CUSTOMERS] = taskv.Size();
			foreach (Building mapChip in apdat_.map_.GetTypeMapChips(ChipModel.TYPE_GUEST_ROOM)) {
				if (mapChip.reserveCustomer_ != null && mapChip.reserveCustomer_.reserve_ == mapChip) {
					apdat_.save_.ints[AppData.SAVEI_DAY_LODGING_CUSTOMERS]++;
				}
			}
			
			// 投資客シャッフル
			for (int cnt = invitedTaskCount; cnt < taskv.Size(); cnt++) {
				int[] task = (int[])taskv.ElementAt(cnt);
				int swapIndex = invitedTaskCount + AppData.Random(taskv.Size() - invitedTaskCount);
				if (swapIndex == cnt) continue;
				taskv.SetElementAt(taskv.ElementAt(swapIndex), cnt);
				taskv.SetElementAt(task, swapIndex);
			}
			
			// Invited guests arrive first, 15 to 24 frames apart: for three, waits could be 0, 18
			// and 38.
			int waitOffset = 0;
			for (int cnt = 0; cnt < invitedTaskCount; cnt++) {
				int[] task = (int[])taskv.ElementAt(cnt);
				task[AppData.CTASK_WAIT] = waitOffset;
				apdat_.customerTask_.AddElement(task);
				waitOffset += (15 + AppData.Random(10));
			}
			// 投資客優先表示
			if (waitOffset != 0) waitOffset = 40;
			// taskv now holds only regular tasks.
			for (int cnt = 0; cnt < invitedTaskCount; cnt++) {
				taskv.RemoveElementAt(0);
			}
			
			// チェックインするお客人数と、チェックインからチェックアウトまでの時間
			int endTime = 12 * 60 * 60;
			endTime += taskv.Size() * (4 * 60 * 60) / 14;
			// Seconds left until endTime are converted to frames via ONE_DAY_WEEK / FRAME_TIME,
			// less the frames already taken by earlier guests.
			int waitAllFrame = (endTime - apdat_.GetTime()) * AppData.ONE_DAY_WEEK / AppData.FRAME_TIME - waitOffset;
			
			// 当日予約客
			if (StringEx.Length(apdat_.save_.strs[AppData.SAVES_LODGING]) > 0) {
				racks = StringUtil.Split(apdat_.save_.strs[AppData.SAVES_LODGING], ",");
				for (int i = 0; i < racks.Length; i++) {
					string[] rack = StringUtil.Split(racks[i], "&");
					int[] task = new int[AppData.CTASK_END];
					task[AppData.CTASK_CHARA] = JInteger.ParseInt(rack[1]);
					task[AppData.CTASK_EVENT] = 1;
					task[AppData.CTASK_INVEST] = -1;
					// Same-day bookings arrive 8 frames apart. waitOffset grows by the same step so
					// regular guests start after them.
					task[AppData.CTASK_WAIT] = i * 8;
					apdat_.customerTask_.AddElement(task);
					
					waitOffset += 8;
				}
			}
			// Sorting and slot reordering below start at this index, so invited and booked tasks
			// keep their order.
			int customerStartOffset = apdat_.customerTask_.Size();
			
			// Outside a boom the first regular guest arrives at waitOffset and the rest at random
			// times inside waitAllFrame. In a boom they come every 10 frames: with waitOffset 40,
			// at 40, 50, 60.
			for (int i = 0; i < taskv.Size(); i++) {
				int[] task = (int[])taskv.ElementAt(i);
				int time = waitOffset;
				
				// ブーム中であれば、初期客を除いて間隔を狭くする
				if (booming == 0) {
					if (i > 0) {
						time += AppData.Random(waitAllFrame);
					}
				}else {
					time += i * 10;
				}
				// Before the first check-in ever, every regular guest gets wait 0, overriding both
				// cases above.
				if (apdat_.save_.ints[AppData.SAVEI_CHECKIN_TIME_COUNT] == 0) {
					time = 0;
				}
				
				// お客の種類
				if (booming > 0) {
					task[AppData.CTASK_BOOM] = 1;
				}
				
				task[AppData.CTASK_WAIT] = time;
				apdat_.customerTask_.AddElement(task);
			}
			
			// 時間順ソート(バブルソート)
			for (int cnt = customerStartOffset; cnt < apdat_.customerTask_.Size() - 1; cnt++) {
				for (int cnt2 = apdat_.customerTask_.Size() - 1; cnt2 > cnt; cnt2--) {
					int[] n1 = (int[])apdat_.customerTask_.ElementAt(cnt2 - 1);
					int[] n2 = (int[])apdat_.customerTask_.ElementAt(cnt2);
					if (n1[AppData.CTASK_WAIT] > n2[AppData.CTASK_WAIT]) {
						apdat_.customerTask_.SetElementAt(n1, cnt2);
						apdat_.customerTask_.SetElementAt(n2, cnt2 - 1);
					}
				}
			}
			
			// キャラクターモデル順に並び替え
			int slotIndex = customerStartOffset;
			for (int i = 0; i < apdat_.customerSlot_.Length; i++) {
				int charaNo = apdat_.customerSlot_[i];
				if (charaNo == -1) continue;
				
				for (int j = slotIndex; j < apdat_.customerTask_.Size(); j++) {
					int[] task = (int[])apdat_.customerTask_.ElementAt(j);
					if (task[AppData.CTASK_CHARA] == charaNo) {
						if (j != slotIndex) {
							object displacedTask = apdat_.customerTask_.ElementAt(slotIndex);
							apdat_.customerTask_.SetElementAt(task, slotIndex);
							apdat_.customerTask_.SetElementAt(displacedTask, j);
						}
						
						slotIndex++;
						break;
					}
				}
			}
			
			// The count stays 0 only until the first check-in; the wait override above and
			// AppearReserve's start placement read it.
			apdat_.save_.ints[AppData.SAVEI_CHECKIN_TIME_COUNT] = AppData.ClampMax(apdat_.save_.ints[AppData.SAVEI_CHECKIN_TIME_COUNT] + 1, int.MaxValue);
			apdat_.save_.ints[AppData.SAVEI_RACK_ROOM] = 0;
		}
		
		/// <summary>
		/// seb_ below 100 indexes resChip_; 100 and above index resChipSeason_ by seb_ % 100, so
		/// 105 reads seasonal entry 5. GetChipResource makes the same split.
		/// </summary>
		public Seb GetChipSeb(ChipModel model) {
			Seb seb = null;
			if (model.seb_ < 100) {
				seb = apdat_.resChip_.seb[model.seb_];
			}else {
				seb = apdat_.resChipSeason_.seb[model.seb_ % 100];
			}
			return seb;
		}
		
		public ResourceManager GetChipResource(ChipModel model) {
			if (model.seb_ < 100) return apdat_.resChip_;
			return apdat_.resChipSeason_;
		}
		
		public bool BuildMode(int no) {
			ChipModel bModel = apdat_.chipModels_[no];
			
			// A road start of -1 means no start cell is chosen yet, so GetBuildRoadList returns
			// nothing.
			buildNo_ = no;
			buildRoadStartX_ = -1;
			buildRoadStartY_ = -1;
			if (BitUtil.Check(bModel.flag_, ChipModel.FLAG_CONTINUE)) {
				ChangeState(STATE_BUILD_ROAD);
			}else {
				ChangeState(STATE_BUILD);
			}
			if (bModel.id_ == AppData.CHIP_BATH_FEMALE ||
				bModel.id_ == AppData.CHIP_BATH_MALE ||
				bModel.id_ == AppData.CHIP_BATH_FEMALE_H ||
				bModel.id_ == AppData.CHIP_BATH_MALE_H) {
				// The second label is looked up by state_, so this call must come after
				// ChangeState above.
				SetSoftLabel(AppData.softLabels_[AppData.SOFT_ROTATE], AppData.softLabels_[softLabels_[state_][1]], null, null);
			}
			
			// Rows come first, [y][x], so IsBuildPossible receives (j, i) as (x, y).
			buildPermissions_ = JTool.MakeArray<bool[][]>(new int[] {
				apdat_.map_.GetHeightNum(), apdat_.map_.GetWidthNum()
			});
			for (int i = 0; i < buildPermissions_.Length; i++) {
				for (int j = 0; j < buildPermissions_[i].Length; j++) {
					buildPermissions_[i][j] = IsBuildPossible(buildNo_, j, i);
				}
			}
			constructBlinkWait_ = 0;
			
			focus_ = null;
			trackingFocus_ = false;
			catchHuman_ = null;
			buildTouchFrame_ = 0;
			isBuildTrack_ = false;
			
			return true;
		}
		
		/// <summary>
		/// A cell is removable only inside the lot, with a model flagged FLAG_DESTRUCT and, if a
		/// removal term script is set, with that script passing. Every other cell, including cells
		/// without a model, stays false.
		/// </summary>
		public bool DestructMode() {
			ChangeState(STATE_DESTRUCT);
			buildRoadStartX_ = -1;
			buildRoadStartY_ = -1;
			
			buildPermissions_ = JTool.MakeArray<bool[][]>(new int[] {
				apdat_.map_.GetHeightNum(), apdat_.map_.GetWidthNum()
			});
			for (int i = 0; i < buildPermissions_.Length; i++) {
				for (int j = 0; j < buildPermissions_[i].Length; j++) {
					MapChip mapChip = apdat_.map_.mapchips_[i][j];
					// A cell covered by a structure building is judged by that building's model,
					// so all its cells share one result.
					ChipModel cm = mapChip.GetModel();
					if (mapChip.GetStructBuilding() != null)
						cm = mapChip.GetStructBuilding().GetModel();
					
					buildPermissions_[i][j] = false;
					if (!apdat_.map_.CheckLot(j, i)) continue;
					
					if (cm != null) {
						buildPermissions_[i][j] = BitUtil.Check(cm.flag_, ChipModel.FLAG_DESTRUCT);
					}
					if (buildPermissions_[i][j] && cm.removalTermScript_.Length > 0) {
						buildPermissions_[i][j] = apdat_.CheckTermScript(cm.removalTermScript_);
					}
				}
			}
			
			focus_ = null;
			trackingFocus_ = false;
			catchHuman_ = null;
			buildTouchFrame_ = 0;
			isBuildTrack_ = false;
			
			return true;
		}
		
		/// <summary>
		/// (xi, yi) is the bottom-right anchor of the structure_ grid: part (i, j) lands at xi -
		/// (columns - 1) + j, yi - (rows - 1) + i, and each part's footprint extends up and left
		/// from there. Example: a 2x2 structure at (10, 10) checks (9, 9), (10, 9), (9, 10) and
		/// (10, 10). Every footprint cell must be in the lot, have a model, not already hold this
		/// model, pass any removal script, and sit on a ground the part allows.
		/// </summary>
		public bool IsBuildPossible(int id, int xi, int yi) {
			MapChip[][] mapchips = apdat_.map_.mapchips_;
			ChipModel bcm = apdat_.chipModels_[id];
			
			// 敷地取得
			for (int i = 0; i < bcm.structure_.Length; i++) {
				for (int j = 0; j < bcm.structure_[i].Length; j++) {
					int xi2 = xi - (bcm.structure_[i].Length - 1) + j;
					int yi2 = yi - (bcm.structure_.Length - 1) + i;
					ChipModel model = apdat_.chipModels_[bcm.structure_[i][j]];
					
					// 必要敷地判定
					for (int y = 0; y < model.sizeHeight_; y++) {
						for (int x = 0; x < model.sizeWidth_; x++) {
							int xi3 = xi2 - x;
							int yi3 = yi2 - y;
							if (!apdat_.map_.CheckLot(xi3, yi3)) {
								return false;
							}
							
							MapChip mapChip = mapchips[yi3][xi3];
							ChipModel cm = mapChip.GetModel();
							if (cm == null) {
								return false;
							}
							
							int viewId = cm.id_;
							if (viewId == bcm.id_) {
								return false;
							}
							
							if (cm.removalTermScript_.Length > 0 &&
								!apdat_.CheckTermScript(cm.removalTermScript_)) {
								return false;
							}
							
							// A road cell is judged by the ground under it: the first entry of
							// underStack_, or CHIP_GROUND when the stack is empty.
							if (cm.Check(ChipModel.FLAG_ROAD)) {
								int groundId = AppData.CHIP_GROUND;
								if (mapChip.underStack_.Size() > 0) {
									groundId = ((short[])mapChip.underStack_.FirstElement())[0];
								}
								viewId = groundId;
							}
							
							if (AppData.SearchInteger(model.buildGrounds_, viewId) == -1) {
								return false;
							}
						}
					}
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Both cell lookups return arrays reused on every call, so a kept result is overwritten by
		/// the next call.
		/// </summary>
		private int[] GetCurCellLocation() {
			int[] r = GetCellLocation(apdat_.save_.ints[AppData.SAVEI_CURSOR_X], apdat_.save_.ints[AppData.SAVEI_CURSOR_Y]);
			getCurCellLocation_tmp[0] = r[0];
			getCurCellLocation_tmp[1] = r[1];
			return getCurCellLocation_tmp;
		}
		
		private int[] GetCellLocation(int x, int y) {
			int[] location = apdat_.GetCellLocation(x, y);
			
			int lx = location[0], ly = location[1];
			// The screen point is re-projected with each CHECK neighbour's tile height added to y;
			// the first neighbour whose height moves the hit to another cell decides the result.
			// Neighbours outside the lot are skipped.
			for (int i = 0; i < CHECK.Length; i++) {
				int mx = lx + CHECK[i][0];
				int my = ly + CHECK[i][1];
				if (!apdat_.map_.CheckLot(mx, my)) {
					continue;
				}
				
				int height = apdat_.map_.mapchips_[my][mx].GetHeight();
				location = apdat_.GetCellLocation(x, y + height);
				if (location[0] != lx || location[1] != ly) {
					lx = location[0];
					ly = location[1];
					break;
				}
			}
			getCellLocation_tmp[0] = lx;
			getCellLocation_tmp[1] = ly;
			return getCellLocation_tmp;
		}
		
		/// <summary>
		/// The box between start and cursor collapses to one straight run along its longer side,
		/// through the start's row or column; ties run vertically. Example: start (2, 3), cursor
		/// (7, 5) gives row 3, x 2 to 7, direct 4, six cells. Each entry is {x, y, direct}, and
		/// cells off the map or without a model are left out.
		/// </summary>
		public Vector GetBuildRoadList() {
			int[] cursor = GetCurCellLocation();
			
			Vector vec = new Vector();
			if (buildRoadStartX_ != -1) {
				int xi1 = AppData.Min(buildRoadStartX_, cursor[0]);
				int yi1 = AppData.Min(buildRoadStartY_, cursor[1]);
				int xi2 = AppData.Max(buildRoadStartX_, cursor[0]);
				int yi2 = AppData.Max(buildRoadStartY_, cursor[1]);
				int direct = 0;
				
				if ((xi2 - xi1) > (yi2 - yi1)) {
					yi2 = yi1 = buildRoadStartY_;
					direct = 4;
				}else {
					xi2 = xi1 = buildRoadStartX_;
					direct = 0;
				}
				for (int yi = yi1; yi <= yi2; yi++) {
					for (int xi = xi1; xi <= xi2; xi++) {
						if (xi >= 0 && xi < apdat_.map_.GetWidthNum() &&
							yi >= 0 && yi < apdat_.map_.GetHeightNum()) {
							MapChip mapChip = apdat_.map_.mapchips_[yi][xi];
							ChipModel cm = mapChip.GetModel();
							if (cm != null) {
								vec.AddElement(new int[] { mapChip.xi_, mapChip.yi_, direct });
							}
						}
					}
				}
			}
			
			return vec;
		}
		
		/// <summary>
		/// Cells where the model can't be built add nothing, so the price covers only buildable
		/// cells of the run.
		/// </summary>
		public int GetBuildRoadPrice(int modelNo) {
			Vector cells = GetBuildRoadList();
			
			int price = 0;
			for (int j = 0; j < cells.Size(); j++) {
				int[] cell = (int[])cells.ElementAt(j);
				
				MapChip mapChip = apdat_.map_.mapchips_[cell[1]][cell[0]];
				if (IsBuildPossible(apdat_.chipModels_[modelNo].id_, mapChip.xi_, mapChip.yi_)) {
					price += apdat_.chipModels_[modelNo].price_;
				}
			}
			
			return price;
		}
		
		/// <summary>
		/// Only cells whose current model id equals modelNo add their destruction cost.
		/// </summary>
		public int GetDestructRoadPrice(int modelNo) {
			Vector cells = GetBuildRoadList();
			
			int price = 0;
			for (int j = 0; j < cells.Size(); j++) {
				int[] cell = (int[])cells.ElementAt(j);
				
				MapChip mapChip = apdat_.map_.mapchips_[cell[1]][cell[0]];
				if (mapChip.GetModelId() == modelNo) {
					price += mapChip.GetDestructCost();
				}
			}
			
			return price;
		}
		
		public void BuildBefore() {
		}
		
		/// <summary>
		/// The new_ mark on the chosen model is cleared only after building, never after
		/// destroying.
		/// </summary>
		public void BuildAfter() {
			if (state_ != STATE_DESTRUCT &&
				buildNo_ != -1 && apdat_.chipModels_[buildNo_].new_) {
				apdat_.chipModels_[buildNo_].new_ = false;
			}
		}
		
		/// <summary>
		/// Starting a catch on a human focuses and tracks it; the map chip version below clears
		/// focus and turns tracking off. Both record the cursor where the catch began.
		/// </summary>
		public void StartCatch(Human human) {
			focus_ = human;
			catchHuman_ = human;
			catchMapChip_ = null;
			catchFrame_ = 0;
			catchStartCursorX_ = apdat_.save_.ints[AppData.SAVEI_CURSOR_X];
			catchStartCursorY_ = apdat_.save_.ints[AppData.SAVEI_CURSOR_Y];
			ChangeState(STATE_CATCH);
			trackingFocus_ = true;
		}
		
		public void StartCatch(MapChip mc) {
			focus_ = null;
			catchHuman_ = null;
			catchMapChip_ = mc;
			catchFrame_ = 0;
			catchStartCursorX_ = apdat_.save_.ints[AppData.SAVEI_CURSOR_X];
			catchStartCursorY_ = apdat_.save_.ints[AppData.SAVEI_CURSOR_Y];
			ChangeState(STATE_CATCH);
			trackingFocus_ = false;
		}
		
		/// <summary>
		/// Unlike StartCatch, catchMapChip_ is not reset here.
		/// </summary>
		public void PurchaseLot(int w, int h) {
			focus_ = null;
			catchHuman_ = null;
			catchFrame_ = 0;
			catchStartCursorX_ = apdat_.save_.ints[AppData.SAVEI_CURSOR_X];
			catchStartCursorY_ = apdat_.save_.ints[AppData.SAVEI_CURSOR_Y];
			ChangeState(STATE_PURCHASE_LOT);
			trackingFocus_ = false;
			sceneMode_ = true;
			purchaseLotWidth_ = w;
			purchaseLotHeight_ = h;
			
			formMan_.MoveToTop(this);
		}
		
		public Human AppearReserve(int[] task) {
			return AppearReserve(task, null);
		}
		
		/// <summary>
		/// Rooms are matched by cell coordinates, not by reference, and only entrances with at
		/// least one linked appear point count.
		/// </summary>
		public bool CheckLinkRoomEntrance(Building[] entrancies, MapChip room) {
			bool hit = false;
			for (int i = 0; i < entrancies.Length; i++) {
				if (entrancies[i].linkAppears_.Length == 0) continue;
				
				for (int j = 0; j < entrancies[i].linkRooms_.Length; j++) {
					MapChip mapChip = entrancies[i].linkRooms_[j];
					if (mapChip.xi_ == room.xi_ && mapChip.yi_ == room.yi_) {
						hit = true;
						break;
					}
				}
			}
			return hit;
		}
		
		/// <summary>
		/// Entrance links are refreshed first so the link and distance arrays read below are
		/// current. Booked tasks (CTASK_EVENT 1) start at appearPoints_[1][0]; all others choose a
		/// room, then an entrance, then a start point.
		/// </summary>
		public Human AppearReserve(int[] task, MapChip room) {
			apdat_.map_.UpdateEntranceLinkFlush();
			
			Building[] entrancies = apdat_.map_.GetTypeMapChips(ChipModel.TYPE_ENTRANCE);
			
			Character charaModel = apdat_.characters_[task[AppData.CTASK_CHARA]];
			int x = 0, y = 0;
			Human customer = new Human(Human.TYPE_CUSTOMER, charaModel.id_);
			
			Building linkEntrance = null;
			if (task[AppData.CTASK_EVENT] == 1) {
				int[][][] pts = apdat_.map_.appearPoints_;
				x = pts[1][0][0];
				y = pts[1][0][1];
				
				int minAppearDist = int.MaxValue;
				Building nearestEntrance = null;
				// The entrance with the shortest link distance to that exact appear point wins.
				for (int i = 0; i < entrancies.Length; i++) {
					Building entrance = entrancies[i];
					for (int j = 0; j < entrance.linkAppears_.Length; j++) {
						if (entrance.linkAppears_[j].xi_ == x &&
							entrance.linkAppears_[j].yi_ == y &&
							entrance.linkAppearsDist_[j] < minAppearDist) {
							minAppearDist = entrance.linkAppearsDist_[j];
							nearestEntrance = entrance;
						}
					}
				}
				linkEntrance = nearestEntrance;
				// With no such entrance the guest walks to appearPoints_[0][0] and is removed;
				// linkEntrance stays null, so no queue is set, but the Human is still added and
				// returned.
				if (linkEntrance == null) {
					customer.AddCommandMove(apdat_.GetCellCenter(pts[0][0][0], pts[0][0][1]), 0);
					customer.AddCommandRemove();
				}
			}else {
				Building highGuestRoom = null;
				int highGuestRoomPopularity = -1;
				Building highEmptyGuestRoom = null;
				int highEmptyGuestRoomPopularity = -1;
				Building[] guestrooms = apdat_.map_.GetTypeMapChips(ChipModel.TYPE_GUEST_ROOM);
				
				// Rooms unreachable from a linked entrance are skipped, and popularity is read for
				// the character's customerZone_. A requested room scores int.MaxValue and wins.
				// Without one, invite rooms already holding their invited guest are skipped; with
				// one, every other invite room is skipped. Ties keep the earlier room.
				for (int i = 0; i < guestrooms.Length; i++) {
					Building room2 = guestrooms[i];
					if (!CheckLinkRoomEntrance(entrancies, apdat_.map_.mapchips_[room2.yi_][room2.xi_])) {
						continue;
					}
					
					int ppl = guestrooms[i].popularity_[charaModel.customerZone_];
					
					if (room != null && room.xi_ == room2.xi_ && room.yi_ == room2.yi_) {
						ppl = int.MaxValue;
					}else {
						if (room == null && room2.inviteInvestId_ != -1 && room2.reserveCustomer_ != null && room2.reserveCustomer_.inviteInvest_ == room2.inviteInvestId_) {
							continue;
						}
						if (room != null && room2.inviteInvestId_ != -1 && (room.xi_ != room2.xi_ || room.yi_ != room2.yi_)) {
							continue;
						}
					}
					
					if (ppl > highGuestRoomPopularity) {
						highGuestRoomPopularity = ppl;
						highGuestRoom = guestrooms[i];
					}
					if (ppl > highEmptyGuestRoomPopularity && guestrooms[i].reserveCustomer_ == null) {
						highEmptyGuestRoomPopularity = ppl;
						highEmptyGuestRoom = guestrooms[i];
					}
				}
				Building targetRoom = null;
				if (highEmptyGuestRoom != null) {
					targetRoom = highEmptyGuestRoom;
				}else {
					targetRoom = highGuestRoom;
				}
				// An empty room is preferred; if only an occupied room is found, the guest goes
				// without reserving it.
				if (targetRoom != null && targetRoom.reserveCustomer_ == null) {
					customer.reserve_ = targetRoom;
					targetRoom.reserveCustomer_ = customer;
				}
				
				Building bestEntrance = null;
				int bestEntranceCost = int.MaxValue;
				// Cost = distance to the room + shortest distance to any appear point + 2 per
				// customer queued there: 12 + 5 + 3 * 2 = 23.
				if (targetRoom != null) {
					for (int j = 0; j < entrancies.Length; j++) {
						Building entrance = entrancies[j];
						if (entrance.linkAppears_.Length == 0) continue;
						
						// 空き状態の玄関から客室に通じているかチェック
						int roomIdx = -1;
						for (int k = 0; k < entrance.linkRooms_.Length; k++) {
							MapChip rm = entrance.linkRooms_[k];
							if (rm.xi_ == targetRoom.xi_ && rm.yi_ == targetRoom.yi_) {
								roomIdx = k;
								break;
							}
						}
						if (roomIdx == -1) continue;
						
						// 一番近い玄関から併設外へ
						int nearestAppearDist = int.MaxValue;
						for (int i = 0; i < entrance.linkAppearsDist_.Length; i++) {
							if (entrance.linkAppearsDist_[i] < nearestAppearDist) {
								nearestAppearDist = entrance.linkAppearsDist_[i];
							}
						}
						
						int len = entrance.linkRoomsDist_[roomIdx] + nearestAppearDist + apdat_.GetQueueNum(entrance.xi_, entrance.yi_, Human.TYPE_CUSTOMER) * 2;
						if (len < bestEntranceCost) {
							bestEntranceCost = len;
							bestEntrance = entrance;
						}
					}
				}else {
					// With no room available, any entrance that has appear links is chosen at
					// random.
					Vector nullRooms = new Vector();
					for (int i = 0; i < entrancies.Length; i++) {
						if (entrancies[i].linkAppears_.Length > 0) {
							nullRooms.AddElement(entrancies[i]);
						}
					}
					if (nullRooms.Size() > 0) {
						int rni = AppData.Random(nullRooms.Size());
						bestEntrance = (Building)nullRooms.ElementAt(rni);
					}
				}
				
				// No entrance means no Human is added, and null is returned.
				if (bestEntrance == null) return null;
				
				linkEntrance = bestEntrance;
				
				// Outside a boom the guest starts at the entrance's nearest appear point; boom
				// guests start at appearPoints_[1][1].
				if (task[AppData.CTASK_BOOM] == 0) {
					int minAppearDist = int.MaxValue;
					MapChip mc = null;
					for (int i = 0; i < bestEntrance.linkAppearsDist_.Length; i++) {
						if (bestEntrance.linkAppearsDist_[i] < minAppearDist) {
							minAppearDist = bestEntrance.linkAppearsDist_[i];
							mc = bestEntrance.linkAppears_[i];
						}
					}
					x = mc.xi_;
					y = mc.yi_;
				}else {
					x = apdat_.map_.appearPoints_[1][1][0];
					y = apdat_.map_.appearPoints_[1][1][1];
				}
				
				// During the first check-ins, with more than one task queued, the start row
				// becomes appearPoints_[0][0]'s row and x shifts from the first entrance: 3 left
				// with 3 tasks, 4 right with 2.
				if (apdat_.save_.ints[AppData.SAVEI_CHECKIN_TIME_COUNT] <= 1 &&
					apdat_.customerTask_.Size() > 1) {
					Building[] customerEntrance = apdat_.map_.GetTypeMapChips(ChipModel.TYPE_ENTRANCE);
					if (apdat_.customerTask_.Size() == 3) {
						x = customerEntrance[0].xi_ - 3;
					}
					if (apdat_.customerTask_.Size() == 2) {
						x = customerEntrance[0].xi_ + 4;
					}
					y = apdat_.map_.appearPoints_[0][0][1];
				}
			}
			
			customer.x_ = apdat_.GetIsometricX(x, y) + Map.STEP_X;
			customer.y_ = apdat_.GetIsometricY(x, y) + Map.STEP_Y;
			customer.lodgingDaysMax_ = 1;
			customer.flag_ |= Human.FLAG_ENTRANCE;
			
			if (task[AppData.CTASK_INVEST] != -1) {
				customer.inviteInvest_ = task[AppData.CTASK_INVEST];
			}
			
			// 当日出発にする
			customer.ChangeState(Human.STATE_NORMAL);
			
			// 行動時間
			int timeJitter = 3600;
			// Young guests shift times one hour later; every other age adds nothing. Random(3600)
			// - 1800 spreads each time over -1800 to +1799 seconds, so a young guest's bedtime
			// falls within half an hour of 24 * 3600.
			int ageHourOffset = 0;
			if (charaModel.age_ == Character.AGE_YOUNG) {
				ageHourOffset = 1;
			}else if (charaModel.age_ == Character.AGE_MIDDLE) {
				ageHourOffset = 0;
			}
			customer.bedtime_ = (23 + ageHourOffset) * 60 * 60 + AppData.Random(timeJitter) - timeJitter / 2;
			customer.returnTime_ = (AppData.CHECK_OUT_HOUR + ageHourOffset) * 60 * 60 + AppData.Random(timeJitter) - timeJitter / 2;
			customer.wakeupTime_ = customer.returnTime_;
			
			// Only guests with an entrance are queued at the lobby.
			if (linkEntrance != null) {
				if (task[AppData.CTASK_BOOM] == 1) {
					customer.flag_ |= Human.FLAG_RUN;
				}
				customer.SetQueue(Human.QUEUETYPE_LOBBY_IN, linkEntrance.xi_, linkEntrance.yi_, -1);
			}
			
			apdat_.humans_.AddElement(customer);
			
			return customer;
		}
		
		/// <summary>
		/// Picks a walk-by visitor weighted by popularity and sends them between two sidewalk
		/// areas. Characters are skipped if not normal customers, unfound, of zero popularity, or
		/// group customers. Characters in a customer slot get half weight, at least 1: popularity 7
		/// gives 3, popularity 1 stays 1.
		/// </summary>
		public bool AppearSameDayCustomer() {
			// ランダムでキャラクタを一人選ぶ
			if (appearSameDayCustomer_tmp == null) appearSameDayCustomer_tmp = new int[apdat_.characters_.Length];
			
			int totalWeight = 0;
			for (int i = 0; i < appearSameDayCustomer_tmp.Length; i++) {
				appearSameDayCustomer_tmp[i] = 0;
				
				Character ch = apdat_.characters_[i];
				if (!ch.CheckNormalCustomer() || ch.state_ == Character.STATE_UNFINDED) continue;
				if (ch.popularity_ == 0) continue;
				
				// グループは来ない
				if (ch.CheckGroupCustomer()) continue;
				
				bool reserved = false;
				for (int j = 0; j < apdat_.customerSlot_.Length; j++) {
					if (apdat_.customerSlot_[j] == i) {
						reserved = true;
					}
				}
				
				appearSameDayCustomer_tmp[i] = ch.popularity_;
				if (reserved) {
					appearSameDayCustomer_tmp[i] = AppData.ClampMin(appearSameDayCustomer_tmp[i] / 2, 1);
				}
				
				totalWeight += appearSameDayCustomer_tmp[i];
			}
			// With no one to pick, no guest comes.
			if (totalWeight == 0) return false;
			
			// Weighted random pick: for idx in [0, totalWeight), the first character whose running total
			// passes idx is chosen.
			int idx = AppData.Random(totalWeight);
			// Example: weights [3, 0, 5] give a total of 8; idx 0 to 2 picks character 0 and idx 3
			// to 7 picks character 2.
			totalWeight = 0;
			for (int i = 0; i < appearSameDayCustomer_tmp.Length; i++) {
				totalWeight += appearSameDayCustomer_tmp[i];
				if (idx < totalWeight) {
					idx = i;
					break;
				}
			}
			
			Character charaModel = apdat_.characters_[idx];
			
			// お客人生成
			Human customer = new Human(Human.TYPE_CUSTOMER, charaModel.id_);
			int[][][] pts = apdat_.map_.appearPoints_;
			int startAreaIdx = AppData.Random(pts.Length);
			int startPointIdx = AppData.Random(pts[startAreaIdx].Length);
			// The end area always differs from the start: with 4 areas and start 1, it is 2, 3 or
			// 0.
			int endAreaIdx = (startAreaIdx + 1 + AppData.Random(pts.Length - 1)) % pts.Length;
			int endPointIdx = AppData.Random(pts[endAreaIdx].Length);
			int x = pts[startAreaIdx][startPointIdx][0];
			int y = pts[startAreaIdx][startPointIdx][1];
			
			// ランダムで上下に外れた位置に出現
			int off = AppData.Random(10) - 5;
			int[] center = apdat_.GetCellCenter(x, y,
				off * ((Map.SIDEWALK_DIRECT[startAreaIdx][0] + 1) % 2),
				off * ((Map.SIDEWALK_DIRECT[startAreaIdx][1] + 1) % 2));
			customer.x_ = center[0];
			customer.y_ = center[1];
			// lodgingDaysMax_ 0 marks a visitor who does not stay the night.
			customer.lodgingDaysMax_ = 0;
			
			// 到着時に消えるように
			customer.ChangeState(Human.STATE_NORMAL);
			
			// 利用施設種類にランダムで何割かは希望を持っていることに
			for (int i = 0; i < customer.interests_.Length; i++) {
				// Facilities flagged for lodging customers are always cleared; each non-bath
				// facility is also cleared with a 1 in 2 chance.
				ChipModel chipModel = apdat_.chipModels_[Character.interestsFacilitys_[i]];
				if (chipModel.Check(ChipModel.FLAG_LODGING_CUSTOMER)) {
					customer.interests_[i] = -1;
				}
				if (chipModel.type_ != ChipModel.TYPE_BATH) {
					if (AppData.Random(2) == 0)
						customer.interests_[i] = -1;
				}
			}
			
			// 帰宅時間
			int retOff = 3600;
			// Return time falls within the hour after NIGHT_HOUR.
			customer.returnTime_ = AppData.NIGHT_HOUR * 60 * 60 + AppData.Random(retOff);
			
			// 移動命令
			int distMap = pts[endAreaIdx][endPointIdx][1] - pts[startAreaIdx][startPointIdx][1];
			if (-1 <= distMap && distMap <= 1) {
				if (distMap != 0) {
					endPointIdx = (endPointIdx + 1) % pts[endAreaIdx].Length;
				}
				x = pts[endAreaIdx][endPointIdx][0];
				y = pts[endAreaIdx][endPointIdx][1];
				center = apdat_.GetCellCenter(x, y,
					off * ((Map.SIDEWALK_DIRECT[endAreaIdx][0] + 1) % 2),
					off * ((Map.SIDEWALK_DIRECT[endAreaIdx][1] + 1) % 2));
				customer.AddCommandMove(center, 0);
			}else {
				bool upDown = pts[startAreaIdx][startPointIdx][1] > pts[endAreaIdx][endPointIdx][1];
				x = pts[endAreaIdx][endPointIdx][0];
				y = pts[endAreaIdx][endPointIdx][1];
				center = apdat_.GetCellCenter(x, y,
					off * ((Map.SIDEWALK_DIRECT[endAreaIdx][0] + 1) % 2),
					off * ((Map.SIDEWALK_DIRECT[endAreaIdx][1] + 1) % 2));
				customer.AddCommandMoveStep(center[0], center[1], 0, upDown);
			}
			
			// 消える命令
			customer.AddCommandRemove();
			
			apdat_.humans_.AddElement(customer);
			
			return true;
		}
		
		public void GuideRoomMode(InvestData invest) {
			inviteInvest_ = invest;
			
			Character ch = apdat_.characters_[invest.inviteChara_];
			// The player's saved name and the character name are passed joined by a tab.
			apdat_.ExecEvent(AppData.EVENT_GUIDE_ROOM, apdat_.save_.strs[AppData.SAVES_NAME] + "\t" + ch.name_, null);
			
			apdat_.AddPopupMessage(AppData.POPUP_ASSIST, "客室を選んでください", 100, 10, AppData.POPLENGTH * 2, 0);
			
			ChangeState(STATE_GUIDE_ROOM);
		}
		
		public override int GetTouchValue(int type, int index) {
			return base.GetTouchValue(type, index);
		}
		
		public override void SetTouchValue(int type, int value) {
			base.SetTouchValue(type, value);
		}
		
		/// <summary>
		/// Touches from component 17 go to the camera handler and return false; every other touch
		/// returns true.
		/// </summary>
		public override bool OnTouchEvent(TouchEvent e) {
			if (e.component.id == 17) {
				OnTouchCamera(e.type, e.component.value, e);
				return false;
			}
			return true;
		}
	}
}
