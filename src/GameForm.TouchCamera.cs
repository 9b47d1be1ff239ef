/*
 * Turns touch events into camera, cursor and zoom changes for the game screen, and hit-tests
 * people and map cells under a point. OnTouchCamera switches on an event code: code 0 resets drag
 * state and picks what the gesture will move, 8 pans or drags the cursor and logs recent deltas, 5
 * handles a tap with no logged motion, 1 turns the newest delta into a camera fling speed, and 12
 * zooms. Every handler first maps screen pixels to world units with camX_/camY_ and scale_ (a
 * percentage), and later codes rely on the flags and the delta list that code 0 resets.
 */
using System;
using java.util;
using game;
using data;
using kairo.unity.form;
using kairo.unity.surface;
using kairo.unity.math;
using kairo.unity.util;
using kairo.unity.m3d4.util3d;
using java.lang;
using kairo.unity.graphics;
using main;
using surface;

namespace form
{
	/// <summary>
	/// ゲーム画面
	/// </summary>
	public partial class GameForm : MyFormBase
	{
		//--------------------------------
		// タッチ＆カメラ
		//--------------------------------
		
		public void OnTouchCamera(int type, int v, TouchEvent e)
		{
			int[] delta = null;

			// Screen-to-world conversion: with camX_ 50, scale_ 200 and e.x 100, tx = 50 +
			// 100*100/200 = 100; the y axis first drops the VIEW_Y header strip.
			int tx = this.camX_ + e.x * 100 / this.scale_;
			int ty = this.camY_ + (e.y - VIEW_Y) * 100 / this.scale_;
			float dx = e.dx * 100 / this.scale_;
			float dy = e.dy * 100 / this.scale_;
			
			switch (type)
			{
			case 0:
				{
					//スピードをゼロに
					this.touchCameraPoint_.RemoveAllElements ();
					this.touchCameraSpeed_.Set (0, 0, 0);
					
					//ドラッグトラック
					this.touchDragCamera_ = true;
					this.touchBuildDrag_ = false;
					// From here to the state checks, any earlier drag or build track is cancelled,
					// and buildLock_ holds back movement until the finger leaves a small dead
					// zone.
					this.cursorHideWait_ = CURSOR_HIDE_WAIT;
					this.buildDownX_ = e.x;
					this.buildDownY_ = e.y;
					this.isBuildTrack_ = false;
					this.buildLock_ = true;
					this.touchBuildDragFrame_ = 0;
					
					//カメラの移動履歴
					this.cameraMoveTrace_.Clear ();
					
					//状態に応じて
					if (this.state_ == STATE_MAIN)
					{
						// カーソル
						this.apdat_.save_.ints[AppData.SAVEI_CURSOR_X] = tx;
						this.apdat_.save_.ints[AppData.SAVEI_CURSOR_Y] = ty;
						this.touchCursorRevision_ = true;
						
						//人
						Human human = GetHuman ();
						// A touch that misses every customer clears the focus if the cell under
						// the cursor carries FLAG_SELECT, or if focusWait_ has fallen to zero or
						// below.
						if (human == null)
						{
							//フォーカスしていて、人でもないタップだったらフォーカスを消す
							if (this.focus_ != null)
							{
								int[] curCell = GetCurCellLocation ();
								if (this.apdat_.map_.CheckDataRange (curCell[0], curCell[1]))
								{
									MapChip m = this.apdat_.map_.mapchips_[curCell[1]][curCell[0]];
									if (m.Check (ChipModel.FLAG_SELECT))
									{
										this.focus_ = null;
									}
								}
								
								if (this.focusWait_ <= 0)
								{
									this.focus_ = null;
								}
							}
						}
						else
						{
							//フォーカスしていない街人だったらフォーカスする
							if (this.focus_ != human)
							{
								this.focus_ = human;
								// Gives the new focus a short grace count, so the focus-clearing
								// branch above keeps it while the count is still positive.
								this.focusWait_ = 6;
								this.trackingFocus_ = false;
								
								TouchEffect effect = this.view_.AddEffect (TouchEffect.ID_HUMAN, 0, 0, -1, null);
								effect.arg_ = this.focus_;
							}
						}
					}
					else if (this.state_ == STATE_BUILD || this.state_ == STATE_BUILD_ROAD || this.state_ == STATE_DESTRUCT)
					{
						this.touchBuildDrag_ = false;
						int[] loc = GetCellLocation (tx, ty);
						int xi = loc[0];
						int yi = loc[1];
						
						loc = GetBuildRoadLastLocation ();
						// A drag moves the cursor only if the touch starts on the last road cell
						// or within CheckTouchCell's widened box around it; any other touch pans.
						if ((xi == loc[0] && yi == loc[1]) || CheckTouchCell (loc[0], loc[1], tx, ty))
						{
							this.touchBuildDrag_ = true;
							this.touchDragCamera_ = false;
							
							if (this.state_ == STATE_BUILD_ROAD && this.buildRoadStartX_ == -1)
							{
								// The zero entry makes the delta list non-empty, so the later tap
								// branch ignores this gesture and no fling speed is set; the key
								// click fires input once at touch-down.
								this.touchCameraPoint_.AddElement (new int[]{0, 0});
								canvas_.KeyClick (AppData.CTRLKEY_INPUT);
							}
						}
					}
					else if (this.state_ == STATE_GUIDE_ROOM)
					{
						this.touchBuildDrag_ = false;
						
						int[] loc = GetCellLocation (tx, ty);
						int xi = loc[0];
						int yi = loc[1];
						
						loc = GetCurCellLocation ();
						if ((xi == loc[0] && yi == loc[1]) || CheckTouchCell (loc[0], loc[1], tx, ty))
						{
							this.touchBuildDrag_ = true;
							this.touchDragCamera_ = false;
						}
					}
					
					this.lastCameraTouch_[0] = e.x;
					this.lastCameraTouch_[1] = e.y;
				}
				break;
				
			case 8:
				// Ignores moves while the finger stays under 4 pixels from the touch-down point on
				// both axes; the first larger move unlocks dragging for the rest of the gesture.
				if (this.buildLock_ && JMath.Abs (this.buildDownX_ - e.x) < 4 && JMath.Abs (this.buildDownY_ - e.y) < 4)
				{
					return;
				}
				this.buildLock_ = false;
				
				if (this.touchDragCamera_)
				{
					//カメラ移動
					if (this.touchCursorRevision_)
					{
						//カーソルを移動させずに画面ドラッグ or ビルドドラッグした場合
						SetCursor (this.camX_ + GetGameWidth () / 2, this.camY_ + GetGameHeight () / 2);
						this.touchCursorRevision_ = false;
					}
					
					// A step longer than 25 world units (625 = 25 squared) sets touchSkip_.
					if (dx * dx + dy * dy > 625)
					{
						this.touchSkip_ = true;
					}
					
					this.cursorHideWait_ = 0;
					if (this.state_ == STATE_BUILD || this.state_ == STATE_BUILD_ROAD || this.state_ == STATE_DESTRUCT || this.state_ == STATE_GUIDE_ROOM)
					{
						// Build-type states keep the camera fixed here and move the cursor against
						// the finger through SetCursor; other states pan the camera instead.
						SetCursor (this.apdat_.save_.ints[AppData.SAVEI_CURSOR_X] - (int)dx, this.apdat_.save_.ints[AppData.SAVEI_CURSOR_Y] - (int)dy);
					}
					else
					{
						SetCameraPosition (this.camX_ - (int)dx, this.camY_ - (int)dy);
					}
				}
				if (this.touchBuildDrag_)
				{
					//カーソル移動
					this.apdat_.save_.ints[AppData.SAVEI_CURSOR_X] = tx;
					this.apdat_.save_.ints[AppData.SAVEI_CURSOR_Y] = ty;
					this.touchCursorRevision_ = true;
				}
				
				//CursorHide
				if (this.state_ == STATE_BUILD || this.state_ == STATE_BUILD_ROAD || this.state_ == STATE_DESTRUCT || this.state_ == STATE_GUIDE_ROOM)
				{
					this.cursorHideWait_ = CURSOR_HIDE_WAIT;
				}
				
				//dragSpeed
				delta = null;
				// Keeps at most five deltas, newest at index 0: once full, the oldest array is
				// reused, overwritten and moved to the front.
				if (this.touchCameraPoint_.Size () < 5)
				{
					//5回までのイベント数を記録する
					delta = new int[]{(int)dx, (int)dy};
				}
				else
				{
					delta = (int[])this.touchCameraPoint_.LastElement ();
					delta[0] = (int)dx;
					delta[1] = (int)dy;
					this.touchCameraPoint_.RemoveElementAt (this.touchCameraPoint_.Size () - 1);
				}
				this.touchCameraPoint_.InsertElementAt (delta, 0);

				this.lastCameraTouch_[0] = e.x;
				this.lastCameraTouch_[1] = e.y;
				break;
				
			case 5:
				// Runs only when no move was logged since touch-down, so any drag past the dead
				// zone cancels the tap handling.
				if (this.touchCameraPoint_.Size () == 0)
				{
					//ドラッグしていない場合
					if (this.state_ == STATE_MAIN)
					{
						if (this.focus_ != null)
						{
							if (this.trackingFocus_)
							{
								// 今注視しているキャラと同じだった場合、移動モードを終了する
								int cx = this.camX_ + e.x * 100 / this.scale_;
								int cy = this.camY_ + (e.y - VIEW_Y) * 100 / this.scale_;
								
								// Tap box for the followed person is 26 by 38 units, centred on x_
								// and ending at the feet raised by h_.
								int pw = 26;
								int ph = 38;
								if (this.focus_.Visible () &&
									KairoMath.CheckHitPointRect (cx, cy, (int)this.focus_.x_ - pw / 2, (int)(this.focus_.y_ - ph - this.focus_.h_), pw, ph))
								{
									canvas_.KeyClick (AppData.CTRLKEY_INPUT);
								}
							}
							else
							{
								// Centres the cursor in the view before starting the chase; the
								// hint text is shown once and then recorded in the saved flag
								// bits.
								this.apdat_.save_.ints[AppData.SAVEI_CURSOR_X] = this.camX_ + GetGameWidth () / 2;
								this.apdat_.save_.ints[AppData.SAVEI_CURSOR_Y] = this.camY_ + GetGameHeight () / 2;
								
								StartCatch (this.focus_);
								
								// 説明する
								if (!BitUtil.Check (apdat_.save_.ints[AppData.SAVEI_FLAG], AppData.FLAG_EXPL_CUSTOMER_FOLLOW))
								{
									Push (SubForm.MakeTalkForm (0, "人の追跡を開始します。<br>このあと、もう一回人をタッチすると詳しい情報も見れます。", string.Empty));
									this.apdat_.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_EXPL_CUSTOMER_FOLLOW;
								}
							}
						}
						else
						{
							canvas_.KeyClick (AppData.CTRLKEY_INPUT);
						}
					}
					
					//ビルドドラッグ
					if (this.touchBuildDrag_)
					{
						canvas_.KeyClick (AppData.CTRLKEY_INPUT);
						
						if (this.state_ == STATE_BUILD)
						{
							//マップチップをエフェクトに登録
							int[] arg = GetCurCellLocation ();
							
							TouchEffect effect = this.view_.AddEffect (TouchEffect.ID_MAPCHIP, 0, 0, -1, null);
							effect.arg_ = new int[]{arg[0], arg[1], this.buildNo_};
						}
					}
					else if (this.state_ == STATE_BUILD || this.state_ == STATE_BUILD_ROAD || this.state_ == STATE_DESTRUCT || this.state_ == STATE_GUIDE_ROOM)
					{
						// カーソルを移動させてタップしたフラグを立てる
						int cx = this.camX_ + e.x * 100 / this.scale_;
						int cy = this.camY_ + (e.y - VIEW_Y) * 100 / this.scale_;
						int[] ci = GetCellLocation (cx, cy);
						
						this.apdat_.save_.ints[AppData.SAVEI_CURSOR_X] = this.camX_ + GetGameWidth () / 2;
						this.apdat_.save_.ints[AppData.SAVEI_CURSOR_Y] = this.camY_ + GetGameHeight () / 2;
						
						if (this.apdat_.map_.CheckDataRange (ci[0], ci[1]))
							StartBuildTrack (this.apdat_.map_.mapchips_[ci[1]][ci[0]]);
					}
				}
				break;
				
			case 1:
				//dragSpeed
				if (this.touchCameraPoint_.Size () > 0 && this.touchDragCamera_)
				{
					int[] speed = (int[])this.touchCameraPoint_.FirstElement ();
					// Fling speed is the current event delta minus the newest logged delta; the
					// fractional carry is cleared so the fling starts clean.
					this.touchCameraSpeed_.Set ((int)dx - speed[0], 0, (int)dy - speed[1]);
					this.touchCameraDecimal_.Set (0, 0, 0);
				}
				
				this.touchDragCamera_ = false;
				break;

			case 12:
				// Pinching ends any build drag and stops camera dragging, so the fling branch on
				// release is skipped.
				this.touchBuildDrag_ = false;
				// pinchScaleValue_ may run PINCH_SCALE_PADDING past the maximum. Above 100 the
				// padding is taken off but never below 100, so every value from 100 to 100 +
				// padding gives 100% and the pinch holds there before zooming in. The top still
				// maps to GetScaleMax().
				this.pinchScaleValue_ = AppData.Clamp (this.pinchScaleValue_ + e.pinch, GetScaleMin (), GetScaleMax () + PINCH_SCALE_PADDING);
				int scale = this.pinchScaleValue_;
				if (scale > 100)
				{
					scale = AppData.ClampMin (scale - PINCH_SCALE_PADDING, 100);
				}
				SetScale (scale);
				this.touchDragCamera_ = false;
				break;
			}
		}
		
