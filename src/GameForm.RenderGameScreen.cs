/*
 * Draws one frame of the isometric game view and advances the per-frame animation state it depends
 * on. After the zoom is clamped and the visible humans are chosen, visible map cells, facility
 * effects, speech balloons, people, build hints and the tile cursor are queued as depth-keyed
 * objects through InsertGameObject. DrawZSortObjects then draws the queue in up to three passes.
 * Build pulses, placement previews, smoke, road paths, effects and the pointer are drawn straight
 * onto the graphics afterwards, so they always land on top. Counters such as balloon timers, blink
 * waits and smoke frames are advanced here, so each call moves the animations on by one step.
 * VIEW_W and VIEW_H are replaced for the duration of the draw and restored in a finally block.
 */
using main;
using data;
using game;
using kairo.unity;
using kairo.unity.graph;
using kairo.unity.graphics;
using kairo.unity.math;
using kairo.unity.ui;
using kairo.unity.util;
using java.util;

namespace form {
    public partial class GameForm : MyFormBase {
        public bool RenderGameScreen(Graphics g, Offscreen offscreen) {
            // èkè¨ï \é¶ÇÃÇ∆Ç´ÇÕÅAÉRÉÅÇ∆ÉÅÉjÉÖÅ[ï\é¶Ç≈ÇøÇÂÇ¡Ç∆Ç‹Ç»Ç±Ç»ÇÔÇÕÇ›èoÇµÇÃÇ©ÇÒÇ∑ÇÈÅI

            VIEW_W = view_.GetGameWidth() - VIEW_X;
            // These view sizes are the values left in place after the method returns, because the
            // finally block restores exactly what is stored here, even though the body uses
            // different values.
            VIEW_H = view_.GetGameHeight() - VIEW_Y;

            // â¡éZó ï‚ê≥
            int addZoom = PINCH_SCALE_PADDING;
            // Upper bound is widened by PINCH_SCALE_PADDING. SetScale runs only when the clamp
            // actually moved the value.
            int clampedScale = AppData.Clamp(scale_, GetScaleMin(), GetScaleMax() + addZoom);
            // For example, with a minimum of 50, a maximum of 200 and a padding of 20, a scale_ of
            // 230 clamps to 220 and is applied, while 180 is left untouched.
            if (clampedScale != scale_) {
                SetScale(clampedScale);
            }

            // When the offscreen already holds content and another form is on top, nothing is
            // drawn and no animation counter below is advanced; false tells the caller the frame
            // was skipped.
            if (!offscreen.IsEmpty && !apdat_.IsTopForm(this)) {
                return(false);
            }

            // The outer view sizes are saved so that the finally block can put them back after the
            // body swaps in the full game size.
            int svW = VIEW_W;
            int svH = VIEW_H;

            try {
                // From here on, VIEW_W and VIEW_H are the whole game area. Every culling test
                // below compares against VIEW_X/VIEW_Y plus these sizes.
                VIEW_W = GetGameWidth();
                VIEW_H = GetGameHeight();

                // cx and cy convert a world position into a screen position: screen = world +
                // VIEW_X - camX_. Every drawn coordinate below adds them, while sort depths mostly
                // stay in world units.
                int cx = VIEW_X - camX_;
                int cy = VIEW_Y - camY_;

                // ï`âÊêßå(XÇ∆YÇÃï`âÊîªíËÉïÉèÅ[Éh)
                {
                    // First pass over all humans: draw_ is cleared on each one, and set again only
                    // when a rough box around the feet overlaps the screen. The human-drawing
                    // stage further below skips anyone left false, so this pass must run first.
                    for (int i = 0; i < apdat_.humans_.Size(); i++) {
                        Human human = (Human) apdat_.humans_.ElementAt(i);
                        human.draw_ = false;
                        // The box is 2*BOUND_CENTER_X wide and centred on x_. Its top sits
                        // 2*BOUND_CENTER_Y above the head (y_ - h_), and it is 5 pixels taller
                        // than that offset, so it reaches just below the feet.
                        int left = (int) human.x_ + cx - AppData.BOUND_CENTER_X;
                        int top = (int) human.y_ + cy - human.h_ - AppData.BOUND_CENTER_Y * 2;
                        int width = AppData.BOUND_CENTER_X * 2;
                        int height = AppData.BOUND_CENTER_Y * 2 + 5;

                        // The edge tests are inclusive, so a box that only touches the screen
                        // border still counts as visible.
                        if ((VIEW_X <= left + width && VIEW_Y <= top + height && VIEW_X + GetGameWidth() >= left) && VIEW_Y + GetGameHeight() >= top) {
                            human.draw_ = true;
                            // Position recording and paint info are refreshed only for visible
                            // humans, so paintInfo_ read later is current only for those with
                            // draw_ set.
                            human.RecordPosition();
                            human.UpdatePaintInfo(cx, cy);
                        }
                    }
                }

              
                // These flags are computed once per frame: night darkens unlit cells, defHint
                // enables the extra highlight pass when the quality setting equals 1, and outLot
                // is true when the cursor cell lies outside the owned lot.
                bool night = apdat_.CheckNightTime();
                bool defHint = apdat_.save_.ints[AppData.SAVEI_QUALITY] == 1;
                int[] cur = GetCurCellLocation();
                bool outLot = !apdat_.map_.CheckLot(cur[0], cur[1]);
                // In scene mode, clicks are disabled, and the same flag also hides balloons,
                // effects, the pointer finger and the cursor below.
                bool enableClick = !sceneMode_;


                // errLine_ is overwritten with a new value before each stage. Nothing in this
                // method reads it, so after a throw its value identifies the last stage started.
                errLine_ = 6;
                // Ç–ÇæÇÈÉOÉäÉbÉhä÷òA
                {
                    int cx1 = (VIEW_X - camX_);
                    int cy1 = (VIEW_Y - camY_);

                    // The static layer is positioned every frame to follow the camera, but it is
                    // only re-rendered when resetOffscreen_ is set.
                    offscreen.SetStaticsTransform(cx1, cy1, 0, 1.0f, 1.0f);
                    // Camera depth is set to twice the negated vertical screen offset, so it
                    // changes whenever the camera scrolls vertically.
                    g.SetCameraDepth(-cy1 * 2);
                    if (resetOffscreen_) {
                        offscreen.RenderStatics();
                    }

                }

                // The z-sort queue is emptied before anything is inserted, so the draw passes
                // below only see objects queued in this call.
                apdat_.ClearZSortObjects();
                MapChip cur_mapchip = null;
                ChipModel cur_model = null;
                // The cursor chip and model are resolved only inside the lot; otherwise both stay
                // null, which later keeps the cursor from being drawn by default.
                if (!outLot) {
                    cur_mapchip = apdat_.map_.mapchips_[cur[1]][cur[0]];
                    // When the cursor cell belongs to a building, the lookup is redirected to the
                    // building's anchor cell (xi_, yi_), so cur_model is the model of the whole
                    // building and not of one footprint cell.
                    if (cur_mapchip.GetBuilding() != null) {
                        Building building = cur_mapchip.GetBuilding();
                        cur_mapchip = apdat_.map_.mapchips_[building.yi_][building.xi_];
                    }
                    cur_model = cur_mapchip.GetModel();
                }

                MapChip[][] mapchips = apdat_.map_.mapchips_;
                errLine_ = 7;
                errLine_ = 8;
                // å¯èôìIÇ»ï`âÊÇÃÇ›çsÇ§Ç‹Ç≠ÇÕÇ¢Ç¡ÇΩÇ±Ç¡Ç∆
                {
                    // The visible cell range comes from the projection used further below, screen
                    // x = (xi - yi) * STEP_X and screen y = (xi + yi) * STEP_Y. The column index
                    // is therefore smallest at the top-left corner and largest at the
                    // bottom-right, and the row index is smallest at the top-right and largest at
                    // the bottom-left.
                    int drawLeft = AppData.ClampMin(apdat_.GetCellLocation(camX_, camY_)[0], 0);
                    int drawRight = AppData.ClampMax(apdat_.GetCellLocation(VIEW_W + camX_, VIEW_H + camY_)[0] + 1, apdat_.map_.GetWidthNum() - 1);
                    int drawTop = AppData.ClampMin(apdat_.GetCellLocation(VIEW_W + camX_, camY_)[1], 0);
                    int drawBottom = AppData.ClampMax(apdat_.GetCellLocation(camX_, VIEW_H + camY_)[1] + 1, apdat_.map_.GetHeightNum() - 1);

                    // Only the cells inside that range are visited. Ranges that fall past an edge
                    // are clipped to the map by the ClampMin/ClampMax calls.
                    for (int yi = drawTop; yi <= drawBottom; yi++) {
                        for (int xi = drawLeft; xi <= drawRight; xi++) {
                            MapChip mapchip = mapchips[yi][xi];
                            ChipModel model = mapchip.GetModel();
                            Building building = mapchip.GetBuilding();
                            int model_xi = mapchip.xi_;
                            int model_yi = mapchip.yi_;

                            // ëÂÇ´Ç¢Ç‡ÇÃÇ©Ç¬ÅAè¡è¿Ç≥ÇÍÇƒÇ¢Ç¡ÇƒÇ‡ÅAìríÜÇ‡ñ⁄ÇÕï`âÊÇµÇƒÇµÇ‹Ç§ÇÊÅ[(>Å@<)â∫Ç–ÇæÇÈÉOÉäÉbÉh
                            if ((building != null) && (model.structureTest_.Length * model.structureTest_[0].Length > 1) && ((model_xi != building.xi_) || (model_yi != building.yi_)) && (!building.IsConstructing())) {
                                // For a finished building that covers more than one cell, only its
                                // anchor cell continues. The anchor draws every footprint cell in
                                // the structure loop below, so drawing the others here would
                                // duplicate them. A building under construction is not skipped,
                                // because each of its cells draws its own construction sprite.
                                continue;
                            }

                            // ï`âÊÉtÉåÅ[ÉÄÇb
                            int dx = mapchip.drawX_ + cx;
                            // Screen position of the cell. The sort depth, by contrast, uses the
                            // raw drawY_, so the depth order does not change when the camera
                            // moves.
                            int dy = mapchip.drawY_ + cy;

                            // ï`âÊÇáìì˙ñUÇÒÇ≅ÇÒ
                            int drawDepth = mapchip.drawY_;

                            // è∞ÇçDÇÂÇ∑ÇÈÉtÉâÉOÅ[(>Å@<)â∫ç≈Ç®Ç¡Ç∆Ç’ÇÈé„ÇËé„ÇËÇ≈Ç‚ÇÈ (>Å@<)Å˜
                            bool viewDark = false;
                            // At night, a cell is dark unless it carries FLAG_LIGHT.
                            if (night) {
                                viewDark = !mapchip.Check(ChipModel.FLAG_LIGHT);

                                // Guest rooms are also dark at night whenever their occupants are
                                // asleep or the room has nobody in it, even when the cell is lit.
                                if (model != null && model.type_ == ChipModel.TYPE_GUEST_ROOM) {
                                    if (building.sleeping_ || building.humans_.Size() == 0) {
                                        viewDark = true;
                                    }
                                }
                            }

                            // åöê›íÜÉ`ÉFÉbÉN
                            if (mapchip.IsConstructing()) {

                                // Cells under construction are drawn with the construction model
                                // instead of their own, using the build progress frame.
                                model = apdat_.chipModels_[AppData.CHIP_KOUZI];
                                int frame = mapchip.GetBuildFrame();
                                int[] rect = apdat_.GetBRectSeb(apdat_.resChip_.seb[model.seb_], dx, dy, frame);
                                // Both construction objects are queued only when the sprite
                                // rectangle touches the screen.
                                if (KairoMath.CheckHitRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H, rect[0], rect[1], rect[2], rect[3])) {
                                    // The id key packs the model and the cell, as id*10000 +
                                    // yi*100 + xi. For example, model 3 at column 7 and row 12
                                    // gives 31207. The tail sorts 100 below the main sprite, so it
                                    // appears behind it.
                                    apdat_.InsertGameObject(AppData.GOBJTYPE_BUILDTAIL, model.id_ * 10000 + model_yi * 100 + model_xi, drawDepth + Map.STEP_Y - 100, model.seb_, frame, dx, dy, viewDark); // åöê›éûÇ÷Ç¡ÇƒÇ´|3Ç®Ç‚Ç√ÇÈ
                                    apdat_.InsertGameObject(AppData.GOBJTYPE_BUILD, model.id_ * 10000 + model_yi * 100 + model_xi, drawDepth + Map.STEP_Y, model.seb_, frame, dx, dy, viewDark);
                                }
                            } else if (model != null) {
                                // seb and rect are reused across footprint cells and effect
                                // lookups inside the loop below.
                                Seb seb = null;
                                int[] rect = null;

                                // ëçÉuÉçÉbÉNÇ©Ç‡ÇÍÇÙÇ±ÇÒÇ∫
                                for (int i = 0; i < model.structureTest_.Length; i++) {
                                    // Walks the structure grid cell by cell. Each entry is a chip
                                    // model id for one footprint cell.
                                    for (int j = 0; j < model.structureTest_[i].Length; j++) {
                                        int structureId = model.structureTest_[i][j];
                                        ChipModel strModel = apdat_.chipModels_[structureId];
                                        seb = this.GetChipSeb(strModel);

                                        // The anchor is the bottom-right corner of the footprint.
                                        // For a structure with 2 rows and 3 columns anchored at
                                        // (xi 10, yi 5), entry (0,0) maps to cell (8,4) and entry
                                        // (1,2) maps to the anchor (10,5).
                                        MapChip strMapChip = apdat_.map_.mapchips_[model_yi - (model.structureTest_.Length - 1) + i][model_xi - (model.structureTest_[i].Length - 1) + j];

                                        int strDx = strMapChip.drawX_ + cx;
                                        int strDy = strMapChip.drawY_ + cy;
                                        int strDrawDepth = strMapChip.drawY_;

                                        // Every footprint cell is animated with the anchor cell's
                                        // frame, so all the parts stay in step.
                                        rect = apdat_.GetBRectSeb(seb, strDx, strDy, mapchip.GetFrame());
                                        // This is an inclusive overlap test between the cell's
                                        // sprite rectangle and the screen.
                                        bool inScreen = (VIEW_X <= rect[0] + rect[2] && VIEW_Y <= rect[1] + rect[3]) && (VIEW_X + VIEW_W >= rect[0]) && !(VIEW_Y + VIEW_H < rect[1]);
                                        // padom éÅê´ï`âÊ
                                        if (inScreen && BitUtil.Check(strModel.flag_, ChipModel.FLAG_LAMP)) {
                                            // Lamp cells add a light object, shifted in depth by
                                            // the model's own depth_ plus 16 relative to the cell.
                                            apdat_.InsertGameObject(AppData.GOBJTYPE_LIGHT, strModel.id_ * 10000 + model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y - strModel.depth_ + 16, strModel.seb_, mapchip.GetFrame(), strDx, strDy, viewDark);
                                        }

                                        // âìÉèÅ[Éhâïé¶
                                        if (strModel.type_ == ChipModel.TYPE_GUEST_ROOM && building.inviteInvestId_ != -1) {
                                            // The reservation marker is queued before the
                                            // on-screen check below, so it is added for an invited
                                            // guest room whether or not the cell passed inScreen.
                                            // It is drawn 25 pixels above the cell and half a cell
                                            // to the right.
                                            int tdy = strDy - 25;
                                            apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB1, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 2, AppData.RESCOM_SEB_RESERVE, 0, strDx + Map.STEP_X, tdy, viewDark);
                                        }

                                        // ï`âÊâÒî
                                        if (!inScreen) {
                                            // Everything after this point is a facility effect and
                                            // is skipped for cells whose sprite is off screen.
                                            continue;
                                        }

                                        // âÑé°Ç…âãÇ™âÊÇ¡ÇƒÇ¢ÇƒÇ‡í„éQÇµÇ»Ç¢ÇÊÅ[(>Å@<)â∫ê›íu
                                        if (strModel.type_ == (ChipModel.TYPE_DINING)) {
                                            // The dining effect looks through all humans and keeps
                                            // the first one who is visiting this building. The pan
                                            // sprite appears only while at least one visitor is
                                            // present.
                                            Human firstHuman = null;
                                            for (int ni = 0; ni < apdat_.humans_.Size(); ni++) {
                                                Human visitor = (Human) apdat_.humans_.ElementAt(ni);
                                                // A visitor counts only while in STATE_VISIT and
                                                // pointing at this exact building object.
                                                if (visitor.state_ == Human.STATE_VISIT && visitor.visit_ == mapchip.GetBuilding()) {
                                                    firstHuman = visitor;
                                                    break;
                                                }
                                            }
                                            if (firstHuman != null) {
                                                int tx = strDx + Map.STEP_X - 3;
                                                int ty = strDy + Map.STEP_Y - 4;
                                                int effectDepth = strDrawDepth + Map.STEP_Y - 4;
                                                // Here seb and rect are reused for the pan sprite,
                                                // so the light and room checks for this entry have
                                                // already used their own values.
                                                seb = apdat_.resGame_.seb[AppData.RESGAME_SEB_PAN];
                                                rect = apdat_.GetBRectSeb(seb, tx, ty, 0);
                                                // The pan's depth sits STEP_Y above effectDepth
                                                // minus the model depth, which keeps it in front of
                                                // the table sprite.
                                                if (KairoMath.CheckHitRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H, rect[0], rect[1], rect[2], rect[3])) {
                                                    apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, effectDepth + Map.STEP_Y - strModel.depth_, AppData.RESGAME_SEB_PAN, 0, tx, ty, viewDark);
                                                }
                                            }
                                        }

                                        // ò_âÑÉxÉbÉhåàÇ‹ÇÈÅ[(>Å@<)â∫ê›íu
                                        if (strModel.type_ == (ChipModel.TYPE_GUEST_ROOM)) {
                                            // ÉxÉbÉhâ∫ë©_âÑç∏ìÉÅ[ÉhÅiî\â‡Ç»ÇµÇÃéñÅŸ2013/04/03Åj
                                            if (strModel.id_ == (AppData.CHIP_ROOM01) && !building.sleeping_) { // Ç…Ç·Çµããà⁄âÑîw
                                                // The ROOM01 guest room shows its own bed sprite
                                                // while the guests are awake; the sleeping branch
                                                // further down replaces it with the animated
                                                // version.
                                                int tx = strDx + 30;
                                                int ty = strDy + 5;
                                                int effectDepth = strDrawDepth + 5;
                                                apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, effectDepth + 10 + 1, AppData.RESGAME_SEB_SBED, 0, tx, ty, viewDark);
                                            }
                                            // This holds when the chip being processed is the
                                            // building's anchor cell, so the check-in and luggage
                                            // markers are added once per room.
                                            if ((building.xi_ == model_xi && building.yi_ == model_yi)) {
                                                // åªç›âìÇÃÉ`ÉFÉbÉNÉCÉìÇ…Ç‡é·ä‘ògÇ™Ç›ÇÈÇÊÅ[(>Å@<)â∫
                                                {
                                                    // reserve stays true unless some occupant has
                                                    // received a key, and alreadyRoom becomes true if
                                                    // any occupant is flagged as already in the room. In
                                                    // an empty room, reserve stays true and nothing is
                                                    // drawn.
                                                    bool reserve = true;
                                                    bool alreadyRoom = false;
                                                    for (int ri = 0; ri < building.humans_.Size(); ri++) {
                                                        Human resHuman = (Human) building.humans_.ElementAt(ri);
                                                        if (BitUtil.Check(resHuman.flag_, Human.FLAG_RECEIVED_KEY)) {
                                                            reserve = false;
                                                        }
                                                        if (BitUtil.Check(resHuman.flag_, Human.FLAG_ALREADY_ROOM)) {
                                                            alreadyRoom = true;
                                                        }
                                                    }
                                                    // Markers are placed half a cell right and STEP_Y -
                                                    // 11 pixels down from the cell's screen position.
                                                    int tx = strDx + Map.STEP_X;
                                                    int ty = strDy + Map.STEP_Y - 11;
                                                    // ROOM01 rooms raise the markers by 2 more pixels.
                                                    if (strModel.id_ == (AppData.CHIP_ROOM01)) {
                                                        ty -= 2; // ÇøÇÂÇ¡Ç∆è„ÇÃÇ±Ç¡ÇøÇ∆ìØäGÅiåçíÉÇ…ï“åJÅj
                                                    }
                                                    // Markers appear only once someone holds a key; a
                                                    // room that is only reserved shows nothing here.
                                                    if (!reserve) {
                                                        // É`ÉFÉbÉNÉCÉììÆçÏÅ[(>Å@<)â∫
                                                        if (building.checkInOutFrame_ < int.MaxValue) {
                                                            // A checkInOutFrame_ below int.MaxValue means a
                                                            // check-in animation is running. The marker starts 8
                                                            // pixels higher and eases a further 15 pixels up
                                                            // over the sprite's frame count minus 10.
                                                            ty -= 8;
                                                            int fm = building.checkInOutFrame_;
                                                            // fm serves both as the easing step and as the frame
                                                            // index of the check-in sprite.
                                                            ty = Graph.Easing(ty, ty - 15, apdat_.resGame_.seb[AppData.RESGAME_SEB_CHECK_IN].GetMaxFrame() - 10, fm, 50);
                                                            apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 2, AppData.RESGAME_SEB_CHECK_IN, fm, tx, ty, viewDark);
                                                        }
                                                        if (alreadyRoom) {
                                                            // Standard and VIP rooms show bag frame 0 just right
                                                            // of the marker. The half-step depth places it
                                                            // between the objects at +0 and +1 in the sort.
                                                            if (strModel.id_ == AppData.CHIP_ROOM00 || strModel.id_ == AppData.CHIP_VIP_ROOM) {
                                                                apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 0.5f, AppData.RESGAME_SEB_BAG, 0, tx + 12, ty, viewDark);
                                                            }
                                                            // ROOM01 uses bag frame 1, placed 6 pixels left and
                                                            // 1 pixel up. While the guests sleep, it moves 4
                                                            // right and 2 down as well.
                                                            if (strModel.id_ == AppData.CHIP_ROOM01) {
                                                                if (building.sleeping_) {
                                                                    tx += 4;
                                                                    ty += 2;
                                                                }
                                                                apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 0.5f, AppData.RESGAME_SEB_BAG, 1, tx - 6, ty - 1, viewDark);
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            //â∂í⁄çëÇ›Ç–Ç∆ä»à’Ç‘Ç…Ç‡ï`âÊ(^Å@^)Å˜
                                            if (building.sleeping_) {
                                                // A sleeping room shows an animated bed (ROOM01) or
                                                // bedding placed at the model's first placement
                                                // point.
                                                int tx;
                                                int ty;

                                                int masterId;

                                                int insTx;
                                                int insTy;
                                                // The two branches differ only in base offset and
                                                // sprite; both raise the sprite 2 pixels above its
                                                // cell in depth.
                                                if (strModel.id_ == AppData.CHIP_ROOM01) {
                                                    tx = strDx + 31;
                                                    ty = strDy + 9;
                                                    masterId = AppData.RESGAME_SEB_BED;
                                                    insTx = tx + 12;
                                                    insTy = ty - 11;
                                                } else {
                                                    tx = strDx + strModel.placements_[0][0] - 2;
                                                    ty = strDy + strModel.placements_[0][1] - 1;
                                                    masterId = AppData.RESGAME_SEB_HUTONN;
                                                    insTx = tx + 12;
                                                    insTy = ty - 12;
                                                }
                                                // The animation advances one frame every 20 sleeping
                                                // ticks and wraps at the sprite's frame count. For
                                                // example, a sleepingCount_ of 130 with 3 frames
                                                // gives 130/20 = 6, and 6 % 3 = 0.
                                                apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 2, masterId, (building.sleepingCount_ / 20) % apdat_.resGame_.seb[masterId].GetMaxFrame(), tx, ty, viewDark);
                                            }
                                        }

                                        // ÉçÉrÅ[บฅาๅï`âÊ
                                        if (strModel.id_ == AppData.CHIP_LOBBY_OUTCOUNTER) {
                                            // The offsets reduce to 18 pixels right and 18 down,
                                            // and the depth to 18 above the cell.
                                            int tx = strDx + 42 + 10 - 30 - 4;
                                            int ty = strDy + 2 - 5 + 15 + 6;
                                            int effectDepth = strDrawDepth + 2 - 5 + 15 + 6;

                                            Building outcounterB = mapchip.GetBuilding();
                                            // The key state is read from the first human in the
                                            // counter building's list, so this code expects the
                                            // building's list not to be empty when a counter cell
                                            // is drawn.
                                            Human keyHuman = (Human) outcounterB.humans_.FirstElement();

                                            // The key sprite is shown while that human's frame_ is
                                            // between 5 and 29 inclusive.
                                            if (5 <= keyHuman.frame_ && keyHuman.frame_ <= 29) { // ÇR-1Ç®Ç‚Ç÷Ç¡Ç∆ÇÕóéÇøÇÈÅI
                                                apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, effectDepth + 5 + 1, AppData.RESGAME_SEB_KEY, 0, tx + 2, ty - 16 + 1, viewDark);
                                            }
                                        }
                                        if (strModel.id_ == AppData.CHIP_LOBBY_INCOUNTER) {
                                            // For the in-counter, the offsets reduce to 40 right
                                            // and 12 down, with a depth 12 above the cell; the key
                                            // is drawn 9 pixels higher.
                                            int tx = strDx + 33 + 10 - 3;
                                            int ty = strDy + 14 - 5 + 3;
                                            int effectDepth = strDrawDepth + 14 - 5 + 3;

                                            Building itcounterB = mapchip.GetBuilding();
                                            Human keyHuman = (Human) itcounterB.humans_.FirstElement();

                                            if (5 <= keyHuman.frame_ && keyHuman.frame_ <= 29) { // ÇR-1Ç®Ç‚Ç÷Ç¡Ç∆ÇÕóéÇøÇÈÅI
                                                apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, effectDepth + 11 + 1, AppData.RESGAME_SEB_KEY, 0, tx, ty - 9, viewDark);
                                            }
                                        }

                                        // ÉGÉXÉeâÔï`âÊ  AppData.RESGAME_SEB_ESTHETICIAN_STAND AppData.RESGAME_SEB_ESTHETICIAN_RUN
                                        if (strModel.id_ == AppData.CHIP_ESTHE_ROOM) {
                                            // Each service facility looks up the first customer
                                            // queued at this cell to decide whether its staff
                                            // sprite is idle or working.
                                            Human customer = apdat_.GetQueueHuman(model_xi, model_yi, Human.TYPE_CUSTOMER, 0);
                                            int tx = strDx + 30 - 5;
                                            int ty = strDy + 15 - 5;

                                            // òLàÝMAPóp
                                            tx = strDx + 20;
                                            // The first offsets assigned above are overwritten
                                            // here; only 20 right and 8 down take effect.
                                            ty = strDy + 8;

                                            int seno = AppData.RESGAME_SEB_ESTHETICIAN_STAND;
                                            int fr = 0;
                                            // The staff member works while the customer is
                                            // visiting and visitTime_ lies in [10, useTime_ - 10),
                                            // so there is a 10-tick idle margin at each end of the
                                            // visit.
                                            if (customer != null && customer.state_ == Human.STATE_VISIT && 10 <= customer.visitTime_ && customer.visitTime_ < strModel.useTime_ - 10) {
                                                seno = AppData.RESGAME_SEB_ESTHETICIAN_RUN;
                                                // Working frames advance once per animationInterval_
                                                // ticks, counted from tick 10. For example,
                                                // visitTime_ 34 with an interval of 4 and 6 frames
                                                // gives (24/4) % 6 = 0.
                                                fr = ((customer.visitTime_ - 10) / strModel.animationInterval_) % apdat_.resGame_.seb[seno].GetMaxFrame();
                                            }
                                            apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 2, seno, fr, tx, ty, viewDark);
                                        }

                                        // ÉLÉbÉ`ÉìÅ[(>Å@<)â∫
                                        if (strModel.id_ == AppData.CHIP_KITCHEN) {
                                            // The kitchen uses the same pattern as the treatment
                                            // room, but the chef starts working at tick 5.
                                            Human customer = apdat_.GetQueueHuman(model_xi, model_yi, Human.TYPE_CUSTOMER, 0);

                                            int tx = strDx + 24;
                                            int ty = strDy + 10;

                                            int seno = AppData.RESGAME_SEB_CHEF_STAND;
                                            int fr = 0;
                                            // The chef's working window is [5, useTime_ - 10), and
                                            // frames are counted from tick 5.
                                            if (customer != null && customer.state_ == Human.STATE_VISIT && 5 <= customer.visitTime_ && customer.visitTime_ < strModel.useTime_ - 10) {
                                                seno = AppData.RESGAME_SEB_CHEF_RUN;
                                                fr = ((customer.visitTime_ - 5) / strModel.animationInterval_) % apdat_.resGame_.seb[seno].GetMaxFrame();
                                            }
                                            apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 2, seno, fr, tx, ty, viewDark);

                                        }

