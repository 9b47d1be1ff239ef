/*
 * Advances the game screen by one frame and branches on the current state: a cursor glide toward a
 * caught human or chip, the stepwise lot-purchase animation, the main simulation step, and the
 * build, destruct, road-building and guest-room modes. State is shared through apdat_ and through
 * this form's cursor, focus and catchFrame_ fields. The main state runs in this order: pending
 * events, scripts, popups, delayed events, time progress, customer arrivals, item updates, human
 * control then update, room sleep, building updates with map recalculation, then cursor input.
 * Soft-label checks on zero-count calls and the popup update end each call that does not return
 * early.
 */
namespace form {
    using game;
    using main;
    using kairo.unity.form;
    using kairo.unity.graph;
    using kairo.unity.util;
    using data;
    using java.lang;
    using java.util;
    using kairo.common.cfg;
    public partial class GameForm : MyFormBase {
        /// <summary>
        /// frameCount gates much of the work. With a pending dialog, or with another form on top, a
        /// positive count returns early. Every cursor, key and soft-label check below runs only
        /// when the count is zero. When skip is true, the main state stops after scripts and leaves
        /// out popups, delayed events, time progress and everything after them. The result is true
        /// or false from the branches below, or whatever base.Push returns where a sub-form is
        /// pushed.
        /// </summary>
        private bool UpdateFrame(int frameCount, bool skip) {
            // The view size is recomputed on each call from the current game size minus the fixed
            // view offsets. The view centre used at the end of a lot purchase therefore follows
            // the present screen size.
            VIEW_W = view_.GetGameWidth() - VIEW_X;
            VIEW_H = view_.GetGameHeight() - VIEW_Y;
            // errLine_ is overwritten with a rising marker at points through the method, so after
            // a call it holds the last marker reached. The repeated assignments with no work
            // between them only move the marker on.
            this.errLine_ = 1;
            // The four script argument fields are set back to their unset values, -1 or null,
            // before any script can run in this call.
            this.apdat_.scriptArgCharacter_ = -1;
            this.apdat_.scriptArgMapChip_ = null;
            this.apdat_.scriptArgVisitMoney_ = -1;
            this.apdat_.scriptArgVisitSatisfaction_ = -1;
            this.apdat_.PlayBgm(this.apdat_.GetMainBGM());
            this.errLine_ = 2;
            // A pending dialog stops the call and returns true when frameCount is positive. On a
            // zero-count call the dialog's id is read and the reference is cleared in the finally
            // block, so the field is emptied even if the read throws, and the frame goes on. The
            // trial-limit branch below stores its last talk form here, which is how a later call
            // sees it.
            if (this.dialog_ != null) {
                if (frameCount > 0) {
                    return true;
                }
                try {
                    int dialogId = this.dialog_.dialogId_;
                } finally {
                    this.dialog_ = null;
                }
            }
            this.errLine_ = 3;
            // The modulo keeps frame_ from overflowing. At int.MaxValue - 1 the sum equals
            // int.MaxValue, which wraps to 0, so the sum never passes int.MaxValue.
            this.frame_ = (this.frame_ + 1) % int.MaxValue;
            int hour;
            // GetTime is in seconds, so dividing by 3600 gives the hour; for example 7200 gives 2.
            // This hour is taken before time advances, and the delayed-event hour check uses this
            // value. It is recomputed after ProgressTime.
            hour = this.apdat_.GetTime() / 3600;
            this.errLine_ = 4;
            this.apdat_.UpdatePassiveScript();
            this.errLine_ = 5;
            // Passive scripts still run when another form covers this one. On positive-count calls
            // nothing else runs: effects, states and popups are skipped and false is returned.
            if (frameCount > 0 && this.formMan_.GetTopForm() != this) {
                return false;
            }
            this.apdat_.UpdateEffect();
            this.errLine_ = 6;
            this.errLine_ = 7;
            this.errLine_ = 8;
            this.errLine_ = 9;
            // The catch glide is shared with build tracking and eases the cursor from
            // catchStartCursorX_/Y_ to its target over catchFrame_ values 0 to 5. A human target
            // sits 10 pixels plus the human's height above its position. A chip target is its draw
            // position plus one map step on each axis. cursorHideWait_ is refilled on each glide
            // frame. On the last frame a catch returns to STATE_MAIN; otherwise build tracking is
            // switched off.
            if (this.state_ == STATE_CATCH || this.isBuildTrack_) {
                int targetX;
                int targetY;
                if (this.catchHuman_ != null) {
                    targetX = (int)this.catchHuman_.x_;
                    targetY = (int)this.catchHuman_.y_ - 10 - this.catchHuman_.h_;
                } else {
                    targetX = this.catchMapChip_.drawX_ + game.Map.STEP_X;
                    targetY = this.catchMapChip_.drawY_ + game.Map.STEP_Y;
                }
                targetX = Graph.Easing(this.catchStartCursorX_, targetX, 5, this.catchFrame_, 0);
                targetY = Graph.Easing(this.catchStartCursorY_, targetY, 5, this.catchFrame_, 0);
                this.SetCursor(targetX, targetY);
                this.cursorHideWait_ = CURSOR_HIDE_WAIT;
                // The counter is raised before the test. Calls with catchFrame_ 0 through 4 keep
                // gliding, and the call that raises it from 5 to 6 ends the glide.
                if ((this.catchFrame_ += 1) >= 6) {
                    if (this.state_ == STATE_CATCH) {
                        this.ChangeState(STATE_MAIN);
                    } else {
                        this.isBuildTrack_ = false;
                    }
                }
            }
            // While build tracking is active the call ends here. No state branch, soft label or
            // popup update runs until the glide finishes.
            if (this.isBuildTrack_) {
                return true;
            }
            // The lot purchase runs as a timeline on catchFrame_. First purchaseLotHeight_ rows
            // are added above the lot, then purchaseLotWidth_ columns on its left, one per cycle
            // of frames 20, 23 and 28. The cursor target is the chip just outside the middle of
            // the growing edge. For example, with lotLeft_ 10 and lotRight_ 30, w is 20 and the
            // column is 10 + 10 - 3 = 17, in row lotTop_ - 1. When columns are added, the row is
            // found the same way from lotTop_ and lotBottom_, in column lotLeft_ - 1.
            if (this.state_ == STATE_PURCHASE_LOT) {
                game.Map m;
                m = this.apdat_.map_;
                game.MapChip mc;
                mc = null;
                if (this.purchaseLotHeight_ > 0) {
                    int w;
                    w = m.lotRight_ - m.lotLeft_;
                    mc = m.mapchips_[m.lotTop_ - 1][m.lotLeft_ + w / 2 - 3];
                } else {
                    int h;
                    h = m.lotBottom_ - m.lotTop_;
                    mc = m.mapchips_[m.lotTop_ + h / 2 - 3][m.lotLeft_ - 1];
                }
                int targetX;
                int targetY;
                targetX = mc.drawX_;
                targetY = mc.drawY_;
                // The cursor glides only while catchFrame_ is 0 to 9, with duration 8. After that
                // the cursor stays where the glide left it.
                if (this.catchFrame_ <= 9) {
                    targetX = Graph.Easing(this.catchStartCursorX_, targetX, 8, this.catchFrame_, 0);
                    targetY = Graph.Easing(this.catchStartCursorY_, targetY, 8, this.catchFrame_, 0);
                    this.SetCursor(targetX, targetY);
                    this.cursorHideWait_ = CURSOR_HIDE_WAIT;
                }
                // start and end cover the lot's present edge. That is columns lotLeft_ to
                // lotRight_ - 1 when growing upward, or rows lotTop_ to lotBottom_ - 1 when
                // growing left. The loops below run one cell past each end, so the corners are
                // covered as well.
                int start;
                int end = 0;
                if (this.purchaseLotHeight_ > 0) {
                    start = m.lotLeft_;
                    end = m.lotRight_ - 1;
                } else {
                    start = m.lotTop_;
                    end = m.lotBottom_ - 1;
                }
                // At frame 20 the two lines of chips outside the growing edge are cleared with
                // smoke. mc1 is the line two cells out and mc2 the line one cell out. mc1's own
                // model is pushed onto its under stack first, then mc2's model is inserted ahead
                // of it, so mc2's model sits at index 0. At the two end cells, mc2 takes mc4's
                // model from two cells inside the lot. If mc4 is a gate holding an under-stack
                // entry, mc2 takes that first entry instead.
                if (this.catchFrame_ == 20) {
                    // map_.update_ is cleared around the bulk chip changes and set again once they
                    // are done, followed by ResetOffscreen. Every bulk map edit in this method
                    // follows the same pattern.
                    this.apdat_.map_.update_ = false;
                    for (int i = start - 1; i <= end + 1; ++i) {
                        game.MapChip mc1;
                        game.MapChip mc2;
                        game.MapChip mc3;
                        game.MapChip mc4;
                        if (this.purchaseLotHeight_ > 0) {
                            mc1 = m.mapchips_[m.lotTop_ - 2][i];
                            mc2 = m.mapchips_[m.lotTop_ - 1][i];
                            mc3 = m.mapchips_[m.lotTop_][i];
                            mc4 = m.mapchips_[m.lotTop_ + 2][i];
                        } else {
                            mc1 = m.mapchips_[i][m.lotLeft_ - 2];
                            mc2 = m.mapchips_[i][m.lotLeft_ - 1];
                            mc3 = m.mapchips_[i][m.lotLeft_];
                            mc4 = m.mapchips_[i][m.lotLeft_ + 2];
                        }
                        this.apdat_.destructSmokes_.AddElement(new int[]{mc1.drawX_, mc1.drawY_, -2});
                        mc1.DestructEnd(false);
                        mc1.underStack_.InsertElementAt(new short[]{(short)mc1.GetModelId(), (short)mc1.GetFrame()}, 0);
                        mc1.underStack_.InsertElementAt(new short[]{(short)mc2.GetModelId(), (short)mc2.GetFrame()}, 0);
                        this.apdat_.destructSmokes_.AddElement(new int[]{mc2.drawX_, mc2.drawY_, 0});
                        mc2.DestructEnd(false);
                        if (i == start - 1 || i == end + 1) {
                            int modelId;
                            modelId = mc4.GetModelId();
                            int frame;
                            frame = mc4.GetFrame();
                            if (mc4.GetModel().type_ == ChipModel.TYPE_GATE && mc4.underStack_.Size() > 0) {
                                short[] underState;
                                underState = (short[])mc4.underStack_.ElementAt(0);
                                modelId = underState[0];
                                frame = underState[1];
                            }
                            mc2.SetModelId(modelId, frame);
                        }
                    }
                    this.apdat_.map_.update_ = true;
                    this.ResetOffscreen();
                }
                // At frame 23 each mc1 chip takes the first entry of its under stack, which frame
                // 20 filled with the old mc2 model. The line that was one cell out thus moves one
                // cell further out, while mc1's own former model stays beneath it. This step needs
                // frame 20 to have run for the same start and end, because it takes the first
                // entry without checking the stack size.
                if (this.catchFrame_ == 23) {
                    this.apdat_.map_.update_ = false;
                    for (int i = start - 1; i <= end + 1; ++i) {
                        game.MapChip lotChip;
                        lotChip = null;
                        if (this.purchaseLotHeight_ > 0) {
                            lotChip = m.mapchips_[m.lotTop_ - 2][i];
                        } else {
                            lotChip = m.mapchips_[i][m.lotLeft_ - 2];
                        }
                        short[] state;
                        state = (short[])lotChip.underStack_.FirstElement();
                        lotChip.underStack_.RemoveElementAt(0);
                        lotChip.SetModelId(state[0], state[1]);
                    }
                    this.apdat_.map_.update_ = true;
                    this.ResetOffscreen();
                }
                // At frame 28 the lot grows by one row (lotTop_ decreases) while rows remain,
                // otherwise by one column (lotLeft_ decreases). If more growth remains,
                // catchFrame_ becomes 19 and the increment at the end makes it 20, which repeats
                // the cycle for the new edge. When the last row is added and columns remain,
                // catchFrame_ is reset to 0 instead, so the cursor glides to the left side first.
                // For example, height 1 and width 0 runs 20, 23 and 28 once, then counts on to 40.
                if (this.catchFrame_ == 28) {
                    if (0 < this.purchaseLotHeight_ || 0 < this.purchaseLotWidth_) {
                        if (0 < this.purchaseLotHeight_) {
                            m.lotTop_--;
                            this.purchaseLotHeight_--;
                            if (this.purchaseLotHeight_ == 0 && 0 < this.purchaseLotWidth_) {
                                this.catchFrame_ = 0;
                                this.catchStartCursorX_ = targetX;
                                this.catchStartCursorY_ = targetY;
                            }
                        } else {
                            if (0 < this.purchaseLotWidth_) {
                                m.lotLeft_--;
                                this.purchaseLotWidth_--;
                            }
                        }
                        if (this.catchFrame_ == 28) {
                            if (0 < this.purchaseLotHeight_ || 0 < this.purchaseLotWidth_) {
                                this.catchFrame_ = 19;
                            }
                        }
                    }
                }
                // From frame 40 the purchase is committed. Mood and the model table are refreshed
                // and PurchaseLot is called. The cursor is centred in the view from camX_/camY_,
                // the state returns to main and scene mode is turned off. The purchase event runs
                // and the form is moved down in formMan_.
                if (this.catchFrame_ >= 40) {
                    this.apdat_.map_.UpdateMood(true);
                    this.apdat_.map_.UpdateModelTable();
                    m.PurchaseLot();
                    this.SetCursor(this.camX_ + VIEW_W / 2, this.camY_ + VIEW_H / 2);
                    this.ChangeState(STATE_MAIN);
                    this.sceneMode_ = false;
                    this.apdat_.ExecEvent(AppData.EVENT_PURCHASE_LOT, null, null);
                    this.formMan_.MoveToDown(this);
                }
                // The counter advances on every call in this state, including right after the
                // resets to 0 or 19 above.
                this.catchFrame_++;
            }
            if (this.state_ == STATE_MAIN) {
                {
                    // Only one entrance runs its reserved update per call. The loop breaks at the
                    // first entrance building that has updateEntranceReserved_ set, so any others
                    // wait for later calls.
                    int COUNT = this.apdat_.map_.buildings_.Size();
                    for (int i = 0; i < COUNT; ++i) {
                        game.Building b;
                        b = (game.Building)this.apdat_.map_.buildings_.ElementAt(i);
                        if (b.GetModel(true).type_ != ChipModel.TYPE_ENTRANCE) {
                            continue;
                        }
                        if (b.updateEntranceReserved_) {
                            b.UpdateEntrances();
                            break;
                        }
                    }
                }
                this.errLine_ = 10;
                // The item explanation event fires once the player holds a positive stock of any
                // item whose category is CategoryData.ID_ITEM. The stock check is skipped once
                // CheckAlreadyEvent reports the event.
                if (false == this.apdat_.CheckAlreadyEvent(AppData.EVENT_EXPL_ITEM)) {
                    {
                        int COUNT = this.apdat_.stock_.Length;
                        for (int i = 0; i < COUNT; ++i) {
                            if (this.apdat_.stock_[i] <= 0) {
                                continue;
                            }
                            if (this.apdat_.itemData_[i].category_ != CategoryData.ID_ITEM) {
                                continue;
                            }
                            this.apdat_.ExecEvent(AppData.EVENT_EXPL_ITEM, null, null);
                            break;
                        }
                    }
                }
                // Each pass here with money under 50000 raises SAVEI_RACK_MONEY_COUNT by one,
                // capped at 100. Any pass with 50000 or more sets it back to 0. The event
                // therefore needs 100 such passes in a row without money reaching 50000. On the
                // hundredth it runs, and a popup shows the amount 150000 formatted by YEN.
                if (false == this.apdat_.CheckAlreadyEvent(AppData.EVENT_SECRET_MONEY1)) {
                    if (this.apdat_.save_.lngs[AppData.SAVEL_MONEY] < 50000) {
                        this.apdat_.save_.ints[AppData.SAVEI_RACK_MONEY_COUNT] = AppData.ClampMax(this.apdat_.save_.ints[AppData.SAVEI_RACK_MONEY_COUNT] + 1, 100);
                        if (this.apdat_.save_.ints[AppData.SAVEI_RACK_MONEY_COUNT] >= 100) {
                            this.apdat_.ExecEvent(AppData.EVENT_SECRET_MONEY1, null, null);
                            this.apdat_.AddPopupMessage(AppData.POPUP_ASSIST, LT("臨時収入 <co=000080><0></co>を入手しました", YEN("円", 150000)));
                        }
                    } else {
                        this.apdat_.save_.ints[AppData.SAVEI_RACK_MONEY_COUNT] = 0;
                    }
                }
                {
                    // Data-driven events are tried in array order, skipping null entries and any
                    // already run. The first whose terms script passes is executed and the call
                    // returns false at once. At most one starts per call, and scripts, time and
                    // input wait until a later call.
                    int COUNT = this.apdat_.eventData_.Length;
                    for (int i = 0; i < COUNT; ++i) {
                        if (this.apdat_.eventData_[i] == null || this.apdat_.CheckAlreadyEvent(this.apdat_.eventData_[i].id_)) {
                            continue;
                        }
                        if (this.apdat_.CheckTermScript(this.apdat_.eventData_[i].termsScript_)) {
                            this.apdat_.ExecEvent(this.apdat_.eventData_[i].id_, null, null);
                            return false;
                        }
                    }
                }
                // After Script, the call returns true while any script entry is queued or the
                // state has left main. The simulation below does not advance during a script.
                this.Script();
                this.errLine_ = 11;
                if (this.script_.Size() > 0 || this.state_ != STATE_MAIN) {
                    return true;
                }
                this.errLine_ = 12;
                // When skip is set, everything from here to the end of the main branch is left
                // out. That covers popups, delayed events, time progress, arrivals, human and
                // building updates, and cursor input.
                if (false == skip) {
                    // One buffered popup script is released per call, and only when no popup is
                    // showing. Each entry is an object array holding script data, popup type and
                    // text. With empty text, the script runs with its second argument true and no
                    // popup is added. Otherwise it runs with false and the text is shown as a
                    // popup of the stored type.
                    if (this.apdat_.popupMessages_.Size() == 0 && this.apdat_.popupScriptBuffer_.Size() > 0) {
                        object[] o;
                        o = (object[])this.apdat_.popupScriptBuffer_.FirstElement();
                        this.apdat_.popupScriptBuffer_.RemoveElementAt(0);
                        string text;
                        text = (string)o[2];
                        this.apdat_.ExecuteScript((int[])o[0], StringEx.Length(text) == 0, null, null);
                        if (StringEx.Length(text) > 0) {
                            this.apdat_.AddPopupMessage(((JInteger)o[1]).IntValue(), text);
                        }
                    }
                    // SAVEI_NOTICE_GUIDE holds a guide book index or -1. When it is set and no
                    // popup is showing, an entered book gets a notice if passageMonth_ equals
                    // publishInterval_ or is one less. For example, with interval 3, passage 3
                    // gives the current-month message and passage 2 the next-month one. The index
                    // is then reset to -1 whether or not a notice was shown.
                    if (this.apdat_.save_.ints[AppData.SAVEI_NOTICE_GUIDE] != -1 && this.apdat_.popupMessages_.Size() == 0) {
                        GuideBookData g;
                        g = this.apdat_.guideBookData_[this.apdat_.save_.ints[AppData.SAVEI_NOTICE_GUIDE]];
                        if (g.entry_) {
                            if (g.passageMonth_ == g.publishInterval_) {
                                this.apdat_.AddPopupMessage(AppData.POPUP_ASSIST, LT("今月は<co=000080><0></co>の発売日です", g.name_));
                            } else {
                                if (g.passageMonth_ == g.publishInterval_ - 1) {
                                    this.apdat_.AddPopupMessage(AppData.POPUP_ASSIST, LT("来月は<co=000080><0></co>の発売日です", g.name_));
                                }
                            }
                        }
                        this.apdat_.save_.ints[AppData.SAVEI_NOTICE_GUIDE] = -1;
                    }
                    {
                        // A delayed event whose hour_ is not -1 is held until the hour taken
                        // before this call's time step equals hour_. hour_ is then set to -1, so
                        // from then on only wait_ counts down. When wait_ reaches 0 the entry is
                        // removed. SAVEI_RIDE_TALK_CHARA is set from the event, and its delay
                        // script runs with the stored arguments. i and COUNT are both lowered on
                        // removal, so the element shifted into slot i is not skipped.
                        int COUNT = this.apdat_.delayEvents_.Size();
                        for (int i = 0; i < COUNT; ++i) {
                            game.DelayEvent e;
                            e = (game.DelayEvent)this.apdat_.delayEvents_.ElementAt(i);
                            if (e.hour_ != -1) {
                                if (hour == e.hour_) {
                                    e.hour_ = -1;
                                } else {
                                    continue;
                                }
                            }
                            e.wait_--;
                            if (e.wait_ <= 0) {
                                this.apdat_.delayEvents_.RemoveElementAt(i);
                                --i;
                                --COUNT;
                                this.apdat_.save_.ints[AppData.SAVEI_RIDE_TALK_CHARA] = e.rideChara_;
                                this.apdat_.ExecuteScript(this.apdat_.GetDelayScript(e.delayId_), true, e.args_, e.argi_, e.line_);
                            }
                        }
                    }
                    this.errLine_ = 13;
                    // The finger animations advance and the debug money key is checked only on
                    // zero-count calls.
                    if (frameCount == 0) {
                        this.apdat_.resCom_.seb[AppData.RESCOM_SEB_FINGER_L].Frame();
                        this.apdat_.resCom_.seb[AppData.RESCOM_SEB_FINGER_R].Frame();
                        if (Config.DEBUG_MONEYUP && this.canvas_.CheckKeyRepeat(2048)) {
                            this.apdat_.save_.lngs[AppData.SAVEL_MONEY] += 100000;
                        }
                    }
                    // The time step is AppData.FRAME_TIME. It is multiplied by 20 when three
                    // things hold: the hour lies outside the same-day window, no customer task is
                    // pending, and every counted customer is in STATE_SLEEP. Counted customers are
                    // of customer type and lack the exit flag. They must also either stay at least
                    // one night (lodgingDaysMax_ not 0) or carry the entrance flag. The loop stops
                    // at the first counted customer who is awake.
                    int progressTime;
                    progressTime = AppData.FRAME_TIME;
                    bool sameDayProgress;
                    sameDayProgress = hour < AppData.SAMEDAY_HOUR_START || AppData.SAMEDAY_HOUR_LAST < hour;
                    if (this.apdat_.customerTask_.Size() > 0) {
                        sameDayProgress = false;
                    }
                    if (sameDayProgress) {
                        int returnTime;
                        returnTime = int.MaxValue;
                        {
                            int COUNT = this.apdat_.humans_.Size();
                            for (int i = 0; i < COUNT && sameDayProgress; ++i) {
                                game.Human h;
                                h = (game.Human)this.apdat_.humans_.ElementAt(i);
                                if (h.type_ != Human.TYPE_CUSTOMER || BitUtil.Check(h.flag_, Human.FLAG_EXIT)) {
                                    continue;
                                }
                                if (h.lodgingDaysMax_ == 0 && !BitUtil.Check(h.flag_, Human.FLAG_ENTRANCE)) {
                                    continue;
                                }
                                if (h.state_ != Human.STATE_SLEEP) {
                                    sameDayProgress = false;
                                }
                                if (h.returnTime_ < returnTime) {
                                    returnTime = h.returnTime_;
                                }
                            }
                        }
                    }
                    if (sameDayProgress) {
                        progressTime *= 20;
                    }
                    // The date and time are captured before ProgressTime, so the checks below can
                    // tell which thresholds this step crossed.
                    int lastYear, lastMonth, lastWeek, lastTime, lastTotalTime;
                    lastYear = this.apdat_.save_.ints[AppData.SAVEI_YEAR];
                    lastMonth = this.apdat_.save_.ints[AppData.SAVEI_MONTH];
                    lastWeek = this.apdat_.save_.ints[AppData.SAVEI_WEEK];
                    lastTime = this.apdat_.save_.ints[AppData.SAVEI_TIME];
                    lastTotalTime = this.apdat_.GetTime();
                    this.ProgressTime(progressTime, frameCount);
                    int totalTime;
                    totalTime = this.apdat_.GetTime();
                    hour = totalTime / 3600;
                    // With Config.TRIAL_VERSION set, the limit applies after year 1, month 2. The
                    // check passes for any later year or month. In year 1, month 2, week 3 it
                    // passes once SAVEI_TIME plus this step reaches 24 * 60 * 60 seconds. Three
                    // talk forms are pushed, the last one is kept in dialog_ with DLGID_TESTLIMIT,
                    // and the call returns what base.Push returns.
                    if (Config.TRIAL_VERSION) {
                        int year, month, week, t;
                        year = this.apdat_.save_.ints[AppData.SAVEI_YEAR];
                        month = this.apdat_.save_.ints[AppData.SAVEI_MONTH];
                        week = this.apdat_.save_.ints[AppData.SAVEI_WEEK];
                        t = this.apdat_.save_.ints[AppData.SAVEI_TIME];
                        if ((year > 1 || (year == 1 && month > 2 || (year == 1 && month == 2 && week == 3 && t + progressTime >= 24 * 60 * 60)))) {
                            base.Push(SubForm.MakeTalkForm(0, "おつかれさまでした。\nここでLite版は終了となります", null));
                            base.Push(SubForm.MakeTalkForm(0, "なお製品版では年数制限なく心ゆくまでゲームが遊べ、素敵な温泉旅館を経営できます。", null));
                            base.Push(SubForm.MakeTalkForm(0, "このあと正式版のサイトにアクセスすることが出来ます。", null));
                            this.dialog_ = SubForm.MakeTalkForm(0, "それではまた会いましょう。", null);
                            this.dialog_.dialogId_ = DLGID_TESTLIMIT;
                            return base.Push(this.dialog_);
                        }
                    }
                    // Customer tasks are dropped at night. Otherwise they are walked from last to
                    // first, so RemoveElementAt(i) never shifts an entry not yet visited. Each
                    // task's CTASK_WAIT is lowered once per call, and a customer is made to appear
                    // only when it reaches 0.
                    if (this.apdat_.CheckNightTime()) {
                        this.apdat_.customerTask_.RemoveAllElements();
                    } else {
                        {
                            int COUNT = this.apdat_.customerTask_.Size();
                            for (int i = COUNT - 1; i >= 0; --i) {
                                int[] task;
                                task = (int[])this.apdat_.customerTask_.ElementAt(i);
                                if ((task[AppData.CTASK_WAIT] -= 1) > 0) {
                                    continue;
                                }
                                game.MapChip reservedRoomChip;
                                reservedRoomChip = null;
                                // An invited guest's task carries an invest id. The guest room
                                // reserved for that invest is looked for, and its chip is kept in
                                // reservedRoomChip as the arrival target.
                                if (task[AppData.CTASK_INVEST] != -1) {
                                    int investId;
                                    investId = task[AppData.CTASK_INVEST];
                                    {
                                        int COUNT2 = this.apdat_.map_.buildings_.Size();
                                        for (int j = 0; j < COUNT2; ++j) {
                                            game.Building b;
                                            b = (game.Building)this.apdat_.map_.buildings_.ElementAt(j);
                                            if (b.GetModel(true).type_ == ChipModel.TYPE_GUEST_ROOM)
                                                if (b.inviteInvestId_ == investId) {
                                                    reservedRoomChip = this.apdat_.map_.mapchips_[b.yi_][b.xi_];
                                                    break;
                                                }
                                        }
                                    }
                                }
                                // AppearReserve receives the task and, for an invited guest, the
                                // reserved room chip. On success the task is removed. An invited
                                // guest also opens the invitation sub-form and starts a catch
                                // glide to the guest. The room's inviteInvestId_ is freed if the
                                // guest was not given that building. On failure the task waits 40
                                // plus AppData.Random(20) more calls, but an invited guest's task
                                // is removed instead and its room is freed.
                                game.Human h;
                                h = this.AppearReserve(task, reservedRoomChip);
                                if (h != null) {
                                    this.apdat_.customerTask_.RemoveElementAt(i);
                                    if (task[AppData.CTASK_INVEST] != -1) {
                                        SubForm f;
                                        f = new SubForm(SubForm.TYPE_COME_INVITE_CUSTOMER);
                                        f.chara_ = this.apdat_.characters_[this.apdat_.investData_[task[AppData.CTASK_INVEST]].inviteChara_];
                                        f.invest_ = this.apdat_.investData_[task[AppData.CTASK_INVEST]];
                                        base.Push(f);
                                        if (reservedRoomChip != null) {
                                            if (h.reserve_ == null || h.reserve_ != reservedRoomChip.GetBuilding()) {
                                                reservedRoomChip.GetBuilding().inviteInvestId_ = -1;
                                            }
                                        }
                                        this.StartCatch(h);
                                    }
                                } else {
                                    task[AppData.CTASK_WAIT] = 40 + AppData.Random(20);
                                    if (task[AppData.CTASK_INVEST] != -1) {
                                        if (reservedRoomChip != null) {
                                            reservedRoomChip.GetBuilding().inviteInvestId_ = -1;
                                        }
                                        this.apdat_.customerTask_.RemoveElementAt(i);
                                    }
                                }
                            }
                        }
                    }
                    // The same-day appearance range starts at 38 and shifts with the month's
                    // demand: appearRate = 38 + 38 - 38 * demand / 100. Demand 100 keeps 38,
                    // demand 50 gives 57 and demand 0 gives 76. A customer appears when
                    // AppData.Random(appearRate) returns 0.
                    int appearRate;
                    appearRate = 38;
                    int demand;
                    demand = this.apdat_.GetCustomerDemand(this.apdat_.save_.ints[AppData.SAVEI_MONTH]);
                    appearRate += appearRate - appearRate * demand / 100;
                    if (AppData.Random(appearRate) == 0) {
                        this.AppearSameDayCustomer();
                    }
                    this.errLine_ = 14;
                    // The ending starts only while SAVEI_ENDING is 0. It needs the date to be
                    // ENDING_YEAR, month 2, week 3, and SAVEI_TIME plus this step to reach the end
                    // of the day. The ending flag and the system high-speed flag are set, and
                    // system data is saved. The ending event runs with the SAVES_NAME string and
                    // the year joined by a tab, and the clear-point form is pushed.
                    if (this.apdat_.save_.ints[AppData.SAVEI_ENDING] == 0 && this.apdat_.save_.ints[AppData.SAVEI_YEAR] == AppData.ENDING_YEAR && this.apdat_.save_.ints[AppData.SAVEI_MONTH] == 2 && this.apdat_.save_.ints[AppData.SAVEI_WEEK] == 3 && this.apdat_.save_.ints[AppData.SAVEI_TIME] + progressTime >= 24 * 60 * 60) {
                        this.apdat_.save_.ints[AppData.SAVEI_ENDING] = 1;
                        this.apdat_.sysSave_.ints[AppData.SYSSAVEI_OPEN_HIGHSPEED] = 1;
                        this.apdat_.SaveSystem();
                        this.apdat_.ExecEvent(AppData.EVENT_ED_START, this.apdat_.save_.strs[AppData.SAVES_NAME] + "\t" + AppData.ENDING_YEAR, null);
                        return base.Push(new SubForm(SubForm.TYPE_CLEARPOINT));
                    }
                    this.errLine_ = 15;
                    bool updatedItem;
                    updatedItem = false;
                    // At most one item update succeeds per call, tried in order. First comes the
                    // month timing, when total time crosses 47700 during this step. Next is the
                    // week timing, when SAVEI_TIME crosses 43200 outside night. Last is the
                    // countdown in SAVEI_UPDATEITEM_WAIT, which drops once per non-night call with
                    // no earlier update. It fires only when no popup is showing, and restarts at
                    // 60 after an update or 20 when none happened.
                    if (lastTotalTime < 47700 && 47700 <= totalTime) {
                        updatedItem = this.apdat_.UpdateFindItems(AppData.TIMING_MONTH, true, true);
                    }
                    if (updatedItem == false && false == this.apdat_.CheckNightTime() && lastTime < 43200 && 43200 <= this.apdat_.save_.ints[AppData.SAVEI_TIME]) {
                        updatedItem = this.apdat_.UpdateFindItems(AppData.TIMING_WEEK, true, true);
                    }
                    if (updatedItem == false && false == this.apdat_.CheckNightTime()) {
                        this.apdat_.save_.ints[AppData.SAVEI_UPDATEITEM_WAIT]--;
                        if (this.apdat_.save_.ints[AppData.SAVEI_UPDATEITEM_WAIT] <= 0 && this.apdat_.popupMessages_.Size() == 0) {
                            updatedItem = this.apdat_.UpdateFindItems(AppData.TIMING_ALWAYS, true, true);
                            if (updatedItem) {
                                this.apdat_.save_.ints[AppData.SAVEI_UPDATEITEM_WAIT] = 60;
                            } else {
                                this.apdat_.save_.ints[AppData.SAVEI_UPDATEITEM_WAIT] = 20;
                            }
                        }
                    }
                    this.errLine_ = 16;
                    this.errLine_ = 17;
                    this.errLine_ = 18;
                    {
                        // Control runs for every human before Update runs for any, in two separate
                        // passes over humans_. Each pass reads the list size once at its start.
                        int COUNT = this.apdat_.humans_.Size();
                        for (int i = 0; i < COUNT; ++i) {
                            game.Human h;
                            h = (game.Human)this.apdat_.humans_.ElementAt(i);
                            h.Control(-1);
                        }
                    }
                    this.errLine_ = 19;
                    {
                        int COUNT = this.apdat_.humans_.Size();
                        for (int i = 0; i < COUNT; ++i) {
                            game.Human h;
                            h = (game.Human)this.apdat_.humans_.ElementAt(i);
                            h.Update(-1);
                        }
                    }
                    // Outside the same-day hours, using the hour after this step, each occupied
                    // guest room not yet marked sleeping is checked. An occupant for which
                    // BitUtil.Check reports the combined exit and checkout flags keeps the room
                    // awake. Every other occupant must be asleep, or at home with visitTime_ of 40
                    // or more, or at home with visitTime_ of at least 4 while CheckSleepTime
                    // passes. For example, an occupant at home with visitTime_ 10 whose sleep time
                    // has not come keeps the room awake. A room that passes is marked sleeping and
                    // all its occupants are put in STATE_SLEEP.
                    if (hour < AppData.SAMEDAY_HOUR_START || AppData.SAMEDAY_HOUR_LAST < hour) {
                        int curSecond;
                        curSecond = this.apdat_.GetTime();
                        {
                            int COUNT = this.apdat_.map_.buildings_.Size();
                            for (int i = 0; i < COUNT; ++i) {
                                game.Building b;
                                b = (game.Building)this.apdat_.map_.buildings_.ElementAt(i);
                                if (b.humans_.Size() == 0 || b.GetModel(true).type_ != ChipModel.TYPE_GUEST_ROOM || b.sleeping_) {
                                    continue;
                                }
                                bool allSleep;
                                allSleep = true;
                                {
                                    int COUNT2 = b.humans_.Size();
                                    for (int j = 0; j < COUNT2; ++j) {
                                        game.Human h;
                                        h = (game.Human)b.humans_.ElementAt(j);
                                        if (BitUtil.Check(h.flag_, Human.FLAG_EXIT | Human.FLAG_CHECKOUT)) {
                                            allSleep = false;
                                            break;
                                        }
                                        if (h.state_ == Human.STATE_SLEEP) {
                                            continue;
                                        } else {
                                            if (h.state_ == Human.STATE_HOME) {
                                                bool night;
                                                night = this.apdat_.CheckNightTime();
                                                if (night && h.visitTime_ >= 40) {
                                                    continue;
                                                }
                                                if (night == false && h.visitTime_ >= 40) {
                                                    continue;
                                                }
                                                if (h.visitTime_ >= 4 && h.CheckSleepTime(curSecond)) {
                                                    continue;
                                                }
                                            }
                                        }
                                        allSleep = false;
                                    }
                                }
                                if (allSleep) {
                                    b.sleeping_ = true;
                                    {
                                        int COUNT2 = b.humans_.Size();
                                        for (int j = 0; j < COUNT2; ++j) {
                                            game.Human h;
                                            h = (game.Human)b.humans_.ElementAt(j);
                                            h.ChangeState(Human.STATE_SLEEP);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The focus is cleared when the focused human is no longer in humans_.
                    if (this.focus_ != null) {
                        if (this.apdat_.humans_.IndexOf(this.focus_) == -1) {
                            this.focus_ = null;
                        }
                    }
                    this.errLine_ = 20;
                    // Building updates run with map_.update_ cleared. If any building reports a
                    // change, the map values are recalculated once, however many buildings
                    // changed. These are the model table, spring efficacy, surrounding
                    // combinations, mood, affinity, room popularity and entrance links, followed
                    // by an offscreen reset.
                    bool buildingChanged;
                    buildingChanged = false;
                    this.apdat_.map_.update_ = false;
                    {
                        int COUNT = this.apdat_.map_.buildings_.Size();
                        for (int i = 0; i < COUNT; ++i) {
                            game.Building b;
                            b = (game.Building)this.apdat_.map_.buildings_.ElementAt(i);
                            if (b.Update()) {
                                buildingChanged = true;
                            }
                        }
                    }
                    this.apdat_.map_.update_ = true;
                    if (buildingChanged) {
                        this.apdat_.map_.UpdateModelTable();
                        this.apdat_.map_.UpdateSpringEfficacy(true);
                        this.apdat_.map_.UpdateAroundCombination();
                        this.apdat_.map_.UpdateMood(true);
                        this.apdat_.map_.UpdateAffinity(true);
                        this.apdat_.map_.UpdateRoomPopularity(true);
                        this.apdat_.map_.UpdateEntranceLink(true);
                        this.ResetOffscreen();
                    }
                    this.errLine_ = 21;
                    this.errLine_ = 22;
                    // Cursor and focus handling runs only on zero-count calls that are still in
                    // the main state. focusWait_ falls by one on each such call. Hovering a human
                    // focuses it and sets focusWait_ to 6. After the cursor moves onto empty
                    // ground, the focus stays until the cursor lands on a selectable chip, or
                    // until a move happens with focusWait_ at 0 or below. Any cursor move stops
                    // focus tracking.
                    if (frameCount == 0 && this.state_ == STATE_MAIN) {
                        this.focusWait_--;
                        bool moved;
                        moved = this.MoveCursor();
                        if (moved) {
                            game.Human hoveredHuman;
                            hoveredHuman = this.GetHuman();
                            if (this.focus_ != null) {
                                if (this.apdat_.humans_.IndexOf(this.focus_) == -1) {
                                    this.focus_ = null;
                                }
                            }
                            if (hoveredHuman == null) {
                                if (this.focus_ != null) {
                                    int[] cursor;
                                    cursor = this.GetCurCellLocation();
                                    if (this.apdat_.map_.CheckDataRange(cursor[0], cursor[1])) {
                                        game.MapChip mapchip;
                                        mapchip = this.apdat_.map_.mapchips_[cursor[1]][cursor[0]];
                                        if (mapchip.Check(ChipModel.FLAG_SELECT)) {
                                            this.focus_ = null;
                                        }
                                    }
                                    if (this.focusWait_ <= 0) {
                                        this.focus_ = null;
                                    }
                                }
                            } else {
                                this.focus_ = hoveredHuman;
                                this.focusWait_ = 6;
                            }
                            this.trackingFocus_ = false;
                        } else {
                            // When the cursor has not moved, is not tracking and cursorHideWait_
                            // is positive, a human that walks under the cursor becomes the focus.
                            if (false == this.trackingFocus_ && this.cursorHideWait_ > 0) {
                                game.Human hoveredHuman;
                                hoveredHuman = this.GetHuman();
                                if (hoveredHuman != null) {
                                    this.focus_ = hoveredHuman;
                                    this.focusWait_ = 6;
                                }
                            }
                        }
                        // While tracking, the cursor follows the focused human at the same offset
                        // as the catch glide, 10 pixels plus its height above it. Tracking ends
                        // when the focus is lost.
                        if (this.trackingFocus_) {
                            if (this.focus_ == null) {
                                this.trackingFocus_ = false;
                            } else {
                                this.SetCursor((int)(this.focus_.x_), (int)(this.focus_.y_ - 10 - this.focus_.h_));
                            }
                        }
                        // With a focused human, the input key opens its customer sub-form if
                        // tracking, or starts a catch on it if not; both cases return false.
                        // Without a focus, a selectable chip on a lot cell under the cursor opens
                        // the build information sub-form.
                        if (this.canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT)) {
                            if (this.focus_ != null) {
                                if (this.trackingFocus_) {
                                    SubForm f;
                                    f = new SubForm(SubForm.TYPE_CUSTOMER);
                                    f.human_ = this.focus_;
                                    f.chara_ = this.focus_.GetCharacter();
                                    base.Push(f);
                                } else {
                                    this.StartCatch(this.focus_);
                                }
                                return false;
                            } else {
                                int[] cursor;
                                cursor = this.GetCurCellLocation();
                                if (this.apdat_.map_.CheckLot(cursor[0], cursor[1])) {
                                    game.MapChip mapchip;
                                    mapchip = this.apdat_.map_.mapchips_[cursor[1]][cursor[0]];
                                    if (mapchip.Check(ChipModel.FLAG_SELECT)) {
                                        SubForm f;
                                        f = new SubForm(SubForm.TYPE_BUILD_INFO);
                                        f.mapchip_ = mapchip;
                                        return base.Push(f);
                                    }
                                }
                            }
                        }
                    }
                }
            } else {
                if (this.state_ == STATE_BUILD) {
                    // buildEffectWait_ is set to 40 when something is built and falls by one per
                    // call. On zero-count calls it is zeroed as soon as the cursor leaves the
                    // built cell.
                    if (this.buildEffectWait_ > 0) {
                        this.buildEffectWait_--;
                    }
                    if (frameCount == 0) {
                        this.MoveCursor();
                        int[] cursor;
                        cursor = this.GetCurCellLocation();
                        if (this.buildEffectWait_ > 0) {
                            if (cursor[0] != this.buildEffectX_ || cursor[1] != this.buildEffectY_) {
                                this.buildEffectWait_ = 0;
                            }
                        }
                        // Placing needs the cursor inside buildPermissions_, judged by its row
                        // count and first row's length, and the cell must be permitted. A cursor
                        // outside does nothing, and a forbidden cell opens a dialog. With enough
                        // money, the price is paid and reported, and a non-walkable model already
                        // on the cell is saved on its under stack. One unique model is taken from
                        // stock, not below 0, and the model is built. Build mode is then
                        // re-entered, or left for main once a unique model's stock is used up.
                        if (this.canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT)) {
                            data.ChipModel model;
                            model = this.apdat_.chipModels_[this.buildNo_];
                            bool cursorOut;
                            cursorOut = cursor[1] < 0 || this.buildPermissions_.Length <= cursor[1] || cursor[0] < 0 || this.buildPermissions_[0].Length <= cursor[0];
                            if (cursorOut == false) {
                                if (this.buildPermissions_[cursor[1]][cursor[0]]) {
                                    if (model.price_ > this.apdat_.save_.lngs[AppData.SAVEL_MONEY]) {
                                        return base.Push(SubForm.MakeDialog("資金が足りません"));
                                    }
                                    this.apdat_.SubMoney(model.price_);
                                    this.apdat_.AddReport(AppData.REPORTTYPE_OUT, AppData.REPORT_BUILD, model.price_);
                                    this.BuildBefore();
                                    game.MapChip mapchip;
                                    mapchip = this.apdat_.map_.mapchips_[cursor[1]][cursor[0]];
                                    if (mapchip.GetModelId() != -1 && !mapchip.Check(ChipModel.FLAG_WALK)) {
                                        mapchip.underStack_.InsertElementAt(new short[]{(short)mapchip.GetModelId(), (short)mapchip.GetFrame()}, 0);
                                    }
                                    if (model.Check(ChipModel.FLAG_UNIQUE)) {
                                        this.apdat_.haveChipModels_[this.buildNo_] = AppData.ClampMin(this.apdat_.haveChipModels_[this.buildNo_] - 1, 0);
                                    }
                                    this.apdat_.map_.Build(this.buildNo_, cursor[0], cursor[1], false);
                                    if (this.apdat_.chipModels_[this.buildNo_].Check(ChipModel.FLAG_UNIQUE) && this.apdat_.haveChipModels_[this.buildNo_] <= 0) {
                                        this.ChangeState(STATE_MAIN);
                                    } else {
                                        this.BuildMode(this.buildNo_);
                                    }
                                    this.buildEffectX_ = cursor[0];
                                    this.buildEffectY_ = cursor[1];
                                    this.buildEffectWait_ = 40;
                                    this.BuildAfter();
                                } else {
                                    return base.Push(SubForm.MakeDialog("そこには建てられません"));
                                }
                            }
                        } else {
                            if (this.apdat_.IsPushSoftLabel(AppData.SOFT_MODORU)) {
                                this.apdat_.RemovePopupMessages(100);
                                this.ChangeState(STATE_MAIN);
                            } else {
                                if (this.apdat_.IsPushSoftLabel(AppData.SOFT_ROTATE)) {
                                    int buildNo;
                                    buildNo = this.buildNo_;
                                    // Rotation swaps each bath model with its paired model. Any
                                    // other model is passed back to BuildMode unchanged.
                                    if (buildNo == AppData.CHIP_BATH_FEMALE) {
                                        buildNo = AppData.CHIP_BATH_FEMALE_H;
                                    } else {
                                        if (buildNo == AppData.CHIP_BATH_FEMALE_H) {
                                            buildNo = AppData.CHIP_BATH_FEMALE;
                                        } else {
                                            if (buildNo == AppData.CHIP_BATH_MALE) {
                                                buildNo = AppData.CHIP_BATH_MALE_H;
                                            } else {
                                                if (buildNo == AppData.CHIP_BATH_MALE_H) {
                                                    buildNo = AppData.CHIP_BATH_MALE;
                                                }
                                            }
                                        }
                                    }
                                    this.BuildMode(buildNo);
                                }
                            }
                        }
                    }
                } else {
                    if (this.state_ == STATE_DESTRUCT) {
                        if (frameCount == 0) {
                            this.MoveCursor();
                            if (this.canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT)) {
                                bool notEnough;
                                notEnough = false;
                                int[] cursor;
                                cursor = this.GetCurCellLocation();
                                // The road removal works in two presses. The first press, on a
                                // continuous chip, records the model and the start cell. The
                                // second removes every chip of that model along the route and
                                // takes the route cost.
                                if (this.buildRoadStartX_ != -1) {
                                    // A price of 0 or less skips the money test. Only chips on the
                                    // route whose model id equals destructRoadModel_ are
                                    // destroyed. The map values are then recalculated once.
                                    int price;
                                    price = this.GetDestructRoadPrice(this.destructRoadModel_);
                                    if (price > 0 && price > this.apdat_.save_.lngs[AppData.SAVEL_MONEY]) {
                                        notEnough = true;
                                    } else {
                                        this.BuildBefore();
                                        this.apdat_.SubMoney(price);
                                        this.apdat_.AddReport(AppData.REPORTTYPE_OUT, AppData.REPORT_BUILD, price);
                                        this.apdat_.map_.update_ = false;
                                        java.util.Vector buildList;
                                        buildList = this.GetBuildRoadList();
                                        {
                                            int COUNT = buildList.Size();
                                            for (int i = 0; i < COUNT; ++i) {
                                                int[] cl;
                                                cl = (int[])buildList.ElementAt(i);
                                                game.MapChip routeChip;
                                                routeChip = this.apdat_.map_.mapchips_[cl[1]][cl[0]];
                                                data.ChipModel model;
                                                model = routeChip.GetModel();
                                                if (model != null) {
                                                    if (model.id_ == this.destructRoadModel_) {
                                                        this.apdat_.map_.Destruct(routeChip);
                                                    }
                                                }
                                            }
                                        }
                                        this.apdat_.map_.update_ = true;
                                        this.apdat_.map_.UpdateAroundCombination();
                                        this.apdat_.map_.UpdateSpringEfficacy(true);
                                        this.apdat_.map_.UpdateMood(true);
                                        this.apdat_.map_.UpdateAffinity(true);
                                        this.apdat_.map_.UpdateRoomPopularity(true);
                                        this.apdat_.map_.UpdateEntranceLink(true);
                                        this.ResetOffscreen();
                                        this.DestructMode();
                                        this.BuildAfter();
                                    }
                                } else {
                                    // A first press on a continuous chip starts a route removal
                                    // instead of removing that chip. Any other chip costs
                                    // GetDestructCost. A unique chip's model goes back to stock,
                                    // and so does the model of any building that GetStructBuilding
                                    // reports. The chip is then destroyed and destruct mode is
                                    // refreshed.
                                    bool cursorOut;
                                    cursorOut = cursor[1] < 0 || this.buildPermissions_.Length <= cursor[1] || cursor[0] < 0 || this.buildPermissions_[0].Length <= cursor[0];
                                    if (false == cursorOut && this.buildPermissions_[cursor[1]][cursor[0]]) {
                                        game.MapChip mapChip;
                                        mapChip = this.apdat_.map_.mapchips_[cursor[1]][cursor[0]];
                                        if (mapChip.Check(ChipModel.FLAG_CONTINUE)) {
                                            this.destructRoadModel_ = mapChip.GetModelId();
                                            this.buildRoadStartX_ = cursor[0];
                                            this.buildRoadStartY_ = cursor[1];
                                        } else {
                                            int price;
                                            price = mapChip.GetDestructCost();
                                            if (price > 0 && price > this.apdat_.save_.lngs[AppData.SAVEL_MONEY]) {
                                                notEnough = true;
                                            } else {
                                                this.BuildBefore();
                                                this.apdat_.SubMoney(price);
                                                this.apdat_.AddReport(AppData.REPORTTYPE_OUT, AppData.REPORT_BUILD, price);
                                                if (mapChip.Check(ChipModel.FLAG_UNIQUE)) {
                                                    this.apdat_.haveChipModels_[mapChip.GetModelId()]++;
                                                }
                                                game.Building building;
                                                building = mapChip.GetStructBuilding();
                                                if (building != null) {
                                                    this.apdat_.haveChipModels_[building.GetModelId()]++;
                                                }
                                                this.apdat_.map_.Destruct(mapChip);
                                                this.DestructMode();
                                                this.BuildAfter();
                                            }
                                        }
                                    }
                                }
                                // Both paths set notEnough, so either one ends in the same funds
                                // dialog.
                                if (notEnough) {
                                    return base.Push(SubForm.MakeDialog("資金が足りません"));
                                }
                            } else {
                                if (this.apdat_.IsPushSoftLabel(AppData.SOFT_MODORU)) {
                                    this.apdat_.RemovePopupMessages(100);
                                    this.ChangeState(STATE_MAIN);
                                }
                            }
                        }
                    } else {
                        // Road building also takes two presses. The first, made inside
                        // buildPermissions_, records the start cell and swaps the soft labels to
                        // offer cancel. The second pays GetBuildRoadPrice for the whole route. It
                        // then builds on each listed cell that IsBuildPossible accepts, saving any
                        // non-walkable model beneath first. The map values are recalculated once
                        // at the end.
                        if (this.state_ == STATE_BUILD_ROAD) {
                            if (frameCount == 0) {
                                this.MoveCursor();
                                int[] cursor;
                                cursor = this.GetCurCellLocation();
                                if (this.canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT)) {
                                    bool cursorOut;
                                    cursorOut = cursor[1] < 0 || this.buildPermissions_.Length <= cursor[1] || cursor[0] < 0 || this.buildPermissions_[0].Length <= cursor[0];
                                    if (this.buildRoadStartX_ == -1) {
                                        {
                                            if (false == cursorOut) {
                                                this.buildRoadStartX_ = cursor[0];
                                                this.buildRoadStartY_ = cursor[1];
                                                base.SetSoftLabel(AppData.softLabels_[AppData.SOFT_NONE], AppData.softLabels_[AppData.SOFT_CANCEL], null, null);
                                            }
                                        }
                                    } else {
                                        int price;
                                        price = this.GetBuildRoadPrice(this.buildNo_);
                                        if (price > this.apdat_.save_.lngs[AppData.SAVEL_MONEY]) {
                                            return base.Push(SubForm.MakeDialog("資金が足りません"));
                                        }
                                        this.apdat_.SubMoney(price);
                                        this.apdat_.AddReport(AppData.REPORTTYPE_OUT, AppData.REPORT_BUILD, price);
                                        this.BuildBefore();
                                        this.apdat_.map_.update_ = false;
                                        java.util.Vector buildList;
                                        buildList = this.GetBuildRoadList();
                                        {
                                            int COUNT = buildList.Size();
                                            for (int i = 0; i < COUNT; ++i) {
                                                int[] cl;
                                                cl = (int[])buildList.ElementAt(i);
                                                game.MapChip mapChip;
                                                mapChip = this.apdat_.map_.mapchips_[cl[1]][cl[0]];
                                                if (this.IsBuildPossible(this.apdat_.chipModels_[this.buildNo_].id_, mapChip.xi_, mapChip.yi_)) {
                                                    if (mapChip.GetModelId() != -1 && !mapChip.Check(ChipModel.FLAG_WALK)) {
                                                        mapChip.underStack_.InsertElementAt(new short[]{(short)mapChip.GetModelId(), (short)mapChip.GetFrame()}, 0);
                                                    }
                                                    this.apdat_.map_.Build(this.buildNo_, cl[0], cl[1], false);
                                                }
                                            }
                                        }
                                        this.apdat_.map_.update_ = true;
                                        this.apdat_.map_.UpdateAroundCombination();
                                        this.apdat_.map_.UpdateSpringEfficacy(true);
                                        this.apdat_.map_.UpdateMood(true);
                                        this.apdat_.map_.UpdateAffinity(true);
                                        this.apdat_.map_.UpdateRoomPopularity(true);
                                        this.apdat_.map_.UpdateEntranceLink(true);
                                        this.ResetOffscreen();
                                        this.BuildMode(this.buildNo_);
                                        this.BuildAfter();
                                    }
                                } else {
                                    if (this.apdat_.IsPushSoftLabel(AppData.SOFT_MODORU)) {
                                        this.apdat_.RemovePopupMessages(100);
                                        this.ChangeState(STATE_MAIN);
                                    } else {
                                        // Cancel only clears the start cell and restores the back
                                        // label. The mode stays in road building.
                                        if (this.apdat_.IsPushSoftLabel(AppData.SOFT_CANCEL)) {
                                            this.apdat_.RemovePopupMessages(100);
                                            this.buildRoadStartX_ = -1;
                                            this.buildRoadStartY_ = -1;
                                            base.SetSoftLabel(AppData.softLabels_[AppData.SOFT_NONE], AppData.softLabels_[AppData.SOFT_MODORU], null, null);
                                        }
                                    }
                                }
                            }
                        } else {
                            // Choosing a room for an invited guest needs a guest room on the lot
                            // with no invitation already reserved. After UpdateEntranceLinkFlush
                            // refreshes the links, the room must also be linked to an entrance.
                            // Success stores the invest id on the building, starts the invest,
                            // returns to main, moves the form down and sets result_ to 1. The back
                            // key does the same without a reservation and sets result_ to 0. Both
                            // paths return true.
                            if (this.state_ == STATE_GUIDE_ROOM) {
                                if (frameCount == 0) {
                                    this.MoveCursor();
                                    int[] cursor;
                                    cursor = this.GetCurCellLocation();
                                    if (this.canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT)) {
                                        if (this.apdat_.map_.CheckLot(cursor[0], cursor[1])) {
                                            game.MapChip mapChip;
                                            mapChip = this.apdat_.map_.mapchips_[cursor[1]][cursor[0]];
                                            if (mapChip.GetModel() != null && mapChip.GetModel().type_ == ChipModel.TYPE_GUEST_ROOM) {
                                                game.Building building;
                                                building = mapChip.GetBuilding();
                                                if (building.inviteInvestId_ != -1) {
                                                    return base.Push(SubForm.MakeDialog("既に招待客が予約されてます"));
                                                }
                                                this.apdat_.map_.UpdateEntranceLinkFlush();
                                                game.Building[] entrance;
                                                entrance = this.apdat_.map_.GetTypeMapChips(ChipModel.TYPE_ENTRANCE);
                                                if (!this.CheckLinkRoomEntrance(entrance, mapChip)) {
                                                    return base.Push(SubForm.MakeDialog("その部屋と玄関は繋がっていません"));
                                                }
                                                building.inviteInvestId_ = this.inviteInvest_.id_;
                                                this.apdat_.StartInvest(this.inviteInvest_);
                                                this.apdat_.RemovePopupMessages(100);
                                                this.ChangeState(STATE_MAIN);
                                                this.formMan_.MoveToDown(this);
                                                this.result_ = 1;
                                                return true;
                                            }
                                        }
                                    } else {
                                        if (this.apdat_.IsPushSoftLabel(AppData.SOFT_MODORU)) {
                                            this.apdat_.RemovePopupMessages(100);
                                            this.ChangeState(STATE_MAIN);
                                            this.formMan_.MoveToDown(this);
                                            this.result_ = 0;
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Global soft labels are read on zero-count calls, after the state work. Menu and save
            // push their forms and return what base.Push returns. Hint toggles SAVEI_BUILD_HINT
            // between 0 and 1 through (value + 1) % 2. Turning it on shows one of two popups,
            // chosen by whether the state is build or road building. Turning it off calls
            // RemovePopupMessages(100).
            if (frameCount == 0) {
                if (this.apdat_.IsPushSoftLabel(AppData.SOFT_MENU)) {
                    return base.Push(this.menu_);
                } else {
                    if (this.apdat_.IsPushSoftLabel(AppData.SOFT_SAVE)) {
                        return base.Push(new SubForm(SubForm.TYPE_SAVE));
                    } else {
                        if (this.apdat_.IsPushSoftLabel(AppData.SOFT_HINT)) {
                            this.apdat_.save_.ints[AppData.SAVEI_BUILD_HINT] = (this.apdat_.save_.ints[AppData.SAVEI_BUILD_HINT] + 1) % 2;
                            if (this.apdat_.save_.ints[AppData.SAVEI_BUILD_HINT] == 1) {
                                if (this.state_ == STATE_BUILD || this.state_ == STATE_BUILD_ROAD) {
                                    this.apdat_.AddPopupMessage(AppData.POPUP_ASSIST, "建築出来る場所に黄枠を表示します", 100, 10, 44, 0);
                                } else {
                                    this.apdat_.AddPopupMessage(AppData.POPUP_ASSIST, "撤去出来る場所に黄枠を表示します", 100, 10, 44, 0);
                                }
                            } else {
                                this.apdat_.RemovePopupMessages(100);
                            }
                        }
                    }
                }
            }
            this.errLine_ = 23;
            // Popup messages update only on calls that reach this point; every early return above
            // skips it.
            this.apdat_.UpdatePopupMessage();
            this.errLine_ = 24;
            return true;
        }
    }
}