		public void SetCameraPosition (int x, int y)
		{
			Map map = this.apdat_.map_;
			int x2 = map.viewX_ + map.viewW_;
			int y2 = map.viewY_ + map.viewH_;
			
			// Keeps the view inside the map's view rectangle; for y the upper bound is applied
			// last, so it takes priority when the map is shorter than the view.
			this.camX_ = AppData.Clamp (x, map.viewX_, x2 - GetGameWidth ());
			this.camY_ = AppData.ClampMin (y, map.viewY_);
			this.camY_ = AppData.ClampMax (this.camY_, y2 - GetGameHeight ());
			// Each camera move also puts the saved cursor at the view centre.
			this.apdat_.save_.ints[AppData.SAVEI_CURSOR_X] = this.camX_ + GetGameWidth () / 2;
			this.apdat_.save_.ints[AppData.SAVEI_CURSOR_Y] = this.camY_ + GetGameHeight () / 2;
		}
		
		/// <summary>
		/// Returns one shared array that later calls overwrite; copy the values if they must be
		/// kept.
		/// </summary>
		private int[] GetScaleRange ()
		{
			this.getScaleRange_tmp[0] = GetScaleMin ();
			this.getScaleRange_tmp[1] = GetScaleMax ();
			return this.getScaleRange_tmp;
		}
		