                                        // ïiï˙ì”
                                        if (strModel.id_ == AppData.CHIP_SHOP_REGI) {
                                            // The cashier sprite is drawn 8 above the cell in
                                            // depth, rather than the usual 2.
                                            int tx = strDx + 39;
                                            int ty = strDy + 8;
                                            int seno = AppData.RESGAME_SEB_CLERK_STAND;
                                            int fr = 0;
                                            Human customer = apdat_.GetQueueHuman(model_xi, model_yi, Human.TYPE_CUSTOMER, 0);
                                            // The cashier animates only during the shop step where
                                            // visitTime_ equals 2, and only once the customer's
                                            // frame_ reaches 5.
                                            if (customer != null && customer.state_ == Human.STATE_SHOP && customer.visitTime_ == 2 && customer.frame_ >= 5) {
                                                seno = AppData.RESGAME_SEB_CLERK_RUN;
                                                // The cashier's frame follows the customer's frame,
                                                // offset by 5, so both animations stay in sync.
                                                fr = customer.frame_ - 5;
                                            }
                                            apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 8, seno, fr, tx, ty, viewDark);

                                        }

                                        // ÉoÅ[(>Å@<)â∫
                                        if (strModel.id_ == AppData.CHIP_BAR) {
                                            // The bartender position is reassigned twice below;
                                            // only 22 right and 5 down take effect.
                                            int tx = strDx + 34 + 7;
                                            int ty = strDy + 17 - 4;
                                            int senoCh = AppData.RESGAME_SEB_BAR_CHAIR;
                                            int frCh = 0;

                                            tx = strDx + 24 + 6;
                                            ty = strDy + 12 - 3;

                                            tx = strDx + 16 + 6;
                                            ty = strDy + 8 - 3;

                                            // The bar state is driven by the first queued customer
                                            // who is in STATE_VISIT. With no such customer, frCh
                                            // stays 0.
                                            Human customer = apdat_.GetQueueHuman(model_xi, model_yi, Human.TYPE_CUSTOMER, 0);
                                            if (customer != null && customer.state_ == Human.STATE_VISIT) {
                                                frCh = 0;
                                                // barStep counts ticks from visitTime_ 5. Frames 1
                                                // and 2 alternate every two steps up to step 14,
                                                // frame 2 holds until step 17, frame 3 runs until
                                                // step 24, and frame 0 is used after that. For
                                                // example, visitTime_ 20 gives step 15 and frame 2.
                                                int barStep = customer.visitTime_ - 5;
                                                if (0 <= barStep) {
                                                    if (barStep < 2) {
                                                        frCh = 1;
                                                    } else if (barStep < 4) {
                                                        frCh = 2;
                                                    } else if (barStep < 6) {
                                                        frCh = 1;
                                                    } else if (barStep < 8) {
                                                        frCh = 2;
                                                    } else if (barStep < 10) {
                                                        frCh = 1;
                                                    } else if (barStep < 12) {
                                                        frCh = 2;
                                                    } else if (barStep < 14) {
                                                        frCh = 1;
                                                    } else if (barStep < 17) {
                                                        frCh = 2;
                                                    } else if (barStep < 24) {
                                                        frCh = 3;
                                                    }
                                                }

                                                // The glass sprite changes with the visit time:
                                                // frame 1 from tick 22, shifted one pixel at tick
                                                // 45, frame 0 from tick 55, and frame 0 at the first
                                                // position from tick 60 on.
                                                if (22 <= customer.visitTime_ && customer.visitTime_ < 45) {
                                                    apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 6, AppData.RESGAME_SEB_GRASS, 1, tx + 7, ty - 2, viewDark);
                                                }
                                                if (45 <= customer.visitTime_ && customer.visitTime_ < 55) {
                                                    apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 6, AppData.RESGAME_SEB_GRASS, 1, tx + 8, ty - 3, viewDark);
                                                }
                                                if (55 <= customer.visitTime_ && customer.visitTime_ < 60) {
                                                    apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 6, AppData.RESGAME_SEB_GRASS, 0, tx + 8, ty - 3, viewDark);
                                                }
                                                if (60 <= customer.visitTime_) {
                                                    apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 6, AppData.RESGAME_SEB_GRASS, 0, tx + 7, ty - 2, viewDark);
                                                }
                                            }
                                            // The bartender sprite is used for the frame computed
                                            // from the customer's visit.
                                            senoCh = AppData.RESGAME_SEB_BARTEN;

                                            // The bartender is queued even when no customer is
                                            // present, in which case it shows frame 0.
                                            apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 2, senoCh, frCh, tx, ty, viewDark);
                                        }

                                        // ån±∂¿Ù(>Å@<)â∫
                                        if (strModel.id_ == AppData.CHIP_FORTUNE) {
                                            // The fortune-teller position is reassigned below;
                                            // only 22 right and 6 down take effect.
                                            int tx = strDx + 40;
                                            int ty = strDy + 15;
                                            int seno = AppData.RESGAME_SEB_FORTUNE_CHAIR;
                                            int fr = 0;

                                            tx = strDx + 22;
                                            ty = strDy + 6;

                                            Human customer = apdat_.GetQueueHuman(model_xi, model_yi, Human.TYPE_CUSTOMER, 0);
                                            if (customer != null && customer.state_ == Human.STATE_VISIT) {
                                                int visitTime = customer.visitTime_ - 5;
                                                // While visitTime_ lies in [5, useTime_ - 60), the
                                                // frame toggles between 0 and 1 every 4 ticks. For
                                                // example, visitTime_ 17 gives 12/4 = 3 and 3 % 2 =
                                                // 1. Outside that window the frame stays 0.
                                                if (5 <= customer.visitTime_ && customer.visitTime_ < strModel.useTime_ - 60) {
                                                    fr = (visitTime / 4) % 2;
                                                }
                                            }
                                            // The sprite set just before is replaced here, so the
                                            // fortune-teller sprite is the one queued.
                                            seno = AppData.RESGAME_SEB_FORTUNE_TELLER;

                                            apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 2, seno, fr, tx, ty, viewDark);
                                        }

                                        // ï‡éÿç∏ÇÀÇ±
                                        if (strModel.id_ == AppData.CHIP_PINGPONG_R) {
                                            // The table base is 16 right and 4 down. Once a rally
                                            // starts, the ball's path begins 4 further left and 13
                                            // higher.
                                            int tx = strDx + 12 + 4;
                                            int ty = strDy + 6 - 2;
                                            int seno = AppData.RESGAME_SEB_PINGPONG_TABLE;

                                            Human customer = apdat_.GetQueueHuman(model_xi, model_yi, Human.TYPE_CUSTOMER, 0);
                                            // A ball is drawn only for a queued customer who is in
                                            // STATE_PINGPONG and at least 5 ticks into the visit;
                                            // otherwise nothing is queued for this cell.
                                            if (customer != null && customer.state_ == Human.STATE_PINGPONG) {
                                                int visitTime = customer.visitTime_ - 5;
                                                if (visitTime >= 0) {
                                                    tx -= 4;
                                                    ty -= 13;
                                                    int count = 12;
                                                    // A rally repeats every 12 ticks. visitTime is at
                                                    // least 0 here, so visitTime - 6 + 12 is never
                                                    // negative and the remainder falls in 0..11. For
                                                    // example, visitTime 0 gives 6.
                                                    int visCount = (visitTime - 6 + count) % count;
                                                    // Counts 0 to 6 ease the ball from (-16,-8) to
                                                    // (14,7), and counts 7 to 11 ease it back. At count
                                                    // 6 the first branch has finished, so the ball sits
                                                    // at (14,7).
                                                    if (visCount <= 6) {
                                                        tx += Graph.Easing(-16, 14, 6, visCount, 50);
                                                        ty += Graph.Easing(-8, 7, 6, visCount, 50);
                                                    } else {
                                                        tx += Graph.Easing(14, -16, 6, visCount - 6, 50);
                                                        ty += Graph.Easing(7, -8, 6, visCount - 6, 50);
                                                    }

                                                    int h = 0;
                                                    visCount = (visitTime - 6 + count) % count;
                                                    // There is one bounce height per step of the 12-tick
                                                    // cycle, indexed by the same count.
                                                    int[] ballHeights = {3, 4, 3, 2, 0, 3, 3, 4, 3, 2, 0, 2};
                                                    h = ballHeights[visCount];
                                                    // The ball (frame 0) is lifted by the bounce height
                                                    // h from ballHeights and sorts 18 above the shadow (frame
                                                    // 1), which stays at table level.
                                                    apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 20, AppData.RESGAME_SEB_BALL, 0, tx, ty - h, viewDark);
                                                    apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, model_yi * 100 + model_xi, strDrawDepth + Map.STEP_Y + 2, AppData.RESGAME_SEB_BALL, 1, tx, ty, viewDark);
                                                }
                                            }
                                        }
                                    } /* end of j */
                                } /* end of i */

                            }
                        }
                    }
                }

                // The balloon stage runs only when clicks are enabled, so in scene mode timed
                // balloons neither show nor count down.
                errLine_ = 12;
                // ÉGÉtÉFÉNÉgÉGÉâÅ[(>Å@<)â∫
                {
                    // Åyé“Äó
                    if (enableClick) {
                        // Every building on the map is visited here, not just those in the visible
                        // cell range; off-screen balloons are removed by the rectangle test.
                        for (int i = 0; i < apdat_.map_.buildings_.Size(); i++) {
                            Building b = (Building) apdat_.map_.buildings_.ElementAt(i);
                            MapChip m = apdat_.map_.mapchips_[b.yi_][b.xi_];
                            // âÑé°éÅÇ≥ÇÒÇÃïtâóíTím
                            if (b.drawFukidashiNo_ == -1 && b.fukidashiNo_ == -1) {
                                // Buildings with neither a timed balloon nor a persistent balloon
                                // are skipped.
                                continue;
                            }
                            int dx = m.drawX_ + cx;
                            int dy = m.drawY_ + cy;

                            // The balloon sits above the building's height plus the balloon
                            // height. Buildings flagged FLAG_LOWEST use a fixed lift of 15
                            // instead.
                            ChipModel cm = b.GetModel();

                            int addHeight = -Building.FUKIDASHI_HEIGHT - b.GetHeight();
                            if (cm.Check(ChipModel.FLAG_LOWEST)) {
                                addHeight = -15;
                            }

                            // The footprint size comes from the model's size fields. A structure
                            // with more than one cell overrides it with its grid's column and row
                            // counts.
                            int w = cm.sizeWidth_; // 1:1ån
                            int h = cm.sizeHeight_;

                            if ((cm.structure_.Length * cm.structure_[0].Length) > 1) {
                                w = cm.structure_[0].Length;
                                h = cm.structure_.Length;
                            }

                            // This moves the anchor position (the bottom-right cell) to the middle
                            // of the footprint. For w = 2 and h = 2, dx is unchanged and dy moves
                            // up by STEP_Y.
                            dx += (-(w - 1) * Map.STEP_X / 2) + ((h - 1) * Map.STEP_X / 2);
                            dy += (-(w - 1) * Map.STEP_Y / 2) - ((h - 1) * Map.STEP_Y / 2);

                            // A timed balloon takes priority over the persistent one. Its time
                            // value doubles as the sort id.
                            if (b.drawFukidashiNo_ != -1) {
                                int[] rect = apdat_.GetBRectSeb(apdat_.resGame_.seb[AppData.RESGAME_SEB_FUKIDASHI], dx + Map.STEP_X, dy + Map.SIZE_H + addHeight, b.drawFukidashiNo_);
                                if (KairoMath.CheckHitRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H, rect[0], rect[1], rect[2], rect[3])) {
                                    // The sort depth is the footprint's world y plus 60, so
                                    // balloons sort above most of the objects in that area.
                                    apdat_.InsertGameObject(AppData.GOBJTYPE_FUKIDASHI, b.drawFukidashiTime_, dy - cy + 60, AppData.RESGAME_SEB_FUKIDASHI, b.drawFukidashiNo_, dx + Map.STEP_X, dy + Map.SIZE_H + addHeight);
                                }
                                // The timer advances every frame the stage runs, even while the
                                // balloon is off screen. Once it reaches drawFukidashiTimeMax_,
                                // the balloon is cleared and the persistent one can show again.
                                b.drawFukidashiTime_++;
                                if (b.drawFukidashiTime_ >= b.drawFukidashiTimeMax_) {
                                    b.drawFukidashiNo_ = -1;
                                }
                            } else if (state_ == STATE_MAIN) {
                                // Persistent balloons are shown only in STATE_MAIN, so build and
                                // other modes hide them.
                                if (b.fukidashiNo_ != -1) {

                                    int[] rect = apdat_.GetBRectSeb(apdat_.resGame_.seb[AppData.RESGAME_SEB_FUKIDASHI], dx + Map.STEP_X, dy + Map.SIZE_H + addHeight, b.fukidashiNo_);
                                    if (KairoMath.CheckHitRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H, rect[0], rect[1], rect[2], rect[3])) {
                                        apdat_.InsertGameObject(AppData.GOBJTYPE_FUKIDASHI, b.fukidashiTime_, dy - cy + 60, AppData.RESGAME_SEB_FUKIDASHI, b.fukidashiNo_, dx + Map.STEP_X, dy + Map.SIZE_H + addHeight);
                                    }

                                }
                            }
                        }
                    }
                }

                errLine_ = 13;
                // èlÅiê—Å{éÅÅTÅjÇÃï`âÊèÄîı
                {
                    // This second pass over humans queues the sprites prepared by UpdatePaintInfo,
                    // but only for those marked visible in the first pass.
                    for (int i = 0; i < apdat_.humans_.Size(); i++) {
                        Human human = (Human) apdat_.humans_.ElementAt(i);
                        if (human.draw_ == false) {
                            continue;
                        }

                        int tx = human.GetDrawX();
                        int ty = human.GetDrawY();
                        // A second, tighter test uses the human's own bounding rectangle, together
                        // with Visible().
                        int[] rect = human.GetBoundingRect();

                        if (KairoMath.CheckHitRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H, rect[0], rect[1], rect[2], rect[3]) && human.Visible()) {
                            // Each human contributes paintNum_ rows of paint info, and each row
                            // becomes one queued object.
                            int pNum = human.paintNum_;
                            int pc = 0;
                            for (; pc < pNum; pc++) {
                                int[] paintInfo = human.paintInfo_[pc];
                                // Rows with an id of -1 get the human's index in the global list.
                                // The write goes into the human's paintInfo_ array, so the value
                                // stays there for later frames.
                                if (paintInfo[AppData.GOBJP_ID] == -1) {
                                    paintInfo[AppData.GOBJP_ID] = i;  // id=Ç¬Ç‹ÇËëSëΩ êl(Human)Ç»ÇÈèÍçá
                                }
                                // Humans are darkened only while asleep at night; the cell
                                // darkness used for map chips does not apply to them.
                                bool darking = (human.state_ == Human.STATE_SLEEP && apdat_.CheckNightTime());

                                apdat_.InsertGameObject(
                                paintInfo[AppData.GOBJP_TYPE],
                                paintInfo[AppData.GOBJP_ID],
                                paintInfo[AppData.GOBJP_DEPTH],
                                paintInfo[AppData.GOBJP_SEB],
                                paintInfo[AppData.GOBJP_FRAME],
                                paintInfo[AppData.GOBJP_X],
                                paintInfo[AppData.GOBJP_Y],
                                darking
                                );
                            }
                            // âŒ
                            if (BitUtil.Check(human.flag_, Human.FLAG_FIRE)) {
                                // The fire effect uses the first paint row's position and sorts
                                // one step behind it. Its frame follows the form's frame_ counter,
                                // wrapped at the sprite's frame count.
                                apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, 0, human.paintInfo_[0][AppData.GOBJP_DEPTH] - 1, AppData.RESGAME_SEB_FIRE, frame_ % apdat_.resGame_.seb[AppData.RESGAME_SEB_FIRE].GetMaxFrame(), human.paintInfo_[0][AppData.GOBJP_X], human.paintInfo_[0][AppData.GOBJP_Y], false);
                            }

                            // êbé‡ÉGÉtÉFÉNÉg
                            if (human.lodgingEffectFrame_ > 0) {
                                // The badge reuses the sprite and frame slots to pass the lodging
                                // days and the effect frame. It sorts one step in front of the
                                // first paint row.
                                apdat_.InsertGameObject(AppData.GOBJTYPE_BADGE, i, human.paintInfo_[0][AppData.GOBJP_DEPTH] + 1, human.lodgingDaysMax_, human.lodgingEffectFrame_, human.headCenterX_ + cx - 5, human.headTopY_ + cy - 10);
                            }
                        }

                        // ñ°ë™í≤ï`âÊÅiî\â‡Ç»ÇµÇÃéñÅŸ2013/04/03Åj
                        int barY = human.headTopY_ + (VIEW_Y - camY_) - 2 - 5;
                        // The satisfaction bar applies only to lodging guests. It appears while
                        // their satisfaction change is animating or while they have focus, and
                        // never for characters flagged FLAG_KFAMILY.
                        if (human.lodgingDaysMax_ > 0) {
                            if (human.addSatisfactionFrame_ > 0 || (focus_ == human)) {
                                if (!human.GetCharacter().Check(Character.FLAG_KFAMILY)) {
                                    // Bar positions add cx to the result of GetDrawX, which means
                                    // GetDrawX returns an unshifted position.
                                    rect = apdat_.GetBRectSeb(apdat_.resCom_.seb[AppData.RESCOM_SEB_BAR_BG], tx + cx, barY - 1, 4);
                                    // The culling rectangle is widened by 10 pixels on each side,
                                    // so a bar near the edge is not dropped while its sides are
                                    // still visible.
                                    if (KairoMath.CheckHitRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H, rect[0] - 10, rect[1], rect[2] + 20, rect[3])) {
                                        // Its depth of ty + 61 puts the bar one step above this
                                        // human's balloon, which sorts at ty + 60.
                                        apdat_.InsertGameObject(AppData.GOBJTYPE_STATUSBAR, i, ty + 60 + 1, 0, 0, tx + cx, barY);
                                    }
                                }
                            }
                        }
                        // ìÆçÏíÜÇÃïtâóï`âÊ
                        if (human.fukidashiNo_ != -1 && state_ == STATE_MAIN && enableClick) {
                            // Action balloons for humans are shown only in STATE_MAIN with clicks
                            // enabled, above the head by FUKIDASHI_HEIGHT.
                            int ftx = human.headCenterX_ + cx;
                            int fty = human.headTopY_ + (cy) - Human.FUKIDASHI_HEIGHT;
                            // When the satisfaction bar condition holds, the balloon is raised 6
                            // more pixels so the two do not overlap. The FLAG_KFAMILY exclusion
                            // applied to the bar is not checked here.
                            if (human.lodgingDaysMax_ > 0) {
                                if (human.addSatisfactionFrame_ > 0 || (focus_ == human)) {
                                    fty -= 6;
                                }
                            }
                            rect = apdat_.GetBRectSeb(apdat_.resGame_.seb[AppData.RESGAME_SEB_FUKIDASHI], ftx, fty, human.fukidashiNo_);
                            if (KairoMath.CheckHitRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H, rect[0], rect[1], rect[2], rect[3])) {
                                apdat_.InsertGameObject(AppData.GOBJTYPE_FUKIDASHI, human.fukidashiTime_, ty + 60, AppData.RESGAME_SEB_FUKIDASHI, human.fukidashiNo_, ftx, fty);
                            }
                        }
                    }
                }

                // Åyè‡Åz
                errLine_ = 14;
                errLine_ = 15;
                // By default, the cursor is shown only when the cursor cell lies inside the lot.
                bool defCur = cur_mapchip != null;
                // äœçëåàíË ÇøÇٶΩ‚Ê(>Å@<Ç؟)æn°Ç›éµ°Å@Ç≤Ç◊Ç¨
                if (state_ == STATE_BUILD ||
                state_ == STATE_BUILD_ROAD ||
                state_ == STATE_DESTRUCT ||
                state_ == STATE_GUIDE_ROOM) {
                    // The build, road, destruct and guide-room modes always show the cursor, even
                    // outside the lot.
                    defCur = true;
                }

                if (defCur) {
                    if (state_ == (STATE_MAIN) || state_ == (STATE_CATCH)) {
                        // In the main and catch states, the cursor is hidden over a model lacking
                        // FLAG_SELECT. Empty cells, where cur_model is null, keep it.
                        if (cur_model != null && !BitUtil.Check(cur_model.flag_, ChipModel.FLAG_SELECT)) {
                            defCur = false;
                        }
                    } else if (state_ == (STATE_BUILD) || state_ == STATE_BUILD_ROAD) {
                        // Both counters wrap at 20 and advance only while defCur holds.
                        // constructBlinkWait_ drives the blink between cursor and preview, and
                        // buildTouchFrame_ drives the pulse effect.
                        constructBlinkWait_ = (constructBlinkWait_ + 1) % 20;
                        buildTouchFrame_ = (buildTouchFrame_ + 1) % 20;
                    } else if (state_ == STATE_DESTRUCT) {
                        buildTouchFrame_ = (buildTouchFrame_ + 1) % 20;
                    } else if (state_ == STATE_PURCHASE_LOT) {
                        // In STATE_PURCHASE_LOT the cursor is never shown.
                        defCur = false;
                    }
                }

                errLine_ = 16;
                // The permission overlay is shown when the build-hint setting equals 1, and always
                // while a gate is being placed.
                bool defAllow = apdat_.save_.ints[AppData.SAVEI_BUILD_HINT] == 1;
                if (state_ == STATE_BUILD && apdat_.chipModels_[buildNo_].type_ == ChipModel.TYPE_GATE) {
                    defAllow = true;
                }
                if (defAllow) {
                    // The overlay appears in build mode, and in road or destruct mode until a drag
                    // has started (buildRoadStartX_ is -1 until then).
                    if (state_ == STATE_BUILD || (state_ == STATE_BUILD_ROAD && buildRoadStartX_ == -1) ||
                    (state_ == STATE_DESTRUCT && buildRoadStartX_ == -1)) { // ôHç\ízéûÇÕ ï`âÊÇ∑ÇÈÇÊÅ[(>Å@<)â∫
                        // Unlike the chip stage, this loop covers the whole map, with off-screen
                        // tiles removed by the rectangle test.
                        for (int yi = 0; yi < mapchips.Length; yi++) {
                            // sx and sy follow the same projection as the chips, (xi - yi) *
                            // STEP_X and (xi + yi) * STEP_Y, built up by one step per column. For
                            // example, row 2 and column 3 give sx = STEP_X and sy = 5 * STEP_Y.
                            int sx = 0 - (yi) * Map.STEP_X;
                            int sy = 0 + (yi) * Map.STEP_Y;
                            for (int xi = 0; xi < mapchips[yi].Length; xi++) {
                                if (buildPermissions_[yi][xi]) {
                                    int[] rect = apdat_.GetBRectSeb(apdat_.resGame_.seb[AppData.RESGAME_SEB_BUILD_ENABLE], sx + cx, sy + cy, 0);
                                    if (KairoMath.CheckHitRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H, rect[0], rect[1], rect[2], rect[3])) {
                                        MapChip map = apdat_.map_.mapchips_[yi][xi];
                                        // The marker is raised by the cell's height and sorts just
                                        // in front of the cell's ground.
                                        apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, yi * 100 + xi, sy + Map.STEP_Y, AppData.RESGAME_SEB_BUILD_ENABLE, 0, sx + cx, sy + cy - map.GetHeight());
                                    }
                                }

                                sx += Map.STEP_X;
                                sy += Map.STEP_Y;
                            }
                        }
                    }
                }

                // çvâÆãTÇøÇÂÇ¡Ç∆ÇæÇØÊ_Ç∑Ç§Ç©Ç©(´・д・´)ฅ
                if (state_ == (STATE_BUILD) &&
                apdat_.chipModels_[buildNo_].Check(ChipModel.FLAG_GARDEN) && cur_mapchip != null) {
                    // For garden models, the mood range around the cursor is drawn as a border
                    // ring rather than a filled area.
                    int MARGIN = 2;
                    // size[2] is the range width and size[3] its height, both in cells, centred on
                    // the cursor cell.
                    int[] size = Building.GetAroundRect(apdat_.chipModels_[buildNo_], cur_mapchip.xi_, cur_mapchip.yi_, Building.MOOD_MARGIN);
                    for (int i = 0; i < size[3]; i++) {
                        for (int j = 0; j < size[2]; j++) {
                            // Cells whose row lies strictly between 1 and size[3] - 2, and whose
                            // column lies strictly between 1 and size[2] - 2, are skipped. For an
                            // 8 by 8 range, rows and columns 2 to 5 are left out, leaving a ring
                            // two cells wide.
                            if (MARGIN / 2 < i && i < size[3] - MARGIN && MARGIN / 2 < j && j < size[2] - MARGIN) {
                                continue;
                            }

                            int x = cur_mapchip.xi_ + j - size[2] / 2;
                            int y = cur_mapchip.yi_ + i - size[3] / 2;
                            MapChip m = apdat_.map_.mapchips_[y][x];

                            // î≈è„ÇÃãùÇ≥
                            if (y < apdat_.map_.lotTop_ || apdat_.map_.lotBottom_ - 1 < y ||
                            x < apdat_.map_.lotLeft_ || apdat_.map_.lotRight_ - 1 < x) {
                                // Ring cells outside the lot are skipped; the lot's right and
                                // bottom bounds are exclusive.
                                continue;
                            }

                            // The power level chosen for each ring cell is used as the frame of
                            // the range sprite.
                            int power = Building.GetMoodEffectPower(j, i, size[2], size[3]);
                            apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, m.yi_ * 100 + m.xi_, m.drawY_ + Map.STEP_Y + 1, AppData.RESGAME_SEB_RANGE, power, m.drawX_ + cx, m.drawY_ + cy - m.GetHeight());
                        }
                    }
                }
  
                errLine_ = 17;
                // mouse cursole (^Å@^)Å˜
                errLine_ = 18;
                {
                    // The tile cursor is drawn when the cursor was recently moved with clicks
                    // enabled, or in any placement mode.
                    if (defCur) {
                        if ((cursorHideWait_ > 0 && enableClick) || (state_ == STATE_DESTRUCT || state_ == STATE_BUILD || state_ == STATE_BUILD_ROAD || state_ == STATE_GUIDE_ROOM)) {
                            if (cur_mapchip != null) {
                                // In build mode, the cursor appears only during the second half of
                                // the 20-frame blink cycle. The placement preview below fills the
                                // first half.
                                if (state_ != STATE_BUILD || constructBlinkWait_ >= 10) {
                                    int cursorSeb = AppData.RESGAME_SEB_SELECT;
                                    if (state_ == STATE_DESTRUCT) {
                                        cursorSeb = AppData.RESGAME_SEB_DESTRUCT;
                                    }
                                    // The cursor is positioned on the cell under the pointer, but
                                    // it sorts by the depth of the resolved anchor cell.
                                    MapChip m = apdat_.map_.mapchips_[cur[1]][cur[0]];
                                    apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB0, m.yi_ * 100 + m.xi_, cur_mapchip.drawY_ + Map.STEP_Y + 1, cursorSeb, 0, m.drawX_ + cx, m.drawY_ + cy - m.GetHeight());
                                    // In guide-room mode, a reservation marker is added above the
                                    // cursor cell.
                                    if (state_ == STATE_GUIDE_ROOM) {
                                        apdat_.InsertGameObject(AppData.GOBJTYPE_EFFECTSEB1, m.yi_ * 100 + m.xi_, cur_mapchip.drawY_ + Map.STEP_Y + 2, AppData.RESCOM_SEB_RESERVE, 0, m.drawX_ + cx + Map.STEP_X, m.drawY_ + cy - m.GetHeight() + Map.STEP_Y - 10);
                                    }
                                }
                            }
                        }
                    }


                }
  
                // The first sort pass draws every object type outside the 577 mask. Objects in
                // that mask are held back for the final pass, after the hint overlay.
                errLine_ = 19;
                // ëSëΩ⁄ΩÃÂêl‚ö(Human)Ç‚Éiå≥(Map)Ç»Ç«ÇÃÉyÅ[ÉìÕØΩ∞Ç≈ï`âÊÖ(เ≤‗deÅõ(จ็)² )ฅ
                apdat_.DrawZSortObjects(g, false, BitUtil.Off(AppData.GOBJTYPEBITS_ALL, 577));

                // ÉhÉâÉbÉO(>Å@<)â∫ & Ç‡Ç¨ÇÈ
                errLine_ = 20;
                // Because && binds tighter than ||, the pulse is drawn in build and road mode
                // always, and in destruct mode only while a drag is in progress.
                if (state_ == STATE_BUILD || state_ == STATE_BUILD_ROAD ||
                state_ == STATE_DESTRUCT && buildRoadStartX_ != -1) {
                    // The pulse runs 6 frames behind buildTouchFrame_ and stays within 0..19.
                    int bwait = (buildTouchFrame_ + 20 - 6) % 20;
                    int seno = AppData.RESGAME_SEB_SELECT;
                    int fr = 0;
                    if (state_ == STATE_DESTRUCT) {
                        seno = AppData.RESGAME_SEB_DESTRUCT;
                        fr = 1;
                        // Destruct mode uses frame 1, lowered to the last frame when the sprite
                        // has only one.
                        if (fr >= apdat_.resGame_.seb[seno].GetMaxFrame()) {
                            fr = apdat_.resGame_.seb[seno].GetMaxFrame() - 1;
                        }
                    }
                    // Entries 4 and 5 of the sprite rectangle give the base size that is scaled
                    // below.
                    int[] src_rect = apdat_.resGame_.seb[seno].GetSprite(fr);

                    // The pulse grows from 110% to 148% over the cycle while its additive alpha
                    // eases from 128 down to 0. At step 10 the scale is 1.30.
                    float rate = 1.10f + (bwait * 0.02f);
                    int alpha = Graph.Easing(128, 0, 20, bwait, 0);
                    int width = (int) ((src_rect[4]) * rate);
                    int height = (int) ((src_rect[5]) * rate);

                    g.SetRenderMode(Graphics.RENDER_ADD, alpha);
                    // The pulse centres on the cursor cell, or on the last cell of the path while
                    // dragging a road or a destruction.
                    MapChip mapchip = mapchips[cur[1]][cur[0]];
                    if ((state_ == STATE_BUILD_ROAD) || (state_ == STATE_DESTRUCT && buildRoadStartX_ != -1)) {
                        mapchip = GetBuildRoadLast();
                    }
                    // Half the size difference is added to each coordinate, so the scaled sprite
                    // stays centred on the unscaled one.
                    apdat_.DrawSebScale(g, mapchip.drawX_ + cx + (src_rect[4] - width) / 2, mapchip.drawY_ + cy - mapchip.GetHeight() + (src_rect[5] - height) / 2, apdat_.resGame_.seb[seno], fr, width, height);
                    // The default render mode is restored so that later draws are not additive.
                    g.SetRenderMode();
                }
  
                if (defCur && state_ == (STATE_BUILD)) {
                    // During the first half of the blink cycle, the model being placed is drawn at
                    // the cursor cell, straight onto the graphics and above the sorted scene.
                    if (constructBlinkWait_ < 10) {
                        int xi = cur[0];
                        int yi = cur[1];
                        ChipModel model = apdat_.chipModels_[buildNo_];
                        int madoDx = apdat_.GetIsometricX(xi, yi) + cx;
                        int madoDy = apdat_.GetIsometricY(xi, yi) + cy;
                        apdat_.DrawChipModel(g, model, madoDx, madoDy - apdat_.map_.mapchips_[yi][xi].GetHeight(), false);
                    }
                }

                errLine_ = 21; // ï`âÊÇt??!!@ç∑ÇΩΩﬂI!
                // çïíTím(Åœàß)
                if (defHint) {
                    g.SetRenderMode(Graphics.RENDER_ADD, 96, 0x9f);
                    // With the hint setting on, objects in the 770 mask are drawn a second time
                    // with additive blending. The render mode is reset right after.
                    apdat_.DrawZSortObjects(g, true, 770);
                    g.SetRenderMode(0, 255, 0);
                }
                errLine_ = 22;
                // The final sort pass draws the held-back 577 mask, so those objects cover both
                // the scene and the hint overlay.
                apdat_.DrawZSortObjects(g, false, 577);



                errLine_ = 23;
                // êıó˝ÇÀâÒÇ∑Ç≈
                if (state_ == (STATE_BUILD)) {
                    int curXi = cur[0];
                    int curYi = cur[1];
                    // This is the same projection as the chip positions, used to place the
                    // remaining-count label beside the cursor cell.
                    int dx = curXi * Map.STEP_X - curYi * Map.STEP_X;
                    int dy = curYi * Map.STEP_Y + curXi * Map.STEP_Y;
                    int scx = dx + cx;
                    int scy = dy + cy;
                    ChipModel model = apdat_.chipModels_[buildNo_];
                    int count = apdat_.haveChipModels_[model.id_];
                    // The count of owned pieces is shown only for models flagged FLAG_UNIQUE.
                    if (model.Check(ChipModel.FLAG_UNIQUE)) {
                        apdat_.DrawNumImage(g, AppData.RESCOM_SEB_NUM20, ":", count, string.Empty, scx + Map.SIZE_W + 11, scy - 14, 2, 4);
                    }

                }

                errLine_ = 24;
                // Üg= ÉJÅ[É\ÉãÅ[ÉÄ(>Å@<)â∫
                if (defCur) {
                    if ((cursorHideWait_ > 0 && focus_ == null && enableClick)) {
                        int x = cur[0];
                        int y = cur[1];
                        if (apdat_.map_.CheckLot(x, y)) {
                            MapChip mapChip = apdat_.map_.mapchips_[y][x];
                            Building building = cur_mapchip.GetBuilding();

                            cur_model = mapChip.GetModel();

                            ChipModel model = cur_model;
                            int mapchip_drawX = cur_mapchip.drawX_ + cx;
                            int mapchip_drawY = cur_mapchip.drawY_ + cy;
                            int frame = 0;
                            Seb seb = null;
                            ResourceManager resource = null;
                            if (cur_mapchip.IsConstructing()) {
                                cur_model = apdat_.chipModels_[AppData.CHIP_KOUZI];
                                resource = apdat_.resChip_;
                                seb = apdat_.resChip_.seb[cur_model.seb_];
                                frame = cur_mapchip.GetBuildFrame();
                            } else if (cur_model != null) {
                                resource = this.GetChipResource(cur_model);
                                seb = this.GetChipSeb(cur_model);
                                frame = cur_mapchip.GetFrame();
                            }

                        }
                    }
                }

                errLine_ = 25;

                errLine_ = 26;
                // âï∫óãè
                {
                    // Destruction smokes are walked from the end, so that RemoveElementAt does not
                    // skip the element that moves into the freed index.
                    for (int i = apdat_.destructSmokes_.Size() - 1; i >= 0; i--) {
                        int[] smoke = (int[]) apdat_.destructSmokes_.ElementAt(i);
                        int dx = smoke[0];
                        int dy = smoke[1];
                        // Entry 2 is the current frame. A negative frame delays the smoke: nothing
                        // is drawn, but the frame still counts up, so a smoke starting at -3
                        // appears after 3 frames.
                        if (smoke[2] >= 0) {
                            int[] rect = apdat_.GetBRectSeb(apdat_.resGame_.seb[AppData.RESGAME_SEB_DESTRUCT_RUN], dx + cx, dy + cy, smoke[2]);
                            if (KairoMath.CheckHitRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H, rect[0], rect[1], rect[2], rect[3])) {
                                // Smokes are drawn directly, after the sorted scene, so they
                                // always cover it.
                                apdat_.resGame_.seb[AppData.RESGAME_SEB_DESTRUCT_RUN].DrawFrame(g, dx + cx, dy + cy, apdat_.resGame_.img, smoke[2]);
                            }
                        }
                        smoke[2]++;
                        // A smoke is removed once its frame reaches the sprite's frame count.
                        if (smoke[2] >= apdat_.resGame_.seb[AppData.RESGAME_SEB_DESTRUCT_RUN].GetMaxFrame()) {
                            apdat_.destructSmokes_.RemoveElementAt(i);
                        }
                    }
                }
                errLine_ = 27;
                errLine_ = 28;
                errLine_ = 29;
                // on_dorodoro
                {
                    // While a road or a destruction is being dragged, each cell on the path gets
                    // frame 4 of the range sprite, raised by the cell height.
                    if (state_ == STATE_BUILD_ROAD || (state_ == STATE_DESTRUCT && buildRoadStartX_ != -1)) {
                        Vector v = GetBuildRoadList();
                        for (int i = 0; i < v.Size(); i++) {
                            int[] data = (int[]) v.ElementAt(i);
                            MapChip m = apdat_.map_.mapchips_[data[1]][data[0]];

                            int dx = m.drawX_ + cx;
                            int dy = m.drawY_ - m.GetHeight() + cy;
                            int[] rect = apdat_.GetBRectSeb(apdat_.resGame_.seb[AppData.RESGAME_SEB_RANGE], dx, dy, 4);
                            if (KairoMath.CheckHitRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H, rect[0], rect[1], rect[2], rect[3])) {

                                apdat_.resGame_.seb[AppData.RESGAME_SEB_RANGE].DrawFrame(g, dx, dy, apdat_.resGame_.img, 4);
                            }
                        }
                    }
                }
                errLine_ = 30;
                {
                    if (enableClick) {
                        // The effect layer receives the negated screen offset and is skipped
                        // entirely in scene mode.
                        apdat_.DrawEffect(g, -cx, -cy);
                    }
                }
                errLine_ = 31;
                // â∫Ç™ÇÈÉãÅ[Éeà⁄ìÆÉÅÉbÉZÅ[ÉW(>Å@<)â∫
                {
                    // The finger marker is drawn 32 pixels above the focused human's head, and
                    // only while the camera is not tracking that focus.
                    if (apdat_.IsTopForm(this) && !(trackingFocus_) && enableClick && focus_ != null) {
                        apdat_.resCom_.DrawSeb(g, (int) focus_.x_ + cx, (int) (focus_.y_ - 32f - focus_.h_ + cy), AppData.RESCOM_SEB_FINGER_D);
                    }
                }
                // »œ∞ÿ(›§‹∞›)
                {
                    if (apdat_.IsTopForm(this) && cursorHideWait_ > 0 && !(trackingFocus_) && enableClick) {
                        int cur_xi = cur[0];
                        int cur_yi = cur[1];
                        // The pointer starts as the normal bitmap and switches to the refusal
                        // bitmap when the current mode cannot act on the cell below it.
                        int curBmp = AppData.CURSOR_NORMAL;

                        if (state_ == STATE_BUILD || state_ == STATE_DESTRUCT || state_ == STATE_BUILD_ROAD) {
                            // Placement modes refuse cells outside the lot and cells without build
                            // permission.
                            if (outLot || (!buildPermissions_[cur_yi][cur_xi])) {
                                curBmp = AppData.CURSOR_NO;
                            }
                        }
                        // In guide-room mode, the pointer refuses cells outside the lot, cells
                        // that are not guest rooms, rooms under construction, and rooms whose
                        // first occupant or reserved customer already has an invitation.
                        if (state_ == STATE_GUIDE_ROOM) {
                            if (!apdat_.map_.CheckLot(cur_xi, cur_yi)) {
                                curBmp = AppData.CURSOR_NO;
                            } else {
                                MapChip curMapChip = apdat_.map_.mapchips_[cur_yi][cur_xi];
                                ChipModel curModel = curMapChip.GetModel();
                                Building cbuilding = curMapChip.GetBuilding();
                                if (curModel == null || curModel.type_ != ChipModel.TYPE_GUEST_ROOM || curMapChip.IsConstructing()) {
                                    curBmp = AppData.CURSOR_NO;
                                } else if (cbuilding.humans_.Size() > 0 && ((Human) cbuilding.humans_.FirstElement()).inviteInvest_ != -1) {
                                    curBmp = AppData.CURSOR_NO;
                                } else if (cbuilding.reserveCustomer_ != null && cbuilding.reserveCustomer_.inviteInvest_ != -1) {
                                    curBmp = AppData.CURSOR_NO;
                                }
                            }
                        }

                        // While a build effect is playing, the normal pointer is forced.
                        if (state_ == STATE_BUILD && buildEffectWait_ > 0) {
                            // ÉGÉtÉFÉNÉgèoñ±ÇÃ∫÷ΔØƒê‚Ê
                            curBmp = AppData.CURSOR_NORMAL;
                        }
                        // The pointer position is kept in the save data without the screen offset,
                        // so cx and cy are added here.
                        apdat_.resCom_.DrawSeb(g, apdat_.save_.ints[AppData.SAVEI_CURSOR_X] + cx, apdat_.save_.ints[AppData.SAVEI_CURSOR_Y] + cy, AppData.RESCOM_SEB_CURSOR, curBmp);

                    }
                }
                errLine_ = 32;
            } finally {
                // Restores the view sizes set at the top of the method, including when an
                // exception leaves the body early.
                VIEW_W = svW;
                VIEW_H = svH;
            }
            // true tells the caller that the frame was drawn.
            return(true);
        }
    }
}
