/*
 * Moves the game cursor and camera each frame and draws the game screen around the offscreen map
 * image. MoveCursor turns held direction keys, touches near the view edges during a build drag, or
 * leftover drag speed into moves of the saved cursor position or the camera. Draw clamps the zoom
 * and calls DrawScreen, which registers the touch areas, paints the top bar through
 * UpdateOffscreenTopBar and blits the game image. It then draws the drag arrows, the edge-scroll
 * bars, the bottom info bar for the build, road and destruct states, the popup messages and the
 * debug counters. ChangeState and SetStateSoftLabel switch the operation state and its soft-key
 * labels, and Finish releases the offscreen screen.
 */
namespace form
{
    using data;
    using form;
    using game;
    using java.lang;
    using kairo.common.cfg;
    using kairo.unity;
    using kairo.unity.graph;
    using kairo.unity.m3d4;
    using kairo.unity.surface;
    using kairo.unity.ui;
    using kairo.unity.util;
    using main;
    using surface;
    using System;
    using Language = kairo.unity.util.Language;

    /// <summary>
    /// ゲーム画面
    /// </summary>
    public partial class GameForm : MyFormBase
    {
        /// <summary>
        /// Reads the direction keys and returns whether the saved cursor position changed.
        /// </summary>
        public bool MoveCursor()
        {
            return MoveCursor(true);
        }