		//定数から出来るだけすぐに取れるように
		private int GetScaleMin ()
		{
			// Narrow views (240 pixels or less) may zoom out further, to 60% instead of 75%.
			if (this.view_.GetGameWidth () > 240)
			{
				return 75;
			}
			
			return 60;
		}
		private int GetScaleMax()
		{
			return 200;
		}
		
		/// <summary>
		/// Clamps to the scale range and leaves things alone if nothing changes. Then it shifts the
		/// camera by half the change in visible size to keep the centre fixed. Example: 400 pixels
		/// of width at 100% shows 400 units, at 200% shows 200, so camX_ grows by 100.
		/// </summary>
		private void SetScale (int scale)
		{
			int[] range = GetScaleRange ();
			scale = AppData.Clamp (scale, range[0], range[1]);
			if (scale == this.scale_)
			{
				return;
			}
			
			//中央がズレるので補正する必要がある
			int w1 = GetGameWidth ();
			int h1 = GetGameHeight ();
			
			this.scale_ = scale;
			
			//補正
			SetCameraPosition (
				this.camX_ - (GetGameWidth () - w1) / 2,
				this.camY_ - (GetGameHeight () - h1) / 2);
		}
		
		public int GetGameWidth ()
		{
			// Visible world width: screen pixels right of VIEW_X scaled by 100/scale_.
			return (this.view_.GetGameWidth () - VIEW_X) * 100 / this.scale_;
		}
		
