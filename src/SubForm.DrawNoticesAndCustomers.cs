/*
 * Draws one sub-form screen per frame, chosen by type_: animated notice popups for a newly
 * unlocked facility, customer group or hot-spring effect, then the hotel information pages, the
 * target customer slots, a guest's details and visit history, the target-change list, the item
 * shop and the investment list, and any other type goes to DrawGuideBooksAndLists. Every branch
 * reads shared form state (type_, page_, select_, scrollValue_, list1_, ary1_, chara_, human_) and
 * the AppData instance apdat_. Each frame it also registers touch regions with
 * surface.GameView.AddTouch, so the touch ids always match the rows drawn in that same frame. The
 * notice branch advances frame_ and loopFrame_ as it draws, and the lists that mark "new" entries
 * count them up in list2_, so drawing also changes state.
 */
using java.lang;
using java.util;
using kairo.unity;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using game;
using data;

namespace form {
    public partial class SubForm : MyFormBase {
        /// <summary>
        /// Called once per drawn frame with the target Graphics. It keeps no state of its own apart
        /// from the counters it bumps (frame_, loopFrame_, list2_ entries). The only early exit is
        /// in the notice branch. All the other branches draw their whole window every time, so
        /// callers must have set type_ and page_, and filled the lists each type reads, before the
        /// first draw.
        /// </summary>
        void DrawNoticesAndCustomers(Graphics g) {
            // The three notice types share one window layout and differ only in title, artwork and
            // message. The artwork comes from resEvents_ indexed by the event id of the current
            // page_.
            if (type_ == TYPE_NEW_BUILD || type_ == TYPE_NEW_CUSTOMER || type_ == TYPE_NEW_EFFICACY) {
                // Nothing is drawn, and frame_ and loopFrame_ do not advance, while another form
                // is on top. The reveal animation below therefore waits until this form becomes
                // topmost again.
                if (!apdat_.IsTopForm(this)) return;
                string title = string.Empty;
                if (type_ == TYPE_NEW_BUILD) title = "新しい施設";
                if (type_ == TYPE_NEW_CUSTOMER) title = "新しい客層";
                if (type_ == TYPE_NEW_EFFICACY) title = "新しい効能";
                apdat_.DrawWindow(g, 200, 170, 0, title);
                apdat_.DrawBox(g, 26, 54, 212, 199);
                // eventIds_ is indexed by page_, so page_ must be a valid index into it whenever a
                // notice type is shown.
                int eventId = eventIds_[page_];
                int ybase = 56;
                resEvents_[eventId].seb[RESHAPPY_SEB_BG].DrawFrame(g, 29f, ybase + 2, resEvents_[eventId].img, 0);
                if (type_ == TYPE_NEW_BUILD || type_ == TYPE_NEW_EFFICACY) {
                    // Draws the looping decoration at frame loopFrame_, then moves loopFrame_ on.
                    // The modulo wraps it back to 0 after the last frame, so with a 6-frame
                    // sequence the frames shown run 0,1,2,3,4,5,0 and so on.
                    resEvents_[eventId].seb[RESSPECIAL_SEB_MINIHAPPY].DrawFrame(g, 29f, ybase + 2, resEvents_[eventId].img, loopFrame_);
                    loopFrame_ = (loopFrame_ + 1) % resEvents_[eventId].seb[RESSPECIAL_SEB_MINIHAPPY].GetMaxFrame();
                } else if (type_ == TYPE_NEW_CUSTOMER) {
                    // The waitress alternates poses on a 32-tick cycle: counter values 0–15 of
                    // each cycle show the standing pose and 16–31 the bowing pose. Either way, the
                    // animation frame is the counter taken modulo that pose's own frame count.
                    int body = AppData.RESBODY_BOW_R;
                    if (loopCounter_%32 < 16) body = AppData.RESBODY_STAND_R;
                    apdat_.DrawHuman(g, 100, ybase + 81, body, loopCounter_ % apdat_.resBody_.seb[body].GetMaxFrame(), Human.TYPE_CUSTOMER, apdat_.characters_[AppData.CHARA_WAITRESS]);
                }
                // frame_ counts drawn frames of this notice and drives the text reveal. clipH
                // grows 3 pixels per frame and is capped at 49: frame 10 gives 30 and frame 17
                // would give 51, which is clamped to 49. The message is therefore fully shown from
                // frame 17 on, the same frame on which the push prompt below appears.
                frame_++;
                int clipH = frame_ * 3;
                if (clipH >= 49) clipH = 49;
                if (type_ == TYPE_NEW_BUILD) {
                    ResourceManager resChip = apdat_.resChip_;
                    if (chipModel_.seb_ >= 100) resChip = apdat_.resChipSeason_;
                    // The facility model is drawn inside a 72×64 clip centred on x=120, so a large
                    // chip model cannot spill over the box artwork. Its animation frame is clamped
                    // to at least 0 before it is passed in.
                    resEvents_[eventId].DrawSeb(g, 120f, ybase + 42, RESSPECIAL_SEB_BOX);
                    g.SetClip(84f, ybase + 42 - 32, 72f, 64);
                    apdat_.DrawChipModel(g, chipModel_, 120 - Map.STEP_X, ybase + 70 - Map.SIZE_H, false, AppData.ClampMin(chipModel_.frame_, 0));
                    g.ClearClip();
                } else if (type_ == TYPE_NEW_CUSTOMER) {
                    // When arg1_ is 1, the new customers walk right with a speech bubble over the
                    // first one. Otherwise they walk downward with no bubble. Each character in
                    // list1_ is placed 20 pixels to the right of the previous one, starting at
                    // x=140.
                    if (arg1_ == 1) {
                        for (int i=0; i<list1_.Length; i++) {
                            apdat_.DrawHuman(g, 140 + (i * 20), ybase + 81, AppData.RESBODY_WALK_R, loopCounter_ % apdat_.resBody_.seb[AppData.RESBODY_WALK_R].GetMaxFrame(), Human.TYPE_CUSTOMER, apdat_.characters_[list1_[i]]);
                        }
                        apdat_.DrawFukidashi(g, 140, ybase + 81 - 30, AppData.FUKIDASHI_MATA_KOYOU, loopCounter_, 0);
                    } else {
                        for (int i=0; i<list1_.Length; i++) {
                            apdat_.DrawHuman(g, 140 + (i * 20), ybase + 81, AppData.RESBODY_WALK_D, loopCounter_ % apdat_.resBody_.seb[AppData.RESBODY_WALK_D].GetMaxFrame(), Human.TYPE_CUSTOMER, apdat_.characters_[list1_[i]]);
                        }
                    }
                } else if (type_ == TYPE_NEW_EFFICACY) {
                    // The effect notice shows the bathtub chip model with the waitress in it, both
                    // inside the same clip as the facility artwork.
                    resEvents_[eventId].DrawSeb(g, 120f, ybase + 42, RESSPECIAL_SEB_BOX);
                    g.SetClip(84f, ybase + 42 - 32, 72f, 64);
                    apdat_.DrawChipModel(g, apdat_.chipModels_[AppData.CHIP_BATHTUB], 120 - Map.STEP_X, ybase + 70 - Map.SIZE_H, false, 0);
                    int body = AppData.RESBODY_BATH;
                    // Pose on a 24-tick cycle, offset by one tick: with k = (loopCounter_+1) % 24,
                    // values 0–14 and 23 select RESBODY_BATH_D and values 15–22 select
                    // RESBODY_BATH. For example, loopCounter_ 14 gives k=15 (BATH) and
                    // loopCounter_ 22 gives k=23 (BATH_D), so BATH shows for 8 ticks out of 24.
                    if ((loopCounter_ + 1)%24 < 15 || 23 <= (loopCounter_ + 1)%24) body = AppData.RESBODY_BATH_D;
                    apdat_.DrawHuman(g, 120, ybase + 70 - Map.STEP_Y - 6, body, 0, Human.TYPE_CUSTOMER, apdat_.characters_[AppData.CHARA_WAITRESS], AppData.HUMANFLAG_NUDE);
                    g.ClearClip();
                }
                // The message area is clipped to a height of clipH, so the text is revealed from
                // the top down as frame_ rises.
                g.SetClip(28, ybase + 90, 182, clipH);
                string message = null;
                // For a facility, the leading localized word is added only when the model lacks
                // FLAG_UNIQUE; unique models get the main sentence alone. The chip model name
                // fills placeholder <0>.
                if (type_ == TYPE_NEW_BUILD) message = ((!chipModel_.Check(ChipModel.FLAG_UNIQUE))? LT("新たに"):string.Empty) + LT("<co=3c64c8><0></co>が<br>建築出来るようになりました!!", chipModel_.name_);
                if (type_ == TYPE_NEW_CUSTOMER) {
                    // A single new customer is named in the message; several are reported by
                    // count, using list1_.Length for <0>.
                    if (list1_.Length == 1) message = LT("新たに<co=3c64c8><0></co>さんが<br>客層に追加されました!!", apdat_.characters_[list1_[0]].name_);
                    else message = LT("新たに<0>人のお客様が<br>客層に追加されました!!", list1_.Length);
                }
                if (type_ == TYPE_NEW_EFFICACY) {
                    message = LT("温泉に新しい効能<br><co=3c64c8><0></co>が<br>見つかりました!!", efficacy_.name_);
                }
                TextLayout.Draw(g, message, 28f, ybase + 90, 182f, 44f, Graphics.GetColorOfRGB(37, 35, 54), 4, 34);
                g.ClearClip();
                // The push indicator and touch region 2 appear only once frame_ reaches 17. Before
                // that, the notice cannot be dismissed by touch while its text is still revealing.
                if (frame_ >= 17) {
                    apdat_.resCom_.seb[AppData.RESCOM_SEB_PUSH].Draw(g, 203, ybase + 145, apdat_.resCom_.img);
                    surface.GameView.AddTouch(2);
                }
            } else if (type_ == TYPE_HOTEL_INFO) {
                // The hotel information window always shows both page arrows. Its title shows
                // page_+1 out of HOTELINFOPAGE_END, so page_ is zero-based.
                int flag = WNDFLAG_BOX | WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
                int[] ret = DrawWindow(g, AppData.WINDOW4_WIDTH, AppData.WINDOW4_HEIGHT, "旅館情報 " + (page_ + 1) + "/" + HOTELINFOPAGE_END, 8, 24, 21, 80, flag);
                int xbase = ret[WNDRET_BOX_LEFT] + 10;
                int ybase = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);
                // Main page layout, top to bottom: the hotel name, the trophy row, three
                // selectable stat rows (select_ 0 to 2), the visitor and combination totals, and a
                // footer hint for the selected row.
                if (page_ == HOTELINFOPAGE_MAIN) {
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(apdat_.save_.strs[AppData.SAVES_NAME], 120, ybase, Graphics.TEXTALIGN_CENTER);
                    ybase = ret[WNDRET_BOX_TOP] + 7 + 6;
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("獲得トロフィー", xbase, ybase);
                    ybase += 50;
                    int xbase2 = xbase + 6;
                    // Trophies are laid out 24 pixels apart, one per guideBookData_ entry.
                    // Acquired trophies use the normal trophy drawer; the others are drawn by hand
                    // below.
                    for (int i=0; i<apdat_.guideBookData_.Length; i++) {
                        int xofst = xbase2 + i * 24;
                        if (apdat_.guideBookData_[i].acquiredTrophy_) {
                            apdat_.DrawTrophy(g, apdat_.guideBookData_[i], xofst, ybase, loopCounter_);
                        } else {
                            // Unacquired trophy: element 5 of frame 0's sprite data is read as an
                            // offset. The image is then drawn from frame 2's sprite data, with the
                            // offset added to the destination y and to the fourth argument and
                            // taken off the last argument. This is done under render mode (0,0,0),
                            // and mode (0,255,0) is set back afterwards so later drawing is not
                            // affected.
                            g.SetRenderMode(0, 0, 0);
                            int[] sprite = apdat_.resCom_.seb[AppData.RESCOM_SEB_TROPHY].GetSprite(apdat_.guideBookData_[i].trophyIcon_, 0);
                            int offst = sprite[5];
                            sprite = apdat_.resCom_.seb[AppData.RESCOM_SEB_TROPHY].GetSprite(apdat_.guideBookData_[i].trophyIcon_, 2);
                            g.DrawImage(apdat_.resCom_.img[sprite[1]], xofst + sprite[6], ybase + sprite[7] + offst, sprite[2], sprite[3] + offst, sprite[4], sprite[5] - offst);
                            g.SetRenderMode(0, 255, 0);
                        }
                    }
                    ybase += 6;
                    int valueX = 150;
                    int xbase3 = 90;
                    int xsize = 122;
                    // For non-Japanese text, the value column moves 5 pixels right and the
                    // highlight bar starts 10 pixels later and is 10 pixels narrower, which leaves
                    // room for longer labels.
                    if (!Jp()) {
                        valueX += 5;
                        xbase3 += 10;
                        xsize -= 10;
                    }
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("最高景色 ", xbase, ybase);
                    // Each stat row draws its highlight only when selected, but it registers a
                    // touch region every frame. Rows 0, 1 and 2 use consecutive ids 131072, 131073
                    // and 131074, which matches select_ values 0 to 2.
                    if (select_ == 0) {
                        g.SetColor(Graphics.GetColorOfRGB(255, 157, 187));
                        g.FillRect(xbase3, ybase - 1, xsize, 14);
                    }
                    surface.GameView.AddTouch(g, 3, xbase3, ybase - 1, xsize, 14, 131072);
                    // The best view is the highest mood_ among buildings that have both
                    // FLAG_BUILD_ENABLE and FLAG_VISIT. If no building qualifies, or all of them
                    // have mood 0, the value stays 0 and "--" is drawn instead of a number.
                    int maxMood = 0;
                    for (int i=0; i<apdat_.map_.buildings_.Size(); i++) {
                        Building tbuilding = (Building)apdat_.map_.buildings_.ElementAt(i);
                        if (!tbuilding.Check(ChipModel.FLAG_BUILD_ENABLE)) continue;
                        if (!tbuilding.Check(ChipModel.FLAG_VISIT)) continue;
                        if (maxMood < tbuilding.mood_) maxMood = tbuilding.mood_;
                    }
                    if (maxMood == 0) {
                        g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                        g.DrawString("--", valueX, ybase, Graphics.TEXTALIGN_CENTER);
                    } else {
                        apdat_.DrawNumImage(g, AppData.RESCOM_SEB_NUM21, JString.ValueOf(maxMood), valueX, ybase, 0, Graphics.TEXTALIGN_CENTER);
                    }
                    if (select_ == 0) {
                        apdat_.resCom_.seb[AppData.RESCOM_SEB_FINGER_L].Draw(g, 220, ybase + 6, apdat_.resCom_.img);
                    }
                    ybase += 16;
                    // Guests currently staying are the humans of TYPE_CUSTOMER whose home_ is set.
                    // Customers with no home_ are skipped.
                    int guestSum = 0;
                    for (int i=0; i<apdat_.humans_.Size(); i++) {
                        Human thuman = (Human)apdat_.humans_.ElementAt(i);
                        if (thuman.type_ != Human.TYPE_CUSTOMER) continue;
                        if (thuman.home_ == null) continue;
                        guestSum++;
                    }
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("宿泊客", xbase, ybase);
                    if (select_ == 1) {
                        g.SetColor(Graphics.GetColorOfRGB(255, 157, 187));
                        g.FillRect(xbase3, ybase - 1, xsize, 14);
                    }
                    surface.GameView.AddTouch(g, 3, xbase3, ybase - 1, xsize, 14, 131073);
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LT("", guestSum), valueX, ybase, Graphics.TEXTALIGN_CENTER);
                    if (select_ == 1) {
                        apdat_.resCom_.seb[AppData.RESCOM_SEB_FINGER_L].Draw(g, 220, ybase + 6, apdat_.resCom_.img);
                    }
                    ybase += 16;
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("維持費", xbase, ybase);
                    if (select_ == 2) {
                        g.SetColor(Graphics.GetColorOfRGB(255, 157, 187));
                        g.FillRect(xbase3, ybase - 1, xsize, 14);
                    }
                    surface.GameView.AddTouch(g, 3, xbase3, ybase - 1, xsize, 14, 131074);
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LT("<0>/月", YEN("円", apdat_.GetTotalUpkeep())), valueX, ybase, Graphics.TEXTALIGN_CENTER);
                    if (select_ == 2) {
                        apdat_.resCom_.seb[AppData.RESCOM_SEB_FINGER_L].Draw(g, 220, ybase + 6, apdat_.resCom_.img);
                    }
                    ybase += 16;
                    ybase += 4;
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("来客", xbase, ybase);
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    // Total lodging customers comes from the save data and is right-aligned at
                    // x=115, so it sits just left of the combination label at x=125.
                    g.DrawString(LT("<0>人", apdat_.save_.ints[AppData.SAVEI_TOTAL_LODGING_CUSTOMERS]), 115, ybase, Graphics.TEXTALIGN_RIGHT);
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("適用相性", 125, ybase);
                    // Only combinations in STATE_FINDED are counted. For each of them the count
                    // map_.combinations_[i] is added, so combinationData_ and map_.combinations_
                    // must be indexed in parallel.
                    int combinationSum = 0;
                    for (int i=0; i<apdat_.combinationData_.Length; i++) {
                        CombinationData tcombi = apdat_.combinationData_[i];
                        if (tcombi.state_ != CombinationData.STATE_FINDED) continue;
                        combinationSum += apdat_.map_.combinations_[i];
                    }
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LT("", combinationSum), ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                    // The footer hint follows select_. Any select_ value outside 0–2 leaves an
                    // empty string.
                    ybase = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    string str = string.Empty;
                    if (select_ == 0) str = "旅館内の施設で最も良い景色です";
                    if (select_ == 1) str = "現在宿泊している人数です";
                    if (select_ == 2) str = "毎月引かれる維持費の合計です";
                    g.DrawString(str, 120, ybase, Graphics.TEXTALIGN_CENTER);
                } else if (page_ == HOTELINFOPAGE_REPORT) {
                    // Report page: select_ picks the period label, and the same select_ picks
                    // which report table to read through (select_+1)%2. Selection 0 reads
                    // recordReports_[1] and selection 1 reads recordReports_[0]. The scroll bar is
                    // set up with 2 entries and 1 visible row.
                    xbase -= 10;
                    string[] periodNames = { "年間収支", "月間収支" };
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(periodNames[select_], xbase + 10, ybase);
                    g.DrawString("収入", xbase + 88, ybase);
                    g.DrawString("支出", xbase + 166, ybase);
                    DrawScroll(g, ret, 2, 1, 0, 131072);
                    xbase = ret[WNDRET_BOX_LEFT] + 10;
                    ybase = ret[WNDRET_BOX_TOP];
                    long amountIn = 0;
                    long amountOut = 0;
                    long[][] reports = apdat_.recordReports_[(select_ + 1)%2];
                    // Rows 0 to REPORT_ETC are report categories, and the extra row REPORT_ETC+1
                    // is the total. Every category adds its income and spending to the running
                    // totals, even when REPORTFLAGS hides that column for the row.
                    for (int i=0; i<=AppData.REPORT_ETC + 1; i++) {
                        int yofst = ybase + 9 + (i * 16);
                        string str = string.Empty;
                        long rowIn = 0;
                        long rowOut = 0;
                        if (i == AppData.REPORT_ETC + 1) {
                            str = "合計";
                            rowIn = amountIn;
                            rowOut = amountOut;
                        } else {
                            str = AppData.REPORTTEXT[i];
                            rowIn = reports[AppData.REPORTTYPE_IN][i];
                            rowOut = reports[AppData.REPORTTYPE_OUT][i];
                            amountIn += rowIn;
                            amountOut += rowOut;
                        }
                        // For non-Japanese text, the labels and the income column move 20 pixels
                        // right. The spending column's start (xbase+43) does not move.
                        int labelShift = 0;
                        if (!Jp()) labelShift = 20;
                        g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                        g.DrawString(LF("10,,+1"), str, xbase + 36 + labelShift, yofst, Graphics.TEXTALIGN_RIGHT);
                        // GetEvenlyDivisionArea splits the span into two parts. Element 1 of the
                        // result is used as the right edge for the right-aligned amount: part 0
                        // holds income and part 1 holds spending.
                        int[] ary = apdat_.GetEvenlyDivisionArea(xbase + 36 + 5 + labelShift, ret[WNDRET_BOX_RIGHT] - 10, 5, 0, 2);
                        if (BitUtil.Check(AppData.REPORTFLAGS[i], AppData.REPORTFLAG_IN)) {
                            g.SetColor(Graphics.GetColorOfRGB(30, 30, 230));
                            g.DrawString(LF("10,,+1"), YEN("\\", rowIn), ary[1], yofst, Graphics.TEXTALIGN_RIGHT);
                        }
                        ary = apdat_.GetEvenlyDivisionArea(xbase + 43, ret[WNDRET_BOX_RIGHT] - 10, 5, 1, 2);
                        if (BitUtil.Check(AppData.REPORTFLAGS[i], AppData.REPORTFLAG_OUT)) {
                            g.SetColor(Graphics.GetColorOfRGB(230, 30, 30));
                            g.DrawString(LF("10,,+1"), YEN("\\", rowOut), ary[1], yofst, Graphics.TEXTALIGN_RIGHT);
                        }
                        g.SetColor(Graphics.GetColorOfRGB(240, 240, 255));
                        g.DrawLine(xbase + 24, yofst + 12, ret[WNDRET_BOX_RIGHT] - 6, yofst + 12);
                    }
                    ybase = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString("来客", xbase + 100, ybase);
                    g.DrawString("人", ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 230));
                    // The visitor count shown in the footer is read from the income side of the
                    // chosen table at REPORT_CUSTOMER, not from the save data used on the main
                    // page.
                    g.DrawString(JString.ValueOf(reports[AppData.REPORTTYPE_IN][AppData.REPORT_CUSTOMER]), ret[WNDRET_BOX_RIGHT] - 10 - 14, ybase, Graphics.TEXTALIGN_RIGHT);
                } else if (page_ == HOTELINFOPAGE_LOG) {
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("宿泊記録", xbase, ybase);
                    g.DrawString("使用金額", ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                    // The log list has one more row than there are log entries, because row 0 is a
                    // header for the current month. Log entry n is shown on row n+1, which is why
                    // id-1 is used as the index below.
                    int lwMax = apdat_.lodgingLog_.Size() + 1;
                    DrawScroll(g, ret, lwMax, SHOW_LOG_H, 0);
                    ybase = ret[WNDRET_BOX_TOP] + 7 + 4;
                    g.SetColor(Graphics.GetColorOfRGB(206, 187, 153));
                    g.DrawLine(xbase + 30 + 3, ret[WNDRET_BOX_TOP] + 2, xbase + 30 + 3, ret[WNDRET_BOX_BOTTOM] - 3);
                    for (int i=0; i<SHOW_LOG_H; i++) {
                        int id = scrollValue_ + i;
                        int[] ilog = null;
                        // A row with no matching log entry is skipped. Only row 0 may lack one,
                        // since it has no entry behind it.
                        if (0<=id-1 && id-1<apdat_.lodgingLog_.Size()) ilog = (int[])apdat_.lodgingLog_.ElementAt(id-1);
                        if (id != 0 && ilog == null) continue;
                        // Month headers are full-width bars. Row 0 takes the current month from
                        // the save data, while LOGTYPE_MONTH entries carry their month in LOG_ARG.
                        // Both are stored zero-based, so 1 is added for display: a stored 3 shows
                        // as 4.
                        if (id == 0 || ilog[AppData.LOG_TYPE] == AppData.LOGTYPE_MONTH) {
                            g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                            g.FillRect(xbase - 1, ybase - 1, ret[WNDRET_BOX_RIGHT] - 10 - xbase + 2, 14);
                            int month = apdat_.save_.ints[AppData.SAVEI_MONTH];
                            if (id != 0) month = ilog[AppData.LOG_ARG];
                            g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                            g.DrawString(LT("<0>月", month + 1), xbase + 6, ybase);
                        } else {
                            int character = ilog[AppData.LOG_CHARA];
                            // LOG_TIME is in minutes. For example, 605 gives hour 10 and minute 5,
                            // and the minute is formatted to two characters padded with '0', so
                            // the row shows 10:05.
                            int hour = ilog[AppData.LOG_TIME]/60;
                            int minute = ilog[AppData.LOG_TIME]%60;
                            // Check-in and check-out entries get differently coloured tags behind
                            // the time. The right-hand column shows a check-in label, the amount
                            // spent (from LOG_ARG) on check-out, or the nights-stayed count (also
                            // from LOG_ARG) on a continued stay.
                            if (ilog[AppData.LOG_TYPE] == AppData.LOGTYPE_CHECKIN) {
                                g.SetColor(Graphics.GetColorOfRGB(255, 220, 128));
                                g.FillRect(xbase, ybase - 1, 30, 14);
                            }
                            if (ilog[AppData.LOG_TYPE] == AppData.LOGTYPE_CHECKOUT) {
                                g.SetColor(Graphics.GetColorOfRGB(128, 160, 255));
                                g.FillRect(xbase, ybase - 1, 30, 14);
                            }
                            g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                            g.DrawString(hour + ":" + StringUtil.FormatString(JString.ValueOf(minute), 2, '0'), xbase + 30, ybase, Graphics.TEXTALIGN_RIGHT);
                            apdat_.DrawHuman(g, xbase + 40 + 6, ybase + 12, AppData.RESBODY_BUSTUP, 0, Human.TYPE_CUSTOMER, apdat_.characters_[character]);
                            g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                            g.DrawString(LF("10,,+1"), apdat_.characters_[character].name_, xbase + 40 + 20, ybase);
                            if (ilog[AppData.LOG_TYPE] == AppData.LOGTYPE_CHECKIN) {
                                g.DrawString(LF("10,,+1"), "ﾁｪｯｸｲﾝ", ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                            }
                            if (ilog[AppData.LOG_TYPE] == AppData.LOGTYPE_CHECKOUT) {
                                g.DrawString(LF("10,,+1"), YEN("円", ilog[AppData.LOG_ARG]), ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                            }
                            if (ilog[AppData.LOG_TYPE] == AppData.LOGTYPE_CONTINUE) {
                                g.DrawString(LF("10,,+1"), LT("連泊 <0>日目", ilog[AppData.LOG_ARG]), ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                            }
                        }
                        ybase += 18;
                    }
                    ybase = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LT("宿泊記録を最大 <0>件表示します", AppData.LOGMAX), 120, ybase, Graphics.TEXTALIGN_CENTER);
                }
            } else if (type_ == TYPE_CUSTOMER_LIST) {
                // The target customer window has no arrows. The editor bust-up and the hint string
                // sit in the header, then one column is drawn per customerSlot_ entry, each column
                // getting an equal share of the box width.
                int flag = 0;
                int[] ret = DrawWindow(g, AppData.WINDOW10_WIDTH, AppData.WINDOW10_HEIGHT, "ﾀｰｹﾞｯﾄ客層", 8, 24, 21, 80, flag);
                apdat_.DrawBox(g, ret[WNDRET_BOX_LEFT], ret[WNDRET_BOX_TOP], ret[WNDRET_BOX_RIGHT], ret[WNDRET_BOX_BOTTOM]);
                int xbase = ret[WNDRET_BOX_LEFT] + 10;
                int ybase = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);
                int[] ary;
                Character tcharacter = null;
                apdat_.DrawResident(g, xbase + 6, ybase + 12, AppData.RESRESIDENT_SEB_BUSTUP, 0, apdat_.characters_[AppData.CHARA_EDITOR].talk_);
                g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                g.DrawString("宣伝を行う客層を変更出来ます", xbase + 20, ybase, 1);
                ybase = ret[WNDRET_BOX_TOP] + 7 - 10;
                g.SetColor(Graphics.GetColorOfRGB(206, 187, 153));
                g.DrawLine(xbase + 25, ret[WNDRET_BOX_TOP] + 2, xbase + 25, ret[WNDRET_BOX_BOTTOM] - 3);
                g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
                apdat_.resCom_.DrawSeb(g, xbase + 5 - 3, ybase + 11, AppData.RESCOM_SEB_ESTIMATION_STAR);
                apdat_.resCom_.DrawSeb(g, xbase + 5 - 10, ybase + 75, AppData.RESCOM_SEB_POPULARITY);
                for (int i=0; i<apdat_.customerSlot_.Length; i++) {
                    // A slot value of -1 means the slot is empty. The column still gets its
                    // highlight, gauge background, number frame and touch region, but no figure,
                    // gauge fill or popularity number.
                    int cid = apdat_.customerSlot_[i];
                    tcharacter = null;
                    if (cid != -1) tcharacter = apdat_.characters_[cid];
                    ary = apdat_.GetEvenlyDivisionArea(xbase + 25 + 5, ret[WNDRET_BOX_RIGHT] - 5, 2, i, apdat_.customerSlot_.Length);
                    int xofst = ary[0] + (ary[1]-ary[0])/2;
                    int yofst = ybase + 80 - 19;
                    int xofst2 = xofst;
                    int yofst2 = yofst;
                    int sizew = 46;
                    int body = 0;
                    // Only the selected slot's figure is animated; the other slots stay on frame
                    // 0.
                    if (select_ == i) {
                        body = loopCounter_ % apdat_.resBody_.seb[AppData.RESBODY_WALK_D].GetMaxFrame();
                        g.SetColor(Graphics.GetColorOfRGB(128, 200, 255));
                        g.FillRect(xofst2 - sizew/2, yofst2 - 32, sizew, 40);
                    }
                    // The touch region is 10 pixels wider on each side than the 46-pixel highlight
                    // and 160 pixels tall, starting 92 pixels above the figure's base. Its id
                    // carries the slot index ORed in.
                    surface.GameView.AddTouch(g, 3, xofst2 - sizew/2 - 10, yofst2 - 32 - 60, sizew + 20, 160, 131072|i);
                    if (tcharacter != null) apdat_.DrawHuman(g, xofst2, yofst2 + 2, AppData.RESBODY_WALK_D, body, Human.TYPE_CUSTOMER, tcharacter);
                    int ybar = yofst2 - 48;
                    apdat_.DrawSeb(g, xofst2 - sizew/2, ybar, apdat_.resCom_.seb[AppData.RESCOM_SEB_ESTIMATION_BAR_BG], apdat_.resCom_.img, 0, 1000, 1000, sizew);
                    apdat_.resCom_.DrawSeb(g, xofst2 + sizew/2, ybar, AppData.RESCOM_SEB_ESTIMATION_BAR_BG, 1);
                    if (tcharacter != null) {
                        // Gauge fill is estimation_ scaled to the 40-pixel inner width (46-6) over
                        // GetEstimationMax()-1 and capped at 40. With a maximum of 11, estimation
                        // 5 gives 5*40/10 = 20, and estimation 10 already fills the whole bar.
                        int gaugeFill = AppData.ClampMax(tcharacter.estimation_ * (sizew-6)/(tcharacter.GetEstimationMax()-1), sizew-6);
                        if (gaugeFill > 0) {
                            apdat_.DrawSeb(g, xofst2 - sizew/2 + 3, ybar + 3, apdat_.resCom_.seb[AppData.RESCOM_SEB_ESTIMATION_BAR], apdat_.resCom_.img, 0, 1000, 1000, gaugeFill);
                        }
                    }
                    yofst2 += 5;
                    apdat_.DrawFillArcRect(g, xofst2 - sizew/2 - 1, yofst2 + 10 - 1, sizew + 2, 13, 1, 255, 255, 255, 77, 62, 56);
                    if (tcharacter != null) {
                        apdat_.DrawNumImage(g, AppData.RESCOM_SEB_NUM10, JString.ValueOf(tcharacter.popularity_), xofst2, yofst2 + 10 + 1, 0, Graphics.TEXTALIGN_CENTER);
                    }
                    if (select_ == i) {
                        apdat_.resCom_.DrawSeb(g, xofst - 28, yofst - 26, AppData.RESCOM_SEB_FINGER_R);
                    }
                }
                ybase = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
                // The footer shows the name and money of the character in the selected slot, or a
                // placeholder with no money when that slot is -1.
                int selectedId = apdat_.customerSlot_[select_];
                if (selectedId != -1) tcharacter = apdat_.characters_[selectedId];
                else tcharacter = null;
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                if (tcharacter != null) g.DrawString(tcharacter.name_, xbase, ybase);
                else g.DrawString("未設定", xbase, ybase);
                g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                g.DrawString("所持金", 146, ybase, Graphics.TEXTALIGN_RIGHT);
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString((tcharacter != null) ? YEN("円", tcharacter.money_) : string.Empty, ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
            } else if (type_ == TYPE_CUSTOMER) {
                // Page arrows are enabled only when human_ is set. The title always shows a total
                // of 2 pages.
                int flag = WNDFLAG_BOX;
                if (human_ != null) flag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
                int[] ret = DrawWindow(g, AppData.WINDOW11_WIDTH, AppData.WINDOW11_HEIGHT, "宿泊客の情報 " + (page_ + 1) + "/2", 8, 24, 21, 80, flag);
                apdat_.DrawBox(g, ret[WNDRET_BOX_LEFT], ret[WNDRET_BOX_TOP], ret[WNDRET_BOX_RIGHT], ret[WNDRET_BOX_BOTTOM]);
                Character tcharacter = chara_;
                int xbase = ret[WNDRET_BOX_LEFT] + 10;
                int ybase = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);
                if (page_ == 0) {
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(tcharacter.name_, 100, ybase, Graphics.TEXTALIGN_CENTER);
                    string str = string.Empty;
                    // Stay label: lodgingDaysMax_ 0 counts as a day visit only if FLAG_ENTRANCE is
                    // set, 1 is a single night, and 2 or more shows the day count. lodgingDaysMax_
                    // 0 without the flag leaves the label empty.
                    if (human_.lodgingDaysMax_ == 0 && BitUtil.Check(human_.flag_, Human.FLAG_ENTRANCE)) str = "日帰り";
                    if (human_.lodgingDaysMax_ == 1) str = "宿泊";
                    if (human_.lodgingDaysMax_ >= 2) str = LT("連泊 <0>日目", human_.lodgingDaysMax_);
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(str, ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                    ybase = ret[WNDRET_BOX_TOP] + 7 + 8;
                    // The figure is centred between the box's left text margin and x=95, which
                    // leaves the area right of x=100 for the label and value column.
                    int figureX = xbase + (95-xbase)/2;
                    apdat_.DrawHuman(g, figureX, ybase + 48 + 12, AppData.RESBODY_WALK_D, loopCounter_ % apdat_.resBody_.seb[AppData.RESBODY_WALK_D].GetMaxFrame(), Human.TYPE_CUSTOMER, tcharacter);
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,,+1"), "客層", 100, ybase);
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LF("10,,+1"), apdat_.customerZone_[tcharacter.customerZone_].age_, ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                    ybase += 16;
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,,+1"), "宿泊 ", 100, ybase);
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LF("10,,+1"), LT("<0>回", tcharacter.lodgingCount_), ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                    ybase += 16;
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,,+1"), "所持金", 100, ybase);
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LF("10,,+1"), YEN("円", human_.money_), ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                    ybase += 16;
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,,+1"), "人気", 100, ybase);
                    ybase += 16;
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    // Popularity is drawn 16 pixels higher than ybase, because ybase has already
                    // moved past its label on the row above. This puts the value level with the
                    // popularity label, and the satisfaction label is then drawn on the next row.
                    g.DrawString(LF("10,,+1"), AppData.CommaSeparate(tcharacter.popularity_), ret[WNDRET_BOX_RIGHT] - 10, ybase - 2 - 16, Graphics.TEXTALIGN_RIGHT);
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,,+1"), "満足ｹﾞｰｼﾞ", 100, ybase);
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LF("10,,+1"), tcharacter.estimation_ + "/" + tcharacter.GetEstimationMax(), ret[WNDRET_BOX_RIGHT] - 10, ybase - 2, Graphics.TEXTALIGN_RIGHT);
                    ybase += 20;
                    ybase = ret[WNDRET_BOX_BOTTOM] - 38;
                    figureX = xbase + 36 + 5;
                    ybase += 10;
                    apdat_.resCom_.DrawSeb(g, ret[WNDRET_BOX_LEFT] + 10, ybase, AppData.RESCOM_SEB_ESTIMATION_STAR);
                    int xbase2 = ret[WNDRET_BOX_LEFT] + 10 + 15;
                    int ybase2 = ybase + 2;
                    apdat_.DrawSeb(g, xbase2 - 1, ybase2, apdat_.resCom_.seb[AppData.RESCOM_SEB_ESTIMATION_BAR_BG], apdat_.resCom_.img, 0, 1000, 1000, 168);
                    apdat_.resCom_.DrawSeb(g, xbase2 + 168 - 1, ybase2, AppData.RESCOM_SEB_ESTIMATION_BAR_BG, 1);
                    // Same scaling as the slot gauges, but over a 162-pixel inner width (168-6).
                    // With a maximum of 11, estimation 5 gives 5*162/10 = 81 pixels.
                    int gaugeFill = AppData.ClampMax((tcharacter.estimation_ * 162)/(tcharacter.GetEstimationMax()-1), 162);
                    if (gaugeFill > 0) {
                        apdat_.DrawSeb(g, xbase2 + 3 - 1, ybase2 + 3, apdat_.resCom_.seb[AppData.RESCOM_SEB_ESTIMATION_BAR], apdat_.resCom_.img, 0, 1000, 1000, gaugeFill);
                    }
                    ybase = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("宿泊客の情報です", 120, ybase, Graphics.TEXTALIGN_CENTER);
                } else if (page_ == 1) {
                    Vector ar = human_.actionRecord_;
                    // The history list has one extra row for the totals, which is drawn after the
                    // last action record and reached by scrolling.
                    int arMax = ar.Size() + 1;
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("施設", xbase, ybase);
                    g.DrawString("料金", ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                    g.DrawString("満足", ret[WNDRET_BOX_RIGHT] - 80, ybase, Graphics.TEXTALIGN_RIGHT);
                    DrawScroll(g, ret, arMax, SHOW_ACTREC_H, 0);
                    ybase = ret[WNDRET_BOX_TOP] + 7;
                    for (int i=scrollValue_; i<scrollValue_+SHOW_ACTREC_H; i++) {
                        if (i >= arMax) break;
                        if (i == ar.Size()) {
                            g.SetColor(Graphics.GetColorOfRGB(206, 187, 153));
                            g.DrawLine(ret[WNDRET_BOX_LEFT] + 2, ybase, ret[WNDRET_BOX_RIGHT] - 3, ybase);
                            ybase += 4;
                            g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                            g.DrawString("合計", xbase, ybase);
                            // Totals are recomputed from all action records each time the totals
                            // row is visible. A field value of -1 means "no value": it is left out
                            // of the sum and shown blank on its own row.
                            int mnysum = 0;
                            int satsum = 0;
                            for (int j=0; j<ar.Size(); j++) {
                                object[] data = (object[])ar.ElementAt(j);
                                int[] values = (int[])data[Human.ACTREC_INTARY];
                                if (values[Human.ACTRECINT_MONEY] != -1) mnysum += values[Human.ACTRECINT_MONEY];
                                if (values[Human.ACTRECINT_SATISFACTION] != -1) satsum += values[Human.ACTRECINT_SATISFACTION];
                            }
                            g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                            g.DrawString(YEN("円", mnysum), ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                            g.DrawString(LT("", satsum), ret[WNDRET_BOX_RIGHT] - 80, ybase, Graphics.TEXTALIGN_RIGHT);
                        } else {
                            object[] data = (object[])ar.ElementAt(i);
                            int[] values = (int[])data[Human.ACTREC_INTARY];
                            g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                            g.DrawString((string)data[Human.ACTREC_NAME], xbase, ybase);
                            g.DrawString(values[Human.ACTRECINT_MONEY] == -1 ? string.Empty : YEN("円", values[Human.ACTRECINT_MONEY]), ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                            g.DrawString(values[Human.ACTRECINT_SATISFACTION] == -1 ? string.Empty : LT("<0>P", values[Human.ACTRECINT_SATISFACTION]), ret[WNDRET_BOX_RIGHT] - 80, ybase, Graphics.TEXTALIGN_RIGHT);
                        }
                        ybase += 16;
                    }
                    ybase = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("利用した施設の履歴です", 120, ybase, Graphics.TEXTALIGN_CENTER);
                }
            } else if (type_ == TYPE_CUSTOMER_TARGET) {
                // Target-change window: both pages list the same entries from list1_. Page 0 shows
                // name and money per entry and page 1 shows difficulty stars, while each row's
                // gauge is drawn on both pages.
                int flag = WNDFLAG_BOX | WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
                int[] ret = DrawWindow(g, AppData.WINDOW21_WIDTH, AppData.WINDOW21_HEIGHT, "ターゲット客層の変更 " + (page_+1) + "/" + 2, 8, 24, 21, 80, flag);
                apdat_.DrawBox(g, ret[WNDRET_BOX_LEFT], ret[WNDRET_BOX_TOP], ret[WNDRET_BOX_RIGHT], ret[WNDRET_BOX_BOTTOM]);
                int xbase = ret[WNDRET_BOX_LEFT] + 10;
                int ybase = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);
                if (page_ == 0) {
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("合計", xbase, ybase);
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    // The kind count leaves out one entry when chara_ is set. list1_ holds
                    // character ids, with -1 for the row that clears the setting.
                    g.DrawString(LT("<0>種類", list1_.Length - (chara_ != null ? 1 : 0)), xbase + 65, ybase, Graphics.TEXTALIGN_RIGHT);
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("所持金", ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                } else {
                    if (Jp()) apdat_.resCom_.DrawSeb(g, 54, ybase - 1, AppData.RESCOM_SEB_STAR, 1);
                    else apdat_.resCom_.DrawSeb(g, 86, ybase - 1, AppData.RESCOM_SEB_STAR, 1);
                    g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("が多いほど満足し難い", 130, ybase, Graphics.TEXTALIGN_CENTER);
                }
                DrawScroll(g, ret, list1_.Length, SHOW_CUSTOMER_TARGET_H, 0, 131072);
                ybase = ret[WNDRET_BOX_TOP] + 7 + 3;
                for (int i=0; i<SHOW_CUSTOMER_TARGET_H; i++) {
                    int id = scrollValue_ + i;
                    if (id >= list1_.Length) continue;
                    Character tcharacter = null;
                    if (list1_[id] != -1) tcharacter = apdat_.characters_[list1_[id]];
                    // Rows for characters already in a customer slot get a green background, and
                    // the selected row is painted over it in blue. Each row's touch region carries
                    // its list index ORed in.
                    bool isSelectedCustomer = (AppData.SearchInteger(apdat_.customerSlot_, list1_[id]) != -1);
                    if (isSelectedCustomer) {
                        g.SetColor(Graphics.GetColorOfRGB(200, 255, 200));
                        g.FillRect(xbase - 1, ybase - 1, ret[WNDRET_BOX_RIGHT] - 10 - xbase + 1, 19);
                    }
                    if (select_ == id) {
                        g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
                        g.FillRect(xbase - 1, ybase - 1, ret[WNDRET_BOX_RIGHT] - 10 - xbase + 1, 19);
                    }
                    surface.GameView.AddTouch(g, 11, xbase - 1, ybase - 1, ret[WNDRET_BOX_RIGHT] - 10 - xbase + 1, 19, 131072|id, kairo.unity.surface.TouchOption.Create(16));
                    if (tcharacter == null) {
                        g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                        g.DrawString("[  設定を解除する  ]", xbase + (ret[WNDRET_BOX_RIGHT] - 10 - xbase)/2, ybase + 2, Graphics.TEXTALIGN_CENTER);
                    } else {
                        apdat_.DrawHuman(g, xbase + 8, ybase + 12 + 5, AppData.RESBODY_BUSTUP, 0, Human.TYPE_CUSTOMER, tcharacter);
                        if (tcharacter.new_) apdat_.resCom_.DrawSeb(g, xbase - 4, ybase, AppData.RESCOM_SEB_NEW);
                        if (page_ == 0) {
                            g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                            g.DrawString(tcharacter.name_, xbase + 30, ybase);
                            g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                            g.DrawString(YEN("円", tcharacter.money_), ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                        } else {
                            // Difficulty from claimLevel_: 0 or less gives 1, 1–2 gives 2, 3–5
                            // gives 3, 6–8 gives 4, 9–10 gives 5 and 11–20 gives 6. Five star
                            // icons are drawn, filled while j < star, so level 4 fills 3 stars and
                            // picks strs[2]; level 6 fills all five and picks strs[5].
                            int star = 0;
                            if (tcharacter.claimLevel_ <= 0) star = 1;
                            else if (tcharacter.claimLevel_ <= 2) star = 2;
                            else if (tcharacter.claimLevel_ <= 5) star = 3;
                            else if (tcharacter.claimLevel_ <= 8) star = 4;
                            else if (tcharacter.claimLevel_ <= 10) star = 5;
                            else if (tcharacter.claimLevel_ <= 20) star = 6;
                            for (int j=0; j<5; j++) {
                                apdat_.resCom_.DrawSeb(g, xbase + 30 + j * 14, ybase - 1, AppData.RESCOM_SEB_STAR, (j < star)? 1:0);
                            }
                            string[] strs = { "非常に簡単", "簡単", "やや難しい", "難しい", "非常に難しい", "至難の業" };
                            g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                            g.DrawString(strs[star-1], xbase + 30 + 56 + 13 + 6, ybase);
                        }
                    }
                    if (select_ == id) {
                        apdat_.resCom_.seb[AppData.RESCOM_SEB_FINGER_R].Draw(g, xbase - 10, ybase + 9, apdat_.resCom_.img);
                    }
                    ybase += 13;
                    // The gauge is a grey frame 3 pixels high with a 1-pixel inner bar. The orange
                    // fill is estimation_ scaled to the inner width over GetEstimationMax()-1 and
                    // capped at that width.
                    int gaugeH = 3;
                    if (tcharacter != null) {
                        g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
                        g.FillRect(xbase + 30, ybase, ret[WNDRET_BOX_RIGHT] - 10 - (xbase + 30), gaugeH);
                        int gaugeW = ret[WNDRET_BOX_RIGHT] - 10 - (xbase + 30) - 2;
                        g.SetColor(Graphics.GetColorOfRGB(188, 210, 249));
                        g.FillRect(xbase + 30 + 1, ybase + 1, gaugeW, gaugeH - 2);
                        int gaugeFill = AppData.ClampMax((tcharacter.estimation_ * gaugeW)/(tcharacter.GetEstimationMax()-1), gaugeW);
                        g.SetColor(Graphics.GetColorOfRGB(255, 135, 0));
                        g.FillRect(xbase + 30 + 1, ybase + 1, gaugeFill, gaugeH - 2);
                    }
                    ybase += 6 + gaugeH;
                    // list2_ is indexed by list position and counts the frames in which each new
                    // character's row was visible.
                    if (tcharacter != null && tcharacter.new_) list2_[id] ++;
                }
                ybase = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
                Character selectedChara = null;
                if (list1_[select_] != -1) selectedChara = apdat_.characters_[list1_[select_]];
                if (page_ == 0) {
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    // Page 0's footer shows the selected character's visitor event text, but only
                    // when visitorEventType_ is not -1. Page 1 shows the popularity number
                    // instead.
                    if (selectedChara != null && selectedChara.visitorEventType_ != -1) {
                        g.DrawString(Character.VISITOREVENTSTR[selectedChara.visitorEventType_], xbase + (135 - xbase)/2, ybase, Graphics.TEXTALIGN_CENTER);
                    }
                } else {
                    int sizew = 46;
                    apdat_.resCom_.DrawSeb(g, xbase - 10, ybase - 1, AppData.RESCOM_SEB_POPULARITY);
                    int xbase2 = xbase + 20;
                    apdat_.DrawFillArcRect(g, xbase2, ybase - 1, sizew + 2, 13, 1, 255, 255, 255, 77, 62, 56);
                    if (selectedChara != null) {
                        apdat_.DrawNumImage(g, AppData.RESCOM_SEB_NUM10, JString.ValueOf(selectedChara.popularity_), xbase2 + sizew/2, ybase + 1, 0, Graphics.TEXTALIGN_CENTER);
                    }
                }
                g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                g.DrawString("宿泊 ", 145, ybase);
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString((selectedChara != null) ? LT("<0> 回", selectedChara.lodgingCount_) : string.Empty, ret[WNDRET_BOX_RIGHT] - 5, ybase, Graphics.TEXTALIGN_RIGHT);
            } else if (type_ == TYPE_PURCHASE) {
                int flag = WNDFLAG_BOX;
                int[] ret = DrawWindow(g, AppData.WINDOW17_WIDTH, AppData.WINDOW17_HEIGHT, "アイテムの購入", 8, 24, 21, 80, flag);
                int xbase = ret[WNDRET_BOX_LEFT] + 10;
                int ybase = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);
                // Shop rows come from ary1_, a Vector of boxed item ids, scrolled SHOW_TRADE_H
                // rows at a time starting at scrollValue_. The header count is the number of
                // entries in ary1_.
                DrawScroll(g, ret, ary1_.Size(), SHOW_TRADE_H, 0, 131072);
                g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                g.DrawString("価格", ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                g.DrawString("在庫", ret[WNDRET_BOX_RIGHT] - 80 + 9, ybase, Graphics.TEXTALIGN_RIGHT);
                g.DrawString("合計", xbase, ybase);
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString(LT("<0>種類", ary1_.Size()), xbase + 65, ybase, Graphics.TEXTALIGN_RIGHT);
                ybase = ret[WNDRET_BOX_TOP] + 7;
                for (int i=scrollValue_; i<scrollValue_+SHOW_TRADE_H; i++) {
                    if (i >= ary1_.Size()) break;
                    int iid = ((JInteger)ary1_.ElementAt(i)).IntValue();
                    ItemData titem = apdat_.itemData_[iid];
                    if (select_ == i) {
                        g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
                        g.FillRect(xbase - 1, ybase - 1, ret[WNDRET_BOX_RIGHT] - 10 - xbase + 2, 14);
                    }
                    surface.GameView.AddTouch(g, 11, xbase - 1, ybase - 1, ret[WNDRET_BOX_RIGHT] - 10 - xbase + 2, 14, 131072|i, kairo.unity.surface.TouchOption.Create(16));
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LF("10,,+1"), titem.name_, xbase + 20, ybase);
                    int cost = titem.GetPurchaseCost();
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    // The price is drawn in red when current money is below GetPurchaseCost(), and
                    // in dark text otherwise.
                    if (apdat_.save_.lngs[AppData.SAVEL_MONEY] < cost) g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
                    g.DrawString(LF("10,,+1"), YEN("円", cost), ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                    apdat_.DrawIcon(g, xbase, ybase - 3, titem.icon_);
                    if (titem.new_) {
                        apdat_.resCom_.DrawSeb(g, xbase - 6, ybase - 2, AppData.RESCOM_SEB_NEW);
                    }
                    // Remaining stock is shown only for limited items (saleNum_ not -1) that are
                    // not unique.
                    if (titem.saleNum_ != -1 && !titem.Check(ItemData.FLAG_UNIQUE)) {
                        apdat_.DrawNumImage(g, AppData.RESCOM_SEB_NUM11, JString.ValueOf(titem.saleNum_), ret[WNDRET_BOX_RIGHT] - 80, ybase + 2, 0, Graphics.TEXTALIGN_RIGHT);
                    }
                    if (select_ == i) {
                        apdat_.resCom_.seb[AppData.RESCOM_SEB_FINGER_R].Draw(g, xbase - 10, ybase + 6, apdat_.resCom_.img);
                    }
                    ybase += 16;
                    // Here list2_ is indexed by the item's id_, not by row, so the counts follow
                    // items across scrolling.
                    if (titem.new_) list2_[titem.id_] ++;
                }
                // With an empty shop, the out-of-stock line is drawn where the first row would be,
                // and no item is selected below.
                if (ary1_.Size() == 0) {
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString("在庫切れです", 120, ybase, Graphics.TEXTALIGN_CENTER);
                }
                ybase = ret[WNDRET_BOX_BOTTOM] - 21 - 16;
                g.SetColor(Graphics.GetColorOfRGB(206, 187, 153));
                g.DrawLine(ret[WNDRET_BOX_LEFT] + 2, ybase, ret[WNDRET_BOX_RIGHT] - 3, ybase);
                ybase += 4;
                ItemData selectedItem = null;
                // The selected item is looked up only when select_ is within ary1_, which also
                // guards the empty shop. Its explanation is wrapped into a 32-pixel-high area
                // under a separator line.
                if (select_ < ary1_.Size()) selectedItem = apdat_.itemData_[((JInteger)ary1_.ElementAt(select_)).IntValue()];
                if (selectedItem != null) {
                    if (selectedItem.category_ == CategoryData.ID_ITEM) {
                        TextLayout.Draw(LF("10,,+1"), g, selectedItem.explain_, ret[WNDRET_BOX_LEFT] + 10, ybase, ret[WNDRET_BOX_RIGHT] - ret[WNDRET_BOX_LEFT] - 20, 32, Graphics.GetColorOfRGB(30, 30, 30), 4, 0);
                    } else {
                        TextLayout.Draw(LF("10,,+1"), g, selectedItem.explain_, ret[WNDRET_BOX_LEFT] + 10, ybase, ret[WNDRET_BOX_RIGHT] - ret[WNDRET_BOX_LEFT] - 20, 32, Graphics.GetColorOfRGB(30, 30, 30), 4, 0);
                    }
                    if (!selectedItem.Check(ItemData.FLAG_UNIQUE)) {
                        g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                        g.DrawString(LF("-1,+10"), "所有数", 130, ybase + 16);
                        // The owned count comes from stock_ by item id. For items in the build
                        // category, it comes instead from haveChipModels_ at the model id stored
                        // in the second field of the first purchase script entry.
                        int haveNum = apdat_.stock_[selectedItem.id_];
                        if (selectedItem.category_ == CategoryData.ID_BUILD) haveNum = apdat_.haveChipModels_[selectedItem.purchaseScript_[0][1]];
                        g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                        g.DrawString(LT("", haveNum), ret[WNDRET_BOX_RIGHT] - 10, ybase + 16, Graphics.TEXTALIGN_RIGHT);
                    }
                }
                xbase = ret[WNDRET_BOX_LEFT] + 5;
                ybase = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
                g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                g.DrawString("決定キーで購入します", 120, ybase, Graphics.TEXTALIGN_CENTER);
            } else if (type_ == TYPE_INVEST_LIST) {
                int flag = WNDFLAG_BOX;
                int[] ret = DrawWindow(g, AppData.WINDOW18_WIDTH, AppData.WINDOW18_HEIGHT, "投資計画の一覧", 8, 24, 21, 80, flag);
                int xbase = ret[WNDRET_BOX_LEFT] + 10;
                int ybase = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);
                // Investment rows come from list1_, which holds indices into investData_. A
                // message replaces the rows when the list is empty.
                DrawScroll(g, ret, list1_.Length, SHOW_INVEST_H, 0, 131072);
                g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                g.DrawString("どの投資を実施しますか", 120, ybase, Graphics.TEXTALIGN_CENTER);
                ybase = ret[WNDRET_BOX_TOP] + 7 + 2;
                if (list1_.Length == 0) {
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString("実行出来る投資がありません", 120, ybase, Graphics.TEXTALIGN_CENTER);
                }
                for (int i=scrollValue_; i<scrollValue_+SHOW_INVEST_H; i++) {
                    if (i >= (list1_.Length)) break;
                    int iid = list1_[i];
                    InvestData invest = apdat_.investData_[iid];
                    if (select_ == i) {
                        g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
                        g.FillRect(xbase - 1, ybase - 1, ret[WNDRET_BOX_RIGHT] - 10 - xbase + 1, 14);
                    }
                    surface.GameView.AddTouch(g, 11, xbase - 1, ybase - 1, ret[WNDRET_BOX_RIGHT] - 10 - xbase + 1, 14, 131072|i, kairo.unity.surface.TouchOption.Create(16));
                    apdat_.DrawIcon(g, xbase, ybase - 3, invest.icon_);
                    if (invest.new_) {
                        apdat_.resCom_.DrawSeb(g, xbase - 6, ybase - 2, AppData.RESCOM_SEB_NEW);
                    }
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LF("10,,+1"), invest.name_, xbase + 20, ybase);
                    // Progress percent is developTime_*100/developTimeMax_ in integer maths: 30 of
                    // 120 gives 25%. The green fill under the row uses the same ratio over
                    // gaugeW-2 pixels and is skipped while it is 0.
                    if (invest.state_ == InvestData.STATE_DEVELOP) {
                        g.DrawString(LF("10,,+1"), (invest.developTime_ * 100)/(invest.developTimeMax_) + "%", ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                        int gaugeW = ret[WNDRET_BOX_RIGHT] - 10 - (xbase + 20);
                        g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
                        g.FillRect(xbase + 20, ybase + 13, gaugeW, 3);
                        g.SetColor(Graphics.GetColorOfRGB(16, 48, 16));
                        g.FillRect(xbase + 20 + 1, ybase + 13 + 1, gaugeW - 2, 1);
                        int gaugeFill = invest.developTime_ * (gaugeW-2) / invest.developTimeMax_;
                        if (gaugeFill > 0) {
                            g.SetColor(Graphics.GetColorOfRGB(100, 255, 100));
                            g.FillRect(xbase + 20 + 1, ybase + 13 + 1, gaugeFill, 1);
                        }
                    } else if (invest.state_ == InvestData.STATE_FINDED) {
                        // Available investments show their cost in blue when money covers it, and
                        // in red otherwise.
                        if (apdat_.save_.lngs[AppData.SAVEL_MONEY] >= invest.cost_) g.SetColor(Graphics.GetColorOfRGB(0, 0, 200));
                        else g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
                        g.DrawString(LF("10,,+1"), YEN("円", invest.cost_), ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                    } else if (invest.state_ == InvestData.STATE_COMPLETE) {
                        g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
                        g.DrawString(LF("10,,+1"), "完了", ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                    } else if (invest.state_ == InvestData.STATE_EXECUTE) {
                        g.DrawString(LF("10,,+1"), "実行中", ret[WNDRET_BOX_RIGHT] - 10, ybase, Graphics.TEXTALIGN_RIGHT);
                    }
                    if (select_ == i) {
                        apdat_.resCom_.seb[AppData.RESCOM_SEB_FINGER_R].Draw(g, xbase - 10, ybase + 1, apdat_.resCom_.img);
                    }
                    ybase += 18;
                    if (invest.new_) list2_[invest.id_] ++;
                }
                xbase = ret[WNDRET_BOX_LEFT] + 5;
                ybase = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
                // The footer is drawn only when the list is not empty, because list1_[select_]
                // would otherwise have nothing to point at.
                if (list1_.Length > 0) {
                    InvestData invest = apdat_.investData_[list1_[select_]];
                    if (invest.state_ == InvestData.STATE_COMPLETE) {
                        g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
                        g.DrawString("その投資計画は完了しました", 120, ybase, Graphics.TEXTALIGN_CENTER);
                    } else {
                        int compSum = 0;
                        // The completed count starts at index 1, so investData_[0] is never
                        // counted.
                        for (int i=1; i<apdat_.investData_.Length; i++) {
                            if (apdat_.investData_[i].state_ == InvestData.STATE_COMPLETE) compSum ++;
                        }
                        g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                        g.DrawString2(LT("", compSum), ret[WNDRET_BOX_RIGHT], ybase, Graphics.TEXTALIGN_RIGHT);
                    }
                }
            } else {
                DrawGuideBooksAndLists(g);
            }
        }
    }
}