        /// <summary>
        /// When key is false the direction keys are ignored, so only edge scrolling and drag
        /// momentum can move anything. The result is true when the saved cursor X or Y changed, and
        /// also on every frame that processes leftover drag speed.
        /// </summary>
        public bool MoveCursor(bool key)
        {
            int moveX = 0;
            int moveY = 0;
            // カーソル移動距離のデータを取得
            int moveBase, moveAdd;
            // Step sizes grow with how long a direction has been held: counts 0 to 3 move 3
            // straight or 4 diagonally, up to 20 move 6 or 8, and beyond that 12 or 10. The count
            // rises on each frame with movement and resets to 0 on a frame without it.
            if (cursorPressCnt_ <= 3)
            {
                moveBase = 3;
                moveAdd = 4;
            }
            else if (cursorPressCnt_ <= 20)
            {
                moveBase = 6;
                moveAdd = 8;
            }
            else
            {
                moveBase = 12;
                moveAdd = 10;
            }
            bool keyUp = key && canvas_.CheckKeyState(AppData.CTRLKEY_UP);
            bool keyDown = key && canvas_.CheckKeyState(AppData.CTRLKEY_DOWN);
            bool keyLeft = key && canvas_.CheckKeyState(AppData.CTRLKEY_LEFT);
            bool keyRight = key && canvas_.CheckKeyState(AppData.CTRLKEY_RIGHT);
            // タッチドラッグによる自動カーソル移動
            bool edgeScroll = false;
            // Edge scrolling applies only when no key is held, in the build, road, destruct and
            // guide-room states, while touch slot 17 is the first touch, no build track is in
            // progress and a build drag is active.
            if (!keyUp && !keyDown && !keyLeft && !keyRight)
            {
                if (state_ == STATE_BUILD || state_ == STATE_BUILD_ROAD || state_ == STATE_DESTRUCT || state_ == STATE_GUIDE_ROOM)
                {
                    if (view_.CheckFirstTouch(17))
                    {
                        if (!isBuildTrack_ && touchBuildDrag_)
                        {
                            int touchX = view_.lastTouchX;
                            int touchY = view_.lastTouchY;
                            int w = VIEW_W;
                            int h = VIEW_H - BOTTOM_INFO_BAR;
                            // A touch within 24 pixels of a view edge acts as that direction key,
                            // with the bottom edge measured above the bottom info bar; a touch
                            // near two edges, such as a corner, gives a diagonal.
                            if (touchY < VIEW_Y + 24)
                            {
                                keyUp = true;
                            }
                            if (touchX > VIEW_X + w - 24)
                            {
                                keyRight = true;
                            }
                            if (touchY > VIEW_Y + h - 24)
                            {
                                keyDown = true;
                            }
                            if (touchX < VIEW_X + 24)
                            {
                                keyLeft = true;
                            }
                            edgeScroll = keyUp || keyRight || keyDown || keyLeft;
                        }
                    }
                }
            }
            // A diagonal moves moveAdd horizontally and half of it vertically, so moveAdd 8
            // pressed right and up gives (8, -4), and moveAdd 10 gives a vertical step of 5.
            if (keyRight && keyUp)
            {
                moveX = moveAdd;
                moveY = -moveAdd / 2;
            }
            else if (keyRight && keyDown)
            {
                moveX = moveAdd;
                moveY = moveAdd / 2;
            }
            else if (keyLeft && keyUp)
            {
                moveX = -moveAdd;
                moveY = -moveAdd / 2;
            }
            else if (keyLeft && keyDown)
            {
                moveX = -moveAdd;
                moveY = moveAdd / 2;
            }
            else if (keyUp)
            {
                moveY = -moveBase;
            }
            else if (keyDown)
            {
                moveY = moveBase;
            }
            else if (keyRight)
            {
                moveX = moveBase;
            }
            else if (keyLeft)
            {
                moveX = -moveBase;
            }
            // The cursor position before this frame's move, compared at the end to decide the
            // return value.
            int oldX = apdat_.save_.ints[main.AppData.SAVEI_CURSOR_X];
            int oldY = apdat_.save_.ints[main.AppData.SAVEI_CURSOR_Y];
            // カーソルを慣性移動
            if (moveX == 0 && moveY == 0)
            {
                // With no direction input the hold count resets, and any leftover drag speed in
                // touchCameraSpeed_ is applied as momentum.
                cursorPressCnt_ = 0;
                if (touchCameraSpeed_.GetX() != 0f || touchCameraSpeed_.GetZ() != 0f)
                {
                    // touchCameraDelay_ holds the momentum back for that many calls, counting down
                    // by one per call until it reaches zero.
                    if (touchCameraDelay_ <= 0)
                    {
                        // On each frame the speed is added to a fractional accumulator, then
                        // divided by 1.75, and an axis below 0.5 snaps to zero. A speed of 10 adds
                        // 10, 5.71, 3.27, 1.87, 1.07 and 0.61 over six frames, after which the
                        // speed of 0.35 snaps to zero.
                        float decayRate = 1.75f;
                        touchCameraDecimal_.Add(touchCameraSpeed_);
                        touchCameraSpeed_.Set(touchCameraSpeed_.GetX() / decayRate, touchCameraSpeed_.GetY() / decayRate, touchCameraSpeed_.GetZ() / decayRate);
                        if (JMath.Abs(touchCameraSpeed_.GetX()) < 0.5f)
                        {
                            touchCameraSpeed_.SetX(0);
                        }
                        if (JMath.Abs(touchCameraSpeed_.GetZ()) < 0.5f)
                        {
                            touchCameraSpeed_.SetZ(0);
                        }
                        // Only the whole part is moved and then subtracted back, so the leftover
                        // fraction keeps adding up across frames. The cast truncates toward zero,
                        // so negative fractions are kept as well. Speed X feeds screen X and speed
                        // Z feeds screen Y.
                        moveX = (int)touchCameraDecimal_.GetX();
                        moveY = (int)touchCameraDecimal_.GetZ();
                        touchCameraDecimal_.Add(-moveX, 0, -moveY);
                        if (state_ == STATE_BUILD || state_ == STATE_BUILD_ROAD || state_ == STATE_DESTRUCT || state_ == STATE_GUIDE_ROOM)
                        {
                            // 建築可能な場所では、タッチドラッグ操作でカーソル位置を変更する
                            SetCursor(apdat_.save_.ints[main.AppData.SAVEI_CURSOR_X] + moveX, apdat_.save_.ints[main.AppData.SAVEI_CURSOR_Y] + moveY);
                        }
                        else
                        {
                            // そうでない場合は従来のカメラ移動
                            SetCameraPosition(camX_ + moveX, camY_ + moveY);
                        }
                    }
                    else
                    {
                        touchCameraDelay_--;
                    }
                    // Once the momentum stops, the cursor-hide countdown restarts. While the
                    // cursor is still sliding in the main, catch, guide-room or lot-purchase
                    // states, the countdown is set to 0 instead.
                    if (touchCameraSpeed_.GetX() == 0f && touchCameraSpeed_.GetZ() == 0f)
                    {
                        cursorHideWait_ = CURSOR_HIDE_WAIT;
                    }
                    else if (state_ == STATE_MAIN || state_ == STATE_CATCH || state_ == STATE_GUIDE_ROOM || state_ == STATE_PURCHASE_LOT)
                    {
                        cursorHideWait_ = 0;
                    }
                    // Returning here skips the change check below, so cursorHideWait_ is not
                    // counted down on momentum frames.
                    return true;
                }
            }
            else
            {
                // Direct input cancels any momentum, because touchCameraSpeed_ is zeroed at the
                // end of this branch.
                cursorPressCnt_++;
                if (edgeScroll)
                {
                    // Edge scrolling moves the cursor and the camera by the same delta inside the
                    // map's view rectangle. The cursor stops 6 short of the far edges, and the
                    // camera stops where a game-sized view still fits. Camera Y is clamped to the
                    // minimum first and then the maximum, so the maximum decides when the map is
                    // shorter than the view.
                    Map map = apdat_.map_;
                    int mapEX = map.viewX_ + map.viewW_;
                    int mapEY = map.viewY_ + map.viewH_;
                    apdat_.save_.ints[main.AppData.SAVEI_CURSOR_X] = AppData.Clamp(apdat_.save_.ints[main.AppData.SAVEI_CURSOR_X] + moveX, map.viewX_, mapEX - 6);
                    apdat_.save_.ints[main.AppData.SAVEI_CURSOR_Y] = AppData.Clamp(apdat_.save_.ints[main.AppData.SAVEI_CURSOR_Y] + moveY, map.viewY_, mapEY - 6);
                    camX_ = AppData.Clamp(camX_ + moveX, map.viewX_, mapEX - GetGameWidth());
                    camY_ = AppData.ClampMin(camY_ + moveY, map.viewY_);
                    camY_ = AppData.ClampMax(camY_, mapEY - GetGameHeight());
                }
                else
                {
                    // touchCursorRevision_ re-centres the cursor on the camera view before the
                    // keyed move is applied. For example, camX_ 100 with a game width of 240 puts
                    // the cursor X at 220, and the flag is then cleared.
                    if (touchCursorRevision_)
                    {
                        apdat_.save_.ints[main.AppData.SAVEI_CURSOR_X] = camX_ + (GetGameWidth() / 2);
                        apdat_.save_.ints[main.AppData.SAVEI_CURSOR_Y] = camY_ + (GetGameHeight() / 2);
                        touchCursorRevision_ = false;
                    }
                    SetCursor(apdat_.save_.ints[main.AppData.SAVEI_CURSOR_X] + moveX, apdat_.save_.ints[main.AppData.SAVEI_CURSOR_Y] + moveY);
                }
                touchCameraSpeed_.Set(0, 0, 0);
            }
            // カーソルのキー位置が変わっていたら
            bool diff = (oldX != apdat_.save_.ints[main.AppData.SAVEI_CURSOR_X]) || (oldY != apdat_.save_.ints[main.AppData.SAVEI_CURSOR_Y]);
            // Any change restarts the hide countdown. Otherwise the countdown drops by one per
            // call and stops at 0.
            if (diff)
            {
                cursorHideWait_ = CURSOR_HIDE_WAIT;
            }
            else
            {
                cursorHideWait_ = AppData.ClampMin(cursorHideWait_ - 1, 0);
            }
            return diff;
        }

