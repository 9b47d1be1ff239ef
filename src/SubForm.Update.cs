/*
 * Runs one frame of input for a sub form, branching on type_. It handles dialogs, talk chains,
 * event pages, news and manual pages, waits, the settings screen, the clear-point tally, the
 * ending and the building info screen, and it hands every other type to UpdateBuild, UpdateSave,
 * UpdateMenu or UpdateInfoForms. Each branch returns true to keep the form open, or returns what
 * Pop or Push gives to close it or stack another. Fields such as select_, page_, frame_ and
 * scrollValue_ carry state from one frame to the next.
 */
using System;
using java.lang;
using java.util;
using kairo.unity.form;
using main;
using data;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		public override bool Update()
		{
			// base.Update runs every frame before any type branch, including frames where the form
			// closes.
			base.Update();
			// The draw stays hidden until the form first comes to the top; touches that arrive in
			// the next 500 ms are dropped (SubForm.Draw.cs).
			if (untilActiveHide_ && Active())
			{
				untilActiveHide_ = false;
				touchInvalidTime_ = JSystem.CurrentTimeMillis();
			}
			loopCounter_++;
			if (type_ == TYPE_DIALOG || type_ == TYPE_NO_MYMENU)
			{
				if (ButtonKeys())
				{
					// Only the first button gives RESULT_OK. With two buttons and select_ at 1,
					// the result is 0.
					result_ = select_ == 0 ? RESULT_OK : 0;
					return Pop();
				}
				if (apdat_.IsPushSoftLabel(AppData.SOFT_MODORU))
				{
					result_ = 0;
					return Pop();
				}
				return true;
			}
			if (type_ == TYPE_TALK)
			{
				// Nothing moves forward without a fresh press of the input key.
				if (!canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT))
					return true;
				// One press does exactly one thing, in this order: it finishes the text still
				// being revealed, or it shows the next string, or it closes, or it chains to the
				// next talk.
				if (!textLay_.IsEnd())
					textLay_.Flush();
				else if (++textIdx_ < textAry_.Length)
					textLay_.SetText(textAry_[textIdx_]);
				else if (nextIndex_ == -1)
					return Pop();
				else
				{
					// The next talk continues in this form, so a delayed script waits for the end
					// of the whole chain.
					SubForm next = MakeTalkForm(nextIndex_, talkArg_);
					// The new form is never pushed. Only its text fields are copied into this one.
					humanCharaIndex_ = next.humanCharaIndex_;
					nextIndex_ = next.nextIndex_;
					textAry_ = next.textAry_;
					textIdx_ = 0;
					textLay_ = next.textLay_;
				}
				return true;
			}
			if (type_ == TYPE_EVENT || type_ == TYPE_NEW_BUILD || type_ == TYPE_NEW_CUSTOMER || type_ == TYPE_NEW_EFFICACY)
			{
				// The jingle plays on the first update only, because jingle_ is then set to -1.
				if (jingle_ != -1)
				{
					apdat_.PlayJingle(jingle_);
					jingle_ = -1;
				}
				if (!canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT))
					return true;
				// The first press shows the whole text (the draw reveals it until frame 17).
				if (frame_ < 17)
				{
					frame_ = 17;
					return true;
				}
				// The form closes when page_ moves past the last event id.
				if (++page_ >= eventIds_.Length)
					return Pop();
				SetEvent(page_);
				frame_ = 0;
				return true;
			}
			if (type_ == TYPE_NEWS)
			{
				// frame_ cycles from 0 to 19 as an animation counter.
				frame_ = (frame_ + 1) % 20;
				if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_LEFT) && page_ > 0)
					page_--;
				else if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_RIGHT) && page_ < pagesNum_ - 1)
					page_++;
				else if (canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT))
				{
					// A press on the last page closes the form. On any other page it turns the
					// page.
					if (page_ >= pagesNum_ - 1)
						return Pop();
					page_++;
				}
				if (apdat_.IsPushSoftLabel(AppData.SOFT_MODORU))
					return Pop();
				return true;
			}
			if (type_ == TYPE_MANUAL)
			{
				frame_ = (frame_ + 1) % 20;
				int n = apdat_.manualTexts_.Length;
				int before = page_;
				// Moving left wraps around. With 5 pages, page 0 goes to (0 - 1 + 5) % 5 = 4.
				if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_LEFT))
					page_ = (page_ - 1 + n) % n;
				else if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_RIGHT))
					page_ = (page_ + 1) % n;
				// The text is reset only when the page changes, and it is flushed so the new page
				// shows whole at once.
				if (before != page_)
				{
					textLay_.SetText(apdat_.manualTexts_[page_]);
					textLay_.Flush();
				}
				if (apdat_.IsPushSoftLabel(AppData.SOFT_MODORU))
					return Pop();
				return true;
			}
			if (type_ == TYPE_WAIT)
			{
				// wait_ drops once per frame. A start value of 10 closes the form on the tenth
				// update.
				if (--wait_ <= 0)
					return Pop();
				return true;
			}
			if (type_ == TYPE_CONFIG)
			{
				int n = CONFIG_NAMES.Length;
				// Outside the ja-JP and en-US languages, the currency row cannot be selected.
				bool noCurrency = kairo.unity.util.Language.GetLanguageCode() != "ja-JP" && kairo.unity.util.Language.GetLanguageCode() != "en-US";
				if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_UP))
				{
					// The do-while always moves at least once and steps over the currency row. For
					// example, with n = 5, the currency row at 2 and select_ at 3, pressing up
					// lands on 1.
					do select_ = (select_ - 1 + n) % n; while (noCurrency && select_ == CONFIG_CURRENCY);
				}
				else if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_DOWN))
				{
					do select_ = (select_ + 1) % n; while (noCurrency && select_ == CONFIG_CURRENCY);
				}
				else if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_LEFT))
					StepConfig(select_, -1);
				else if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_RIGHT))
					StepConfig(select_, 1);
				if (apdat_.IsPushSoftLabel(AppData.SOFT_MODORU))
				{
					// Settings are saved only when leaving by the back label.
					apdat_.SaveSystem();
					return Pop();
				}
				return true;
			}
			if (type_ == TYPE_CLEARPOINT)
			{
				bool input = canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT);
				// POINT_PAGE[page_] is the line index at which this page's count-up stops.
				if (select_ < POINT_PAGE[page_])
				{
					// Each line counts up by POINT_ADD a frame, then the next is revealed; a press
					// finishes the page.
					do
					{
						// Math.Min stops the count at its target. For example, 90 plus 20 against
						// a target of 100 gives 100, and the next line begins.
						edEffectPoints_[select_] = System.Math.Min(edEffectPoints_[select_] + POINT_ADD[select_], edPoints_[select_]);
						if (edEffectPoints_[select_] == edPoints_[select_])
							select_++;
					} while (input && select_ < POINT_PAGE[page_]);
					if (select_ == POINT_END)
					{
						// The total is capped at int.MaxValue before the cast so it cannot wrap
						// around to a negative number.
						int total = (int)System.Math.Min(edPoints_[POINT_TOTAL2], int.MaxValue);
						if (total > apdat_.sysSave_.ints[AppData.SYSSAVEI_HIGH_SCORE])
						{
							apdat_.sysSave_.ints[AppData.SYSSAVEI_HIGH_SCORE] = total;
							apdat_.SaveSystem();
						}
					}
					return true;
				}
				if (input)
				{
					if (page_ < POINT_PAGE.Length - 1)
					{
						page_++;
						return true;
					}
					// This form is popped first, then the ending form is pushed in its place.
					Pop();
					return Push(new SubForm(TYPE_ENDING));
				}
				if (apdat_.IsPushSoftLabel(AppData.SOFT_MODORU))
					return Pop();
				return true;
			}
			if (type_ == TYPE_ENDING)
			{
				if (canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT))
					formMan_.ChangeCurrentForm(new TitleForm());
				return true;
			}
			if (type_ == TYPE_BUILD_INFO)
				return UpdateBuildInfo();
			if (type_ == TYPE_BUILD)
				return UpdateBuild();
			if (type_ == TYPE_SAVE)
				return UpdateSave();
			// The sort menu is a menu too, but its input is handled in UpdateInfoForms.
			if (IsMenu() && type_ != TYPE_SORT_MENU)
				return UpdateMenu();
			return UpdateInfoForms();
		}

		/// <summary>
		/// Left/right move over the buttons the dialog draw lays out in a row; true on confirm.
		/// </summary>
		private bool ButtonKeys()
		{
			// select_ wraps around the buttons in both directions.
			int n = selectButtons_.Length;
			if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_LEFT))
				select_ = (select_ - 1 + n) % n;
			else if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_RIGHT))
				select_ = (select_ + 1) % n;
			return canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT);
		}

		/// <summary>
		/// Moves a setting one step as the config draw shows it: volumes 0..CONFIG_VALUE_MAX,
		/// the others over their shown choices (reversed ones stored swapped, orientation -1 for
		/// auto). SetTouchValue keeps the volume in range and refuses the locked 高速 choice.
		/// </summary>
		private void StepConfig(int i, int d)
		{
			int type = CONFIG_VALUES[i];
			int v = GetTouchValue(type);
			// A setting with no value names is a volume. Its raw value moves by d, and keeping it
			// in range is left to SetTouchValue.
			if (CONFIG_VALUE_NAMES[i].Length == 0)
			{
				SetTouchValue(type, v + d);
				return;
			}
			// The stored value is turned into a choice index. For example, a reversed setting
			// stored as 1 gives index 0, and orientation -1 gives index 0.
			int j = i == CONFIG_ORIENTATION ? (v == -1 ? 0 : 1) : CONFIG_VALUE_REVERSE[i] ? (v + 1) % 2 : v;
			// Choices stop at either end instead of wrapping.
			j = AppData.Clamp(j + d, 0, CONFIG_VALUE_NAMES[i].Length - 1);
			// Index 1 for orientation stores the current orientation from app_.
			if (i == CONFIG_ORIENTATION)
				v = j == 0 ? -1 : app_.GetOrientation();
			else
				v = CONFIG_VALUE_REVERSE[i] ? (j + 1) % 2 : j;
			SetTouchValue(type, v);
		}

		private void ScrollBy(int num, int showMax)
		{
			// max is never below 0. For example, 7 rows with 5 shown allow offsets from 0 to 2,
			// and 3 rows allow only 0.
			int max = System.Math.Max(0, num - showMax);
			if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_UP))
				scrollValue_ = AppData.Clamp(scrollValue_ - 1, 0, max);
			else if (canvas_.CheckKeyRepeat(AppData.CTRLKEY_DOWN))
				scrollValue_ = AppData.Clamp(scrollValue_ + 1, 0, max);
		}

		// The open text entry of a rename; the info screen waits for it, and an empty entry keeps the name.
		private kairo.unity.ui.InputDialog nameEntry_;

		private bool UpdateBuildInfo()
		{
			// While the text entry is open, nothing else on this screen runs. Once it is done, a
			// non-empty text renames the building.
			if (nameEntry_ != null)
			{
				if (!nameEntry_.IsDone())
					return true;
				game.Building b = mapchip_.GetBuilding(true);
				if (nameEntry_.GetText().Length > 0)
				{
					b.name_ = nameEntry_.GetText();
					b.isNameChange_ = true;
				}
				nameEntry_ = null;
			}
			// Page switching and item use are allowed only when the model has the visit flag.
			bool visit = chipModel_.Check(ChipModel.FLAG_VISIT);
			int len = buildInfoPages_.Length;
			int before = page_;
			if (visit && canvas_.CheckKeyRepeat(AppData.CTRLKEY_LEFT))
				page_ = (page_ - 1 + len) % len;
			else if (visit && canvas_.CheckKeyRepeat(AppData.CTRLKEY_RIGHT))
				page_ = (page_ + 1) % len;
			if (before != page_)
			{
				// Changing page resets both the selection and the scroll.
				select_ = 0;
				scrollValue_ = 0;
				if (buildInfoPages_[page_] == BUILDINFOPAGE_ITEM)
				{
					// The item page lists the items used on this model so far (items are used from the first page).
					Vector used = new Vector();
					for (int i = 0; i < chipModel_.itemUseNum_.Length; i++)
					{
						if (chipModel_.itemUseNum_[i] > 0)
							used.AddElement(new JInteger(i));
					}
					list1_ = apdat_.IntegerVectorToIntAry(used);
				}
			}
			int page = buildInfoPages_[page_];
			if (page == BUILDINFOPAGE_EFFICACY)
				ScrollControl(list2_.Length, list2_.Length);
			else if (page == BUILDINFOPAGE_AFFINITY)
				ScrollBy(ary2_.Size(), 1);
			else if (page == BUILDINFOPAGE_RECORD)
				ScrollBy(ary1_.Size(), SHOW_BUILD_RECORD_H);
			else if (page == BUILDINFOPAGE_ITEM)
				ScrollBy(list1_.Length, SHOW_BUILD_ITEM_H);
			else if (mapchip_ != null && visit && canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT))
			{
				Vector usable = new Vector();
				for (int i = 0; i < apdat_.itemData_.Length; i++)
				{
					ItemData d = apdat_.itemData_[i];
					// An item can be used here only if it exists, its facility search finds this
					// model's id, and it is in stock.
					if (d != null && d.SearchFacility(chipModel_.id_) >= 0 && apdat_.stock_[d.id_] > 0)
						usable.AddElement(new JInteger(i));
				}
				if (usable.Size() == 0)
					return Push(MakeDialog("使えるｱｲﾃﾑがありません"));
				// The item form gets this screen's mapchip_ and chipModel_ along with the usable
				// indices.
				return Push(new SubForm(TYPE_USE_ITEM) { mapchip_ = mapchip_, chipModel_ = chipModel_, list1_ = apdat_.IntegerVectorToIntAry(usable) });
			}
			if (apdat_.IsPushSoftLabel(AppData.SOFT_KAIMEI))
			{
				// The entry starts with the current name, and its text is read back on a later
				// frame.
				nameEntry_ = new kairo.unity.ui.InputDialog("改名", mapchip_.GetBuilding(true).name_);
				nameEntry_.Show();
			}
			else if (apdat_.IsPushSoftLabel(AppData.SOFT_MODORU))
				return Pop();
			return true;
		}
	}
}
