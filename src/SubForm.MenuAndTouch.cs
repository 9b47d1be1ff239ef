/*
 * Builds, draws and drives the in-form menus, scroll bars, meters and touch input of a SubForm.
 * AddMenu appends {menuId, state} pairs to menus_. Each frame, FrameMenu grows the opening
 * animation, handles keys and returns the chosen pair; DrawMenu draws the box at that animation
 * size. DrawMenu and DrawScroll register touch regions whose values carry a category in their high
 * 16 bits. GetTouchValue and SetTouchValue use that category to reach select_, scrollValue_ or
 * buildCategory_. This lets touch input and key input edit the same cursor and scroll state.
 */
using surface;

using form;


using main;

using java.lang;

using kairo.common.cfg;


using kairo.unity.form;

using kairo.unity.io;

using kairo.unity.math;

using kairo.unity.surface;

using kairo.unity.ui;

using kairo.unity.util;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// The CTRLKEY_UP key moves the cursor back one and CTRLKEY_DOWN forward one, both wrapping. Adding
		/// num before the modulo keeps the result non-negative, because C# % keeps the sign of the
		/// left operand: num 5, select 0 gives (0 - 1 + 5) % 5 = 4.
		/// </summary>
		private void ScrollControl(int num, int showMax)
		{
			// Stops an empty list from reaching the modulo, which would divide by zero.
			if (num <= 0)
			{
				return;
			}
			if (canvas_.CheckKeyRepeat(main.AppData.CTRLKEY_UP))
			{
				select_ = (select_ - 1 + num) % num;
			}
			else if (canvas_.CheckKeyRepeat(main.AppData.CTRLKEY_DOWN))
			{
				select_ = (select_ + 1) % num;
			}
			ScrollUpdate(num, showMax);
		}

		public void ScrollUpdate(int num, int showMax)
		{
			ScrollUpdate(num, showMax, select_);
		}

		/// <summary>
		/// Moves the window of showMax rows that starts at scrollValue_ just far enough to contain
		/// value. It then pulls the window back so it does not run past num entries, stopping at
		/// zero.
		/// </summary>
		public void ScrollUpdate(int num, int showMax, int value)
		{
			if (num <= 0)
			{
				return;
			}
			if (value >= scrollValue_ + showMax)
			{
				// Aligns value with the last visible row: showMax 5, scrollValue_ 0, value 7 gives
				// 7 - 4 = 3, so rows 3 to 7 show.
				scrollValue_ = (value - (showMax - 1));
			}
			if (value < scrollValue_)
			{
				scrollValue_ = value;
			}
			// The window may end exactly at num. With num 4, showMax 5 and scrollValue_ 2, the
			// loop lowers it to 0, where it stops even though 0 + 5 still exceeds 4.
			while (scrollValue_ > 0 && num < (scrollValue_ + showMax))
			{
				scrollValue_--;
			}
		}

		private void DrawScroll(Graphics g, int[] wnd, int num, int showMax, int expand, int selectValueType)
		{
			// The bar is 3 pixels wide, 2 pixels right of the box, and as tall as the box interior
			// plus expand. Value 262144 makes GetTouchValue and SetTouchValue read and write
			// scrollValue_ for it. num, showMax and selectValueType go along as the touch option.
			GameView.AddTouch(g, 12, wnd[MyFormBase.WNDRET_BOX_RIGHT] + 2, wnd[MyFormBase.WNDRET_BOX_TOP] + 1, 3, wnd[MyFormBase.WNDRET_BOX_BOTTOM] - wnd[MyFormBase.WNDRET_BOX_TOP] - 2 + expand, 262144, TouchOption.Create(new int[]
			{
				num,
				showMax,
				selectValueType
			}));
		}

		/// <summary>
		/// Each call copies the array into one that is a single slot longer, so entries appear in
		/// call order. Duplicate ids are not filtered.
		/// </summary>
		private void AddMenu(int menuId, int state)
		{
			if (menus_ == null)
			{
				menus_ = new int[0][];
			}
			int[][] grown = new int[menus_.Length + 1][];
			if (menus_.Length > 0)
			{
				JSystem.Arraycopy(menus_, 0, grown, 0, menus_.Length);
			}
			grown[grown.Length - 1] = new int[]
			{
				menuId,
				state
			};
			menus_ = grown;
		}

		/// <summary>
		/// type indexes WIDTHS, so it must be 0, 1 or 2. It also picks the pair of background
		/// frames: type*2 when unselected, type*2+1 when selected, e.g. type 1 selected uses frame
		/// 3.
		/// </summary>
		private void DrawMenu(Graphics g, int type)
		{
			int FRAMES = 3;
			int ROW_H = 25;
			int boxH = ROW_H * menus_.Length + 3;
			int[] WIDTHS = new int[]
			{
				82,
				75,
				42
			};
			int boxW = WIDTHS[type];
			int boxX = 0;
			int boxY = 0;
			// Shifts the box left so its right edge meets the screen edge. With origin x 200,
			// width 82 and game width 240, boxX = 240 - 82 - 200 = -42.
			if (g.GetOriginX() + boxW > view_.GetGameWidth())
			{
				boxX = view_.GetGameWidth() - boxW - g.GetOriginX();
			}
			if (g.GetOriginY() + boxH > view_.GetGameHeight())
			{
				boxY = view_.GetGameHeight() - boxH - g.GetOriginY();
			}
			g.SetColor(Graphics.GetColorOfRGB(51, 25, 18));
			// During the opening animation frame_ runs from 1 to 3, so the frame is drawn at one
			// third, two thirds, then full size. frame_ 1 on width 82 gives 27.
			g.DrawRect(boxX, boxY, boxW * frame_ / FRAMES, boxH * frame_ / FRAMES);
			g.SetColor(Graphics.GetColorOfRGB(108, 57, 46));
			g.DrawRect(boxX, boxY, (boxW - 1) * frame_ / FRAMES, (boxH - 1) * frame_ / FRAMES);
			g.SetColor(Graphics.GetColorOfRGB(90, 43, 32));
			g.DrawRect(boxX, boxY, (boxW - 1) * frame_ / FRAMES, 0);
			for (int i = 0; i < menus_.Length; i++)
			{
				int[] menu = menus_[i];
				// Zoom is in thousandths, matching the frame outline: 333, 666, then 1000.
				int zoom = 1000 * frame_ / FRAMES;
				int sebFrame = type * 2;
				if (i == select_)
				{
					sebFrame++;
				}
				apdat_.DrawSeb(g, boxX + 1, boxY + 1 + ROW_H * i, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_MENU], apdat_.resCom_.img, sebFrame, zoom, zoom);
				int textX = boxX + 10;
				if (type == 0)
				{
					textX += 10;
				}
				int rowY = boxY + 5 + ROW_H * i;
				int labelX = 0;
				int labelY = rowY + 3;
				if (type_ == TYPE_MAIN_MENU)
				{
					// Menu ids other than the six listed keep icon 0.
					int icon = 0;
					int iconMenuId = menu[0];
					if (iconMenuId == MENU_BUILD)
					{
						icon = main.AppData.ICON_BUILD;
					}
					if (iconMenuId == MENU_CUSTOMER)
					{
						icon = main.AppData.ICON_CUSTOMER;
					}
					if (iconMenuId == MENU_PURCHASE)
					{
						icon = main.AppData.ICON_PURCHASE;
					}
					if (iconMenuId == MENU_INVEST)
					{
						icon = main.AppData.ICON_INVEST;
					}
					if (iconMenuId == MENU_INFO)
					{
						icon = main.AppData.ICON_INFO;
					}
					if (iconMenuId == MENU_SYSTEM)
					{
						icon = main.AppData.ICON_SYSTEM;
					}
					apdat_.DrawSebScale(g, textX - 16, rowY - ((i == select_) ? 1 : 0), apdat_.resCom_.seb[main.AppData.RESCOM_SEB_ICON], icon, 19, 19);
					labelX = boxX + boxW / 2 + 9;
					// Value 131072 | i lets a touch on row i set select_ through SetTouchValue.
					GameView.AddTouch(g, 8, boxX, boxY + ROW_H * i, boxW, ROW_H, 131072 | i);
				}
				else
				{
					if (type_ == TYPE_SAVE_MENU)
					{
						labelX = textX - 4;
					}
					else if (type_ == TYPE_SORT_MENU)
					{
						labelX = textX - 6;
					}
					else
					{
						labelX = textX;
					}
					GameView.AddTouch(g, 9, boxX, boxY + ROW_H * i, boxW, ROW_H, 131072 | i);
				}
				if (i == select_)
				{
					labelY--;
				}
				if (menu[1] == MENUSTATE_DISABLE)
				{
					g.SetColor(Graphics.GetColorOfRGB(104, 120, 131));
				}
				else
				{
					g.SetColor(Graphics.GetColorOfRGB(2, 10, 28));
				}
				if (type_ == TYPE_MAIN_MENU)
				{
					g.DrawString(MENU_STR[menu[0]], labelX, labelY, Graphics.TEXTALIGN_CENTER);
				}
				else
				{
					g.DrawString(MENU_STR[menu[0]], labelX, labelY);
				}
				int menuId = menu[0];
				// The "new" marker shows if any entry is new. Each loop breaks as soon as isNew
				// turns true, so a later entry cannot clear it.
				bool isNew = false;
				if (menuId == MENU_BUILD)
				{
					for (int j = 0; j < apdat_.chipModels_.Length; j++)
					{
						if (isNew)
						{
							break;
						}
						if (apdat_.chipModels_[j] != null)
						{
							isNew = apdat_.chipModels_[j].new_;
						}
					}
				}
				if (menuId == MENU_CUSTOMER)
				{
					for (int k = 0; k < apdat_.characters_.Length; k++)
					{
						if (isNew)
						{
							break;
						}
						if (apdat_.characters_[k] != null && apdat_.characters_[k].CheckNormalCustomer())
						{
							isNew = apdat_.characters_[k].new_;
						}
					}
				}
				if (menuId == MENU_PURCHASE)
				{
					for (int l = 0; l < apdat_.itemData_.Length; l++)
					{
						if (isNew)
						{
							break;
						}
						if (apdat_.itemData_[l] != null)
						{
							isNew = (apdat_.itemData_[l].new_ && apdat_.itemData_[l].saleNum_ > 0);
						}
					}
				}
				if (menuId == MENU_INVEST)
				{
					for (int m = 0; m < apdat_.investData_.Length; m++)
					{
						if (isNew)
						{
							break;
						}
						if (apdat_.investData_[m] != null)
						{
							isNew = apdat_.investData_[m].new_;
						}
					}
				}
				// The info entry reports new content from both combination data and the guide
				// book. The guide book only counts once its flag is set in the saved flags.
				if (menuId == MENU_INFO || menuId == MENU_DICTIONARY)
				{
					for (int n = 0; n < apdat_.combinationData_.Length; n++)
					{
						if (isNew)
						{
							break;
						}
						if (apdat_.combinationData_[n] != null)
						{
							isNew = apdat_.combinationData_[n].new_;
						}
					}
				}
				if (menuId == MENU_INFO || menuId == MENU_GUIDEBOOK)
				{
					if (BitUtil.Check(apdat_.save_.ints[main.AppData.SAVEI_FLAG], main.AppData.FLAG_GUIDEBOOK))
					{
						for (int j = 0; j < apdat_.guideBookData_.Length; j++)
						{
							if (isNew)
							{
								break;
							}
							if (apdat_.guideBookData_[j] != null)
							{
								isNew = apdat_.guideBookData_[j].new_;
							}
						}
					}
				}
				if (isNew)
				{
					apdat_.resCom_.DrawSeb(g, textX - 18, rowY - 1, main.AppData.RESCOM_SEB_NEW);
				}
				// The pointer is drawn only while this form is on top. It sits right of the box
				// when boxX is under 120 and on the left otherwise.
				if (i == select_ && apdat_.IsTopForm(this))
				{
					int fingerShift = 0;
					if (type == 2)
					{
						fingerShift = 3;
					}
					if (boxX < 120)
					{
						apdat_.resCom_.seb[main.AppData.RESCOM_SEB_FINGER_L].Draw(g, boxX + 1 + boxW + 1 + fingerShift, boxY + 5 + ROW_H * i + 8, apdat_.resCom_.img, -1);
					}
					else
					{
						apdat_.resCom_.seb[main.AppData.RESCOM_SEB_FINGER_R].Draw(g, boxX - 2, boxY + 5 + ROW_H * i + 8, apdat_.resCom_.img, -1);
					}
				}
			}
		}

		private int[] FrameMenu()
		{
			return FrameMenu(-1);
		}

		/// <summary>
		/// Call once per frame. It returns the selected {menuId, state} pair on confirm and null
		/// otherwise. Left and right act as back and confirm only for the main, system and info
		/// menus. Going back stores backResult in result_ and pops the form. Up and down are both
		/// tested in the same frame, so pressing both leaves the cursor where it was.
		/// </summary>
		private int[] FrameMenu(int backResult)
		{
			int FRAMES = 3;
			frame_++;
			if (frame_ > FRAMES)
			{
				frame_ = FRAMES;
			}
			formMan_.DrawAllForms();
			if (canvas_.CheckKeyRepeat(main.AppData.CTRLKEY_UP))
			{
				select_ = (select_ + menus_.Length - 1) % menus_.Length;
			}
			if (canvas_.CheckKeyRepeat(main.AppData.CTRLKEY_DOWN))
			{
				select_ = (select_ + 1) % menus_.Length;
			}
			if (canvas_.CheckKeyPulse(main.AppData.CTRLKEY_INPUT) || ((type_ == TYPE_MAIN_MENU || type_ == TYPE_SYSTEM_MENU || type_ == TYPE_INFO_MENU) && canvas_.CheckKeyPulse(main.AppData.CTRLKEY_RIGHT)))
			{
				// Forces the full-size box and redraws, so the menu is not left half-grown when a
				// selection returns.
				frame_ = FRAMES;
				formMan_.DrawAllForms();
				return menus_[select_];
			}
			if (apdat_.IsPushSoftLabel(main.AppData.SOFT_MODORU) || ((type_ == TYPE_MAIN_MENU || type_ == TYPE_SYSTEM_MENU || type_ == TYPE_INFO_MENU) && canvas_.CheckKeyPulse(main.AppData.CTRLKEY_LEFT)))
			{
				result_ = backResult;
				base.Pop();
			}
			else if (apdat_.IsPushSoftLabel(main.AppData.SOFT_SITE))
			{
				Canvas.OpenBrowser(Config.URL_SITE);
			}
			return null;
		}

		/// <summary>
		/// Loads the event's resources only if its slot is empty. Any other loaded slot is disposed
		/// first, so at most one event's resources stay loaded. Event ids other than the three
		/// checked keep the previous jingle_.
		/// </summary>
		private void SetEvent(int index)
		{
			int eventId = eventIds_[index];
			if (this.resEvents_[eventId] == null)
			{
				for (int i = 0; i < this.resEvents_.Length; i++)
				{
					if (this.resEvents_[i] != null)
					{
						this.resEvents_[i].Dispose();
					}
					this.resEvents_[i] = null;
				}
				this.resEvents_[eventId] = new ResourceManager("img" + eventId + ".inf", "seb" + eventId + ".inf", null, null, null, null, null);
				this.resEvents_[eventId].Load(RecordStore.ReadRecord(main.AppData.RS_RESOURCE, main.AppData.RES_EVENT), 3);
				frame_ = 0;
				if (eventAnim_ != null)
				{
					for (int j = 0; j < eventAnim_.Length; j++)
					{
						eventAnim_[j] = 0;
					}
				}
				if (eventId == EVENT_HAPPY)
				{
					jingle_ = main.AppData.RESSOUND_SND_HAPPY;
				}
				if (eventId == EVENT_UNHAPPY)
				{
					jingle_ = main.AppData.RESSOUND_SND_SAD;
				}
				if (eventId == EVENT_SPECIAL)
				{
					jingle_ = main.AppData.RESSOUND_SND_HAPPY;
				}
			}
		}

		/// <summary>
		/// right is the right edge of the number, and the box allows 6 pixels per digit plus 2. In
		/// input mode the highlighted cell is the inputFig_-th digit counted from the right. Arrow
		/// frames 0 to 3 are placed left, right, above and below that cell.
		/// </summary>
		public void DrawInputValue(Graphics g, int right, int top, int value, bool inputMode, bool active, int color, int fig)
		{
			g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
			int boxW = 6 * fig + 2;
			if (active)
			{
				if (!inputMode)
				{
					g.FillRect(right - boxW - 1, top - 1, boxW + 2, 14);
				}
				else
				{
					g.SetColor(Graphics.GetColorOfRGB(255, 157, 187));
					g.FillRect(right - 6 - inputFig_ * 6 - 1, top, 6, 12);
					if (apdat_.IsTopForm(this))
					{
						apdat_.resCom_.seb[main.AppData.RESCOM_SEB_MINI_ARW].DrawFrame(g, right - (boxW + 10) + 5, top + 4 - 1, apdat_.resCom_.img, 0, -1);
						apdat_.resCom_.seb[main.AppData.RESCOM_SEB_MINI_ARW].DrawFrame(g, right + 1, top + 4 - 1, apdat_.resCom_.img, 1, -1);
						apdat_.resCom_.seb[main.AppData.RESCOM_SEB_MINI_ARW].DrawFrame(g, right - 7 - inputFig_ * 6, top - 4 - 1, apdat_.resCom_.img, 2, -1);
						apdat_.resCom_.seb[main.AppData.RESCOM_SEB_MINI_ARW].DrawFrame(g, right - 7 - inputFig_ * 6, top + 12 + 3 - 1, apdat_.resCom_.img, 3, -1);
					}
				}
			}
			g.SetColor(color);
			g.DrawString(JString.ValueOf(value), right, top, Graphics.TEXTALIGN_RIGHT);
		}

		public bool IsMenu()
		{
			return type_ == TYPE_MAIN_MENU || type_ == TYPE_SYSTEM_MENU || type_ == TYPE_SAVE_MENU || type_ == TYPE_INFO_MENU || type_ == TYPE_SORT_MENU;
		}

		public int[] DrawCommand(Graphics g, string str, int x, int y, bool active, bool cursor)
		{
			return DrawCommand(g, str, x, y, 0, active, 1, cursor);
		}

		public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, bool cursor)
		{
			return DrawCommand(g, str, x, y, anchor, active, 1, cursor);
		}

		public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor)
		{
			return apdat_.DrawCommand(g, str, x, y, anchor, active, margin, cursor, this, loopCounter_);
		}

		private void DrawMeter(Graphics g, int x, int y, int value, int max)
		{
			DrawMeter(g, x, y, value, max, 40, false);
		}

		private void DrawMeter(Graphics g, int x, int y, int value, int max, int scaleNum)
		{
			DrawMeter(g, x, y, value, max, scaleNum, false);
		}

		/// <summary>
		/// Draws scaleNum 1-pixel bars, 2 pixels apart, each standing for step = max / scaleNum of
		/// the value. Each bar is filled by rest*4/step, capped at 4. For max 400, scaleNum 40,
		/// value 25, step is 10: bars 0 and 1 are full, bar 2 fills 2, and the rest stay empty. rev
		/// fills from the right end instead.
		/// </summary>
		private void DrawMeter(Graphics g, int x, int y, int value, int max, int scaleNum, bool rev)
		{
			value = main.AppData.Clamp(value, 0, max);
			// These offsets cancel the +28 and +2 below, so the frame's corner lands on the given
			// x and y.
			x -= 28;
			y -= 2;
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.FillRect(x + 28, y + 2, scaleNum * 2 + 3, 8);
			g.SetColor(Graphics.GetColorOfRGB(64, 64, 64));
			g.FillRect(x + 29, y + 3, scaleNum * 2 + 1, 6);
			int step = max / scaleNum;
			int rest = value;
			int barX = x + 30;
			if (rev)
			{
				barX += (scaleNum - 1) * 2;
			}
			for (int i = 0; i < scaleNum; i++)
			{
				int BAR_H = 4;
				g.SetColor(Graphics.GetColorOfRGB(32, 32, 32));
				g.FillRect(barX, y + 4, 1, BAR_H);
				int fillH = main.AppData.ClampMax(rest * BAR_H / step, BAR_H);
				if (fillH > 0)
				{
					g.SetColor(Graphics.GetColorOfRGB(64, 255, 128));
					g.FillRect(barX, y + 4 + BAR_H - fillH, 1, fillH);
				}
				rest -= step;
				if (rev)
				{
					barX -= 2;
				}
				else
				{
					barX += 2;
				}
			}
		}

		/// <summary>
		/// Masking keeps the high 16 bits, which name the target: 131072 is the menu row, 262144
		/// the scroll offset, 327680 the build tab. Any other category goes to the base class.
		/// </summary>
		public override int GetTouchValue(int type, int index)
		{
			type &= -65536;
			if (type == 131072)
			{
				return select_;
			}
			if (type == 262144)
			{
				return scrollValue_;
			}
			if (type != 327680)
			{
				return base.GetTouchValue(type, index);
			}
			return buildCategory_;
		}

		public override void SetTouchValue(int type, int value)
		{
			type &= -65536;
			if (type == 131072)
			{
				select_ = value;
				return;
			}
			if (type == 262144)
			{
				scrollValue_ = value;
				return;
			}
			if (type != 327680)
			{
				base.SetTouchValue(type, value);
				return;
			}
			buildCategory_ = value;
		}

		public override bool OnTouchEvent(TouchEvent e)
		{
			TouchComponent component = e.component;
			if (component.id == 24 && e.type == 5 && GetNotes() != null)
			{
				view_.notesEffect_ = JSystem.CurrentTimeMillis();
				canvas_.KeyDown(2048, true);
			}
			// On the build screen, touching a tab (id 3, category 327680, tab index in the low 16
			// bits) on event 1 or 2 steps by the distance to that tab. An arrow button (id 18) on
			// event 5 steps by one and adds a sliding effect. result is false when either control
			// handled the touch.
			if (type_ == TYPE_BUILD)
			{
				bool result = true;
				int step = 0;
				switch (component.id)
				{
				case 3:
				{
					if ((component.value & -65536) != 327680)
					{
						break;
					}
					if (e.type == 1 || e.type == 2)
					{
						step = (component.value & 65535) - buildCategory_;
					}
					result = false;
					break;
				}
				case 18:
				{
					if (e.type == 5)
					{
						TouchEffect touchEffect = view_.AddEffect(TouchEffect.ID_BUTTON, component.paintX, component.paintY, (component.value == GameView.KEYID_LEFT) ? GameView.TEX_LEFT_ARW_L : GameView.TEX_RIGHT_ARW_L, component);
						if (component.value == GameView.KEYID_LEFT)
						{
							touchEffect.vx_ = -10f;
							step = -1;
						}
						else
						{
							touchEffect.vx_ = 10f;
							step = 1;
						}
						result = false;
					}
					break;
				}
				}
				if (step != 0)
				{
					int prevCategory = buildCategory_;
					// Adding BCATEGORY_END keeps a -1 step non-negative. scrollMaximum_ counts two
					// items per row, so 5 items give (5 + 1) / 2 - 1 = 2.
					buildCategory_ = (buildCategory_ + step + BCATEGORY_END) % BCATEGORY_END;
					scrollMaximum_ = (buildList_[buildCategory_].Length + 1) / 2 - 1;
					scrollValue_ = 0;
					select_ = 0;
					if (prevCategory != buildCategory_)
					{
						// The first soft label becomes the details label only when the new
						// category's first entry is real and its chip model has the select flag.
						if (select_ < buildList_[buildCategory_].Length && buildList_[buildCategory_][select_][0] != -1 && apdat_.chipModels_[buildList_[buildCategory_][select_][1]].Check(data.ChipModel.FLAG_SELECT))
						{
							SetSoftLabel(main.AppData.softLabels_[main.AppData.SOFT_SYOUSAI], main.AppData.softLabels_[SubForm.configData_[type_][1]], null, null);
						}
						else
						{
							SetSoftLabel(main.AppData.softLabels_[SubForm.configData_[type_][0]], main.AppData.softLabels_[SubForm.configData_[type_][1]], null, null);
						}
					}
					// Plays the tab effect on the newly selected tab if it is on screen.
					TouchComponent tab = view_.GetComponent(3, 327680 | buildCategory_);
					if (tab != null)
					{
						view_.AddEffect(TouchEffect.ID_BUILDTAB, tab.paintX, tab.paintY, -1, tab);
					}
				}
				return result;
			}
			return true;
		}

		/// <summary>
		/// The parent and row index link the submenu to the row it opened from; UpdateMenuLayout
		/// uses them.
		/// </summary>
		public SubForm MakeSubMenu(int type, int x, int y, int menuIndex)
		{
			return new SubForm(type, x, y)
			{
				submenuParent_ = this,
				submenuIndex_ = menuIndex
			};
		}

		/// <summary>
		/// Chooses the medium row height when the menu would run below the usable height, and the
		/// large height otherwise. A submenu is then aligned to its parent's row, with rows
		/// overlapping by one pixel.
		/// </summary>
		public void UpdateMenuLayout()
		{
			int availableH = view_.GetGameHeight();
			if (pad_.GetMode() == GamePad.MODE_OVERLAP)
			{
				// Subtracts the overlapping pad's height in game units plus a 10-pixel margin. The
				// 0.01 offsets float error before truncation: with both scale ratios 1, 54.01
				// becomes 54.
				availableH -= (int)(44f * pad_.GetScaleRatio() / view_.GetScaleRatio() + 10f + 0.01f);
			}
			int menuBottom = y_ + menus_.Length * SubForm.MENUHEIGHT_L;
			if (submenuParent_ != null)
			{
				menuBottom = submenuParent_.y_ + submenuParent_.menus_.Length * (SubForm.MENUHEIGHT_L - 1);
			}
			if (availableH < menuBottom)
			{
				menuHeight_ = SubForm.MENUHEIGHT_M;
			}
			else
			{
				menuHeight_ = SubForm.MENUHEIGHT_L;
			}
			if (submenuParent_ != null)
			{
				y_ = submenuParent_.y_ + submenuIndex_ * (menuHeight_ - 1);
			}
		}

		public object[] GetNotes()
		{
			object[] result = null;
			if (MyFormBase.Jp())
			{
				return result;
			}
			return result;
		}

		/// <summary>
		/// textAry_ holds the caption at index 0 and the body text at index 1.
		/// </summary>
		public static SubForm MakeNotes(string caption, string text)
		{
			return new SubForm(TYPE_NOTES)
			{
				textAry_ = new string[]
				{
					caption,
					text
				}
			};
		}
	}
}
