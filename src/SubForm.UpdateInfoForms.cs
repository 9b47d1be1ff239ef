/*
 * Runs one frame of input handling for the list and info screens of SubForm, picking a branch by
 * type_ and returning the result of Push or Pop when the screen opens a child or closes, or true
 * otherwise. A parent that opens a child keeps it in dialog_ and reads its result_, dialogId_ or
 * chara_ on a later frame, then clears dialog_. Shared fields carry each screen's state: select_
 * and scrollValue_ for the cursor, page_ for tabs, frame_ for animation timing, and list1_,
 * list2_, ary1_ and qlist1_ for the data the screen was built with.
 */
using System;
using kairo.unity.graph;
using kairo.unity.form;
using kairo.unity.util;
using data;
using game;
namespace form
{
	/// <summary>
	/// サブフォーム.
	/// </summary>
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Updates the list and info forms that Update does not handle itself.
		/// </summary>
		private bool UpdateInfoForms() {
			// ホテル情報.
			if( type_ == TYPE_HOTEL_INFO ) {
				// ダイアログがある場合.
				if( dialog_ != null ) {
					// メインメニューへ戻る場合.
					if( dialog_.result_ == RESULT_LODGING_PLAN ) {
						// A result of RESULT_LODGING_PLAN from the child form means return straight to the main
						// menu, so this screen closes too.
						return Pop();
					}
					// 破棄.
					dialog_ = null;
				}
				// フレーム加算.
				frame_ = ( frame_ + 1 ) % 20;
				// 現在のページ.
				int beforePage = page_;
				// キー.
				if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_LEFT ) ) {
					// Adding HOTELINFOPAGE_END before the modulo keeps the result non-negative, so
					// pressing left on page 0 wraps to the last page.
					page_ = ( page_ - 1 + HOTELINFOPAGE_END ) % HOTELINFOPAGE_END;
				} else if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_RIGHT ) ) {
					// Adding HOTELINFOPAGE_END here does not change the result of the modulo; it
					// only mirrors the left-key form.
					page_ = ( page_ + 1 + HOTELINFOPAGE_END ) % HOTELINFOPAGE_END;
				}
				// ページ変更.
				if( beforePage != page_ ) {
					// 選択をリセット.
					select_ = 0;
					// スクロールをリセット.
					scrollValue_ = 0;
				}
				// ページ.
				if( page_ == HOTELINFOPAGE_MAIN ) {
					// 項目数.
					int num = 3;
					// スクロール.
					if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_UP ) ) {
						// Wraps upward over the three menu rows: with num 3, row 0 goes to row 2.
						select_ = ( select_ - 1 + num ) % num;
					}
					// This is a separate if, not an else-if, so pressing up and down in the same
					// frame moves the cursor both ways.
					if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_DOWN ) ) {
						// Row 2 wraps to row 0.
						select_ = ( select_ + 1 ) % num;
					}
					// 決定.
					if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
						// お客様ランキング.
						if( select_ == 0 ) {
							// サブフォーム.
							return Push( new SubForm( TYPE_MOOD_TOP10 ) );
						}
						// 宿泊予約.
						else if( select_ == 1 ) {
							// サブフォーム.
							dialog_ = new SubForm( TYPE_LODGING_GROUP_LIST );
							// The reservation form is kept in dialog_ so the next frame can read
							// its result_; RESULT_LODGING_PLAN there makes this screen pop as
							// well.
							return Push( dialog_ );
						}
						// 維持費.
						else if( select_ == 2 ) {
							// The upkeep form is not stored, so whatever result it sets is not
							// read here.
							return Push( new SubForm( TYPE_UPKEEP ) );
						}
					}
				}
				// 報告.
				else if( page_ == HOTELINFOPAGE_REPORT ) {
					// スクロール.
					ScrollControl( 2, 1 );
				}
				// 履歴.
				else if( page_ == HOTELINFOPAGE_LOG ) {
					// スクロール.
					if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_UP ) ) {
						// The upper bound is the log size plus one extra row, minus the rows
						// shown. For example, with 12 entries and a visible height of H, scrolling
						// stops at 13 - H.
						scrollValue_ = main.AppData.Clamp( scrollValue_ - 1, 0, apdat_.lodgingLog_.Size() + 1 - SHOW_LOG_H );
					} else if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_DOWN ) ) {
						// Uses the same bound as the up key, so both directions stay within the
						// same range.
						scrollValue_ = main.AppData.Clamp( scrollValue_ + 1, 0, apdat_.lodgingLog_.Size() + 1 - SHOW_LOG_H );
					}
				}
				// 戻る.
				if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// The back label is checked after the page and cursor handling, so a page
					// change and a close can happen in the same frame.
					return Pop();
				}
			}
			// 常連リスト.
			else if( type_ == TYPE_CUSTOMER_LIST ) {
				// ダイアログがある場合.
				if( dialog_ != null ) {
					// ダイアログの結果.
					if( dialog_.result_ == FormIS.RESULT_OK ) {
						// キャラクターを取得.
						Character chara = dialog_.chara_;
						// あり.
						if( chara != null ) {
							// すでに存在していたら.
							int tempSlot = main.AppData.SearchInteger( apdat_.customerSlot_, chara.id_ );
							// If the chosen id already sits in a slot, that slot takes the
							// selected slot's old id, so the id is not left in two slots after the
							// next line writes it.
							if( tempSlot != -1 ) {
								// 入れ替える.
								apdat_.customerSlot_[tempSlot] = apdat_.customerSlot_[select_];
							}
							// キャラクターID.
							apdat_.customerSlot_[select_] = chara.id_;
						}
						// なし.
						else {
							// なしで設定.
							apdat_.customerSlot_[select_] = -1;
						}
					}
					// 破棄.
					dialog_ = null;
				}
				// フレーム加算.
				frame_ = ( frame_ + 1 ) % 20;
				// スクロール.
				if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_LEFT ) ) {
					// Moves through the slots with wrap-around, using the slot array's length as
					// the count.
					select_ = ( select_ - 1 + apdat_.customerSlot_.Length ) % apdat_.customerSlot_.Length;
				}
				// This is a separate if, so left and right together cancel out.
				if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_RIGHT ) ) {
					// The last slot wraps to slot 0.
					select_ = ( select_ + 1 ) % apdat_.customerSlot_.Length;
				}
				// キー.
				if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// スロットからキャラクターを取得.
					int characterId = apdat_.customerSlot_[select_];
					// Stays null for an empty slot (id -1), and the target form is opened with no
					// character.
					Character chara = null;
					// あり.
					if( characterId != -1 ) {
						// キャラクター.
						chara = apdat_.characters_[ characterId ];
					}
					// ダイアログを作成.
					dialog_ = new SubForm( TYPE_CUSTOMER_TARGET );
					// キャラクターを設定.
					dialog_.chara_ = chara;
					// The dialog is read back on a later frame: only a RESULT_OK result changes
					// the slot.
					return Push( dialog_ );
				}
				// 戻る.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// The back label is only checked on frames where input was not pressed.
					return Pop();
				}
			}
			// 常連.
			else if( type_ == TYPE_CUSTOMER ) {
				// 現在のページ.
				int beforePage = page_;
				// ページ数.
				int pageNum = 2;
				// 人間があれば.
				if( human_ != null ) {
					// ページ変更.
					if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_LEFT ) ) {
						// Tabs change only when human_ is set; with no human the page stays where
						// it is.
						page_ = ( page_ - 1 + pageNum ) % pageNum;
					}
					// Toggles between the two pages; with pageNum 2, left and right give the same
					// result.
					if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_RIGHT ) ) {
						// Page 1 goes back to page 0.
						page_ = ( page_ + 1 ) % pageNum;
					}
				}
				// ページの変更.
				if( beforePage != page_ ) {
					//  行動履歴部分.
					if( page_ == 1 ) {
						// 選択をリセット.
						select_ = 0;
						// スクロールをリセット.
						scrollValue_ = 0;
					}
				}
				// 行動履歴部分.
				if( page_ == 1 ) {
					// 行動履歴の数.
					int histNum = human_.actionRecord_.Size() + 1;
					// スクロール.
					if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_UP ) ) {
						// One row is added to the record count; the scroll limit is that count
						// minus SHOW_ACTREC_H, clamped at 0 below.
						scrollValue_ = main.AppData.Clamp( scrollValue_ - 1, 0, histNum - SHOW_ACTREC_H );
					} else if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_DOWN ) ) {
						// Uses the same bound as the up key.
						scrollValue_ = main.AppData.Clamp( scrollValue_ + 1, 0, histNum - SHOW_ACTREC_H );
					}
				}
				// 戻る.
				if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// Both the back label and the input key close this screen.
					return Pop();
				}
				// 入力.
				else if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// Closes the screen the same way as the back label does.
					return Pop();
				}
			}
			// 常連キャラクター設定.
			else if( type_ == TYPE_CUSTOMER_TARGET ) {
				// 戻るフラグ.
				bool finish = false;
				// スクロール制御.
				ScrollControl( list1_.Length, SHOW_CUSTOMER_TARGET_H );
				// 決定.
				if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// ありの場合.
					if( list1_[select_] != -1 ) {
						// すでに設定されているかのチェック.
						int checkIndex = main.AppData.SearchInteger( apdat_.customerSlot_, list1_[select_] );
						// Blocks choosing a character who already has a slot, unless it is the
						// same character this form was opened with.
						if( chara_ != apdat_.characters_[list1_[select_]] && checkIndex != -1 ) {
							// ダイアログ.
							return Push( MakeDialog( "既に設定されています" ) );
						}
					}
					// キャラクター.
					chara_ = null;
					// ありの場合.
					if( list1_[select_] != -1 ) {
						// A list entry of -1 is the "none" row, so chara_ stays null, and the
						// parent clears the slot when it reads RESULT_OK.
						chara_ = apdat_.characters_[list1_[select_]];
					}
					// 戻る情報.
					result_ = RESULT_OK;
					// フラグ.
					finish = true;
				}
				// 戻る.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// Back leaves result_ as it was, so the parent does not change the slot.
					finish = true;
				}
				// ページ変更.
				else if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_LEFT ) ) {
					// Tab switching is in the same else-if chain as input and back, so it runs
					// only on frames where neither was pressed.
					page_ = ( page_ - 1 + 2 ) % 2;
				} else if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_RIGHT ) ) {
					// Toggles page_ between 0 and 1.
					page_ = ( page_ + 1 ) % 2;
				}
				// 終了.
				if( finish ) {
					// キャラクターを新規ではないへ.
					for( int i=0; i<list2_.Length; i++ ) {
						// Rows whose list2_ value is positive, except the "none" row, have their
						// character's new_ flag cleared when the form closes.
						if( list2_[i] > 0 && list1_[i] != -1 ) {
							// Runs on both the confirm and the back path, because both set finish.
							apdat_.characters_[ list1_[i] ].new_ = false;
						}
					}
					// メインメニューへ.
					return Pop();
				}
			}
			// 仕入商人.
			else if( type_ == TYPE_PURCHASE ) {
				// ダイアログがある場合.
				if( dialog_ != null ) {
					// OKなら終了.
					if( dialog_.result_ == FormIS.RESULT_OK ) {
						// dialog_ is not cleared here, so on every later frame this check returns
						// at once and the screen takes no more input.
						return true;
					}
					// 破棄.
					dialog_ = null;
				}
				// フレーム加算.
				frame_ = ( frame_ + 1 ) % 20;
				// サイズあり.
				if( ary1_.Size() > 0 ) {
					// スクロール.
					ScrollControl( ary1_.Size(), SHOW_TRADE_H );
				}
				// 決定.
				if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// サイズあり.
					if( ary1_.Size() > 0 ) {
						// アイテムデータ.
						ItemData itemData = apdat_.itemData_[ ((java.lang.JInteger) ary1_.ElementAt( select_ )).IntValue() ];
						// 仕入れ値.
						int cost = itemData.GetPurchaseCost();
						// お金が足りない.
						if( apdat_.save_.lngs[main.AppData.SAVEL_MONEY] < cost ) {
							// ダイアログ.
							return Push( MakeDialog( "お金が足りません" ) );
						}
						// 支出.
						apdat_.SubMoney( cost );
						// 入出金記録を記録.
						apdat_.AddReport( main.AppData.REPORTTYPE_OUT, main.AppData.REPORT_PURCHASE, cost );
						// 仕入れ回数.
						itemData.buyNum_++;
						// 売れ残りあれば.
						if( itemData.saleNum_ > 0 ) {
							// The remaining sale count goes down but not below 0; when it reaches
							// 0 the item is taken out of the list below.
							itemData.saleNum_--;
						}
						// アイテムの場合.
						if( itemData.category_ == CategoryData.ID_ITEM ) {
							// Only the item category adds to stock_; other categories are still
							// counted in buyNum_.
							apdat_.stock_[itemData.id_]++;
						}
						// 全合計仕入れ.
						int allBuyNum = 0;
						// Sums buyNum_ over all items, including the one just bought, to drive the
						// price raise and the investor events.
						for( int i=0; i<apdat_.itemData_.Length; i++ ) {
							// Only positive counts are added.
							if( apdat_.itemData_[i].buyNum_ > 0 ) {
								// For example, buy counts of 3, 0 and 5 give a total of 8.
								allBuyNum += apdat_.itemData_[i].buyNum_;
							}
						}
						// 値上げあり.
						if( itemData.purchaseData_[ItemData.PURCHASE_RAISE] > 0 ) {
							// 額.
							int raiseValue = itemData.purchaseData_[ItemData.PURCHASE_RAISE];
							// 上がる額.
							if( allBuyNum >= 300 ) {
								// The raise grows with the total number of purchases: 300 or more
								// multiplies it by 6.
								raiseValue *= 6;
							} else if( 250 <= allBuyNum && allBuyNum < 300 ) {
								// A total from 250 to 299 multiplies it by 4.
								raiseValue *= 4;
							} else if( 200 <= allBuyNum && allBuyNum < 250 ) {
								// A total from 200 to 249 doubles it; below 200 the base raise is
								// used. For example, a base of 500 with a total of 260 raises the
								// price by 2000.
								raiseValue *= 2;
							}
							// 値段加算.
							itemData.price_ = main.AppData.ClampMax( itemData.price_ + raiseValue, 10000000 );
							// 上一桁以上に丸める.
							itemData.price_ = itemData.price_ / main.AppData.MONEY_MINIMUM_FIG * main.AppData.MONEY_MINIMUM_FIG;
						}
						// 売れ残りがなくなった場合.
						if( itemData.saleNum_ == 0 ) {
							// リストから削除.
							for( int i=ary1_.Size()-1; i>=0; i-- ) {
								// Loops backwards so that RemoveElementAt does not shift entries
								// that have not been checked yet.
								int itemId = ((java.lang.JInteger) ary1_.ElementAt( i )).IntValue();
								// Removes every list entry with this item id, not only the
								// selected one.
								if( itemId == itemData.id_ ) {
									// select_ may now point past the end; it is clamped below once
									// the list is known to be non-empty.
									ary1_.RemoveElementAt( i );
								}
							}
						}
						// スクリプト実行.
						SubForm subForm = apdat_.ExecuteScript( itemData.purchaseScript_, true, null, null, 0 );
						// 空でなければ.
						if( ary1_.Size() != 0 ) {
							// 選択.
							select_ = main.AppData.ClampMax( select_, ary1_.Size() - 1 );
							// スクロール制御更新.
							ScrollUpdate( ary1_.Size(), SHOW_TRADE_H );
							// 投資会社.
							if( apdat_.save_.ints[main.AppData.SAVEI_ARRIVAL_MAX] == 0
								&& apdat_.CheckAlreadyEvent( main.AppData.EVENT_PUMPKIN_INVEST ) == false && 55 <= allBuyNum )
							{
								// カボチャ製菓投資.
								apdat_.ExecEvent( main.AppData.EVENT_PUMPKIN_INVEST, null, null );
							}
							// 投資会社.
							else if( apdat_.save_.ints[main.AppData.SAVEI_ARRIVAL_MAX] == 1
								&& apdat_.CheckAlreadyEvent( main.AppData.EVENT_PUMPKIN_INVEST2 ) == false && 150 <= allBuyNum )
							{
								// The second investor event is held back when the purchase script
								// returned a form, whereas the first one runs either way.
								if( subForm == null ) {
									// カボチャ製菓投資2.
									apdat_.ExecEvent( main.AppData.EVENT_PUMPKIN_INVEST2, null, null );
								}
							}
							//  上記以外の場合.
							else if( subForm == null ) {
								// 仕入終了確認へ.
								apdat_.ExecEvent( main.AppData.EVENT_PURCHASE_FINISH, null, null );
							}
						}
						// 売物が無くなったら.
						else {
							// 仕入商人撤退.
							apdat_.ExecEvent( main.AppData.EVENT_MERCHANT_OUT, null, null );
							// アイテムを新規ではないへ.
							for( int i=0; i<list2_.Length; i++ ) {
								// Clears the new_ flag of every item whose list2_ value is
								// positive; list2_ is indexed by item id here.
								if( list2_[i] > 0 ) {
									// Runs before the Pop, so the flags are cleared before the
									// main menu is shown again.
									apdat_.itemData_[i].new_ = false;
								}
							}
							// メインメニューへ.
							return Pop();
						}
					}
				}
				// 戻る.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// 撤退していない場合.
					if( apdat_.CheckAlreadyEvent( main.AppData.EVENT_MERCHANT_OUT ) == false ) {
						// 撤退スクリプト実行.
						apdat_.ExecEvent( main.AppData.EVENT_MERCHANT_OUT, null, null );
					}
					// アイテムを新規ではないへ.
					for( int i=0; i<list2_.Length; i++ ) {
						// Same clearing as when the stock runs out, so leaving by back also marks
						// the items as seen.
						if( list2_[i] > 0 ) {
							// Indexed by position in list2_, which is used here as an item index.
							apdat_.itemData_[i].new_ = false;
						}
					}
					// メインメニューへ.
					return Pop();
				}
			}
			// 投資計画リスト.
			else if( type_ == TYPE_INVEST_LIST ) {
				// フレーム加算.
				frame_ = ( frame_ + 1 ) % 20;
				// スクロール制御
				ScrollControl( list1_.Length, SHOW_INVEST_H );
				// 決定.
				if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// An empty list ignores the input key.
					if( list1_.Length > 0 ) {
						// 投資中数.
						int investingNum = 0;
						// Counts the listed plans that are being developed or carried out, so a
						// fourth investment can be refused.
						for( int i=0; i<list1_.Length; i++ ) {
							// list1_ holds indexes into investData_.
							InvestData investData = apdat_.investData_[list1_[i]];
							if( investData.state_ == InvestData.STATE_DEVELOP
								|| investData.state_ == InvestData.STATE_EXECUTE )
							{
								// For example, one plan in STATE_DEVELOP and two in STATE_EXECUTE
								// give 3, which blocks a new one.
								investingNum++;
							}
						}
						// 投資データ.
						InvestData investData2 = apdat_.investData_[list1_[select_]];
						// 投資可能
						if( investData2.state_ == InvestData.STATE_FINDED ) {
							// 三件超過の場合.
							if( 3 <= investingNum ) {
								// ダイアログ.
								return Push( MakeDialog( "すでに三つ投資しています" ) );
							}
							// 投資計画情報へ.
							dialog_ = new SubForm( TYPE_INVEST_INFO );
							// Only plans in STATE_FINDED open the info form; other states ignore
							// the input key.
							dialog_.invest_ = apdat_.investData_[list1_[select_]];
							// The same list2_ array is passed on, not a copy, so changes made by
							// the info form are seen here.
							dialog_.list2_ = list2_;
							// dialog_ is kept, but this branch never reads it back.
							return Push( dialog_ );
						}
					}
				}
				// 戻る.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// 投資計画を新規ではないへ.
					for( int i=0; i<list2_.Length; i++ ) {
						if( list2_[i] > 0 ) {
							apdat_.investData_[i].new_ = false;
						}
					}
					// Closes after clearing the new_ flags, indexed by position in list2_.
					return Pop();
				}
			}
			// ガイドブック総合順位発表.
			else if( type_ == TYPE_GUIDE_BOOK ) {
				// オール合計点数.
				long allPoint = guideBook_.score_ * 100L;
				// フレーム加算.
				frame_ ++;
				// 賞金状態.
				if( prizeState_ == 0 && frame_ >= 10 ) {
					// 増えるフレーム数.
					int easeFrame = 50;
					// 小さな頃は増える時間を短く.
					if( allPoint < 10 ) {
						// allPoint is the score times 100, so it is below 10 only when the score
						// is zero or negative; it is then also at most 2, and the next check sets
						// 5 frames.
						easeFrame /= 2;
					}
					// 小さな頃は増える時間を短く.
					if( allPoint <= 2 ) {
						// A near-zero total counts up in 5 frames instead of 50.
						easeFrame = 5;
					}
					// 現在オール合計.
					int nowAllPoint = frame_ - 10;
					// 途中経過値取得.
					value1_ = (int) Graph.Easing( 0, allPoint, easeFrame, nowAllPoint, 60 );
					// 終了制御.
					if( nowAllPoint >= easeFrame + 10 ) {
						// ジャンプ音.
						apdat_.PlaySe( main.AppData.RESSOUND_SND_DENKYU );
						// 賞金状態.
						prizeState_ = 1;
						// 次へ.
						frame_ = 0;
						// 解説フラグ.
						if( BitUtil.Check( apdat_.save_.ints[main.AppData.SAVEI_FLAG], main.AppData.FLAG_EXPL_GUIDEBOOK ) == false ) {
							// Explains the screen only the first time, using a save flag bit.
							guideBookExplain_ = true;
							// The explanation counter starts from zero, so the talk form appears
							// 40 frames later.
							guideBookExplainFrame_ = 0;
							// Sets the flag right away, so later guidebook results skip the
							// explanation.
							apdat_.save_.ints[main.AppData.SAVEI_FLAG] |= main.AppData.FLAG_EXPL_GUIDEBOOK;
						}
					}
				}
				// ここから先は解説の場合.
				if( guideBookExplain_ ) {
					// 解説処理.
					if( ++guideBookExplainFrame_ >= 40 ) {
						// 解説.
						Push( MakeTalkForm( 0
							, "なかなか高得点ですね!!<br>スクロールバーを下に移動すれば詳しい投票内容が確認できますよ。"
							, string.Empty
						) );
						// 解説フラグをおろす.
						guideBookExplain_ = false;
					}
					// While the explanation is pending, each frame returns here and the trophy
					// input below is not handled.
					return true;
				}
				// トロフィー.
				if( prizeState_ == 1 ) {
					// スクロール制御.
					ScrollControl( 2, 1 );
					// 戻るフラグ.
					if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
						// コンプリート判定.
						int completeNum = 0;
						// Counts guidebooks that already gave a trophy or are ranked first now;
						// the result is compared to the total to see whether all are complete.
						for( int i=0; i<apdat_.guideBookData_.Length; i++ ) {
							// A first-place ranking counts even before its trophy has been
							// collected, so the current win is already included.
							if( apdat_.guideBookData_[i].acquiredTrophy_ || apdat_.guideBookData_[i].ranking_ == 1 ) {
								// For example, 7 of 8 already done plus this win gives 8 of 8,
								// which is complete.
								completeNum++;
							}
						}
						// 優勝.
						if( guideBook_.ranking_ == 1 && !guideBook_.acquiredTrophy_ ) {
							// サブフォーム.
							SubForm subForm = new SubForm( TYPE_PRIZE );
							// The prize form gets the same prize list and guidebook, and pays them
							// out when its own input is pressed.
							subForm.qlist1_ = qlist1_;
							// The prize form sets acquiredTrophy_ on this guidebook object when it
							// closes.
							subForm.guideBook_ = guideBook_;
							// The pushed forms and events are queued before this form pops at the
							// end of the branch.
							Push( subForm );
							// コンプリートだったか.
							if( completeNum == apdat_.guideBookData_.Length ) {
								// 温泉をクリアしていない.
								if( apdat_.chipModels_[main.AppData.CHIP_LBATH_MALE].state_ == ChipModel.STATE_UNFINDED ) {
									// 温泉コンプリートイベント1.
									apdat_.ExecEvent( main.AppData.EVENT_GUIDEBOOK_CONQUEST1, null, null );
								}
								// 温泉をクリア.
								else {
									// 温泉コンプリートイベント2.
									apdat_.ExecEvent( main.AppData.EVENT_GUIDEBOOK_CONQUEST2, null, null );
								}
							}
							// 通常優勝.
							else {
								// スクリプトを実行.
								apdat_.ExecuteScript( guideBook_.trophyScript_,
									true, apdat_.save_.strs[main.AppData.SAVES_NAME] + "\t" + guideBook_.name_,
									null, 0 );
							}
						}
						// 優勝ではない.
						else {
							// 副賞.
							int getPrize = 0;
							// 副賞配分.
							for( int i=0; i<qlist1_.Length; i++ ) {
								// お金の場合.
								if( qlist1_[i][0] == -1 ) {
									// Assigns rather than adds, so getPrize holds the amount of
									// the last money entry in qlist1_.
									getPrize = qlist1_[i][1];
								}
								// アイテムの場合.
								else {
									// Each item prize is queued as a popup; the array passes the
									// item id and count from the qlist1_ entry.
									apdat_.AddPopupScriptBuffer( new int[] { 6, qlist1_[i][0], qlist1_[i][1] }, main.AppData.POPUP_ASSIST,
										LT( "副賞『<co=000080><0></co>』<1>個獲得", apdat_.itemData_[ qlist1_[i][0] ].name_ + "\t" + qlist1_[i][1] ) );
								}
							}
							// 投票優勝処理.
							apdat_.ExecEvent( main.AppData.EVENT_RANKING_PREMIUM,
								guideBook_.name_ + "\t" + YEN( "円", getPrize ), new int[] { getPrize } );
							// 投票結果.
							apdat_.ExecEvent( main.AppData.EVENT_GUIDEBOOK_RESULT,
								guideBook_.name_ + "\t" + guideBook_.ranking_, null );
						}
						// 特別企画以外.
						if( guideBook_.Check( GuideBookData.FLAG_SPECIAL ) == false ) {
							// ウェイト.
							Push( MakeWait( 10 ) );
							// 追加シナリオ.
							if( completeNum >= apdat_.guideBookData_.Length ) {
								// シナリオ.
								apdat_.ExecEvent( main.AppData.EVENT_GUIDEBOOK_ENTRY2, null, null );
							} else {
								// シナリオ.
								apdat_.ExecEvent( main.AppData.EVENT_GUIDEBOOK_ENTRY, null, null );
							}
							// エントリー.
							Push( new SubForm( SubForm.TYPE_GUIDEBOOK_ENTRY ) );
						}
						// 戻る.
						return Pop();
					}
				}
			}
			// 施設使用.
			else if( type_ == TYPE_USE_FACILITY ) {
				// フレーム加算.
				frame_++;
				// 第一ページ.
				if( page_ == 0 ) {
					// 適正客層数がすべて0の場合.
					bool isZero = true;
					// ありを巡回.
					for( int i=0; i<list1_.Length; i++ ) {
						// 非ゼロあり.
						if( list1_[i] != 0 ) {
							// Any non-zero entry in list1_ means the item had an effect, which
							// chooses the sound and the timing below.
							isZero = false;
						}
					}
					// 効果音.
					if( frame_ == 40 ) {
						// 効いた場合.
						if( !isZero ) {
							// Played once, on frame 40, because frame_ only goes up while on page
							// 0.
							apdat_.PlaySe( main.AppData.RESSOUND_SND_SE01 );
						}
						// 反応なし.
						else {
							// A different sound plays when no entry changed.
							apdat_.PlaySe( main.AppData.RESSOUND_SND_SE02 );
						}
					}
					// ゼロの場合.
					if( isZero ) {
						// ゼロ終了.
						if( frame_ >= 40 + 15 ) {
							// 次が存在する.
							if( ary1_.Size() > 0 ) {
								// 次ページへ.
								frame_ = 0;
								// With no effect and pages left, the screen moves on by itself 15
								// frames after the sound, without waiting for input.
								page_ = 1;
							}
							// 次が存在しない.
							else {
								// 決定.
								if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
									// 戻る.
									return Pop();
								}
							}
						}
					} else {
						// 非ゼロ終了.
						if( frame_ >= 63 + 40 ) {
							// 決定.
							if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
								// 次が存在しない.
								if( ary1_.Size() == 0 ) {
									// 戻る.
									return Pop();
								}
								// 次が存在する.
								else {
									// 次ページへ.
									frame_ = 0;
									// frame_ restarts so the 60-frame wait on the next page is
									// counted from here.
									page_ = 1;
								}
							}
						}
					}
				}
				// 第二ページ以降.
				else {
					// 今の所フレームが指定よりも上で決定があったら.
					if( frame_ >= 60 && canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
						// 使う種類.
						int useType = ((java.lang.JInteger) ary1_.ElementAt( 0 )).IntValue();
						// 使用データ.
						int[][] useData = (int[][]) ary1_.ElementAt( 1 );
						// 適正客層.
						if( useType == BUILDINFOPAGE_AFFINITY ) {
							// 巡回.
							for( int i=0; i<useData.Length; i++ ) {
								// useData rows are pairs of an index and an amount added to that
								// customer zone's affinity.
								chipModel_.customerZoneAffinity_[ useData[i][0] ] += useData[i][1];
							}
						}
						// 効能.
						else if( useType == BUILDINFOPAGE_EFFICACY )
						{
							// 巡回.
							for( int i=0; i<useData.Length; i++ ) {
								// An efficacy that is still unfound is first marked found before
								// its value is raised.
								if( apdat_.efficacyData_[ useData[i][0] ].state_ == EfficacyData.STATE_UNFINDED ) {
									// Uses the same index as the efficacy amount on the next line.
									apdat_.SetFindEfficacy( useData[i][0], true );
								}
								// Adds the amount to the chip model's value for that efficacy.
								chipModel_.efficacies_[ useData[i][0] ] += useData[i][1];
							}
						}
						// 気分.
						else if( useType == BUILDINFOPAGE_MOOD ) {
							// Only the first row's amount is used; the bonus is clamped so it
							// never drops below 0.
							chipModel_.moodBonus_ = main.AppData.ClampMin( chipModel_.moodBonus_ + useData[0][1], 0 );
						}
						// リストから削除.
						ary1_.RemoveElementAt( 0 );
						// ary1_ holds pages as type/data pairs, so two removals from the front
						// drop the page just applied.
						ary1_.RemoveElementAt( 0 );
						// サイズが0になったら終了.
						if( ary1_.Size() == 0 ) {
							// オール効能更新.
							apdat_.map_.UpdateSpringEfficacy( false );
							// 気分更新.
							apdat_.map_.UpdateMood( false );
							// 客層値合計更新.
							apdat_.map_.UpdateAffinity( false );
							// The map's efficacy, mood and affinity totals are recalculated once,
							// after the last page, and then the screen closes.
							return Pop();
						} else {
							// フレーム初期化.
							frame_ = 0;
						}
					}
				}
			}
			// ご来館招待客.
			else if( type_ == TYPE_COME_INVITE_CUSTOMER ) {
				// 確認ボタン.
				apdat_.resCom_.seb[main.AppData.RESCOM_SEB_PUSH].Frame();
				// 決定.
				if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// 戻る.
					return Pop();
				}
			}
			// アイテム所有リスト.
			else if( type_ == TYPE_USE_ITEM ) {
				// フレーム加算.
				frame_ = ( frame_ + 1 ) % 20;
				// スクロール制御.
				ScrollControl( list1_.Length, SHOW_ITEM_H );
				// 決定.
				if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// list1_ holds item indexes; the selected row picks the item.
					ItemData itemData = apdat_.itemData_[ list1_[select_] ];
					// 持っていない.
					if( apdat_.stock_[itemData.id_] <= 0 ) {
						// ダイアログ.
						return Push( MakeDialog( "そのｱｲﾃﾑは持っていません" ) );
					}
					// 使用.
					dialog_ = new SubForm( TYPE_USE_FACILITY );
					// The facility form gets the item, map chip and chip model, and changes the
					// chip model directly.
					dialog_.item_ = itemData;
					// Passed on as is; this branch does not read it.
					dialog_.mapchip_ = mapchip_;
					// The same chip model object is shared, so its changes are seen by this screen
					// too.
					dialog_.chipModel_ = chipModel_;
					// 使用数.
					apdat_.stock_[itemData.id_] = main.AppData.ClampMin( apdat_.stock_[itemData.id_] - 1, 0 );
					// One unit is taken from stock before the form opens, clamped so the count
					// stays at least 0.
					return Push( dialog_ );
				}
				// 戻る.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// Back is only checked on frames without the input key.
					return Pop();
				}
			}
			// 投資計画情報.
			else if( type_ == TYPE_INVEST_INFO ) {
				// ダイアログがある場合.
				if( dialog_ != null ) {
					// 投資データ.
					InvestData investData = apdat_.investData_[ list1_[page_] ];
					// 確認.
					if( dialog_.dialogId_ == 2 ) {
						// 終了.
						dialog_ = null;
						// 閉じる.
						return Pop();
					}
					// はい.
					else if( dialog_.dialogId_ == 1 && dialog_.result_ == FormIS.RESULT_OK ) {
						// 確認へ.
						dialog_.dialogId_ = 2;
						// The invite path brings the game form to the top and sends it a command
						// with the plan id; this dialog stays in dialog_ with id 2.
						formMan_.MoveToTop( apdat_.frmGame_ );
						// The command array holds 0 and the plan's id.
						apdat_.frmGame_.AddCommandSpecial( new int[]{0, investData.id_} );
						// dialog_ is kept, so a later update of this form sees dialogId_ 2 and
						// closes.
						return true;
					}
					// 招待なしで確定.
					else if( dialog_.dialogId_ == 0 && dialog_.result_ == FormIS.RESULT_OK ) {
						// 破棄.
						dialog_ = null;
						// 投資開始.
						apdat_.StartInvest( investData );
						// 閉じる.
						return Pop();
					}
				}
				// スクロール.
				if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_LEFT ) ) {
					// Pages walk through list1_ with wrap-around; page_ picks the plan shown.
					page_ = ( page_ - 1 + list1_.Length ) % list1_.Length;
				}
				// This is a separate if, so left and right together cancel out.
				if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_RIGHT ) ) {
					// The last page wraps to page 0.
					page_ = ( page_ + 1 ) % list1_.Length;
				}
				// 決定.
				if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// 投資データ.
					InvestData investData = apdat_.investData_[ list1_[page_] ];
					// すでに購入.
					if( investData.state_ == InvestData.STATE_DEVELOP || investData.state_ == InvestData.STATE_EXECUTE ) {
						// ダイアログ.
						return Push( MakeDialog( "すでに投資を行いました" ) );
					}
					// お金が足りない.
					if( investData.cost_ > apdat_.save_.lngs[main.AppData.SAVEL_MONEY] ) {
						// ダイアログ.
						return Push( MakeDialog( "お金が足りません" ) );
					}
					// ダイアログ.
					dialog_ = MakeDialog( LT( "『<0>』計画へ<br><1>を投資します",
						investData.name_ + "\t" + YEN( "円", investData.cost_ ) ), BUTTONSTR_HAI_IIE );
					// 確認へ.
					if( investData.inviteChara_ == -1 ) {
						// A plan with no invited character (-1) starts the investment as soon as
						// the yes button is confirmed.
						dialog_.dialogId_ = 0;
					}
					// 確認完了へ.
					else {
						// A plan with an invited character goes through the game-form command
						// path.
						dialog_.dialogId_ = 1;
					}
					// The yes/no dialog's result is read at the top of this branch on a later
					// frame.
					return Push( dialog_ );
				}
				// 戻る.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// Back is only checked on frames without the input key.
					return Pop();
				}
			}
			// 維持費情報.
			else if( type_ == TYPE_UPKEEP ) {
				// フレーム加算.
				frame_ = ( frame_ + 1 ) % 20;
				// 上下.
				if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_UP ) ) {
					// Scrolling stops at the item count minus SHOW_UPKEEP_H, and at 0 below.
					scrollValue_ = main.AppData.Clamp( scrollValue_ - 1, 0, ary1_.Size() - SHOW_UPKEEP_H );
				}
				else if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_DOWN ) ) {
					// Uses the same bound as the up key.
					scrollValue_ = main.AppData.Clamp( scrollValue_ + 1, 0, ary1_.Size() - SHOW_UPKEEP_H );
				}
				// 戻る.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// Back is only checked on frames where up and down were not pressed.
					return Pop();
				}
			}
			// ガイドブック項目.
			else if( type_ == TYPE_GUIDEBOOK_LIST || type_ == TYPE_GUIDEBOOK_ENTRY ) {
				// 初回.
				if( list1_ == null ) {
					// ベクトル.
					java.util.Vector ary = new java.util.Vector();
					// エントリーガイドブック.
					int entryGuideBook = apdat_.GetManualEntryGuideBook();
					// ガイドブックリストをとってくる.
					for( int i=0; i<apdat_.guideBookData_.Length; i++ ) {
						// エントリー中の場合.
						if( entryGuideBook == i ) {
							// 選択.
							page_ = ary.Size();
						}
						// 公開状態.
						if( apdat_.guideBookData_[i].state_ == GuideBookData.STATE_FINDED ) {
							// Only guidebooks in STATE_FINDED are listed; page_ was set just
							// before, to the index the entry guidebook would get in this list.
							ary.AddElement( new java.lang.JInteger( i ) );
						}
					}
					// リストに入れる.
					list1_ = apdat_.IntegerVectorToIntAry( ary );
					// list2_ starts as all zeros with one slot per listed guidebook.
					list2_ = new int[ list1_.Length ];
				}
				// ダイアログ.
				if( dialog_ != null ) {
					// はい.
					if( dialog_.result_ == FormIS.RESULT_OK ) {
						// ガイドブックインデックス.
						int guideBookIndex = list1_[page_];
						// 全員の投票を削除.
						for( int i=0; i<apdat_.guideBookData_.Length; i++ ) {
							// ガイドブックデータ.
							GuideBookData guideBookData = apdat_.guideBookData_[i];
							// 特別企画の場合はスルー.
							if( guideBookData.Check( GuideBookData.FLAG_SPECIAL ) ) {
								// Special guidebooks keep their votes.
								continue;
							}
							// クリア.
							guideBookData.votes_ = new java.util.Vector();
							// Both vote lists are replaced with new empty vectors, not cleared in
							// place.
							guideBookData.buildingVotePoints_ = new java.util.Vector();
						}
						// 他のエントリーを剥奪.
						for( int i=0; i<apdat_.guideBookData_.Length; i++ ) {
							// データ.
							GuideBookData guideBookData = apdat_.guideBookData_[i];
							// エントリー以業.
							if( i == guideBookIndex || guideBookData.entry_ == false || guideBookData.Check( GuideBookData.FLAG_SPECIAL ) ) {
								// Skips the chosen guidebook, those not entered and special ones,
								// so only other regular entries are revoked.
								continue;
							}
							// A revoked entry also has its re-entry count reset.
							guideBookData.entry_ = false;
							// Reset to 0 at the same time as the entry is removed.
							guideBookData.reEntryCount_ = 0;
						}
						// エントリー.
						GuideBookData targetGuideBook = apdat_.guideBookData_[ guideBookIndex ];
						// Entry is called after the votes are cleared and the other entries are
						// revoked.
						targetGuideBook.Entry();
						// エントリー完了イベント.
						apdat_.ExecEvent( main.AppData.EVENT_GUIDEBOOK_ENTRY_FINISH, targetGuideBook.name_, null );
						// ガイドブックを新規ではないへ.
						for( int i=0; i<list2_.Length; i++ ) {
							// list2_ runs in parallel with list1_, so each list position maps to a
							// guidebook index.
							if( list2_[i] > 0 ) {
								// Clears new_ for the guidebooks flagged in list2_.
								apdat_.guideBookData_[ list1_[i] ].new_ = false;
							}
						}
						// Any other dialog result falls through to clear dialog_ and keep the list
						// open.
						return Pop();
					}
					// 破棄.
					dialog_ = null;
				}
				// スクロール
				if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_LEFT ) ) {
					// Pages wrap over the listed guidebooks.
					page_ = ( page_ - 1 + list1_.Length ) % list1_.Length;
				} else if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_RIGHT ) ) {
					// Right is in an else-if, so left wins when both keys are pressed.
					page_ = ( page_ + 1 ) % list1_.Length;
				}
				// エントリー.
				if( type_ == TYPE_GUIDEBOOK_ENTRY && canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// Only the entry type asks for confirmation; the plain list type ignores the
					// input key.
					dialog_ = MakeDialog( LT( "<0>へ\nエントリーします", apdat_.guideBookData_[list1_[page_]].name_ ), BUTTONSTR_HAI_IIE );
					// The dialog result is handled at the top of this branch on a later frame.
					return Push( dialog_ );
				}
				// 戻る.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// ガイドブックを新規ではないへ.
					for( int i=0; i<list2_.Length; i++ ) {
						// Same new_ clearing as after an entry, done on back.
						if( list2_[i] > 0 ) {
							// Uses the list1_ mapping from list position to guidebook index.
							apdat_.guideBookData_[ list1_[i] ].new_ = false;
						}
					}
					// 戻る.
					return Pop();
				}
				// ヒント.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_HINT ) ) {
					// The hint label runs the shown guidebook's hint script and keeps the screen
					// open.
					int guideBookIndex = list1_[page_];
					// The script is run without keeping any form it returns.
					apdat_.ExecuteScript( apdat_.guideBookData_[guideBookIndex].hintScript_, true, null, null, 0 );
				}
			}
			// 賞はいただいたー.
			else if( type_ == TYPE_PRIZE ) {
				// フレーム.
				prizeFrame_++;
				// 確認ボタン.
				apdat_.resCom_.seb[main.AppData.RESCOM_SEB_PUSH].Frame();
				// ファンファーレ.
				if( prizeState_ == PRIZESTATE_TROPHY && prizeFrame_ == 40 ) {
					// The fanfare plays once, on frame 40 of the trophy state.
					apdat_.PlaySe( main.AppData.RESSOUND_SND_LHAPPY1 );
				}
				// 便利制御.
				if( prizeState_ == PRIZESTATE_TROPHY && prizeFrame_ >= 90 ) {
					// Input is accepted only after 90 frames of the trophy state.
					if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
						// 賞状態.
						prizeState_ = PRIZESTATE_GET;
						// フレーム.
						prizeFrame_ = 0;
						// 賞ページ.
						page_ ++;
						// ファンファーレ.
						apdat_.PlayJingle( main.AppData.RESSOUND_SND_LHAPPY2 );
						// 紙吹雪リストを作る.
						ary2_ = new java.util.Vector();
						// px shifts each row's start: (px + 8) % 20 gives 0, 8, 16, 4, 12, then
						// back to 0.
						int px = 0;
						// The column step starts at 4 and grows by 3 per row, so higher rows are
						// sparser.
						int step = 4;
						// Rows run from y -14 up to -180 in steps of 6, which gives 28 rows, all
						// starting above the visible area.
						for( int py=-14; py>=-180; py-=6 ) {
							// Row 0 with step 4 puts pieces at x 18, 22 … 198, which is 46 pieces;
							// row 1 with step 7 gives 27.
							for( int pxc = 18; pxc < 200; pxc += step ) {
								// Each piece is an array of x, y, a value from Random(9), and a
								// phase from Random(20); x and y get a random offset.
								ary2_.AddElement( new int[] { pxc + px + main.AppData.Random(6)-3, py + main.AppData.Random(6)-3, main.AppData.Random(9), main.AppData.Random(20) } );
							}
							// Cycles the row offset with period 20.
							px = ( px + 8 ) % 20;
							// The step grows by 3 for each row.
							step += 3;
						}
					}
				}
				// 紙吹雪列.
				if( ary2_ != null ) {
					// 巡回.
					for( int i=ary2_.Size()-1; i>=0; i-- ) {
						// 紙吹雪.
						int[] kamifubuki = (int[]) ary2_.ElementAt( i );
						// 紙吹雪下へ.
						kamifubuki[1] += 1 + main.AppData.Random( 2 );
						// 一定の位相で帳消し.
						if( kamifubuki[3] % 30 < 4 || 26 < kamifubuki[3] % 30 ) {
							// When the phase mod 30 is below 4 or above 26, one step of the fall
							// is taken back, so the piece hangs for a moment.
							kamifubuki[1] --;
						}
						// フレーム加算.
						kamifubuki[3] = ( kamifubuki[3] + 1 + main.AppData.Random(5) ) % 60;
						// 補正.
						if( kamifubuki[3] < 30 ) {
							// In the first half of the 60-frame phase, the lowest bit of the third
							// value is cleared.
							kamifubuki[2] = kamifubuki[2] / 2 * 2;
						}
						// In the second half, the lowest bit is set, so the value flips between an
						// even and an odd number each half-period.
						if( kamifubuki[3] >= 30 ) {
							// For example, 5 becomes 4 in the first half and 5 again in the
							// second.
							kamifubuki[2] = kamifubuki[2] / 2 * 2 + 1;
						}
						// Phases 11 to 19 move the piece right by one.
						if( 10 < kamifubuki[3] && kamifubuki[3] < 20 ) {
							// Moves x one step right.
							kamifubuki[0]++;
						}
						// Phases 31 to 49 move it left, so the piece sways.
						if( 30 < kamifubuki[3] && kamifubuki[3] < 50 ) {
							// Moves x one step left.
							kamifubuki[0]--;
						}
						// 消滅.
						if( kamifubuki[1] > 85 ) {
							// Pieces are removed once y passes 85; the backward loop keeps removal
							// from skipping entries.
							ary2_.RemoveElementAt( i );
						}
					}
				}
				// Awards are given only after 17 frames in the got state.
				if( prizeState_ == PRIZESTATE_GET && prizeFrame_ >= 12 + 5 ) {
					// Money entries (-1) are recorded as prize income and added; other entries are
					// item popups.
					if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
						// 賞金とアイテムゲット.
						for( int i=0; i<qlist1_.Length; i++ ) {
							// お金の場合.
							if( qlist1_[i][0] == -1 ) {
								// 入出金記録を記録.
								apdat_.AddReport( main.AppData.REPORTTYPE_IN, main.AppData.REPORT_PRIZE, qlist1_[i][1] );
								// 増加.
								apdat_.AddMoney( qlist1_[i][1] );
							}
							// アイテムの場合.
							else {
								// Queues the same item popup as the guidebook result screen.
								apdat_.AddPopupScriptBuffer( new int[] { 6, qlist1_[i][0], qlist1_[i][1] }, main.AppData.POPUP_ASSIST,
									LT( "副賞『<co=000080><0></co>』<1>個獲得", apdat_.itemData_[ qlist1_[i][0] ].name_ + "\t" + qlist1_[i][1] ) );
							}
						}
						// 獲得済み.
						guideBook_.acquiredTrophy_ = true;
						// 戻る.
						return Pop();
					}
				}
			}
			// 施設リストグループ.
			else if( type_ == TYPE_FACILITY_GROUP_LIST ) {
				// ダイアログがある場合.
				if( dialog_ != null ) {
					// メインメニューへ戻る場合.
					if( dialog_.result_ == RESULT_FACILITY_DISPLAY ) {
						// A child result of RESULT_FACILITY_DISPLAY means a facility is being
						// shown, so this group list closes too.
						return Pop();
					}
					// 破棄.
					dialog_ = null;
				}
				// フレーム加算.
				frame_ = ( frame_ + 1 ) % 20;
				// スクロール制御.
				ScrollControl( list1_.Length, SHOW_FACILITY_H );
				// 決定.
				if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// サイズあり.
					if( list1_.Length > 0 ) {
						// ダイアログを作成.
						dialog_ = new SubForm( TYPE_FACILITY_LIST );
						// A group entry of -1 leaves chipModel_ null for the child list.
						dialog_.chipModel_ = null;
						// あり.
						if( list1_[select_] != -1 ) {
							// Other entries pick the chip model by index.
							dialog_.chipModel_ = apdat_.chipModels_[ list1_[select_] ];
						}
						// Kept in dialog_ so its result_ can be read on the next frame.
						return Push( dialog_ );
					}
				}
				// 戻る.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// Back is only checked on frames without the input key.
					return Pop();
				}
			}
			// 施設リスト.
			else if( type_ == TYPE_FACILITY_LIST ) {
				// フレーム加算.
				frame_ = ( frame_ + 1 ) % 20;
				// スクロール制御.
				ScrollControl( ary1_.Size(), SHOW_FACILITY_H );
				// ページ数.
				int pageNum = 2;
				// ページ変更.
				if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_LEFT ) ) {
					// Toggles between the two pages.
					page_ = ( page_ - 1 + pageNum ) % pageNum;
				}
				// This is a separate if, so left and right together cancel out.
				if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_RIGHT ) ) {
					// Adding pageNum does not change the result here.
					page_ = ( page_ + 1 + pageNum ) % pageNum;
				}
				// 決定.
				if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// 施設.
					game.Building building = (game.Building) ary1_.ElementAt( select_ );
					// Focuses the game view on the building's map chip at row yi_ and column xi_.
					apdat_.frmGame_.StartCatch( apdat_.map_.mapchips_[building.yi_][building.xi_] );
					// 施設表示を開始して戻る.
					result_ = RESULT_FACILITY_DISPLAY;
					// 戻る.
					return Pop();
				}
				// 戻る.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// Back closes without setting result_, so the group list stays open.
					return Pop();
				}
				// ▲ボタンを押した場合.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_SORT ) ) {
					// メニュー.
					SubForm subForm = new SubForm( TYPE_SORT_MENU );
					// The sort menu gets this same Vector, so its sort reorders this list in
					// place.
					subForm.ary1_ = ary1_;
					// Sort is only checked on frames where input and back were not pressed.
					return Push( subForm );
				}
			}
			// 宿泊予約グループ.
			else if( type_ == TYPE_LODGING_GROUP_LIST ) {
				// ダイアログがある場合.
				if( dialog_ != null ) {
					// メインメニューへ戻る場合.
					if( dialog_.result_ == RESULT_LODGING_PLAN ) {
						// 結果.
						result_ = RESULT_LODGING_PLAN;
						// 戻る.
						return Pop();
					}
					// 破棄.
					dialog_ = null;
				}
				// フレーム加算.
				frame_ = ( frame_ + 1 ) % 20;
				// スクロール制御.
				ScrollControl( list1_.Length, SHOW_LODGING_H );
				// 決定.
				if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// サイズあり.
					if( list1_.Length > 0 ) {
						// ダイアログを作成.
						dialog_ = new SubForm( TYPE_LODGING_LIST );
						// list1_ holds character indexes for the groups.
						dialog_.chara_ = apdat_.characters_[ list1_[select_] ];
						// Kept in dialog_ so RESULT_LODGING_PLAN can be passed up to the hotel
						// info screen.
						return Push( dialog_ );
					}
				}
				// 戻る.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// Back is only checked on frames without the input key.
					return Pop();
				}
			}
			// 宿泊予約リスト.
			else if( type_ == TYPE_LODGING_LIST ) {
				// フレーム加算.
				frame_ = ( frame_ + 1 ) % 20;
				// スクロール制御.
				ScrollControl( list1_.Length, SHOW_LODGING_H );
				// 決定.
				if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// 人間.
					Human human = (Human) apdat_.humans_.ElementAt( list1_[select_] );
					// キャッチ開始.
					apdat_.frmGame_.StartCatch( human );
					// 予約で戻る.
					result_ = RESULT_LODGING_PLAN;
					// 戻る.
					return Pop();
				}
				// 戻る.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// Back closes without setting result_, so the group list stays open.
					return Pop();
				}
			}
			// MOOD順位.
			else if( type_ == TYPE_MOOD_TOP10 ) {
				// フレーム加算.
				frame_ = ( frame_ + 1 ) % 20;
				// スクロール制御.
				ScrollControl( list1_.Length, SHOW_MOOD10_H );
				// 決定.
				if( canvas_.CheckKeyPulse( main.AppData.CTRLKEY_INPUT ) ) {
					// 施設が存在していたら.
					if( select_ < list1_.Length ) {
						// 施設位置.
						game.Building building = (game.Building) apdat_.map_.buildings_.ElementAt( list1_[select_] );
						// マップに移動.
						apdat_.frmGame_.StartCatch( apdat_.map_.mapchips_[building.yi_][building.xi_] );
						// メイン画面へ.
						formMan_.ChangeCurrentForm( apdat_.frmGame_ );
						// 戻る.
						return Pop();
					}
				}
				// 戻る.
				else if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// 戻る.
					return Pop();
				}
			}
			// リゾート活用辞典.
			else if( type_ == TYPE_DICTIONARY ) {
				// スクロール.
				int beforePage = page_;
				// Pages wrap over the combinations in list1_.
				if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_LEFT ) ) {
					// Wraps left from page 0 to the last page.
					page_ = ( page_ - 1 + list1_.Length ) % list1_.Length;
				}
				// This is a separate if, so left and right together cancel out.
				if( canvas_.CheckKeyRepeat( main.AppData.CTRLKEY_RIGHT ) ) {
					// Adding the length does not change the result of the modulo.
					page_ = ( page_ + 1 + list1_.Length ) % list1_.Length;
				}
				// ページ変更.
				if( beforePage != page_ ) {
					// A page change restarts the cycle at the first facility.
					value1_ = 0;
					// Since value1_ is 0, this sets frame_ to the start of slot 0.
					frame_ = value1_ * DICTIONARY_SPEED;
				}
				// 複数ある場合.
				if( apdat_.combinationData_[list1_[page_]].facilities_.Length > 1 ) {
					// 施設数.
					int facilityNum = apdat_.combinationData_[list1_[page_]].facilities_.Length;
					// フレームを加算.
					frame_ = ( frame_ + 1 ) % ( facilityNum * DICTIONARY_SPEED );
					// フレーム経過制御.
					if( frame_ % DICTIONARY_SPEED < DICTIONARY_SPEED - 10 ) {
						// frame_ cycles through one slot of DICTIONARY_SPEED frames per facility;
						// with speed S, frames 0 to S-11 show facility 0 and frames S to 2S-11
						// show facility 1.
						value1_ = frame_ / DICTIONARY_SPEED;
					} else {
						// The last 10 frames of each slot give -1, a gap between facilities.
						value1_ = -1;
					}
				}
				// 戻る.
				if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU ) ) {
					// 組み合わせを新規ではないへ.
					for( int i=0; i<list2_.Length; i++ ) {
						// Clears new_ for the combinations flagged in list2_, indexed by position.
						if( list2_[i] > 0 ) {
							// The flags are cleared before the Pop on back.
							apdat_.combinationData_[i].new_ = false;
						}
					}
					// 戻る.
					return Pop();
				}
			}
			// ソートメニュー.
			else if( type_ == TYPE_SORT_MENU ) {
				// 項目.
				int[] item = FrameMenu();
				// 決定.
				if( item != null ) {
					// 項目.
					int menuButton = item[0];
					// ソート種類.
					int sortType = 0;
					// Maps the menu button to a sort key from 0 to 4; any other button keeps key
					// 0.
					if( menuButton == MENU_SORT_POPULARITY ) {
						sortType = 0;
					} else if( menuButton == MENU_SORT_MOOD ) {
						sortType = 1;
					} else if( menuButton == MENU_SORT_CHARGE ) {
						sortType = 2;
					} else if( menuButton == MENU_SORT_VISITOR ) {
						sortType = 3;
					} else if( menuButton == MENU_SORT_PROFIT ) {
						sortType = 4;
					}
					// とりあえずソート.
					for( int i=0; i<ary1_.Size()-1; i++ ) {
						// Bubble sort: each pass moves the most extreme building toward position i
						// by comparing neighbours from the end.
						for( int j=ary1_.Size()-1; j>i; j-- ) {
							// 施設取得.
							Building building1 = (Building) ary1_.ElementAt( j - 1 );
							// j - 1 and j are neighbours, so building1 is the earlier entry.
							Building building2 = (Building) ary1_.ElementAt( j );
							// 値.
							int value1 = 0;
							// Both values are read with the same key so they can be compared.
							int value2 = 0;
							// Keys: 0 total satisfaction, 1 mood, 2 total earnings, 3 visitor
							// record count, 4 last month's profit.
							switch( sortType ) {
								// Key 0 compares total satisfaction.
								case 0:{
									value1 = building1.GetTotalSatisfaction();
									value2 = building2.GetTotalSatisfaction();
								}break;
								// Key 1 compares mood.
								case 1:{
									value1 = building1.mood_;
									value2 = building2.mood_;
								}break;
								// Key 2 compares total earnings.
								case 2:{
									value1 = building1.GetTotalEarnings();
									value2 = building2.GetTotalEarnings();
								}break;
								// Key 3 compares the visitor record count.
								case 3:{
									value1 = building1.GetVisitorRecordNum();
									value2 = building2.GetVisitorRecordNum();
								}break;
								// Key 4 compares last month's profit.
								case 4:{
									value1 = building1.lastMonthProfit_;
									value2 = building2.lastMonthProfit_;
								}break;
							}
							// ソート比較.
							if( ( list2_[sortType] == 0 && value1 < value2 ) ||
								( list2_[sortType] == 1 && value1 > value2 ) )
							{
								// 入れ替え.
								object temp = ary1_.ElementAt( j - 1 );
								// A list2_ flag of 0 swaps when the earlier value is smaller
								// (descending); a flag of 1 sorts ascending.
								ary1_.SetElementAt( ary1_.ElementAt( j ), j - 1 );
								// The two entries trade places.
								ary1_.SetElementAt( temp, j );
								// 施設リストが存在している場合.
								if( selectList_ != null ) {
									// 入れ替え.
									bool tempBool = selectList_[j - 1];
									// selectList_, when set, is swapped in step so each selection
									// flag stays with its building.
									selectList_[j - 1] = selectList_[j];
									// Completes the swap of the two flags.
									selectList_[j] = tempBool;
								}
							}
						}
					}
					// リセット.
					for( int i=0; i<list2_.Length; i++ ) {
						// 登録番目.
						if( i == sortType ) {
							// The flag for the key just used is toggled, so choosing the same key
							// again reverses the order: 0 becomes 1.
							list2_[i] = ( list2_[sortType] + 1 ) % 2;
						} else {
							// Other keys go back to descending, so list2_ needs at least five
							// entries.
							list2_[i] = 0;
						}
					}
					// 再描画.
					formMan_.DrawAllForms();
				}
			}
			// ノート.
			else if( type_ == TYPE_NOTES ) {
				// 戻る.
				if( apdat_.IsPushSoftLabel( main.AppData.SOFT_MODORU, main.AppData.CTRLKEY_INPUT ) ) {
					// 閉じる.
					return Pop();
				}
			}
			// Reached when a branch did not push or pop, including for types not listed here.
			return true;
		}
	}
}