        /// <summary>
        /// Paints the top bar with the year, month, AM/PM, hour, season picture and money. It also
        /// stores the values it showed in offYear_, offMonth_, offHour_, offSeason_ and offMoney_.
        /// </summary>
        public void UpdateOffscreenTopBar(Graphics g)
        {
            // Game time is counted in seconds of the day: 43200 marks noon, and dividing by 3600
            // gives the hour.
            int noon = 43200;
            int rawTime = apdat_.GetTime();
            int time = rawTime / 3600;
            int[] ints = apdat_.save_.ints;
            // 夜なら夜の画像にする
            int season = apdat_.CheckNightTime()
                ? 4
                : apdat_.GetSeason(ints[main.AppData.SAVEI_MONTH]);
            // The font is used only to measure the money text so it can be right-aligned.
            Font font = g.GetFont(null);
            // タイトルバー表示
            apdat_.resCom_.DrawSeb(g, 0, 0, main.AppData.RESCOM_SEB_WBAR, 0);
            int x = 24;
            int w = view_.GetGameWidth() - 24;
            apdat_.resCom_.DrawSeb(g, x, 0, main.AppData.RESCOM_SEB_WBAR, 1);
            apdat_.resCom_.DrawSeb(g, x + w - 2, 0, main.AppData.RESCOM_SEB_WBAR, 2);
            apdat_.DrawSebRepeat(g, x + 2, 0, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_WBAR], 3, w - 4);
            // 現在のゲーム時間表示
            int addPos = 0;
            // With a non-Japanese calendar, a displayed year of 100 or more shifts the month and
            // clock 10 pixels right.
            if (!Language.IsJapaneseStyleCalendar() && 100 <= ints[main.AppData.SAVEI_YEAR] + 1)
            {
                addPos = 10;
            }
            if (Language.IsJapaneseStyleCalendar())
            {
                apdat_.resCom_.seb[main.AppData.RESCOM_SEB_CALENDER].DrawFrame(g, 49, 7, apdat_.resCom_.img, 0);
                // The saved year and month are zero-based, so 1 is added for display: a saved
                // month of 0 shows as 1.
                apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM9, JString.ValueOf(ints[main.AppData.SAVEI_YEAR] + 1), 46, 7, 0, 4);
            }
            else
            {
                apdat_.resCom_.seb[main.AppData.RESCOM_SEB_CALENDER].DrawFrame(g, 28, 7, apdat_.resCom_.img, 0);
                apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM9, JString.ValueOf(ints[main.AppData.SAVEI_YEAR] + 1), addPos + 60, 7, 0, 4);
            }
            offYear_ = ints[main.AppData.SAVEI_YEAR];
            if (Language.IsJapaneseStyleCalendar())
            {
                apdat_.resCom_.seb[main.AppData.RESCOM_SEB_CALENDER].DrawFrame(g, 83, 7, apdat_.resCom_.img, 1);
                apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM9, JString.ValueOf(ints[main.AppData.SAVEI_MONTH] + 1), 80, 7, 0, 4);
            }
            else
            {
                apdat_.resCom_.seb[main.AppData.RESCOM_SEB_CALENDER].DrawFrame(g, addPos + 66, 7, apdat_.resCom_.img, 1);
                apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM9, JString.ValueOf(ints[main.AppData.SAVEI_MONTH] + 1), addPos + 98, 7, 0, 4);
            }
            offMonth_ = ints[main.AppData.SAVEI_MONTH];
            // Frame 0 of the AM/PM strip is used before noon and frame 1 from noon on.
            int ampm = 1;
            if (rawTime < noon)
            {
                ampm = 0;
            }
            apdat_.resCom_.seb[main.AppData.RESCOM_SEB_AMPM].DrawFrame(g, addPos + 100, 3, apdat_.resCom_.img, ampm);
            // The hour is shown on a 12-hour clock, so hour 15 shows as 3. A fixed "00" and frame
            // 10 of the same digit strip are drawn after it.
            int hour = time % 12;
            apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM10, JString.ValueOf(hour), addPos + 115, 12, 0, 4);
            apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM10, "00", addPos + 119, 12);
            apdat_.resCom_.seb[main.AppData.RESCOM_SEB_NUM10].DrawFrame(g, addPos + 115, 12, apdat_.resCom_.img, 10);
            offHour_ = time;
            // 季節のイラスト表示
            if (seasonFrame_ == int.MaxValue)
            {
                // seasonFrame_ equal to int.MaxValue means no day/night transition is running, so
                // the current picture is drawn still, with frame 4 used at night.
                int s = apdat_.GetSeason(apdat_.save_.ints[main.AppData.SAVEI_MONTH]);
                // 夜なら夜の画像にする
                if (apdat_.CheckNightTime())
                {
                    s = 4;
                }
                apdat_.resCom_.seb[main.AppData.RESCOM_SEB_SEASON].DrawFrame(g, 1, 0, apdat_.resCom_.img, s);
                offSeason_ = season;
            }
            else
            {
                // 昼//夜 ⇔
                bool isNight = apdat_.CheckNightTime();
                // Picture [0] is drawn 24 pixels above picture [1], and both move down by the
                // eased offset n inside the 24 by 21 clip. Picture [0] is the new one: the night
                // picture at night and the season picture by day.
                if (isNight)
                {
                    seasonAnimFrames_[0] = 4;
                    seasonAnimFrames_[1] = apdat_.GetSeason(apdat_.save_.ints[main.AppData.SAVEI_MONTH]);
                }
                else
                {
                    seasonAnimFrames_[0] = apdat_.GetSeason(apdat_.save_.ints[main.AppData.SAVEI_MONTH]);
                    seasonAnimFrames_[1] = 4;
                }
                g.SetClip(1, 1, 24, 21);
                seasonFrame_++;
                int n = Graph.Easing(0, 24, 15, seasonFrame_, 50);
                apdat_.resCom_.seb[main.AppData.RESCOM_SEB_SEASON].DrawFrame(g, 1, n - 24, apdat_.resCom_.img, seasonAnimFrames_[0]);
                apdat_.resCom_.seb[main.AppData.RESCOM_SEB_SEASON].DrawFrame(g, 1, n, apdat_.resCom_.img, seasonAnimFrames_[1]);
                // The transition ends after frame 15. While it runs, offSeason_ holds -1 instead
                // of a season value.
                if (seasonFrame_ >= 15)
                {
                    seasonFrame_ = int.MaxValue;
                }
                g.ClearClip();
                offSeason_ = -1;
            }
            // 所持金表示
            if (apdat_.save_.lngs[main.AppData.SAVEL_MONEY] >= 0L)
            {
                // Money is drawn white when it is zero or more and red when it is negative,
                // right-aligned 8 pixels from the game width's right edge.
                g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
            }
            else
            {
                g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
            }
            string text = YEN("円", apdat_.save_.lngs[main.AppData.SAVEL_MONEY]);
            g.DrawString(text, view_.GetGameWidth() - 8 - font.StringWidthF(text), 6);
            offMoney_ = apdat_.save_.lngs[main.AppData.SAVEL_MONEY];
        }

        public override void Draw(Graphics g)
        {
            base.Draw(g);
            // The view size is recomputed every frame as the game size minus the VIEW_X and VIEW_Y
            // offsets.
            VIEW_W = view_.GetGameWidth() - VIEW_X;
            VIEW_H = view_.GetGameHeight() - VIEW_Y;
            // errFunc_ 2 marks drawing in progress and is set to -1 only after DrawScreen finishes
            // without an exception. errLine_ records the last checkpoint reached, which debug
            // builds log before rethrowing.
            errFunc_ = 2;
            errLine_ = 0;
            // 現在の拡大率が制限を超えていたら巻き戻す
            int tmpScale = AppData.Clamp(scale_, GetScaleMin(), GetScaleMax() + PINCH_SCALE_PADDING);
            if (tmpScale != scale_)
            {
                // A scale pinched past GetScaleMax() + PINCH_SCALE_PADDING, or below the minimum,
                // is pulled back before drawing.
                SetScale(tmpScale);
            }
            try
            {
                DrawScreen(g);
            }
            catch (System.Exception e)
            {
                if (Config.DEBUG)
                {
                    Log.Info("errLine=" + errLine_);
                }
                throw e;
            }
            errFunc_ = -1;
        }

        public void DrawScreen(Graphics g)
        {
            // The steps run in a fixed order: the z-sorted objects are cleared, the touch areas
            // are registered, the top bar and game image are drawn, then the overlays, the bottom
            // bar, the popups and the debug counters.
            errLine_ = 1;
            errLine_ = 2;
            apdat_.ClearZSortObjects();
            int[] curCell = GetCurCellLocation();
            // notInMap is true when the cursor cell is not a lot. It guards the buildPermissions_
            // and mapchips_ lookups below.
            bool notInMap = !apdat_.map_.CheckLot(curCell[0], curCell[1]);
            // Popup messages are drawn only outside scene mode.
            bool cutoff = !sceneMode_;
            errLine_ = 3;
            if (state_ == STATE_MAIN || state_ == STATE_BUILD || state_ == STATE_DESTRUCT || state_ == STATE_BUILD_ROAD || state_ == STATE_CATCH || state_ == STATE_PURCHASE_LOT || state_ == STATE_GUIDE_ROOM)
            {
                // タッチドラッグ引き継ぎ
                if (view_.CheckFirstTouch(17))
                {
                    // While slot 17 holds the first touch, its area widens to 2000 by 2000 from
                    // (-1000, -1000), so the drag keeps registering beyond the view. Otherwise the
                    // area covers only the view.
                    GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, TouchOption.Drag(1, 1).Flag(40));
                }
                else
                {
                    GameView.AddTouch(g, 17, VIEW_X, VIEW_Y, VIEW_W, VIEW_H, 0, TouchOption.Drag(1, 1));
                }
                // [メイン]のみ：カレンダータッチボタン作成
                if (state_ == STATE_MAIN)
                {
                    // In the main state, a touch area from 200 pixels above the top down to 10
                    // below VIEW_Y is mapped to KEYID_SOFT2.
                    GameView.AddTouch(g, 4, VIEW_X, -200, VIEW_W, 200 + VIEW_Y + 10, GameView.KEYID_SOFT2, TouchOption.Create(32));
                }
                errLine_ = 4;
                UpdateOffscreenTopBar(g);
                errLine_ = 5;
                g.DrawScaledImage(offGameScreen_.Image, VIEW_X, VIEW_Y, VIEW_W, VIEW_H, VIEW_X, VIEW_Y, GetGameWidth(), GetGameHeight());
            }
            g.SetClip(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
            if (state_ == STATE_BUILD || state_ == STATE_BUILD_ROAD || state_ == STATE_DESTRUCT || state_ == STATE_GUIDE_ROOM)
            {
                if (view_.CheckFirstTouch(17))
                {
                    if (!isBuildTrack_)
                    {
                        if (touchBuildDrag_)
                        {
                            // touchBuildDragFrame_ counts frames of the build drag. The arrows
                            // stay fully opaque for 20 frames and then fade from 255 toward 0
                            // through Graph.Easing over the next 20, and they are not drawn once
                            // the brightness reaches 0.
                            touchBuildDragFrame_++;
                            int bright = 255;
                            if (touchBuildDragFrame_ > 20)
                            {
                                bright = Graph.Easing(255, 0, 20, touchBuildDragFrame_ - 20, 0);
                            }
                            if (bright > 0)
                            {
                                g.SetRenderMode(1, bright);
                                int[] cell = GetCurCellLocation();
                                int[] iso = apdat_.GetIsometric(cell[0], cell[1]);
                                // The cell's isometric position plus one map step, minus the
                                // camera, is scaled by scale_ as a percentage. An offset of 50 at
                                // scale 150 lands 75 pixels from the view origin.
                                int cellScreenX = VIEW_X + ((iso[0] + Map.STEP_X - camX_) * scale_ / 100);
                                int cellScreenY = VIEW_Y + ((iso[1] + Map.STEP_Y - camY_) * scale_ / 100);
                                apdat_.resGame_.DrawSeb(g, cellScreenX + 60, cellScreenY - 30, AppData.RESGAME_SEB_TOUCH_ARROW, 0);
                                apdat_.resGame_.DrawSeb(g, cellScreenX + 60, cellScreenY + 30, AppData.RESGAME_SEB_TOUCH_ARROW, 1);
                                apdat_.resGame_.DrawSeb(g, cellScreenX - 60, cellScreenY + 30, AppData.RESGAME_SEB_TOUCH_ARROW, 2);
                                apdat_.resGame_.DrawSeb(g, cellScreenX - 60 - 2, cellScreenY - 30 - 7, AppData.RESGAME_SEB_TOUCH_ARROW, 3);
                                g.SetRenderMode();
                            }
                            // The bars use the same 24-pixel edge zones as MoveCursor, so they
                            // appear on exactly the edges that edge scrolling moves toward.
                            int touchX = view_.lastTouchX;
                            int touchY = view_.lastTouchY;
                            int w = VIEW_W;
                            int h = VIEW_H - BOTTOM_INFO_BAR;
                            // Game view area top
                            if (touchY < VIEW_Y + 24)
                            {
                                apdat_.DrawSebScale(g, VIEW_X, VIEW_Y, apdat_.resGame_.seb[main.AppData.RESGAME_SEB_TOUCH_SCR_BAR], 0, w, -1);
                                apdat_.resGame_.DrawSeb(g, VIEW_X + (w / 2), VIEW_Y, main.AppData.RESGAME_SEB_TOUCH_SCR_ARW, 0);
                            }
                            // Game view area right
                            if (touchX > VIEW_X + w - 24)
                            {
                                apdat_.DrawSebScale(g, VIEW_X + w, VIEW_Y, apdat_.resGame_.seb[main.AppData.RESGAME_SEB_TOUCH_SCR_BAR], 1, -1, h);
                                apdat_.resGame_.DrawSeb(g, VIEW_X + w, VIEW_Y + (h / 2), main.AppData.RESGAME_SEB_TOUCH_SCR_ARW, 1);
                            }
                            // Game view area bottom
                            if (touchY > VIEW_Y + h - 24)
                            {
                                apdat_.DrawSebScale(g, VIEW_X, VIEW_Y + h, apdat_.resGame_.seb[main.AppData.RESGAME_SEB_TOUCH_SCR_BAR], 2, w, -1);
                                apdat_.resGame_.DrawSeb(g, VIEW_X + (w / 2), VIEW_Y + h, main.AppData.RESGAME_SEB_TOUCH_SCR_ARW, 2);
                            }
                            // Game view area left
                            if (touchX < VIEW_X + 24)
                            {
                                apdat_.DrawSebScale(g, VIEW_X, VIEW_Y, apdat_.resGame_.seb[main.AppData.RESGAME_SEB_TOUCH_SCR_BAR], 3, -1, h);
                                apdat_.resGame_.DrawSeb(g, VIEW_X, VIEW_Y + (h / 2), main.AppData.RESGAME_SEB_TOUCH_SCR_ARW, 3);
                            }
                        }
                    }
                }
            }
            g.ClearClip();
            errLine_ = 33;
            // どちらが小さいかを判定
            int realW = AppData.ClampMin(view_.GetGameWidth(), (240 + view_.GetSideSoftWidth() * 2));
            int sideW = view_.GetSideSoftWidth();
            int barW = realW - sideW * 2;
            int barX = sideW;
            int rightX = realW - sideW;
            // オフスクリーン（ドキッと捕獲の結果表示とかにも使う）開始
            g = apdat_.BeginTempRender(g);
            // Nothing is drawn here in the main or catch state while this form is on top. DESTRUCT
            // and BUILD_ROAD are checked by separate ifs rather than this else-if chain.
            if (apdat_.IsTopForm(this) && (state_ == STATE_MAIN || state_ == STATE_CATCH))
            {
            }
            else if (state_ == STATE_BUILD)
            {
                ChipModel model = apdat_.chipModels_[buildNo_];
                string nm = model.name_;
                int price = model.price_;
                // 最下層メニューバー
                apdat_.DrawSebScale(g, barX, VIEW_H + VIEW_Y - BOTTOM_INFO_BAR, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BTMBAR], 0, barW, -1);
                // While buildEffectWait_ is above 0, the model name replaces the address and
                // price.
                if (buildEffectWait_ > 0)
                {
                    string message = LT("", nm);
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                    g.DrawString(message, barX + 8, VIEW_H + VIEW_Y - 17 + 1);
                }
                else
                {
                    // The address and price appear only for a cell inside the map that is
                    // permitted for building. A price of -1 hides the amount, which turns red when
                    // it exceeds the saved money and cyan otherwise.
                    if (!notInMap && buildPermissions_[curCell[1]][curCell[0]])
                    {
                        // 住所メッセージ
                        g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                        g.DrawString(LT("住所(<0>,<1>)", curCell[0] + "\t" + curCell[1]), barX + 8, VIEW_H + VIEW_Y - 17 + 1);
                        // 金額メッセージ
                        if (price != -1)
                        {
                            string money = YEN("円", price);
                            if (price > apdat_.save_.lngs[main.AppData.SAVEL_MONEY])
                            {
                                g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
                            }
                            else
                            {
                                g.SetColor(Graphics.GetColorOfRGB(0, 200, 200));
                            }
                            g.DrawString(money, rightX - 8, VIEW_H + VIEW_Y - 17 + 1, 4);
                        }
                    }
                    else
                    {
                        // 建築不可メッセージ
                        string message = "そこには建てられません";
                        g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                        g.DrawString(message, barX + 8, VIEW_H + VIEW_Y - 17 + 1);
                    }
                }
            }
            if (state_ == STATE_DESTRUCT)
            {
                int price = -1;
                // 最下層メニューバー
                apdat_.DrawSebScale(g, barX, VIEW_H + VIEW_Y - BOTTOM_INFO_BAR, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BTMBAR], 0, barW, -1);
                // buildRoadStartX_ -1 means no start point is set yet. In that case the bar names
                // the model under the cursor, preferring the structure building's model, and uses
                // its removal_ cost. Once a start point is set, the bar shows the road-range
                // prompt and GetDestructRoadPrice.
                if (buildRoadStartX_ == -1)
                {
                    string nm = null;
                    MapChip mapchip = null;
                    if (!notInMap)
                    {
                        mapchip = apdat_.map_.mapchips_[curCell[1]][curCell[0]];
                    }
                    if (mapchip != null && mapchip.GetModel() != null && buildPermissions_[curCell[1]][curCell[0]])
                    {
                        ChipModel model = mapchip.GetModel();
                        if (mapchip.GetStructBuilding() != null)
                        {
                            model = mapchip.GetStructBuilding().GetModel(true);
                        }
                        nm = model.name_;
                        price = model.removal_;
                    }
                    if (nm != null)
                    {
                        // 部品名メッセージ
                        g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                        g.DrawString(LT("", nm), barX + 8, VIEW_H + VIEW_Y - 17 + 1);
                    }
                }
                else
                {
                    // 道路敷設メッセージ
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                    g.DrawString("どこまで撤去しますか？", barX + 8, VIEW_H + VIEW_Y - 17 + 1);
                    price = GetDestructRoadPrice(destructRoadModel_);
                }
                // The removal amount is drawn only when the price is above 0, so -1 and a cost of
                // 0 both hide it.
                if (price > 0)
                {
                    // 金額メッセージ
                    string money = YEN("円", price);
                    if (price > apdat_.save_.lngs[main.AppData.SAVEL_MONEY])
                    {
                        g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
                    }
                    else
                    {
                        g.SetColor(Graphics.GetColorOfRGB(0, 200, 200));
                    }
                    g.DrawString(money, rightX - 8, VIEW_H + VIEW_Y - 17 + 1, 4);
                }
            }
            if (state_ == STATE_BUILD_ROAD)
            {
                string nm = apdat_.chipModels_[buildNo_].name_;
                // The road price is computed every frame but shown only after a start point is set
                // and when it is not -1.
                int price = GetBuildRoadPrice(buildNo_);
                // 最下層メニューバー
                apdat_.DrawSebScale(g, barX, VIEW_H + VIEW_Y - BOTTOM_INFO_BAR, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BTMBAR], 0, barW, -1);
                if (buildRoadStartX_ == -1)
                {
                    // 部品名メッセージ
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                    g.DrawString(LT("", nm), barX + 8, VIEW_H + VIEW_Y - 17 + 1);
                }
                else
                {
                    // 道路敷設メッセージ
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                    g.DrawString("どこまで敷きますか？", barX + 8, VIEW_H + VIEW_Y - 17 + 1);
                    if (price != -1)
                    {
                        // 金額メッセージ
                        string money = YEN("円", price);
                        if (price > apdat_.save_.lngs[main.AppData.SAVEL_MONEY])
                        {
                            g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
                        }
                        else
                        {
                            g.SetColor(Graphics.GetColorOfRGB(0, 200, 200));
                        }
                        g.DrawString(money, rightX - 8, VIEW_H + VIEW_Y - 17 + 1, 4);
                    }
                }
            }
            // オフスクリーン結果描画
            g = apdat_.EndTempRender(g, 30);
            errLine_ = 34;
            errLine_ = 35;
            // ポップアウトメッセージデータの描画
            if (apdat_.IsTopForm(this) && cutoff && this.Active())
            {
                // The popup clip excludes the bottom info bar in the build, road and destruct
                // states; the guide-room state keeps the full view height.
                int h = VIEW_H + VIEW_Y;
                if (state_ == STATE_BUILD || state_ == STATE_BUILD_ROAD || state_ == STATE_DESTRUCT)
                {
                    h -= BOTTOM_INFO_BAR;
                }
                g.SetClip(VIEW_X, VIEW_Y, VIEW_W, h - VIEW_Y);
                apdat_.DrawPopupMessage(g, h);
                apdat_.DrawPopupMessage(g, h, true);
                g.ClearClip();
            }
            // フレームレート表示
            if (Config.PTW || Config.SHOW_FPS && Config.SHOW_DEBUG)
            {
                if (!formMan_.IsPause())
                {
                    g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
                    apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM4, formMan_.GetFps(), 5, 30);
                }
            }
            // メモリ表示
            if (Config.SHOW_MEM && Config.SHOW_DEBUG)
            {
                if (!formMan_.IsPause())
                {
                    g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
                    // Shows JRuntime's free memory below the FPS counter while the game is not
                    // paused.
                    apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM4, JRuntime.GetRuntime().FreeMemory(), 5, 39);
                }
            }
            // The final checkpoint, reached only when every step above completed.
            errLine_ = 36;
        }

        /// <summary>
        /// 前の画面に戻る場合の処理
        ///             </summary>
        public override bool Resume()
        {
            base.Resume();
            // Always reports success after the base Resume.
            return true;
        }

        /// <summary>
        /// このフォームを使い終えた時の処理
        /// </summary>
        public override bool Finish()
        {
            base.Finish();
            // offGameScreen_ is disposed only when present and is then set to null, so a second
            // Finish call skips the Dispose.
            if (offGameScreen_ != null)
            {
                offGameScreen_.Dispose();
            }
            offGameScreen_ = null;
            // The orientation is reset after the offscreen screen is released.
            app_.ResetOrientation();
            return true;
        }

        /// <summary>
        /// ゲームの操作状態を移行させる
        /// </summary>
        public void ChangeState(int state)
        {
            // The soft labels are updated first from the new state. frame_ restarts at 0, any
            // dialog is dropped and a build track in progress is cancelled.
            SetStateSoftLabel(state);
            frame_ = 0;
            dialog_ = null;
            state_ = state;
            isBuildTrack_ = false;
        }

        /// <summary>
        /// ソフトキーラベルに使用するゲーム内の具体的な状態をセットする
        /// </summary>
        public void SetStateSoftLabel(int state)
        {
            // softLabels_ is indexed by state, and a null entry leaves the current labels
            // unchanged. Entries [0] and [1] are indices into AppData.softLabels_ for the left and
            // right soft keys.
            int[] softKeyLabels = softLabels_[state];
            if (softKeyLabels != null)
            {
                int lsk = softKeyLabels[0];
                int rsk = softKeyLabels[1];
                SetSoftLabel(AppData.softLabels_[lsk], AppData.softLabels_[rsk], null, null);
            }
        }
    }
}
