/*
 * Draws one frame of a sub form, picking a layout by type_ for message dialogs, menus, talk,
 * event, config, manual, news, clear-point, ending and build panels, and hands any other type to
 * DrawNoticesAndCustomers. First, a visibility gate decides whether a form that is neither a menu
 * nor on top may still show, using the form stack in formMan_. Each branch both paints and
 * registers its touch areas through GameView.AddTouch, so the frame's touch map is built as a side
 * effect of drawing. The event and build branches advance counters such as frame_, loopFrame_ and
 * eventAnim_ on every call, so their animations step once per call. The main menu and build
 * branches reset the origin and wrap drawing in BeginTempRender/EndTempRender, and each replaces g
 * with the value those calls return.
 */
using kairo.unity.form;
using kairo.unity.surface;
using kairo.unity.ui;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Draws this sub form for one frame according to type_. Types not handled here go to
		/// DrawNoticesAndCustomers. Nothing is drawn while untilActiveHide_ is set or wait_ is positive.
		/// </summary>
		private void DrawTalkAndMenus(Graphics g)
		{
			if (untilActiveHide_ || wait_ > 0)
			{
				return;
			}
			// A form that is neither a menu nor on top is still drawn when the top form is a
			// SubForm that is a menu or has the same type_, and every form between the top and
			// this one is a menu SubForm. For example, the stack [this talk, menu, menu] draws
			// this form, but [this talk, dialog, menu] hides it.
			if (!IsMenu() && !apdat_.IsTopForm(this))
			{
				FormBase frm = formMan_.GetTopForm();
				if (frm.GetId() != main.AppData.FORMID_SUB)
				{
					return;
				}
				// The cast is safe only because the id check above has just confirmed FORMID_SUB.
				SubForm sub = (SubForm)frm;
				if (!sub.IsMenu() && sub.type_ != type_)
				{
					return;
				}
				// The walk starts one index below the last, which the loop treats as the top form,
				// and moves down to this form. If this form is never met, the loop ends after
				// index 0 and drawing goes on.
				for (int i = formMan_.GetFormsNum() - 2; i >= 0; i--)
				{
					frm = formMan_.GetForm(i);
					if (frm == this)
					{
						break;
					}
					if (frm.GetId() != main.AppData.FORMID_SUB || !((SubForm)frm).IsMenu())
					{
						return;
					}
				}
			}
			// Menus other than the main menu draw only while active. The main menu stays visible
			// when inactive.
			if (IsMenu() && type_ != TYPE_MAIN_MENU && !Active())
			{
				return;
			}
			Font font = g.GetFont(null);
			if (type_ == TYPE_DIALOG || type_ == TYPE_SAVE || type_ == TYPE_NO_MYMENU)
			{
				apdat_.DrawWindow(g, 210, 110, 0, "メッセージ");
				apdat_.DrawBox(g, 26, 90, 213, 90 + 58);
				TextLayout.Draw(g, text_, 26, 105, 213 - 26, 32, kairo.unity.ui.Graphics.GetColorOfRGB(37, 35, 54), 6, 34);
				// Save dialogs show their buttons only once saveState_ is 2. Before that, only the
				// message text is drawn.
				if (type_ != TYPE_SAVE || saveState_ == 2)
				{
					float width = 0f;
					// The widest label sets a common width, so every highlight box and touch area
					// is the same size.
					for (int i = 0; i < selectButtons_.Length; i++)
					{
						float w = font.StringWidthF(selectButtons_[i]);
						if (width < w)
						{
							width = w;
						}
					}
					width += 2f;
					int INTERVAL = 65;
					for (int i = 0; i < selectButtons_.Length; i++)
					{
						// Buttons are centred on x 120, 65 px apart. With 2 buttons, (1 * 65) / 2
						// is 32, giving x 88 and 153. With 3 buttons, x is 55, 120 and 185.
						int x = 120 - (selectButtons_.Length - 1) * INTERVAL / 2 + i * INTERVAL;
						if (i == select_)
						{
							g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 157, 187));
							g.FillRect(x - width / 2 - 5 - main.AppData.FILL_MARGIN_W, 154 - main.AppData.FILL_MARGIN_H, width + 10 + main.AppData.FILL_MARGIN_W * 2, 14 + main.AppData.FILL_MARGIN_H * 2);
						}
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(37, 35, 54));
						g.DrawString(selectButtons_[i], x, 155, Graphics.TEXTALIGN_CENTER);
						// A single button uses the one-argument AddTouch. Several buttons each get
						// a rectangle whose value ORs 131072 with the button index.
						if (selectButtons_.Length == 1)
						{
							surface.GameView.AddTouch(2);
						}
						else
						{
							surface.GameView.AddTouch(g, 2, (int)(x - width / 2 - 5), 154, (int)width + 10, 14, 131072 | i);
						}
					}
				}
			}
			else if (type_ == TYPE_MAIN_MENU)
			{
				if (Active())
				{
					// The loop does not break, so menuIdx ends as the last row whose first entry
					// is MENU_INVEST, or -1 when there is none.
					int menuIdx = -1;
					for (int i = 0; i < menus_.Length; i++)
					{
						if (menus_[i][0] != MENU_INVEST)
						{
							continue;
						}
						menuIdx = i;
					}
					// The progress bar starts at x 85, or 90 on screens wider than 240. barW is
					// ClampMax of 161 and the space to the right less 8 px.
					int x = 85;
					if (view_.GetGameWidth() > 240)
					{
						x += 5;
					}
					int barW = main.AppData.ClampMax(161, view_.GetGameWidth() - x - 4 * 2);
					int rowStep = menuHeight_ - 1;
					if (menuIdx != -1)
					{
						// This picks the investment in STATE_DEVELOP with the least time
						// remaining. Because the comparison is strict, a tie keeps the lower
						// index.
						int idx = -1;
						int minRemaining = int.MaxValue;
						for (int i = 0; i < apdat_.investData_.Length; i++)
						{
							if (apdat_.investData_[i].state_ != data.InvestData.STATE_DEVELOP)
							{
								continue;
							}
							int remaining = apdat_.investData_[i].developTimeMax_ - apdat_.investData_[i].developTime_;
							if (remaining < minRemaining)
							{
								idx = i;
								minRemaining = remaining;
							}
						}
						if (idx != -1)
						{
							// rowStep is menuHeight_ - 1, so the bar lines up with the invest
							// row's position in the menu.
							int y = 8 + rowStep * menuIdx;
							apdat_.DrawSebScale(g, x, y - 4, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_MENUPRGBAR], 0, barW, -1);
							apdat_.DrawIcon(g, x + 2, y - 2, apdat_.investData_[idx].icon_);
							int textX = x + 18;
							int textW = barW - 18;
							g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
							// The percentage uses integer division. For example, developTime_ 30
							// of developTimeMax_ 120 shows 25%.
							TextLayout.Draw(LF("10"), g, apdat_.investData_[idx].name_ + " " + (apdat_.investData_[idx].developTime_ * 100 / apdat_.investData_[idx].developTimeMax_) + "%", textX, y, textW, 12, g.GetColor(), 0, 34);
						}
					}
				}
				DrawMenu(g, 0);
				if (Active())
				{
					int sw = view_.GetSideSoftWidth();
					// Width is at least 240 plus both side soft areas. The usable strip is gw - 2
					// * sw wide from x sw, and scale maps the 240-wide layout onto it, e.g. a strip
					// of 320 gives scale 1.333.
					int gw = main.AppData.ClampMin(view_.GetGameWidth(), 240 + sw * 2);
					int gameX = sw;
					int gameX2 = gameX + gw - sw * 2;
					int gameW = gameX2 - gameX;
					float scale = gameW / 240f;
					int x = gameX;
					int y = view_.GetGameHeight();
					// menuH is the height handed to EndTempRender. It grows to 44 when the
					// guidebook flag adds a second bar.
					int menuH = 22;
					if (kairo.unity.util.BitUtil.Check(apdat_.save_.ints[main.AppData.SAVEI_FLAG], main.AppData.FLAG_GUIDEBOOK))
					{
						menuH += 22;
					}
					// The bottom info bar is drawn in screen coordinates, so the origin is zeroed
					// here and restored only after EndTempRender has returned the replacement g.
					int prevOrigX = g.GetOriginX();
					int prevOrigY = g.GetOriginY();
					g.SetOrigin(0, 0);
					g = apdat_.BeginTempRender(g);
					apdat_.DrawSebScale(g, x, y, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BTMINFOBAR], 0, gw - sw * 2, -1);
					int lodgingCount = 0;
					int customerCount = 0;
					int roomCount = 0;
					// lodgingCount counts customers that have a home_. The second branch matches
					// day visitors (lodgingDaysMax_ 0) who have the entrance flag but not the exit
					// flag.
					for (int i = 0; i < apdat_.humans_.Size(); i++)
					{
						game.Human h = (game.Human)apdat_.humans_.ElementAt(i);
						if (h.type_ == game.Human.TYPE_CUSTOMER)
						{
							if (h.home_ != null)
							{
								lodgingCount++;
							}
							else if (h.lodgingDaysMax_ == 0 && kairo.unity.util.BitUtil.Check(h.flag_, game.Human.FLAG_ENTRANCE) && !kairo.unity.util.BitUtil.Check(h.flag_, game.Human.FLAG_EXIT))
							{
								customerCount++;
							}
						}
					}
					// roomCount counts buildings whose GetModel(true) is a guest room model.
					for (int i = 0; i < apdat_.map_.buildings_.Size(); i++)
					{
						game.Building b = (game.Building)apdat_.map_.buildings_.ElementAt(i);
						if (b.GetModel(true).type_ == data.ChipModel.TYPE_GUEST_ROOM)
						{
							roomCount++;
						}
					}
					// The icon row sits 17 px above the bottom edge. Each x is a position on the
					// 240-wide layout multiplied by scale.
					y -= 17;
					// With scale 1.333, the first group's anchor lands at x + 86. The icon, count
					// and unit sprite are placed at fixed offsets from that anchor.
					int tx = x + (int)(65 * scale);
					const int SHIFT = 13;
					apdat_.resCom_.DrawSeb(g, tx - 56, y + 2, main.AppData.RESCOM_SEB_LODGING_ICON);
					apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM1, lodgingCount, tx - 13, y + 4, 0, Graphics.TEXTALIGN_RIGHT);
					apdat_.resCom_.DrawSeb(g, tx - 10, y + 6, main.AppData.RESCOM_SEB_NIN);
					tx = x + (int)(125 * scale);
					apdat_.resCom_.DrawSeb(g, tx - 52, y + 1, main.AppData.RESCOM_SEB_ICON, 13);
					apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM1, roomCount, tx - 13, y + 4, 0, Graphics.TEXTALIGN_RIGHT);
					apdat_.resCom_.DrawSeb(g, tx - 10, y + 6, main.AppData.RESCOM_SEB_HEYA);
					// Outside Japanese, the popularity label moves 3 px left.
					apdat_.resCom_.DrawSeb(g, x + (int)(152 * scale) - (Jp() ? 0 : 3), y + 3, main.AppData.RESCOM_SEB_HOTEL_POPULARITY);
					// Popularity is right-aligned 6 px inside the scaled right edge of the 240
					// layout.
					apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM22, apdat_.GetHotelPopularity(), x + (int)(240 * scale) - 6, y + 2, 0, Graphics.TEXTALIGN_RIGHT);
					if (kairo.unity.util.BitUtil.Check(apdat_.save_.ints[main.AppData.SAVEI_FLAG], main.AppData.FLAG_GUIDEBOOK))
					{
						// A second info bar is drawn at the same y, and the guidebook line is then
						// raised by SHIFT (13 px) above the icon row.
						apdat_.DrawSebScale(g, x, y, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BTMINFOBAR], 0, gw - sw * 2, -1);
						y -= SHIFT;
						int gbId = apdat_.GetManualEntryGuideBook();
						data.GuideBookData gb = apdat_.guideBookData_[gbId];
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
						g.DrawString(LF("10,,+1"), MyFormBase.LT("<0> 投票中", gb.name_), x + (int)(5 * scale), y);
						// The announcement text shows in the guidebook month and in the month
						// before it, with wraparound. If the next guidebook month is 0, the month
						// before is (0 - 1 + 12) % 12 = 11.
						if (apdat_.save_.ints[main.AppData.SAVEI_MONTH] == apdat_.save_.ints[main.AppData.SAVEI_NEXT_GUIDEBOOK_MONTH] || apdat_.save_.ints[main.AppData.SAVEI_MONTH] == (apdat_.save_.ints[main.AppData.SAVEI_NEXT_GUIDEBOOK_MONTH] - 1 + 12) % 12)
						{
							string msg = "来月発表";
							if (apdat_.save_.ints[main.AppData.SAVEI_MONTH] == apdat_.save_.ints[main.AppData.SAVEI_NEXT_GUIDEBOOK_MONTH])
							{
								msg = "今月発表";
							}
							g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
							g.DrawString(LF("10,,+1"), msg, x + (int)(216 * scale), y, Graphics.TEXTALIGN_RIGHT);
						}
						else
						{
							// Otherwise a box sprite cycles through frames 0, 1 and 2, changing
							// every 14 loopCounter_ ticks, next to the current points.
							apdat_.resCom_.DrawSeb(g, x + (int)(160 * scale), y - 4, main.AppData.RESCOM_SEB_BOX, loopCounter_ / 14 % 3);
							apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM11, gb.points_, x + (int)(234 * scale), y + 3, 0, Graphics.TEXTALIGN_RIGHT);
						}
					}
					g = apdat_.EndTempRender(g, menuH);
					g.SetOrigin(prevOrigX, prevOrigY);
				}
				// The soft-key touch is registered whether or not the main menu is active.
				surface.GameView.AddTouch(4, surface.GameView.KEYID_SOFT2, TouchOption.Create(2));
			}
			else if (type_ == TYPE_INFO_MENU)
			{
				// The info, system, save and sort menus differ only in the style argument passed
				// to DrawMenu.
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, surface.GameView.KEYID_SOFT2, TouchOption.Create(2));
			}
			else if (type_ == TYPE_SYSTEM_MENU)
			{
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, surface.GameView.KEYID_SOFT2, TouchOption.Create(2));
			}
			else if (type_ == TYPE_SAVE_MENU)
			{
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, surface.GameView.KEYID_SOFT2, TouchOption.Create(2));
			}
			else if (type_ == TYPE_SORT_MENU)
			{
				DrawMenu(g, 2);
				surface.GameView.AddTouch(4, surface.GameView.KEYID_SOFT2, TouchOption.Create(2));
			}
			else if (type_ == TYPE_TALK)
			{
				// humanCharaIndex_ selects the speaking character from apdat_.characters_.
				data.Character c = apdat_.characters_[humanCharaIndex_];
				apdat_.DrawWindow(g, 204, 132, 0, "会話ウィンドウ");
				apdat_.DrawBox(g, 26, 81, 213, 158);
				apdat_.resCom_.seb[main.AppData.RESCOM_SEB_FUKITAIL].Draw(g, 170, 155, apdat_.resCom_.img);
				textLay_.Draw(g, 36, 90);
				// The push marker appears only after textLay_ reports that its text has fully run.
				if (textLay_.IsEnd())
				{
					apdat_.resCom_.seb[main.AppData.RESCOM_SEB_PUSH].Draw(g, 201, 151, apdat_.resCom_.img);
				}
				g.SetColor(Graphics.GetColorOfRGB(28, 61, 25));
				g.DrawString(c.name_, 104, 166, Graphics.TEXTALIGN_CENTER);
				int body = main.AppData.RESBODY_WALK_D;
				// A talk_ of -1 draws the character as an ordinary walking customer. Any other
				// value plays the resident talk animation, with its frame taken as loopCounter_
				// modulo the sprite's frame count.
				if (c.talk_ == -1)
				{
					apdat_.DrawHuman(g, 186, 179, body, 0, game.Human.TYPE_CUSTOMER, c);
				}
				else
				{
					apdat_.DrawResident(g, 186, 179, main.AppData.RESRESIDENT_SEB_TALK, loopCounter_ % apdat_.resResident_.seb[main.AppData.RESRESIDENT_SEB_TALK].GetMaxFrame(), c.talk_);
				}
				surface.GameView.AddTouch(2);
			}
			else if (type_ == TYPE_EVENT)
			{
				// This branch adds its own check and draws only when this form is the top form,
				// even if the gate above let it through.
				if (!apdat_.IsTopForm(this))
				{
					return;
				}
				apdat_.DrawWindow(g, 200, 170, 0, "イベント");
				apdat_.DrawBox(g, 26, 54, 212, 199);
				// page_ indexes both eventIds_ and eventTexts_, so each page carries its own event
				// picture and text.
				int eventId = eventIds_[page_];
				int DRAW_Y = 56;
				resEvents_[eventId].seb[RESHAPPY_SEB_BG].DrawFrame(g, 29, DRAW_Y + 2, resEvents_[eventId].img, loopFrame_);
				// loopFrame_ loops the background. frame_ only grows; it reveals 3 px of text per
				// frame up to 49 px, reached at frame 17, which is also when the push marker
				// appears.
				loopFrame_ = (loopFrame_ + 1) % resEvents_[eventId].seb[RESHAPPY_SEB_BG].GetMaxFrame();
				frame_++;
				int clipH = frame_ * 3;
				if (clipH >= 49)
				{
					clipH = 49;
				}
				// The clip height grows with frame_, so the text appears from the top down.
				g.SetClip(28, DRAW_Y + 82 + 8, 182, clipH);
				TextLayout.Draw(g, eventTexts_[page_], 28, DRAW_Y + 82 + 8, 182, 44, kairo.unity.ui.Graphics.GetColorOfRGB(37, 35, 54), 4, 34);
				// Characters are clipped to the 178x79 picture area above the text.
				g.SetClip(30, DRAW_Y + 2 + 1, 178, 79);
				int charaSpacing = 46;
				if (eventId == EVENT_HAPPY || eventId == EVENT_UNHAPPY)
				{
					int[] jump;
					if (eventId == EVENT_HAPPY)
					{
						jump = new int[] { 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 0, 0, 0, 0, 0, 1, 2, 3, 4, 4, 3, 2, 1, 0 };
					}
					else
					{
						jump = new int[] { 0, 0, 1, 1, 2, 2, 3, 4, 4, 5, 5, 6, 6, 7, 7, 6, 5, 4, 3, 2, 1, 1, 1, 2, 3 };
					}
					// Each eventAnim_ entry is a frame counter for one character, and each jump
					// entry lasts two frames. For example, a counter of 7 uses jump[3]. Negative
					// counters hold jump[0], and counters past the table hold its last entry.
					for (int i = 0; i < eventAnim_.Length; i++)
					{
						int idx = jump[0];
						if (eventAnim_[i] >= 0)
						{
							if (jump.Length > eventAnim_[i] / 2)
							{
								idx = jump[eventAnim_[i] / 2];
							}
							else
							{
								idx = jump[jump.Length - 1];
							}
						}
						// Characters are placed 46 px apart, starting 46 px left of x 120, so
						// three characters stand at 74, 120 and 166. Character i draws sprite
						// frame i.
						resEvents_[eventId].seb[RESHAPPY_SEB_CHARA].DrawFrame(g, 120 - charaSpacing + i * charaSpacing, DRAW_Y + 82 + idx, resEvents_[eventId].img, i);
						// The counter rises even while negative, so a negative start works as a
						// delay before the jump begins.
						eventAnim_[i]++;
					}
				}
				g.ClearClip();
				if (frame_ >= 17)
				{
					apdat_.resCom_.seb[main.AppData.RESCOM_SEB_PUSH].Draw(g, 203, DRAW_Y + 145, apdat_.resCom_.img);
				}
				surface.GameView.AddTouch(2);
			}
			else if (type_ == TYPE_CONFIG)
			{
				int ROW_H = 24;
				int addH = 0;
				// Languages other than ja-JP and en-US hide the currency row, and the window
				// shrinks by one row to match.
				if (kairo.unity.util.Language.GetLanguageCode() != "ja-JP" && kairo.unity.util.Language.GetLanguageCode() != "en-US")
				{
					addH = ROW_H;
				}
				int[] boxInfo = DrawWindow(g, 210, 210 - addH, "設定", 4, 4, 39, 80, WNDFLAG_BOX);
				int x = boxInfo[WNDRET_BOX_LEFT] + 10;
				int y = boxInfo[WNDRET_BOX_TOP] + 10;
				int xBar = x + 65;
				int xBar2 = boxInfo[WNDRET_BOX_RIGHT] - 15;
				for (int i = 0; i < CONFIG_NAMES.Length; i++, y += ROW_H)
				{
					// Subtracting ROW_H cancels the loop's own y += ROW_H, so the next row moves
					// up into the skipped slot.
					if (kairo.unity.util.Language.GetLanguageCode() != "ja-JP" && kairo.unity.util.Language.GetLanguageCode() != "en-US" && i == CONFIG_CURRENCY)
					{
						y -= ROW_H;
						continue;
					}
					// w is the highlight width for the row label: 54 for the volume rows, 48 for
					// currency and orientation, and 36 otherwise. Non-Japanese text always uses
					// 56.
					int w = 36;
					if (i == CONFIG_BGM || i == CONFIG_SE)
					{
						w = 54;
					}
					else if (i == CONFIG_CURRENCY || i == CONFIG_ORIENTATION)
					{
						w = 48;
					}
					if (select_ == i)
					{
						g.SetColor(159, 189, 255);
						if (Jp())
						{
							g.FillRect(x - 1, y - 1, w + 2, 14);
						}
						else
						{
							g.FillRect(x - 1, y - 1, 56, 14);
						}
					}
					int valueX = x + 30;
					// The row's touch area runs from x -120 to valueX. Its value ORs 131072 with
					// the row index.
					surface.GameView.AddTouch(g, 6, -120, y - 6, 120 + valueX, ROW_H, 131072 | i);
					g.SetColor(30, 30, 30);
					g.DrawString(CONFIG_NAMES[i], x, y);
					// Reversed rows flip 0 and 1 with (v + 1) % 2, so a stored 0 displays as
					// option 1.
					int v = GetTouchValue(CONFIG_VALUES[i]);
					if (CONFIG_VALUE_REVERSE[i])
					{
						v = (v + 1) % 2;
					}
					// Volume rows show a number and register three areas: a left step, a right
					// step, and a horizontal drag strip between xBar + 25 and xBar2 - 25.
					if (i == CONFIG_BGM || i == CONFIG_SE)
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(v, xBar - 12, y, Graphics.TEXTALIGN_RIGHT);
						surface.GameView.AddTouch(g, 21, valueX, y - 6, xBar + 20 - valueX, ROW_H, 131072 | i, TouchOption.Create().ExtendValues(surface.GameView.KEYID_LEFT));
						surface.GameView.AddTouch(g, 20, xBar2 - 20, y - 6, 240, ROW_H, 131072 | i, TouchOption.Create().ExtendValues(surface.GameView.KEYID_RIGHT));
						surface.GameView.AddTouch(g, 19, xBar + 25, y - 6, xBar2 - xBar - 50, ROW_H, CONFIG_VALUES[i], TouchOption.Drag(g.GetOriginX() + xBar + 25, g.GetOriginY(), xBar2 - xBar - 50, 0, 6, 0).Flag(4).ExtendValues(131072 | i));
					}
					else
					{
						for (int j = 0; j < CONFIG_VALUE_NAMES[i].Length; j++)
						{
							// The span from xBar to xBar2 is divided into at least two equal
							// slots. slot[0] and slot[1] are the left and right edges of option j.
							int[] slot = apdat_.GetEvenlyDivisionArea(xBar, xBar2, 2, j, main.AppData.ClampMin(CONFIG_VALUE_NAMES[i].Length, 2));
							bool lit = false;
							// Orientation lights option 0 when the stored value is -1, and option
							// 1 for any other value.
							if (i == CONFIG_ORIENTATION)
							{
								if (j == 0 && v == -1)
								{
									lit = true;
								}
								if (j == 1 && v != -1)
								{
									lit = true;
								}
							}
							else
							{
								if (v == j)
								{
									lit = true;
								}
							}
							if (lit)
							{
								// With three options the slots are narrower, so the highlight
								// shrinks from 48 to 24 px.
								int highlightW = 48;
								if (CONFIG_VALUE_NAMES[i].Length == 3)
								{
									highlightW = 24;
								}
								g.SetColor(159, 189, 255);
								g.FillRect(slot[0] + (slot[1] - slot[0]) / 2 - (highlightW + 4) / 2 - 1, y - 1, highlightW + 4 + 2, 14);
							}
							g.SetColor(30, 30, 30);
							// The high-speed option is greyed out while SYSSAVEI_OPEN_HIGHSPEED is
							// 0. The continue below then skips its touch areas, so it cannot be
							// chosen.
							if (i == CONFIG_SPEED && j == 0 && apdat_.sysSave_.ints[main.AppData.SYSSAVEI_OPEN_HIGHSPEED] == 0)
							{
								g.SetColor(128, 128, 128);
							}
							// Under ADMOB_ENABLE, orientation option 0 is drawn greyed out.
							if (i == CONFIG_ORIENTATION && j == 0 && kairo.common.cfg.Config.ADMOB_ENABLE)
							{
								g.SetColor(128, 128, 128);
							}
							g.DrawString(CONFIG_VALUE_NAMES[i][j], slot[0] + (slot[1] - slot[0]) / 2, y, Graphics.TEXTALIGN_CENTER);
							if (i == CONFIG_SPEED && j == 0 && apdat_.sysSave_.ints[main.AppData.SYSSAVEI_OPEN_HIGHSPEED] == 0)
							{
								continue;
							}
							int touchValue;
							// Orientation option 0 stores -1, and option 1 stores the app's
							// current orientation. Other rows store j, flipped back for reversed
							// rows so the stored value matches what was displayed.
							if (i == CONFIG_ORIENTATION)
							{
								if (j == 0)
								{
									touchValue = -1;
								}
								else
								{
									touchValue = app_.GetOrientation();
								}
							}
							else
							{
								touchValue = j;
								if (CONFIG_VALUE_REVERSE[i])
								{
									touchValue = (touchValue + 1) % 2;
								}
							}
							// Edge slots' touch areas reach outward: the first from valueX, the
							// last 240 px to the right. Middle slots cover their own width plus 2
							// px on each side.
							if (j == 0)
							{
								surface.GameView.AddTouch(g, 6, valueX, y - 6, slot[1] + 2 - valueX + 0, ROW_H, Tv(CONFIG_VALUES[i], touchValue), TouchOption.Create().ExtendValues(131072 | i));
							}
							else if (j == CONFIG_VALUE_NAMES[i].Length - 1)
							{
								surface.GameView.AddTouch(g, 6, slot[0] - 2, y - 6, 240, ROW_H, Tv(CONFIG_VALUES[i], touchValue), TouchOption.Create().ExtendValues(131072 | i));
							}
							else
							{
								surface.GameView.AddTouch(g, 6, slot[0] - 2, y - 6, slot[1] - slot[0] + 4, ROW_H, Tv(CONFIG_VALUES[i], touchValue), TouchOption.Create().ExtendValues(131072 | i));
							}
						}
						// The left and right arrows move outward by 0 to 3 px, one step every 5
						// ticks of a 20-tick cycle.
						apdat_.resCom_.DrawSeb(g, xBar - 7 - loopCounter_ % 20 / 5, y + 4, main.AppData.RESCOM_SEB_BARW, 3);
						apdat_.resCom_.DrawSeb(g, xBar2 + loopCounter_ % 20 / 5, y + 4, main.AppData.RESCOM_SEB_BARW, 1);
					}
				}
				// The help text below the box depends on select_. Rows without a branch here show
				// no help.
				y = GetBoxFooterY(boxInfo[WNDRET_BOX_BOTTOM]);
				if (select_ == CONFIG_QUALITY)
				{
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString("速度優先にすると一部の演出や", boxInfo[WNDRET_BOX_LEFT] + 15, y, 17);
					g.DrawString("表示が削除されます", boxInfo[WNDRET_BOX_LEFT] + 15, y + 18, 17);
				}
				else if (select_ == CONFIG_SPEED)
				{
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString("ゲームの動作速度を変更します", boxInfo[WNDRET_BOX_LEFT] + 15, y, 17);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(200, 0, 0));
					g.DrawString("ｹﾞｰﾑをｸﾘｱすると変更できます", boxInfo[WNDRET_BOX_LEFT] + 15, y + 18);
				}
				else if (select_ == CONFIG_BGM || select_ == CONFIG_SE)
				{
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString("ゲーム中のボリュームを", boxInfo[WNDRET_BOX_LEFT] + 15, y, 17);
					g.DrawString("設定します", boxInfo[WNDRET_BOX_LEFT] + 15, y + 18, 17);
				}
				else if (select_ == CONFIG_CURRENCY)
				{
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString("お金の表記を変更できます", boxInfo[WNDRET_BOX_LEFT] + 15, y, 17);
					g.DrawString("\\100 = $1というレートです", boxInfo[WNDRET_BOX_LEFT] + 15, y + 18, 17);
				}
				else if (select_ == CONFIG_ORIENTATION)
				{
					if (kairo.common.cfg.Config.ADMOB_ENABLE && kairo.common.cfg.Config.TRIAL_VERSION)
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(200, 0, 0));
						g.DrawString("横画面モードは", boxInfo[WNDRET_BOX_LEFT] + 15, y, 17);
						g.DrawString("正式版でご利用頂けます!!", boxInfo[WNDRET_BOX_LEFT] + 15, y + 18, 17);
					}
					else
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("本体の向きに合わせて", boxInfo[WNDRET_BOX_LEFT] + 15, y, 17);
						g.DrawString("画面を回転するか設定します", boxInfo[WNDRET_BOX_LEFT] + 15, y + 18, 17);
					}
				}
			}
			else if (type_ == TYPE_MANUAL)
			{
				int addW = 0;
				// Outside Japanese, the window is 40 px wider, so every x position shifts left or
				// right by 20.
				if (!Jp())
				{
					addW = 40;
				}
				apdat_.DrawWindow(g, 180 + addW, 180, 0, "遊び方 " + (page_ + 1) + "/" + apdat_.manualTexts_.Length);
				// The page arrows animate with frame_ and are registered as touches for the left
				// and right keys.
				surface.GameView.AddTouch(g, 1, 44 - frame_ % 20 / 5 - addW / 2, 37, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BARW], 3, surface.GameView.KEYID_LEFT);
				surface.GameView.AddTouch(g, 1, 193 + frame_ % 20 / 5 + addW / 2, 37, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BARW], 1, surface.GameView.KEYID_RIGHT);
				apdat_.DrawBox(g, 37 - addW / 2, 55, 203 + addW / 2, 202);
				// The last manual page is a fixed credits screen instead of textLay_ text.
				if (page_ == apdat_.manualTexts_.Length - 1)
				{
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString("このゲームについて", 120, 70, Graphics.TEXTALIGN_CENTER);
					apdat_.DrawChipModel(g, apdat_.chipModels_[main.AppData.CHIP_BATHTUB], 120 - game.Map.STEP_X, 120, false);
					apdat_.DrawHuman(g, 120, 130, main.AppData.RESBODY_BATH, 0, game.Human.TYPE_CUSTOMER, apdat_.characters_[57], game.Human.FLAG_NUDE);
					apdat_.resGame_.DrawSeb(g, 120, 121, main.AppData.RESGAME_SEB_TOWEL);
					apdat_.DrawFukidashi(g, 120, 110, main.AppData.FUKIDASHI_IIYUDA, 0, 0);
					apdat_.resCom_.DrawSeb(g, 70, 140, main.AppData.RESCOM_SEB_CHARA, 1 + loopCounter_ / 2 % 2);
					apdat_.resCom_.DrawSeb(g, 170, 140, main.AppData.RESCOM_SEB_CHARA, 6 + loopCounter_ / 12 % 2);
					g.DrawString("ゆけむり温泉郷" + (kairo.common.cfg.Config.TRIAL_VERSION ? " Lite版" : string.Empty), 120, 162, Graphics.TEXTALIGN_CENTER);
					g.DrawString("(C)サンプル工房", 120, 178, Graphics.TEXTALIGN_CENTER);
				}
				else
				{
					textLay_.Draw(g, 48 - addW / 2, 70);
				}
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == TYPE_NEWS)
			{
				apdat_.DrawWindow(g, 180, 180, 0, "ゆけむり通信 " + (page_ + 1) + "/" + pagesNum_);
				// Page arrows appear only when the news has more than one page.
				if (pagesNum_ > 1)
				{
					surface.GameView.AddTouch(g, 1, 44 - frame_ % 20 / 5, 37, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BARW], 3, surface.GameView.KEYID_LEFT);
					surface.GameView.AddTouch(g, 1, 193 + frame_ % 20 / 5, 37, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BARW], 1, surface.GameView.KEYID_RIGHT);
				}
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
				// Month and week are stored zero-based and are shown plus one.
				string s = LT("<0>月 <1>週", (apdat_.save_.ints[main.AppData.SAVEI_MONTH] + 1) + "\t" + (apdat_.save_.ints[main.AppData.SAVEI_WEEK] + 1));
				g.DrawString(LF("10,+3,+5"), s, 165, 57, Graphics.TEXTALIGN_RIGHT);
				apdat_.DrawBox(g, 37, 73, 203, 202);
				apdat_.resCom_.seb[main.AppData.RESCOM_SEB_NEWS].DrawFrame(g, 40, 72, apdat_.resCom_.img, 0);
				apdat_.resCom_.seb[main.AppData.RESCOM_SEB_NEWS].DrawFrame(g, 200, 72, apdat_.resCom_.img, 1);
				// The third argument grows by 18 * NEWS_LINES for each page, selecting which part
				// of the laid-out text is shown.
				textLay_.Draw(g, 47, 85, page_ * 18 * NEWS_LINES);
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == TYPE_WAIT)
			{
			}
			else if (type_ == TYPE_CLEARPOINT)
			{
				apdat_.DrawWindow(g, 228, 166, 11, "クリアポイント");
				int y = 12;
				apdat_.DrawBox(g, 13, y + 73, 13 + 210, y + 73 + 110);
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
				// The page letter is 'A' plus page_, so page 0 shows A and page 1 shows B.
				g.DrawString(MyFormBase.LT("ｸﾘｱﾎﾟｲﾝﾄの計算") + " " + (char)(0x0041 + page_), 120, y + 58, Graphics.TEXTALIGN_CENTER);
				int row = 0;
				// POINT_PAGE holds each page's end index. Items from the previous page's end up to
				// select_ are shown, so the rows reveal as select_ rises. An item at the page's
				// last index is drawn as a footer, and the loop stops there.
				for (int i = page_ > 0 ? POINT_PAGE[page_ - 1] : 0; i <= select_ && i < POINT_PAGE[page_]; i++)
				{
					if (i == POINT_PAGE[page_] - 1)
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(edItems_[i], 120, y + 186, Graphics.TEXTALIGN_CENTER);
						break;
					}
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString(edItems_[i], 26, y + 76 + 6 + 16 * row);
					// An item with two lines takes an extra row. The best-efficacy and best-mood
					// strings fill that second row.
					if (POINT_LINES[i] == 2)
					{
						row++;
					}
					if (i == POINT_SPRING)
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 60));
						g.DrawString(apdat_.save_.strs[main.AppData.SAVES_BEST_EFFICACY], 38, y + 76 + 6 + 16 * row);
					}
					if (i == POINT_MOOD)
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 60));
						g.DrawString(apdat_.save_.strs[main.AppData.SAVES_BEST_MOOD], 38, y + 76 + 6 + 16 * row);
					}
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 60));
					g.DrawString(MyFormBase.LT("= + <0>P", main.AppData.CommaSeparate(edEffectPoints_[i])), 214, y + 76 + 6 + 16 * row, Graphics.TEXTALIGN_RIGHT);
					row++;
				}
				// The next command appears once select_ reaches the page's end index.
				if (select_ == POINT_PAGE[page_])
				{
					DrawCommand(g, "次へ", 223, y + 186, Graphics.TEXTALIGN_RIGHT, true, 1, false);
				}
				surface.GameView.AddTouch(2);
			}
			else if (type_ == TYPE_ENDING)
			{
				// The ending screen is static apart from the save name and a single-argument touch
				// registration.
				apdat_.DrawWindow(g, 200, 170, 0, "エンディング");
				apdat_.DrawBox(g, 26, 54, 212, 199);
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(37, 35, 54));
				g.DrawString(MyFormBase.LT("<0>の経営", apdat_.save_.strs[main.AppData.SAVES_NAME]), 120, 80, Graphics.TEXTALIGN_CENTER);
				g.DrawString("おつかれさまでした", 120, 100, Graphics.TEXTALIGN_CENTER);
				g.DrawString("温泉郷は今日も湯けむりに", 120, 130, Graphics.TEXTALIGN_CENTER);
				g.DrawString("つつまれています", 120, 150, Graphics.TEXTALIGN_CENTER);
				apdat_.resCom_.seb[main.AppData.RESCOM_SEB_PUSH].Draw(g, 203, 201, apdat_.resCom_.img);
				surface.GameView.AddTouch(2);
			}
			else if (type_ == TYPE_BUILD)
			{
				int maxW = 164;
				int maxH = 187;
				int ox = 120 - maxW / 2 - 64;
				int oy = 4;
				// The panel grows over 3 calls. frame_ is capped at FRAMES, and every size is
				// scaled by frame_ / FRAMES. On the first call the outer border is 164 * 1 / 3 =
				// 54 px wide.
				int FRAMES = 3;
				frame_++;
				if (frame_ > FRAMES)
				{
					frame_ = FRAMES;
				}
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(51, 25, 18));
				g.DrawRect(ox + 64, oy + 24, maxW * frame_ / FRAMES, maxH * frame_ / FRAMES);
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(51, 25, 18));
				g.DrawRect(ox + 64, oy + 24, (maxW - 1) * frame_ / FRAMES, (maxH - 1) * frame_ / FRAMES);
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(168, 95, 80));
				g.DrawRect(ox + 64 + 1, oy + 24 + 1, (maxW - 1 - 1) * frame_ / FRAMES, (maxH - 1 - 1) * frame_ / FRAMES);
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(168, 95, 80));
				g.DrawRect(ox + 64 + 1, oy + 24 + 1, (maxW - 1 - 2) * frame_ / FRAMES, (maxH - 1 - 2) * frame_ / FRAMES);
				int tabW = 53;
				string[] cnames = new string[] { "環境", "施設", "お店" };
				int[] categories = new int[] { data.ChipModel.CATEGORY_ENVIRONMENT, data.ChipModel.CATEGORY_WORKSHOP, data.ChipModel.CATEGORY_SIGHTSEEING };
				for (int i = 0; i < BCATEGORY_END; i++)
				{
					// Tab sprites scale by z, which is 333, 666 and then 1000 as the panel opens.
					int z = 1000 * frame_ / FRAMES;
					int xx = ox + 66 + tabW * i;
					apdat_.DrawSeb(g, xx, oy + 20 + 6, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_GRBAR], apdat_.resCom_.img, 0, z, z);
					if (i == buildCategory_)
					{
						apdat_.DrawSeb(g, xx, oy + 20 + 6, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_GRBAR], apdat_.resCom_.img, 1, z, z);
						g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(102, 102, 102));
					}
					g.DrawString(cnames[i], xx + tabW / 2 + 1, oy + 31 - 1, Graphics.TEXTALIGN_CENTER);
					bool newFlag = false;
					// A tab shows the new marker if any non-null chip model in its category is
					// flagged new_.
					for (int j = 0; j < apdat_.chipModels_.Length; j++)
					{
						if (apdat_.chipModels_[j] == null || !apdat_.chipModels_[j].new_)
						{
							continue;
						}
						if (apdat_.chipModels_[j].category_ == categories[i])
						{
							newFlag = true;
							break;
						}
					}
					if (newFlag)
					{
						apdat_.resCom_.DrawSeb(g, xx + 3, oy + 29 - 5, main.AppData.RESCOM_SEB_NEW);
					}
				}
				int W = 78;
				int H = 54;
				// The grid is 2 columns by 3 rows. Cell i shows list item scrollValue_ * 2 + i, so
				// each scroll step moves one row of two items.
				for (int i = 0; i < 6; i++)
				{
					int x = i % 2;
					int y = i / 2;
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(168, 95, 80));
					g.FillRect(ox + 66 + W * x, oy + 46 + H * y, (W + 1) * frame_ / FRAMES, (H + 2) * frame_ / FRAMES);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(108, 57, 46));
					g.DrawRect(ox + 66 + 1 + W * x, oy + 46 + 1 + H * y, (W - 2) * frame_ / FRAMES, (H - 1) * frame_ / FRAMES);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(35, 26, 13));
					g.DrawRect(ox + 66 + 2 + W * x, oy + 46 + 2 + H * y, (W - 4) * frame_ / FRAMES, (H - 3) * frame_ / FRAMES);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(62, 40, 42));
					g.FillRect(ox + 66 + 3 + W * x, oy + 46 + 3 + H * y, (W - 5) * frame_ / FRAMES, (H - 4) * frame_ / FRAMES);
					if (select_ == scrollValue_ * 2 + i)
					{
						apdat_.resCom_.DrawSeb(g, ox + 66 + 3 + W * x - 1, oy + 46 + 3 + H * y - 1, main.AppData.RESCOM_SEB_BUILD_SELECT);
					}
					surface.GameView.AddTouch(g, 11, ox + 66 + W * x, oy + 46 + H * y, (W + 1) * frame_ / FRAMES, (H + 2) * frame_ / FRAMES, 131072 | scrollValue_ * 2 + i, TouchOption.Create(16).Margin(x == 0 ? 10 : 0, 0, 0, 0));
					g.SetColor(Graphics.GetColorOfRGB(41, 43, 83));
					int idx = scrollValue_ * 2 + i;
					if (idx < buildList_[buildCategory_].Length)
					{
						g.SetClip(ox + 66 + 3 + W * x, oy + 46 + 3 + H * (i / 2), (W - 5) * frame_ / FRAMES, (H - 4) * frame_ / FRAMES);
						int xx = ox + 66 + 3 + W * x + (W - game.Map.SIZE_W) / 2 - 2;
						int yy = oy + 46 + 3 + H * y + 44 - 2 - 25;
						int[] datum = buildList_[buildCategory_][idx];
						// An entry whose datum[0] is -1 is the demolish entry. Otherwise datum[1]
						// indexes chipModels_, and for unique models datum[0] is drawn as a number
						// in the cell's corner.
						if (datum[0] == -1)
						{
							apdat_.resGame_.seb[main.AppData.RESGAME_SEB_DESTRUCT].Draw(g, xx, yy, apdat_.resGame_.img);
						}
						else
						{
							data.ChipModel cm = apdat_.chipModels_[datum[1]];
							int ww = cm.GetWidthNum() - 1;
							int hh = cm.GetHeightNum() - 1;
							// The offset centres a multi-tile footprint in the cell. A 2x1 model
							// has ww 1 and hh 0, so it moves right by STEP_X / 2 and down by
							// STEP_Y / 4.
							int xx2 = xx - (-ww + hh) * game.Map.STEP_X / 2;
							int yy2 = yy - (-ww - hh) * game.Map.STEP_Y / 4;
							if (cm.id_ == main.AppData.CHIP_LBATH_FEMALE || cm.id_ == main.AppData.CHIP_LBATH_MALE)
							{
								// The two large bath models get an extra 30 px shift to the left.
								xx2 -= 30;
							}
							apdat_.DrawChipModel(g, cm, xx2, yy2, false);
							if (apdat_.chipModels_[cm.id_].new_)
							{
								apdat_.resCom_.DrawSeb(g, ox + 66 + 3 + W * x + 2, oy + 46 + 3 + H * (i / 2) + 3, main.AppData.RESCOM_SEB_NEW);
							}
							if (cm.Check(data.ChipModel.FLAG_UNIQUE))
							{
								xx = ox + 66 + 3 + W * x + (W - 5);
								yy = oy + 46 + 3 + H * (i / 2);
								apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM20, ":", datum[0], string.Empty, xx - 2, yy + 3, 2, Graphics.TEXTALIGN_RIGHT);
							}
						}
						g.ClearClip();
					}
				}
				for (int i = 0; i < BCATEGORY_END; i++)
				{
					int xx = ox + 66 + tabW * i;
					surface.GameView.AddTouch(g, 3, xx, oy + 20 + 6, 54, 20, 327680 | i, TouchOption.Create().Margin(0, 0, 30, 0));
				}
				// The scrollbar is given the row count (Length + 1) / 2 and 3 visible rows. For
				// example, 5 items make 3 rows.
				surface.GameView.AddTouch(g, 14, ox + 64 + maxW - 6 + 1, oy + 46 + 1, 3, H * 3 + 1, 262144, TouchOption.Create(new int[] { (buildList_[buildCategory_].Length + 1) / 2, 3, 131072 }));
				surface.GameView.AddTouch(g, 18, ox + 64 + 10 - loopCounter_ % 20 / 5 - 5, oy + 31 + 4, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BARW], 3, surface.GameView.KEYID_LEFT, TouchOption.Create().Margin(50, 5, 20, 5));
				surface.GameView.AddTouch(g, 18, ox + 64 + maxW - 10 + loopCounter_ % 20 / 5, oy + 31 + 4, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BARW], 1, surface.GameView.KEYID_RIGHT, TouchOption.Create().Margin(5, 50, 20, 5));
				// The finger points at select_'s cell, relative to the first visible row.
				int rx = (select_ - scrollValue_ * 2) % 2;
				int ry = (select_ - scrollValue_ * 2) / 2;
				apdat_.resCom_.seb[main.AppData.RESCOM_SEB_FINGER_L].Draw(g, ox + 135 + W * rx, 80 + H * ry - 2, apdat_.resCom_.img);
				g.SetOrigin(0, 0);
				int left = 0;
				// In overlap pad mode, the bottom bar starts after the left side soft area.
				if (pad_.GetMode() == surface.GamePad.MODE_OVERLAP)
				{
					left += view_.GetSideSoftWidth();
				}
				int gw = main.AppData.ClampMin(view_.GetGameWidth(), 240 + view_.GetSideSoftWidth() * 2);
				g = apdat_.BeginTempRender(g);
				// configData_[type_][2] raises the bottom bar and the text drawn on it by the same
				// amount.
				apdat_.DrawSebScale(g, left, view_.GetGameHeight() - 22 - configData_[type_][2], apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BTMBAR], 0, gw - view_.GetSideSoftWidth() * 2, -1);
				if (select_ < buildList_[buildCategory_].Length)
				{
					int[] datum = buildList_[buildCategory_][select_];
					string buildName = string.Empty;
					int p = -1;
					int u = -1;
					data.ChipModel cm = null;
					if (datum[0] == -1)
					{
						buildName = "撤去";
					}
					else
					{
						cm = apdat_.chipModels_[datum[1]];
						buildName = cm.name_;
						p = cm.price_;
						u = cm.upkeep_;
					}
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
					g.DrawString(buildName, left + 8, view_.GetGameHeight() - 17 + 1 - configData_[type_][2]);
					if (p != -1)
					{
						int py = view_.GetGameHeight() - 17 + 1;
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
						// The price turns red when it is greater than the money stored in
						// SAVEL_MONEY.
						if (p > apdat_.save_.lngs[main.AppData.SAVEL_MONEY])
						{
							g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(200, 0, 0));
						}
						g.DrawString(MyFormBase.YEN("円", p), gw - view_.GetSideSoftWidth() - 8, py - configData_[type_][2], Graphics.TEXTALIGN_RIGHT);
					}
				}
				g = apdat_.EndTempRender(g, 30);
			}
			else
			{
				// Every type not matched above, including any unknown value, is drawn by
				// DrawNoticesAndCustomers.
				DrawNoticesAndCustomers(g);
			}
		}
	}
}
