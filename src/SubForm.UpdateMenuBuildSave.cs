/*
 * Runs the update step for three kinds of SubForm: menus that push sub-forms, the build grid that
 * switches the game into build or destruct mode, and the slot dialog that saves, loads or deletes.
 * A menu choice from FrameMenu either pushes a new form or replaces the current form. The slot
 * dialog is a small state machine over saveState_, list1_ and dialog_. Pop is called before each
 * notice dialog is pushed, so the notice takes the dialog's place.
 */
using main;
using data;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Indexed like AppData.SLOTS: saving offers only the first two, while loading and deleting
		/// consider all four.
		/// </summary>
		static string[] SLOT_NAMES = new string[] { "ｾｰﾌﾞ1", "ｾｰﾌﾞ2", "ｵｰﾄ1", "ｵｰﾄ2" };

		/// <summary>
		/// A null from FrameMenu means nothing was chosen this frame. On the main menu, the save
		/// soft key opens the slot dialog before any menu choice is read.
		/// </summary>
		private bool UpdateMenu()
		{
			if (type_ == TYPE_MAIN_MENU && apdat_.IsPushSoftLabel(AppData.SOFT_SAVE))
				return Push(new SubForm(TYPE_SAVE));
			int[] item = FrameMenu();
			if (item == null)
				return true;
			int m = item[0];
			// The info and system submenus open 81 px to the right at the same y, and they receive
			// the current selection.
			if (m == MENU_INFO)
				return Push(MakeSubMenu(TYPE_INFO_MENU, x_ + 81, y_, select_));
			if (m == MENU_SYSTEM)
				return Push(MakeSubMenu(TYPE_SYSTEM_MENU, x_ + 81, y_, select_));
			if (m == MENU_RANKING)
				return Push(new RankForm());
			if (m == MENU_TITLE)
			{
				// The title and the game replace the current form instead of being pushed on top
				// of it.
				formMan_.ChangeCurrentForm(new TitleForm());
				return true;
			}
			if (m == MENU_NEWGAME)
			{
				apdat_.NewGame();
				formMan_.ChangeCurrentForm(apdat_.frmGame_);
				return true;
			}
			// Continue and delete reuse the slot dialog with arg1_ set to the menu id; the plain
			// save entry below leaves arg1_ at 0.
			if (m == MENU_CONTINUE || m == MENU_DELETE)
				return Push(new SubForm(TYPE_SAVE) { arg1_ = m });
			// Each remaining menu id maps to the form type to push. An id not in this table does
			// nothing, and the menu stays.
			int[][] opens = new int[][] {
				new int[] { MENU_BUILD, TYPE_BUILD }, new int[] { MENU_CUSTOMER, TYPE_CUSTOMER_LIST },
				new int[] { MENU_PURCHASE, TYPE_PURCHASE }, new int[] { MENU_INVEST, TYPE_INVEST_LIST },
				new int[] { MENU_FACILITY_LIST, TYPE_FACILITY_GROUP_LIST }, new int[] { MENU_HOTEL_INFO, TYPE_HOTEL_INFO },
				new int[] { MENU_DICTIONARY, TYPE_DICTIONARY }, new int[] { MENU_GUIDEBOOK, TYPE_GUIDEBOOK_LIST },
				new int[] { MENU_SAVE, TYPE_SAVE }, new int[] { MENU_CONFIG, TYPE_CONFIG }, new int[] { MENU_TUTORIAL, TYPE_MANUAL },
			};
			foreach (int[] o in opens)
			{
				if (o[0] == m)
					return Push(new SubForm(o[1]));
			}
			return true;
		}

		private void ChangeBuildCategory(int d)
		{
			// Wraps both ways: -1 from category 0 gives the last category, and +1 from the last
			// gives 0. Scroll and selection reset because the new list may be shorter.
			buildCategory_ = (buildCategory_ + d + BCATEGORY_END) % BCATEGORY_END;
			scrollValue_ = 0;
			select_ = 0;
		}

		/// <summary>
		/// The build grid holds two entries a row, three rows shown. Left of the first column and
		/// right of the last entry turn the tab.
		/// </summary>
		private bool UpdateBuild()
		{
			int n = buildList_[buildCategory_].Length;
			if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_LEFT))
			{
				// Even indices are the left column, so pressing left there turns the tab back;
				// otherwise the selection moves one left.
				if (select_ % 2 == 1)
					select_--;
				else
					ChangeBuildCategory(-1);
			}
			else if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_RIGHT))
			{
				// Right moves only if the right neighbour exists. With n = 5, index 4 has none, so
				// right turns the tab.
				if (select_ % 2 == 0 && select_ + 1 < n)
					select_++;
				else
					ChangeBuildCategory(1);
			}
			else if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_UP) && select_ >= 2)
				select_ -= 2;
			else if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_DOWN) && select_ + 2 < n)
				select_ += 2;
			int[][] list = buildList_[buildCategory_];
			// Rows are the entry count halved and rounded up (5 entries give 3 rows), and three
			// rows are visible at a time.
			ScrollUpdate((list.Length + 1) / 2, 3, select_ / 2);
			// An empty category gives no datum. A datum starting with -1 has no model and stands
			// for the destruct entry.
			int[] datum = select_ < list.Length ? list[select_] : null;
			ChipModel m = datum != null && datum[0] != -1 ? apdat_.chipModels_[datum[1]] : null;
			// Viewing a model clears its new mark.
			if (m != null)
				m.new_ = false;
			// Only FLAG_SELECT models get the detail label on the left soft key. The label is
			// reset only when it differs from the current one.
			string left = AppData.softLabels_[m != null && m.Check(ChipModel.FLAG_SELECT) ? AppData.SOFT_SYOUSAI : configData_[type_][0]];
			if (softLeft_ != left)
				SetSoftLabel(left, AppData.softLabels_[configData_[type_][1]], null, null);
			// On confirm, the destruct entry enters destruct mode. A model enters build mode
			// unless it is unique and none are held, in which case the grid stays.
			if (datum != null && canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT))
			{
				if (m == null)
					apdat_.frmGame_.DestructMode();
				else if (m.Check(ChipModel.FLAG_UNIQUE) && apdat_.haveChipModels_[datum[1]] <= 0)
					return true;
				else
					apdat_.frmGame_.BuildMode(datum[1]);
				// Closes this and the menus under it, back to the game.
				formMan_.ChangeCurrentForm(apdat_.frmGame_);
				return true;
			}
			if (m != null && apdat_.IsPushSoftLabel(AppData.SOFT_SYOUSAI))
				return Push(new SubForm(TYPE_BUILD_INFO) { chipModel_ = m });
			if (apdat_.IsPushSoftLabel(AppData.SOFT_MODORU))
				return Pop();
			return true;
		}

		/// <summary>
		/// Reads the date from slotKeys[1], a string from slotKeys[2] and the money from
		/// slotKeys[3].
		/// </summary>
		string SlotText(int slot)
		{
			int[] slotKeys = AppData.SLOTS[slot];
			// A date of -1 marks an empty slot. For example, date 10203 shows year 2, month 3,
			// week 4.
			int date = apdat_.sysSave_.ints[slotKeys[1]];
			if (date == -1)
				return SLOT_NAMES[slot] + "  " + LT("データなし");
			// The date is year * 10000 + month * 100 + week, each from zero.
			return SLOT_NAMES[slot] + "  " + apdat_.sysSave_.strs[slotKeys[2]] + "\n"
				+ LT("<0>年<1>月<2>週", (date / 10000 + 1) + "\t" + (date / 100 % 100 + 1) + "\t" + (date % 100 + 1))
				+ "  " + YEN("円", long.Parse(apdat_.sysSave_.strs[slotKeys[3]]));
		}

		/// <summary>
		/// The slot dialog. arg1_ 0 saves the game in SAVE1/SAVE2; MENU_CONTINUE loads and
		/// MENU_DELETE deletes one of the filled slots. saveState_ 0 builds the slot buttons, 2
		/// shows them (the draw shows buttons only then), 1 does the work after one frame showing
		/// the busy text.
		/// </summary>
		private bool UpdateSave()
		{
			// Built once per dialog. Saving lists slots 0 and 1; continue and delete list only
			// filled slots out of all four.
			if (saveState_ == 0)
			{
				java.util.Vector v = new java.util.Vector();
				for (int i = 0; i < (arg1_ == 0 ? 2 : 4); i++)
				{
					if (arg1_ == 0 || apdat_.sysSave_.ints[AppData.SLOTS[i][1]] != -1)
						v.AddElement(new java.lang.JInteger(i));
				}
				list1_ = apdat_.IntegerVectorToIntAry(v);
				if (list1_.Length == 0)
				{
					Pop();
					return Push(MakeDialog("データがありません"));
				}
				selectButtons_ = new string[list1_.Length];
				for (int i = 0; i < list1_.Length; i++)
					selectButtons_[i] = SLOT_NAMES[list1_[i]];
				select_ = 0;
				saveState_ = 2;
			}
			// dialog_ is set only when the delete confirmation is pushed. Its result is read once
			// and then cleared, and only OK deletes the selected slot.
			if (dialog_ != null)
			{
				bool ok = dialog_.result_ == RESULT_OK;
				dialog_ = null;
				if (ok)
				{
					apdat_.DeleteGame(list1_[select_]);
					Pop();
					return Push(MakeDialog("削除しました"));
				}
			}
			// list1_ is non-empty here, because the empty case has already returned.
			int slot = list1_[select_];
			// State 1 runs one frame after confirm, so the busy text has been drawn before the
			// save or load runs. Delete never reaches this state.
			if (saveState_ == 1)
			{
				if (arg1_ == MENU_CONTINUE)
				{
					// A successful load goes straight to the game; a failure replaces the dialog
					// with an error notice.
					if (apdat_.LoadGame(slot))
					{
						formMan_.ChangeCurrentForm(apdat_.frmGame_);
						return true;
					}
					Pop();
					return Push(MakeDialog("ロードに失敗しました"));
				}
				apdat_.SaveGame(slot);
				Pop();
				return Push(MakeDialog("セーブしました"));
			}
			// On a confirmed slot, delete first asks yes/no, while load and save set the busy text
			// and move to state 1.
			if (ButtonKeys())
			{
				if (arg1_ == MENU_DELETE)
					return Push(dialog_ = MakeDialog(LT("<0>を削除します", SLOT_NAMES[list1_[select_]]), BUTTONSTR_HAI_IIE, 1));
				text_ = arg1_ == MENU_CONTINUE ? "ロード中" : "ゲームセーブ中";
				saveState_ = 1;
				return true;
			}
			// Otherwise the text area shows the selected slot's details.
			text_ = SlotText(list1_[select_]);
			if (apdat_.IsPushSoftLabel(AppData.SOFT_MODORU))
				return Pop();
			return true;
		}
	}
}
