/*
 * Draws the sub-window's building-information, item-use and notes screens, choosing the content
 * from `type_` and, within the info screen, from the entry of `buildInfoPages_` selected by
 * `page_`. Each branch first calls `DrawWindow` and places every later element relative to the box
 * edges in the array it returns. Most content comes from fields the caller fills before drawing:
 * `chipModel_`, `mapchip_`, `list1_`, `list2_`, `list3_`, `ary1_`, `ary2_`, `item_` and
 * `textAry_`. The item-use screen also reads `frame_` as an animation clock, so the step counts
 * checked here fix when each icon, number roll and message appears.
 */
using System;

using kairo.unity.ui;
using kairo.unity.graph;    // Graph
using kairo.unity.surface;  // TouchOption
using surface;              // GameView
using java.lang;
using game;
using data;
using main;

namespace form {
	public partial class SubForm : MyFormBase {
		private void DrawBuildInfoAndNotes(Graphics g) {
			if (type_ == TYPE_BUILD_INFO) {

				//--------------------------------
				// 施設情報
				//--------------------------------

				int upkeep = chipModel_.upkeep_;
				// `visit` selects the extra popularity and charge rows and the arrow flags that
				// let the user page through `buildInfoPages_`.
				bool visit = chipModel_.Check(ChipModel.FLAG_VISIT);

				Building building = null;
				if (mapchip_ != null) {
					// `building` stays null when there is no map chip, which is the case for
					// model-only info. The later bonus sums check it before use.
					building = mapchip_.GetBuilding(true);
				}

				int flag = WNDFLAG_BOX;
				string subject = LT("施設情報");
				if (visit) {
					flag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
					// The counter is one-based, so the first of three pages reads "1/3".
					subject += " " + (page_ + 1) + "/" + buildInfoPages_.Length;
				}
				// The returned array is read only through the `WNDRET_*` indices, which give the
				// box edges used for all layout below.
				int[] ret = DrawWindow(g, AppData.WINDOW1_WIDTH, AppData.WINDOW1_HEIGHT, subject, 8, 24, 21, 80, flag);
				int x = ret[WNDRET_BOX_LEFT] + 10;
				int y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

				int page = buildInfoPages_[page_];
				if (page == BUILDINFOPAGE_DEFAULT) {

					//--------------------------------
					// 施設基本情報
					//--------------------------------

					string str = chipModel_.name_;
					if (mapchip_ != null) {
						str = mapchip_.GetModelAndBuildingName();
					}
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
					g.DrawString(str, 120, y, 2);

					int x2 = x + 70;
					// Rows restart from the top of the box, so the name drawn at the header
					// position sits above this column.
					y = ret[WNDRET_BOX_TOP] + 7;

					y += 5;
					// `ysta` records where the text rows start. Comparing it with `y` later shows
					// whether any upkeep or visit rows were drawn.
					int ysta = y;
					if (upkeep > 0) {
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(LF("10,,+1"), "維持/月", x2, y);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(LF("10,,+1"), YEN("\\", upkeep), ret[WNDRET_BOX_RIGHT] - 10, y, 4);
						y += 16;
					}

					if (visit) {
						// 訪問施設の場合
						y += 8;

						int px = x2 + 34;
						// `sx` is the width of the table frame, running from just left of the
						// label column to the box's right margin.
						int sx = ret[WNDRET_BOX_RIGHT] - 10 - (x2 - 2) + 5;
						int sh = 16 * 3 + 1;

						g.SetColor(Graphics.GetColorOfRGB(206, 187, 153));
						g.DrawRect(x2 - 5, y + 12 + 1, sx - 1 + 2, 16);
						g.DrawRect(x2 - 5, y + 12 + 1 + 16, sx - 1 + 2, 16);

						// Two tall cells frame the popularity and charge columns across all three
						// data rows: `sh` is 3 rows of 16 plus 1.
						g.DrawRect(x2 + 32, y - 3, 31, sh - 1);
						g.DrawRect(x2 + 32 + 31, y - 3, sx - 67, sh - 1);

						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(LF("10,,+1"), "人気", px + 14, y, 2);
						// The charge heading is centred between the right end of the popularity
						// column and the box's right margin.
						g.DrawString(LF("10,,+1"), "料金", px + 28 + (ret[WNDRET_BOX_RIGHT] - 10 - (px + 28)) / 2 + 2, y, 2);
						y += 16;

						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(LF("10,,+1"), "基本", x2, y);
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(LF("10,,+1"), JString.ValueOf(chipModel_.satisfaction_), px + 28 - 2, y, 4);
						g.DrawString(LF("10,,+1"), YEN("\\", chipModel_.earnings_), ret[WNDRET_BOX_RIGHT] - 10, y, 4);
						y += 16;

						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(LF("10,,+1"), "ﾎﾞｰﾅｽ", x2, y);
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						// The bonus row adds the building's own bonus and its mood value to the
						// model bonus. For example, a model bonus of 2, a building bonus of 3 and
						// a mood satisfaction of 1 show 6.
						g.DrawString(LF("10,,+1"), JString.ValueOf(chipModel_.bonusSatisfaction_ + (building != null ? building.bonusSatisfaction_ + building.GetMoodSatisfaction() : 0)), px + 28 - 2, y, 4);
						g.DrawString(LF("10,,+1"), YEN("\\", chipModel_.bonusEarnings_ + (building != null ? building.bonusCharge_ + building.GetMoodCharge() : 0)), ret[WNDRET_BOX_RIGHT] - 10, y, 4);
						y += 20;

						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(LF("10,,+1"), "合計", x2, y);
						// The totals are base plus bonus. With a base of 10 and the bonus above,
						// the total shown is 16.
						int totalSatisfaction = chipModel_.satisfaction_ + chipModel_.bonusSatisfaction_;
						int totalEarnings = chipModel_.earnings_ + chipModel_.bonusEarnings_;
						if (mapchip_ != null) {
							totalSatisfaction += building.bonusSatisfaction_ + building.GetMoodSatisfaction();
							totalEarnings += building.bonusCharge_ + building.GetMoodCharge();
						}
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(LF("10,,+1"), JString.ValueOf(totalSatisfaction), px + 28 - 2, y, 4);
						g.DrawString(LF("10,,+1"), YEN("\\", totalEarnings), ret[WNDRET_BOX_RIGHT] - 10, y, 4);

						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(LF("10,,+1"), "景色", ret[WNDRET_BOX_LEFT] + 10, y);
						int mood = chipModel_.GetMood();
						// A placed building's own mood replaces the model's mood. A value of 0 is
						// shown as a dash instead of a number image.
						if (building != null) {
							mood = building.mood_;
						}
						if (mood == 0) {
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(LF("10,,+1"), "--", x2 - 13, y, 4);
						} else {
							apdat_.DrawNumImage(g, AppData.RESCOM_SEB_NUM21, JString.ValueOf(mood), x2 - 13, y, 0, 4);
						}
						y += 16;
						// ここまで訪問施設の場合
					}

					int modelX0 = x + 2;

					// If nothing was drawn in the text column, the model is centred in the box
					// with a full-width clip. Otherwise it is drawn in a 64-pixel strip to the
					// left of the text rows.
					if (ysta == y) {
						modelX0 = ret[WNDRET_BOX_LEFT] + (ret[WNDRET_BOX_RIGHT] - ret[WNDRET_BOX_LEFT]) / 2 - Map.SIZE_W / 2;
						int kesu = 0;
						// For a non-visit model with mood, the clip is 18 pixels shorter and the
						// model is raised by the same amount, which leaves room for the mood line
						// drawn near the box bottom.
						if (chipModel_.GetMood() > 0 && !visit) {
							kesu = 18;
						}
						g.SetClip(0, ysta - 7, 240, 81 - kesu);
						ysta -= kesu;
					} else {
						g.SetClip(x - 2, ysta - 5 - 2, 64, 81);
					}

					y = ysta - 5 + 12;

					// `w` and `h` are footprint sizes minus one. `(w - h) * STEP_X / 2` moves the
					// drawing sideways so that non-square footprints stay centred. A 2×1 model
					// (`w`=1, `h`=0) shifts right by half a step.
					int w = chipModel_.GetWidthNum() - 1;
					int h = chipModel_.GetHeightNum() - 1;
					// Negative model frames are clamped to 0. A placed chip's own frame replaces
					// this value.
					int frame = AppData.ClampMin(chipModel_.frame_, 0);
					if (mapchip_ != null) {
						frame = mapchip_.GetFrame();
					}
					apdat_.DrawChipModel(g, chipModel_, modelX0 - (-w + h) * Map.STEP_X / 2, y + 35, true, frame);

					// The clip must be cleared before the text below is drawn, otherwise that text
					// would be cut to the model area.
					g.ClearClip();

					if (chipModel_.GetMood() > 0 && !visit) {
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(LF("10,,+1"), "景色", 240 / 2 - 5, ret[WNDRET_BOX_BOTTOM] - 54, 4);
						apdat_.DrawNumImage(g, AppData.RESCOM_SEB_NUM21, ":" + chipModel_.GetMood(), 240 / 2 + 5, ret[WNDRET_BOX_BOTTOM] - 54, 0);
					}

					int explainY = ret[WNDRET_BOX_BOTTOM] - 5 - 28 - 2;
					// Visit buildings move the explanation 16 pixels lower.
					if (visit) {
						explainY += 16;
					}
					TextLayout.Draw(g, chipModel_.explain_, ret[WNDRET_BOX_LEFT] + 8, explainY, ret[WNDRET_BOX_RIGHT] - ret[WNDRET_BOX_LEFT] - 16, 28, Graphics.GetColorOfRGB(30, 30, 30), 4, 0);

					y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
					// The use-item command appears only for a placed visit building. Its touch
					// rectangle is the one `DrawCommand` returns.
					if (mapchip_ != null) {
						string cmd = null;
						if (visit) {
							cmd = "決定ｷｰでｱｲﾃﾑを使う";
						}
						if (cmd != null) {
							g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
							int[] xywh = DrawCommand(g, cmd, 240 / 2, y, 2, true, 1, true);
							GameView.AddTouch(g, 2, xywh[0], xywh[1], xywh[2], xywh[3], 0, TouchOption.Create(2));
						}
					}
				} else if (page == BUILDINFOPAGE_EFFICACY) {

					//--------------------------------
					// 施設効能情報
					//--------------------------------

					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString("温泉の効能表", 120, y, 2);

					y = ret[WNDRET_BOX_TOP] + 7;
					// Each `list2_` entry is one 16-pixel row holding an efficacy id, or -1 for an
					// empty row. The last row is one pixel shorter so that its frame closes inside
					// the box.
					for (int i = 0; i < list2_.Length; i++) {
						int lgh = 0;
						if (i == list2_.Length - 1) {
							lgh = -1;
						}

						int sx = ret[WNDRET_BOX_RIGHT] - ret[WNDRET_BOX_LEFT] - 20;
						// `px` is the width of the name column. The rank icons start 5 pixels to
						// its right.
						int px = sx / 2 + 40;

						if (select_ == i) {
							g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
							g.FillRect(ret[WNDRET_BOX_LEFT] + 10 + 1, y + 1, sx - 1 - 1, 16 + lgh - 1);
						}
						// The row index is ORed into the touch value, so each row gets its own
						// touch result.
						GameView.AddTouch(g, 10, ret[WNDRET_BOX_LEFT] + 10 + 1, y + 1, sx - 1 - 1, 16 + lgh - 1, 131072 | i, TouchOption.Create(16));

						g.SetColor(Graphics.GetColorOfRGB(206, 187, 153));
						g.DrawRect(ret[WNDRET_BOX_LEFT] + 10, y, sx - 1, 16 + lgh);
						g.DrawRect(ret[WNDRET_BOX_LEFT] + 10, y, px, 16 + lgh);

						int efficacyId = list2_[i];
						// Names and ranks appear only for found efficacies. Rows for unfound or
						// empty entries show just the frame.
						if (efficacyId != -1 && apdat_.efficacyData_[efficacyId].state_ == EfficacyData.STATE_FINDED) {
							g.SetColor(Graphics.GetColorOfRGB(96, 64, 32));
							g.DrawString(apdat_.efficacyData_[efficacyId].name_, ret[WNDRET_BOX_LEFT] + 10 + px / 2 + 1, y + 3, 2);

							int x2 = ret[WNDRET_BOX_LEFT] + 10 + px + 5;
							for (int j = 0; j < EfficacyData.RANK_MAX; j++) {
								int val = 0;
								// Building ranks set icon 6 and model ranks override with icon 1.
								// With a model rank of 2 and a building rank of 4, icons 0–1 are
								// 1, icons 2–3 are 6 and the rest are 0.
								if (building != null && j < building.efficacies_[efficacyId]) {
									val = 6;
								}
								if (j < chipModel_.efficacies_[efficacyId]) {
									val = 1;
								}
								apdat_.resCom_.DrawSeb(g, x2, y + 3, AppData.RESCOM_SEB_AFFINITY, val);
								x2 += 14;
							}
						}
						if (select_ == i) {
							apdat_.resCom_.seb[AppData.RESCOM_SEB_FINGER_R].Draw(g, x - 10, y + 6, apdat_.resCom_.img, -1);
						}
						y += 16;
					}

					y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
					// The footer shows the icon legend when the selected row is empty or unfound,
					// and the efficacy's explanation otherwise. `select_` must be a valid index
					// into `list2_`.
					if (list2_[select_] == -1 || apdat_.efficacyData_[list2_[select_]].state_ == EfficacyData.STATE_UNFINDED) {
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						apdat_.resCom_.DrawSeb(g, x, y + 1, AppData.RESCOM_SEB_AFFINITY, 1);
						g.DrawString("基本の効能", x + 20, y);
						apdat_.resCom_.DrawSeb(g, 140, y + 1, AppData.RESCOM_SEB_AFFINITY, 6);
						g.DrawString("ボーナス", 160, y);
					} else {
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString2(apdat_.efficacyData_[list2_[select_]].explain_, 120, y, 2);
					}
				} else if (page == BUILDINFOPAGE_AFFINITY) {
					// Each scroll position is one view. Position 0 is the customer-affinity grid,
					// and any other position shows the combination list stored in `ary2_` at that
					// index.
					DrawScroll(g, ret, ary2_.Size(), 1);
					if (scrollValue_ == 0) {
						//--------------------------------
						// 相性情報
						//--------------------------------

						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("相性によって人気と料金が更にｱｯﾌﾟ", 120, y, 2);

						y = ret[WNDRET_BOX_TOP] + 7 + 18;
						// Each `GENDER_SEPARATE_LIST` entry is one age row 20 pixels apart. Its
						// first zone supplies the age label, and each zone in it gets one column.
						for (int i = 0; i < CustomerZone.GENDER_SEPARATE_LIST.Length; i++) {
							CustomerZone customerZone = apdat_.customerZone_[CustomerZone.GENDER_SEPARATE_LIST[i][0]];
							int y2 = y + 4 + i * 20;

							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(customerZone.age_, x, y2);

							for (int j = 0; j < CustomerZone.GENDER_SEPARATE_LIST[i].Length; j++) {
								customerZone = apdat_.customerZone_[CustomerZone.GENDER_SEPARATE_LIST[i][j]];
								// The two values returned are used as the left and right x of
								// column `j` out of 2, between the label area and the box margin.
								int[] xa = apdat_.GetEvenlyDivisionArea(x + 29, ret[WNDRET_BOX_RIGHT] - 10, 10, j, 2);
								int sx = xa[1] - xa[0];
								string str;

								if (i == 0) {
									g.SetColor(Graphics.GetColorOfRGB(230, 255, 240));
									// The first row paints a column band that runs down to just
									// above the last row. The last row paints its own 15-pixel
									// band.
									g.FillRect(xa[0], y2 - 2, sx, (CustomerZone.GENDER_SEPARATE_LIST.Length - 2) * 20 + 15);

									if (j == 0) {
										g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
										str = "男性";
									} else {
										g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
										str = "女性";
									}
									g.DrawString(str, xa[0] + sx / 2, y2 - 18, 2);
								} else if (i == CustomerZone.GENDER_SEPARATE_LIST.Length - 1) {
									g.SetColor(Graphics.GetColorOfRGB(230, 255, 240));
									g.FillRect(xa[0], y2 - 2, sx, 15);
								}

								// Affinities are shown in whole `AFFINITY_UNIT` steps. Integer
								// division drops any remainder.
								int orgval = chipModel_.customerZoneAffinity_[customerZone.id_] / ChipModel.AFFINITY_UNIT;
								int bonval = 0;
								if (building != null) {
									bonval = building.customerZoneAffinity_[customerZone.id_] / ChipModel.AFFINITY_UNIT;
								}
								int y3 = y2 - 1;

								// The model and building values are summed and capped at
								// `AFFINITY_MAX / AFFINITY_UNIT`. Two steps share one 14-pixel
								// slot: even steps draw the empty base and then each step draws a
								// half. Steps beyond the model's own value use frames 4 or 5
								// instead of 2 or 3. With a model value of 3 and a bonus of 2:
								// slots at +0, +14 and +28, where step 4 uses frame 4.
								for (int max = AppData.ClampMax(orgval + bonval, ChipModel.AFFINITY_MAX / ChipModel.AFFINITY_UNIT), k = 0; k < max; k++) {
									int x2 = xa[0] + k / 2 * 14;
									if (k % 2 == 0) {
										apdat_.resCom_.DrawSeb(g, x2, y3 + 1, AppData.RESCOM_SEB_AFFINITY, 0);
									}
									int seb = 2;
									if (k >= orgval) {
										seb = 4;
									}
									apdat_.resCom_.DrawSeb(g, x2, y3 + 1, AppData.RESCOM_SEB_AFFINITY, seb + k % 2);
								}
							}
						}

						y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						apdat_.resCom_.DrawSeb(g, x, y + 1, AppData.RESCOM_SEB_AFFINITY, 1);
						g.DrawString("基本の相性", x + 20, y);
						apdat_.resCom_.DrawSeb(g, 140, y + 1, AppData.RESCOM_SEB_AFFINITY, 6);
						g.DrawString("ボーナス", 160, y);
					} else {
						//--------------------------------
						// 相性情報2
						//--------------------------------

						int[] combinationIds = (int[])ary2_.ElementAt(scrollValue_);

						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(chipModel_.name_ + LT(" と"), x, y);

						y = ret[WNDRET_BOX_TOP] + 7;
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						if (combinationIds.Length == 0) {
							g.DrawString("影響のある物は周囲にありません", x, y);
						}
						for (int i = 0; i < combinationIds.Length; i++) {
							CombinationData combination = apdat_.combinationData_[combinationIds[i]];

							int y2 = y;
							if (combination.aroundFacility_.Length > 1) {
								// The description is centred vertically against the facility
								// lines. With 3 facilities it moves down (16+12)/2 = 14 pixels,
								// and with 2 it moves down 6.
								y2 += (AppData.ClampMin(combination.aroundFacility_.Length - 2, 0) * 16 + 12) / 2;
							}
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(LF("10,+2,+1"), combination.explain_, ret[WNDRET_BOX_RIGHT] - 10, y2, 4);

							g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
							for (int j = 0; j < combination.aroundFacility_.Length; j++) {
								int modelId = combination.aroundFacility_[j];
								// If this model is not one of the combination's listed facilities
								// but appears among the surrounding ones, the first listed
								// facility's name is shown in its place.
								if (AppData.SearchInteger(combination.facilities_, chipModel_.id_) == -1 && modelId == chipModel_.id_) {
									modelId = combination.facilities_[0];
								}

								// Each facility gets its own 16-pixel line. Every line except the
								// last ends with the joining word.
								g.DrawString(LF("10,-2,+1"), apdat_.chipModels_[modelId].name_ + (j < combination.aroundFacility_.Length - 1 ? LT(" と") : String.Empty), x, y);
								y += 16;
							}

							g.SetColor(Graphics.GetColorOfRGB(206, 187, 153));
							// The separator is drawn under each combination, 3 pixels above the
							// next start.
							g.DrawLine(ret[WNDRET_BOX_LEFT] + 2, y - 3, ret[WNDRET_BOX_RIGHT] - 3, y - 3, 1);
						}

						y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						apdat_.resCom_.DrawSeb(g, x, y + 1, AppData.RESCOM_SEB_AFFINITY, 6);
						g.DrawString("発生している施設の影響効果", x + 20, y);
					}
				} else if (page == BUILDINFOPAGE_RECORD) {

					//--------------------------------
					// 利用客の履歴
					//--------------------------------

					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("利用客の履歴", x, y);
					g.DrawString(LF("-1,+20"), "満足", ret[WNDRET_BOX_RIGHT] - 80, y, 4);
					g.DrawString("料金", ret[WNDRET_BOX_RIGHT] - 10, y, 4);

					// `ary1_` holds history rows, and only `SHOW_BUILD_RECORD_H` of them are drawn
					// starting at `scrollValue_`. The loop stops early at the end of the list.
					DrawScroll(g, ret, ary1_.Size(), SHOW_BUILD_RECORD_H);
					y = ret[WNDRET_BOX_TOP] + 7;
					for (int i = scrollValue_; i < scrollValue_ + SHOW_BUILD_RECORD_H; i++) {
						if (i >= ary1_.Size()) {
							break;
						}
						int[] vals = (int[])ary1_.ElementAt(i);

						// A one-element entry is a month header. It stores the month as
						// zero-based, so 0 is shown as 1.
						if (vals.Length == 1) {
							g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
							g.FillRect(x - 1, y - 1, ret[WNDRET_BOX_RIGHT] - 10 - x + 2, 14);
							g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
							g.DrawString(LT("<0>月", vals[0] + 1), x + 6, y);
						} else {
							flag = AppData.HUMANFLAG_BATHROBE;
							// Bath models add a second flag bit to the bust-up drawing.
							if (chipModel_.type_ == ChipModel.TYPE_BATH) {
								flag |= AppData.HUMANFLAG_NUDE;
							}
							apdat_.DrawHuman(g, x + 6, y + 12, AppData.RESBODY_BUSTUP, 0, Human.TYPE_CUSTOMER, apdat_.characters_[vals[Building.VRECORD_CHARA]], flag);

							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(apdat_.characters_[vals[Building.VRECORD_CHARA]].name_, x + 15, y);

							// A value of -1 means no figure was recorded, so the column is left
							// blank.
							if (vals[Building.VRECORD_SATISFACTION] != -1) {
								g.DrawString(LT("<0>P", vals[Building.VRECORD_SATISFACTION]), ret[WNDRET_BOX_RIGHT] - 80, y, 4);
							}
							if (vals[Building.VRECORD_MONEY] != -1) {
								g.DrawString(YEN("円", vals[Building.VRECORD_MONEY]), ret[WNDRET_BOX_RIGHT] - 10, y, 4);
							}
						}

						y += 16;
					}

					y = ret[WNDRET_BOX_BOTTOM] - 21;
					g.SetColor(Graphics.GetColorOfRGB(206, 187, 153));
					g.DrawLine(ret[WNDRET_BOX_LEFT] + 2, y, ret[WNDRET_BOX_RIGHT] - 3, y, 1);

					y += 4;
					int moneySum = 0;
					int satisfactionSum = 0;
					int cnt = 0;
					// The totals scan every entry, not just the visible ones. They skip month
					// headers and -1 values, and `cnt` counts only customer rows.
					for (int i = 0; i < ary1_.Size(); i++) {
						int[] vals = (int[])ary1_.ElementAt(i);
						if (vals.Length <= 1) {
							continue;
						}
						if (vals[Building.VRECORD_MONEY] != -1) {
							moneySum += vals[Building.VRECORD_MONEY];
						}
						if (vals[Building.VRECORD_SATISFACTION] != -1) {
							satisfactionSum += vals[Building.VRECORD_SATISFACTION];
						}
						cnt++;
					}
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("合計", x, y);
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LT("", cnt), x + 60, y, 4);
					g.DrawString(LT("", satisfactionSum), ret[WNDRET_BOX_RIGHT] - 80, y, 4);
					g.DrawString(YEN("円", moneySum), ret[WNDRET_BOX_RIGHT] - 10, y, 4);

					y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("過去最高記録", x, y);
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					// The record page reads the best values from `building`.
					g.DrawString(LT("<0>P", building.highestSatisfaction_), ret[WNDRET_BOX_RIGHT] - 80, y, 4);
					g.DrawString(YEN("円", building.highestCharge_), ret[WNDRET_BOX_RIGHT] - 10, y, 4);
				} else if (page == BUILDINFOPAGE_ITEM) {

					//--------------------------------
					// 使用アイテム
					//--------------------------------

					g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
					g.DrawString("使用アイテム", x + 20, y);
					g.DrawString("回数", ret[WNDRET_BOX_RIGHT] - 10, y, 4);

					// Item rows scroll the same way as the history rows. Each `list1_` entry is an
					// item index, and the count comes from `chipModel_.itemUseNum_` at that index.
					DrawScroll(g, ret, list1_.Length, SHOW_BUILD_ITEM_H);
					y = ret[WNDRET_BOX_TOP] + 7;
					for (int i = scrollValue_; i < scrollValue_ + SHOW_BUILD_ITEM_H; i++) {
						if (i >= list1_.Length) {
							break;
						}
						int idx = list1_[i];
						ItemData itemData = apdat_.itemData_[idx];

						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(itemData.name_, x + 20, y);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(LT("<0>個", chipModel_.itemUseNum_[idx]), ret[WNDRET_BOX_RIGHT] - 10, y, 4);

						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						apdat_.DrawIcon(g, x, y - 3, itemData.icon_);

						y += 16;
					}

					y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("この施設に使用したｱｲﾃﾑの履歴", 120, y, 2);
				}
			} else if (type_ == TYPE_USE_FACILITY) {

				//--------------------------------
				// アイテム使用確認
				//--------------------------------

				int[] ret = DrawWindow(g, AppData.WINDOW24_WIDTH, AppData.WINDOW24_HEIGHT, "施設の強化", 8, 24, 21, 80, WNDFLAG_BOX);
				int x = ret[WNDRET_BOX_LEFT] + 10;
				int y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
				g.DrawString(item_.name_, 120, y, 2);

				x = ret[WNDRET_BOX_LEFT] + 10;
				y = ret[WNDRET_BOX_TOP] + 7;

				// Page 0 is the animated result of using `item_`. Other pages replay the
				// individual effect details stored in `ary1_`.
				if (page_ == 0) {
					//========================

					int x2 = x + 70;
					y += 5;

					int ysta = y;

					// The use counts as a failure only when `ary1_` is empty and every difference
					// in `list1_` is zero.
					bool failure = (ary1_.Size() == 0);
					for (int i = 0; i < list1_.Length; i++) {
						if (list1_[i] != 0) {
							failure = false;
						}
					}

					int x0 = x + 2;
					x0 = ret[WNDRET_BOX_LEFT] + (ret[WNDRET_BOX_RIGHT] - ret[WNDRET_BOX_LEFT]) / 2 - Map.SIZE_W / 2;
					g.SetClip(0, ysta - 2 + 5, 240, 69);

					y = ysta + 5;

					int w = chipModel_.GetWidthNum() - 1;
					int h = chipModel_.GetHeightNum() - 1;
					int frame = AppData.ClampMin(chipModel_.frame_, 0);
					if (mapchip_ != null) {
						frame = mapchip_.GetFrame();
					}
					apdat_.DrawChipModel(g, chipModel_, x0 - (-w + h) * Map.STEP_X / 2, y + 35, true, frame);

					// During frames 0–39 the item icon eases down toward the building. It is
					// skipped at frames 31 and 35, where `(frame_ - 27) % 4` is 0 before 38, which
					// makes it blink before it lands.
					if (0 <= frame_ && frame_ <= 39) {
						if (frame_ < 29 || (frame_ - 29 + 2) % 4 != 0 || frame_ >= 38) {
							apdat_.resCom_.DrawSeb(g, 110 + 2, y + Graph.Easing(-10, 40, 30, frame_, 50) - 8, AppData.RESCOM_SEB_ICON, item_.icon_);
						}
					}

					if (42 <= frame_) {
						if (failure) {
							// From frame 42 the failure or success effect plays, one frame per
							// step. It holds on its last frame once `frame_ - 42` passes the
							// effect's length.
							apdat_.resCom_.DrawSeb(g, 120, y + 40 - 4 + 12, AppData.RESCOM_SEB_ITEM_USE_FAILURE, AppData.ClampMax(frame_ - 42, apdat_.resCom_.seb[AppData.RESCOM_SEB_ITEM_USE_FAILURE].GetMaxFrame() - 1));
						} else {
							apdat_.resCom_.DrawSeb(g, 120, y + 40, AppData.RESCOM_SEB_ITEM_USE_SUCCESS, AppData.ClampMax(frame_ - 42, apdat_.resCom_.seb[AppData.RESCOM_SEB_ITEM_USE_SUCCESS].GetMaxFrame() - 1));
						}
					}

					g.ClearClip();

					y = ret[WNDRET_BOX_BOTTOM] - 5 - 32;

					int px = 36;
					x2 = x + 36;
					string[] labels = { "料金", "人気" };
					// `list3_` holds the old charge, the old popularity, the new charge and the
					// new popularity in that order. `list1_` holds the charge and popularity
					// differences.
					int[] oldValues = { list3_[0], list3_[1] };
					int[] newValues = { list3_[2], list3_[3] };
					for (int i = 0; i < labels.Length; i++) {
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(labels[i], x2, y);

						// Only changed values animate, starting at frame 43. Unchanged values show
						// the old number throughout.
						if (43 <= frame_ && list1_[i] != 0) {
							int lcnt = frame_ - 43;

							String diffText = (i == 0 ? YEN(String.Empty, list1_[i]) : JString.ValueOf(list1_[i]));
							if (list1_[i] >= 0) {
								diffText = "+" + diffText;
							}

							// During the first 40 steps the difference blinks, shown on steps
							// 6–13, 20–27 and 34–39 of each 14. Blue means a gain and red means a
							// loss.
							if (lcnt < 40 && lcnt % 14 >= 6) {
								g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
								if (list1_[i] < 0) {
									g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
								}
								g.DrawString(diffText, ret[WNDRET_BOX_RIGHT] - 10 - px + 10, y);
							}

							if (lcnt < 40) {
								g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
								g.DrawString(i == 0 ? YEN("円", oldValues[i]) : JString.ValueOf(oldValues[i]) + "  ", ret[WNDRET_BOX_RIGHT] - 10 - px, y, 4);
							} else {
								// After that, within a 12-pixel clip, the old value and the
								// difference scroll up one pixel per step. The new value rises
								// from 14 pixels below and settles after 14 steps.
								lcnt -= 40;

								g.SetClip(0, y, 240, 12);
								g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
								g.DrawString(i == 0 ? YEN("円", oldValues[i]) : JString.ValueOf(oldValues[i]) + "  ", ret[WNDRET_BOX_RIGHT] - 10 - px, y - lcnt, 4);

								g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
								if (list1_[i] < 0) {
									g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
								}
								g.DrawString(diffText, ret[WNDRET_BOX_RIGHT] - 10 - px + 10, y - lcnt);

								g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
								g.DrawString(i == 0 ? YEN("円", newValues[i]) : JString.ValueOf(newValues[i]) + "  ", ret[WNDRET_BOX_RIGHT] - 10 - px, y + AppData.ClampMin(14 - lcnt, 0), 4);

								g.ClearClip();
							}
						} else {
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(i == 0 ? YEN("円", oldValues[i]) : JString.ValueOf(oldValues[i]) + "  ", ret[WNDRET_BOX_RIGHT] - 10 - px, y, 4);
						}
						y += 16;
					}

					y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
					if (failure) {
						if (frame_ >= 50) {
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString("効果がありませんでした…", 120, y, 2);
							apdat_.resCom_.seb[AppData.RESCOM_SEB_PUSH].Frame();
							apdat_.resCom_.seb[AppData.RESCOM_SEB_PUSH].Draw(g, ret[WNDRET_BOX_RIGHT] - 5, ret[WNDRET_BOTTOM] - 5, apdat_.resCom_.img);
						}
					} else {
						// From frame 97 the message adds a strength word scaled by `lvVal` =
						// charge/100 + popularity/2. For example, +300 charge and +4 popularity
						// give 3 + 2 = 5, which selects the strongest wording. Any negative
						// difference selects the down wording instead.
						if (frame_ >= 97) {
							int lvVal = 0;
							lvVal += list1_[0] / 100;
							lvVal += list1_[1] / 2;

							String message = String.Empty;
							if (list1_[0] != 0 && list1_[1] != 0) {
								message = LT("人気と料金が");
							} else if (list1_[0] != 0) {
								message = LT("料金が");
							} else if (list1_[1] != 0) {
								message = LT("人気が");
							}
							if (list1_[0] < 0 || list1_[1] < 0) {
								message += LT("ﾀﾞｳﾝ…");
							} else if (lvVal <= 2) {
								message += LT("少しｱｯﾌﾟしました");
							} else if (lvVal <= 4) {
								message += LT("ｱｯﾌﾟしました!!");
							} else {
								message += LT("大幅にｱｯﾌﾟしました!!");
							}

							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(message, 120, y, 2);
						}
						// The press prompt follows six frames after the message. On failure it
						// appears together with the message at frame 50.
						if (frame_ >= 103) {
							apdat_.resCom_.seb[AppData.RESCOM_SEB_PUSH].Frame();
							apdat_.resCom_.seb[AppData.RESCOM_SEB_PUSH].Draw(g, ret[WNDRET_BOX_RIGHT] - 5, ret[WNDRET_BOTTOM] - 5, apdat_.resCom_.img);
						}
					}
					//========================
				} else {
					//--------------------------------
					// その解説
					//--------------------------------

					int type = ((JInteger)ary1_.ElementAt(0)).IntValue();
					int[][] effects = (int[][])ary1_.ElementAt(1);

					if (type == BUILDINFOPAGE_AFFINITY) {

						y = ret[WNDRET_BOX_TOP] + 7 + 18;
						for (int j = 0; j < CustomerZone.GENDER_SEPARATE_LIST.Length; j++) {
							CustomerZone customerZone = apdat_.customerZone_[CustomerZone.GENDER_SEPARATE_LIST[j][0]];
							int y2 = y + 4 + j * 20;

							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(customerZone.age_, x, y2);

							for (int k = 0; k < CustomerZone.GENDER_SEPARATE_LIST[j].Length; k++) {
								customerZone = apdat_.customerZone_[CustomerZone.GENDER_SEPARATE_LIST[j][k]];
								int[] xa = apdat_.GetEvenlyDivisionArea(x + 29, ret[WNDRET_BOX_RIGHT] - 10, 10, k, 2);
								int sx = xa[1] - xa[0];
								string str;

								if (j == 0) {
									g.SetColor(Graphics.GetColorOfRGB(230, 255, 240));
									g.FillRect(xa[0], y2 - 2, sx, (CustomerZone.GENDER_SEPARATE_LIST.Length - 2) * 20 + 15);

									if (k == 0) {
										g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
										str = "男性";
									} else {
										g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
										str = "女性";
									}
									g.DrawString(str, xa[0] + sx / 2, y2 - 18, 2);
								} else if (j == CustomerZone.GENDER_SEPARATE_LIST.Length - 1) {
									g.SetColor(Graphics.GetColorOfRGB(230, 255, 240));
									g.FillRect(xa[0], y2 - 2, sx, 15);
								}

								int orgval = chipModel_.customerZoneAffinity_[customerZone.id_] / ChipModel.AFFINITY_UNIT;
								// -99 marks zones with no effect. If an id appears more than once,
								// the last matching pair wins.
								int bonval = -99;
								for (int i = 0; i < effects.Length; i++) {
									if (effects[i][0] == customerZone.id_) {
										bonval = effects[i][1];
									}
								}
								int y3 = y2 - 1;
								if (bonval != -99) {
									int lcnt = frame_;

									if (lcnt < 40 && lcnt % 14 >= 6) {
										// The blinking number is the change in whole units. For
										// example, a raw value of 250 plus a bonus of 80 with a
										// unit of 100 gives 3 - 2 = +1.
										int num = (chipModel_.customerZoneAffinity_[customerZone.id_] + bonval) / ChipModel.AFFINITY_UNIT - orgval;

										g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
										g.DrawString("+" + num, xa[1], y2 + 2 - 1, 4);
									}

									// Before step 40, affected zones draw no icons. Afterwards the
									// new, larger bar slides up from 14 pixels below inside a
									// 13-pixel clip.
									if (lcnt >= 40) {
										lcnt -= 40;
										g.SetClip(0, y3, 240, 13);
										orgval = (chipModel_.customerZoneAffinity_[customerZone.id_] + bonval) / ChipModel.AFFINITY_UNIT;
										y3 += AppData.ClampMin(14 - lcnt, 0);
									} else {
										orgval = 0;
									}
								}

								for (int n = 0; n < orgval; n++) {
									int x2 = xa[0] + n / 2 * 14;
									if (n % 2 == 0) {
										apdat_.resCom_.DrawSeb(g, x2, y3 + 1, AppData.RESCOM_SEB_AFFINITY, 0);
									}
									apdat_.resCom_.DrawSeb(g, x2, y3 + 1, AppData.RESCOM_SEB_AFFINITY, 2 + n % 2);
								}

								// The clip is cleared after every zone, including zones where none
								// was set.
								g.ClearClip();
							}
						}
					} else if (type == BUILDINFOPAGE_EFFICACY) {

						y = ret[WNDRET_BOX_TOP] + 7;
						for (int i = 0; i < list2_.Length; i++) {
							int lgh = 0;
							if (i == list2_.Length - 1) {
								lgh = -1;
							}

							int sx = ret[WNDRET_BOX_RIGHT] - ret[WNDRET_BOX_LEFT] - 20;
							int px = sx / 2 + 40;

							g.SetColor(Graphics.GetColorOfRGB(206, 187, 153));
							g.DrawRect(ret[WNDRET_BOX_LEFT] + 10, y, sx - 1, 16 + lgh);
							g.DrawRect(ret[WNDRET_BOX_LEFT] + 10, y, px, 16 + lgh);

							int efficacyId = list2_[i];
							if (efficacyId != -1) {
								// The same -99 marker means an efficacy that this use did not
								// change.
								int bonval = -99;
								for (int j = 0; j < effects.Length; j++) {
									if (effects[j][0] == efficacyId) {
										bonval = effects[j][1];
									}
								}

								g.SetClip(0, y + 3, 240, 12);
								int y2 = y + 3;
								int y3 = y + 3;

								if (bonval != -99) {
									if (frame_ < 40 && frame_ % 14 >= 6) {
										g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));

										// Blinking during the first 40 frames shows a new-find
										// label for unfound efficacies and the rank gain for found
										// ones.
										if (apdat_.efficacyData_[efficacyId].state_ == EfficacyData.STATE_UNFINDED) {
											g.DrawString("新発見!!", ret[WNDRET_BOX_LEFT] + 10 + px / 2 + 1, y + 3, 2);
										} else {
											g.DrawString("+" + bonval, ret[WNDRET_BOX_RIGHT] - 14, y + 3);
										}
									}

									if (frame_ >= 40) {
										int lcnt = frame_ - 40;

										// After frame 40, an unfound efficacy's name and the new
										// rank icons rise from below, and `y2`/`y3` move the old
										// name and ranks up by as much as 14 pixels. Inside the
										// 12-pixel row clip, the old ones scroll out as the new
										// ones settle.
										if (apdat_.efficacyData_[efficacyId].state_ == EfficacyData.STATE_UNFINDED) {
											g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
											g.DrawString(apdat_.efficacyData_[efficacyId].name_, ret[WNDRET_BOX_LEFT] + 10 + px / 2 + 1, y + 3 + AppData.ClampMin(14 - lcnt, 0), 2);
											y2 -= AppData.ClampMax(lcnt, 14);
										}

										// New rank icons are drawn only when the combined rank is
										// positive. Otherwise `y3` stays put and the old ranks
										// remain in place.
										if (chipModel_.efficacies_[efficacyId] + bonval > 0) {
											int x2 = ret[WNDRET_BOX_LEFT] + 10 + px + 5;
											for (int j = 0; j < EfficacyData.RANK_MAX; j++) {
												int val = 0;
												if (j < chipModel_.efficacies_[efficacyId] + bonval) {
													val = 1;
												}
												apdat_.resCom_.DrawSeb(g, x2, y + 3 + AppData.ClampMin(14 - lcnt, 0), AppData.RESCOM_SEB_AFFINITY, val);
												x2 += 14;
											}

											y3 -= AppData.ClampMax(lcnt, 14);
										}
									}
								}

								if (apdat_.efficacyData_[efficacyId].state_ != EfficacyData.STATE_UNFINDED) {
									g.SetColor(Graphics.GetColorOfRGB(96, 64, 32));
									g.DrawString(apdat_.efficacyData_[efficacyId].name_, ret[WNDRET_BOX_LEFT] + 10 + px / 2 + 1, y2, 2);

									int x2 = ret[WNDRET_BOX_LEFT] + 10 + px + 5;
									for (int j = 0; j < EfficacyData.RANK_MAX; j++) {
										int val = 0;
										if (j < chipModel_.efficacies_[efficacyId]) {
											val = 1;
										}
										apdat_.resCom_.DrawSeb(g, x2, y3, AppData.RESCOM_SEB_AFFINITY, val);
										x2 += 14;
									}
								}

								g.ClearClip();
							}

							y += 16;
						}
					} else if (type == BUILDINFOPAGE_MOOD) {
						// Only the first pair's bonus is used for the mood change.
						int moodVal = effects[0][1];

						//========================

						y += 5;

						int ysta = y;

						int x2 = x + 2;
						x2 = ret[WNDRET_BOX_LEFT] + (ret[WNDRET_BOX_RIGHT] - ret[WNDRET_BOX_LEFT]) / 2 - Map.SIZE_W / 2;
						g.SetClip(0, ysta - 2 + 5, 240, 69);

						y = ysta + 5;

						int w = chipModel_.GetWidthNum() - 1;
						int h = chipModel_.GetHeightNum() - 1;
						int frame = AppData.ClampMin(chipModel_.frame_, 0);
						if (mapchip_ != null) {
							frame = mapchip_.GetFrame();
						}
						apdat_.DrawChipModel(g, chipModel_, x2 - (-w + h) * Map.STEP_X / 2, y + 35, true, frame);

						g.ClearClip();

						y = ret[WNDRET_BOX_BOTTOM] - 5 - 16 - 6;

						int px = 90;
						int px2 = 130;

						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("景色", px, y, 4);

						String moodText = ":" + moodVal;
						// The `:bonus` image blinks on the same 14-step rhythm as the other values
						// before frame 40.
						if (frame_ < 40 && frame_ % 14 >= 6) {
							apdat_.DrawNumImage(g, AppData.RESCOM_SEB_NUM21, moodText, px2 + 36, y + 1, 0);
						}

						int lcnt = AppData.ClampMin(frame_ - 40, 0);

						// Both numbers sit in a 12-pixel clip. The old mood moves up and the new
						// mood rises from 14 below, one pixel per step after frame 40, until the
						// new value sits in the row.
						g.SetClip(0, y, 240, 12);
						apdat_.DrawNumImage(g, AppData.RESCOM_SEB_NUM21, JString.ValueOf(chipModel_.GetMood()), px2, y + 1 - AppData.ClampMax(lcnt, 14), 0);
						apdat_.DrawNumImage(g, AppData.RESCOM_SEB_NUM21, JString.ValueOf(chipModel_.GetMood() + moodVal), px2, y + 1 + 14 - AppData.ClampMax(lcnt, 14), 0);
						g.ClearClip();
					}