		public int GetGameHeight ()
		{
			return (this.view_.GetGameHeight () - VIEW_Y) * 100 / this.scale_;
		}

		//--------------------------------
		// HitTest
		//--------------------------------
		
		internal Human GetHuman ()
		{
			return GetHuman (this.apdat_.save_.ints[AppData.SAVEI_CURSOR_X], this.apdat_.save_.ints[AppData.SAVEI_CURSOR_Y]);
		}
		
		internal Human GetHuman (int x, int y)
		{
			return GetHuman (x, y, 6, 6);
		}
		
		/// <summary>
		/// Picks the visible customer whose box (16+px by 28+py, raised by h_) holds the point.
		/// Among those it takes the one nearest a spot 15 units above its feet. A tie keeps the
		/// earlier one in the list, and null means no hit.
		/// </summary>
		internal Human GetHuman (int x, int y, int px, int py)
		{
			int w = 16 + px;
			int h = 28 + py;
			
			Human human = null;
			int dist = int.MaxValue;
			
			for (int i = 0; i < this.apdat_.humans_.Size (); i++)
			{
				Human candidate = (Human)this.apdat_.humans_.ElementAt (i);
				
				if (candidate.Visible () && candidate.type_ == Human.TYPE_CUSTOMER &&
					KairoMath.CheckHitPointRect (x, y, (int)candidate.x_ - w / 2, (int)(candidate.y_ - h - candidate.h_), w, h))
				{
					int sx = (int)(candidate.x_ - x);
					int sy = (int)(candidate.y_ - 15 - y);
					int d = sx * sx + sy * sy;
					if (d < dist)
					{
						human = candidate;
						dist = d;
					}
				}
			}
			
			return human;
		}
		
		public void StartBuildTrack (MapChip mc)
		{
			// Drops any focused or caught person and stores the cell and the starting cursor, so
			// tracking works from that origin.
			this.focus_ = null;
			this.catchHuman_ = null;
			this.catchMapChip_ = mc;
			this.catchFrame_ = 0;
			this.catchStartCursorX_ = this.apdat_.save_.ints[AppData.SAVEI_CURSOR_X];
			this.catchStartCursorY_ = this.apdat_.save_.ints[AppData.SAVEI_CURSOR_Y];
			this.trackingFocus_ = false;
			
			this.isBuildTrack_ = true;
		}
		
		public int GetViewOffsetX ()
		{
			return VIEW_X - this.camX_;
		}
		
		public int GetViewOffsetY ()
		{
			return VIEW_Y - this.camY_;
		}
		
		public MapChip GetBuildRoadLast ()
		{
			int[] loc = GetBuildRoadLastLocation ();
			return this.apdat_.map_.mapchips_[loc[1]][loc[0]];
		}
		
		public int[] GetBuildRoadLastLocation ()
		{
			int[] loc;
			Vector biList = GetBuildRoadList ();
			// Without a road list the current cursor cell is used. If the last entry equals the
			// road start, the first entry is returned instead.
			if (biList.Size () == 0)
			{
				loc = GetCurCellLocation ();
			}
			else
			{
				loc = (int[])biList.LastElement ();
				if (loc[0] == this.buildRoadStartX_ && loc[1] == this.buildRoadStartY_)
				{
					loc = (int[])biList.FirstElement ();
				}
			}
			return loc;
		}
		
		private bool CheckTouchCell (int xi, int yi, int tx, int ty)
		{
			int[] loc = this.apdat_.TransformTopView (tx, ty);
			tx = loc[0];
			ty = loc[1];
			
			// マップチップの矩形判定が縦に長いのでそれぞれ補正する
			int range = 2000 / this.scale_;
			
			int[] p;
			loc = this.apdat_.GetIsometric (xi, yi);
			// The box runs from the cell's top-view top edge minus range to two STEP_Y rows below
			// plus range. Both corners and the touch point are in top-view space.
			loc[0] += Map.STEP_X;
			p = this.apdat_.TransformTopView (loc[0], loc[1] - range);
			int x1 = p[0];
			int y1 = p[1];
			
			p = this.apdat_.TransformTopView (loc[0], loc[1] + Map.STEP_Y * 2 + range);
			int x2 = p[0];
			int y2 = p[1];
			
			return KairoMath.CheckHitPointRect (tx, ty, x1, y1, x2 - x1, y2 - y1);
		}
		
		public void ResetCursor ()
		{
			// Same centring as SetCameraPosition, without moving the camera.
			this.apdat_.save_.ints[AppData.SAVEI_CURSOR_X] = this.camX_ + GetGameWidth () / 2;
			this.apdat_.save_.ints[AppData.SAVEI_CURSOR_Y] = this.camY_ + GetGameHeight () / 2;
		}
		
		//--------------------
		// その他のメソッド
		//--------------------
		public void ResetOffscreen ()
		{
			// Only raises the flag; the offscreen reset happens wherever resetOffscreen_ is read.
			this.resetOffscreen_ = true;
		}
	}
}