					//========================

					y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
					if (frame_ >= 60) {
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						// The first two `ary1_` entries are the type and the effects. A larger
						// list gets the continue command instead of the acknowledgement.
						if (ary1_.Size() - 2 <= 0) {
							DrawCommand(g, "了解", 120, y, 2, true, 10, true);
						} else {
							DrawCommand(g, "さらに!!", 120, y, 2, true, 10, true);
						}
					}
				}
				GameView.AddTouch(2);
			} else if (type_ == TYPE_NOTES) {

				//--------------------------------
				// 説明書
				//--------------------------------

				int w = 0;
				int h = 0;

				// Only the purchase variant sets a window size and takes `item_` from `notes_`.
				// The icon is drawn only when `item_` is set.
				if (arg1_ == TYPE_PURCHASE) {
					w = AppData.WINDOW30_WIDTH;
					h = AppData.WINDOW30_HEIGHT;
					item_ = (ItemData)notes_;
				}

				int[] ret = DrawWindow(g, w, h, "Description", 8, 24, 21, WNDFLAG_BOX);
				int y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

				g.SetColor(30, 30, 30);
				g.DrawString(textAry_[0], 120, y, 2);
				if (item_ != null) {
					apdat_.DrawIcon(g, ret[WNDRET_BOX_LEFT], y - 3, item_.icon_);
				}

				// The body text `textAry_[1]` fills the box with a 10-pixel margin on each side.
				// `textAry_[0]` is the heading above it.
				TextLayout.Draw(g, textAry_[1], ret[WNDRET_BOX_LEFT] + 10, ret[WNDRET_BOX_TOP] + 10, ret[WNDRET_BOX_WIDTH] - 20, ret[WNDRET_BOX_HEIGHT] - 20, Graphics.GetColorOfRGB(7, 7, 7), 4, 0);

				y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
				g.SetColor(30, 30, 30);
				DrawCommand(g, "了解", 120, y, 2, true, 10, true);
				GameView.AddTouch(2);
			}
		}
	}
}
