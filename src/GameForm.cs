/*
 * A partial form class that runs the main game screen: it holds the mode constants, soft-key
 * table, camera, cursor, build and catch state, and the per-session counters the rest of the class
 * works on. Init loads the chip sheet for the season of the saved month, restores zoom and cursor
 * from the save, enters STATE_MAIN and creates an offscreen. The offscreen takes GameScreenLayout
 * for its size and format, and StaticRender for its static layer. StaticRender rebuilds the shared
 * z-sort list in AppData from every map chip, then draws it in one pass.
 */
using game;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.graphics;
using kairo.unity.m3d4.util3d;
using kairo.unity.io;
using main;
using data;
using panel;
using java.util;
using System.Collections.Generic;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// The STATE_ values 0 to 6 name the form's modes; state_ holds the current one and starts
		/// at STATE_MAIN, and ToString reports it.
		/// </summary>
		public static int STATE_MAIN = 0;
		public static int STATE_BUILD = 1;
		public static int STATE_BUILD_ROAD = 2;
		public static int STATE_DESTRUCT = 3;
		public static int STATE_CATCH = 4;
		public static int STATE_PURCHASE_LOT = 5;

		public static int STATE_GUIDE_ROOM = 6;
		/// <summary>
		/// Seven rows of soft-key label pairs, matching the seven STATE_ values 0 to 6 in order;
		/// only the main mode pairs SOFT_SAVE with SOFT_MENU, while the others offer SOFT_MODORU or
		/// no label.
		/// </summary>
		static int[][] softLabels_ = new int[][]{
			new int[]{ AppData.SOFT_SAVE, AppData.SOFT_MENU},
			new int[]{ AppData.SOFT_NONE, AppData.SOFT_MODORU},
			new int[]{ AppData.SOFT_NONE, AppData.SOFT_MODORU},
			new int[]{ AppData.SOFT_NONE, AppData.SOFT_MODORU},
			new int[]{ AppData.SOFT_NONE, AppData.SOFT_NONE},
			new int[]{ AppData.SOFT_NONE, AppData.SOFT_NONE},
			new int[]{ AppData.SOFT_NONE, AppData.SOFT_MODORU}
		};
		
		public int state_ = STATE_MAIN;
		
		public static int BOTTOM_INFO_BAR = 22;

		public static int VIEW_X = 0;
		public static int VIEW_Y = 24;
		public static int VIEW_W = 240;
		/// <summary>
		/// Derived as 240 - 24 = 216, so the view area covers the part of a 240-pixel screen below
		/// the 24-pixel band at VIEW_Y.
		/// </summary>
		public static int VIEW_H = 240 - VIEW_Y;
		/// <summary>
		/// Start value for cursorHideWait_, which is initialised from it.
		/// </summary>
		static int CURSOR_HIDE_WAIT = 40;
		
		int buildNo_ = game.Human.CUST_CHAR0;
		bool[][] buildPermissions_;
		
		/*
		 * 建設中の床表示点滅
		 */
		int constructBlinkWait_;

		/*
		 * 建設エフェクト
		 */
		public int buildEffectX_;
		public int buildEffectY_;
		public int buildEffectWait_;
		int buildTouchFrame_ = int.MaxValue;

		SubForm menu_;

		int frame_;
		/*
		* キャッシュ
		*/
		int[] lastCameraTouch_ = new int[ 2 ];
		int camX_;
		int camY_;
		int qCamX_, qCamY_;
		List<int[]>	cameraMoveTrace_ = new List<int[]>();
		internal int[] seasonAnimFrames_ = new int[ 2 ];
		
		int destructRoadModel_;

		int buildRoadStartX_;
		int buildRoadStartY_;
		
		/*
		 * 	ゲーム内情報
		 */
		int[] appearSameDayCustomer_tmp;

		int cursorPressCnt_;
		int cursorHideWait_ = CURSOR_HIDE_WAIT;

		/* 看板娘 */
		public game.Human focus_;
		public bool trackingFocus_ = true;
		int focusWait_ = 60 * 2;
		
		public game.Human catchHuman_;
		public game.MapChip catchMapChip_;
		int catchFrame_;
		int catchStartCursorX_;
		int catchStartCursorY_;
		
		int purchaseLotWidth_;
		int purchaseLotHeight_;
		
		public Vector script_;
		
		public bool sceneMode_;
		public bool stop_;
		//-------------------------	そのほか	-------------------------

		internal kairo.unity.util.FastVector touchCameraPoint_ = new kairo.unity.util.FastVector();

		int errFunc_;
		int errLine_;
		
		public int seasonFrame_;
		
		public int oldGuidePoints_;
		public long addGuidePoints_;
		public int addGuideFrame_;

		public InvestData inviteInvest_;

		public int offYear_;
		public int offMonth_;
		public int offHour_;
		public long offMoney_;
		public int offSeason_;
		/// <summary>
		/// Percentage zoom; Init resets it to 100 each time the form is set up.
		/// </summary>
		public int scale_ = 100;
		public int pinchScaleValue_;	//	ピンチ差分のキャッシュ

		public static int AROUNDWND_WIDTH = 240;
		public static int AROUNDWND_HEIGHT = 70;
		public static int PINCH_SCALE_PADDING = 40;

		public static int SCR_EVENT = 0;
		public static int SCR_WAIT = 1;
		public static int SCR_SCENE = 2;
		public static int SCR_SPECIAL = 3;

		/// <summary>
		/// Created in Init with RenderGameScreen, StaticRender and GameScreenLayout as its
		/// callbacks; StaticRender clears resetOffscreen_ after each full redraw.
		/// </summary>
		kairo.unity.graphics.Offscreen offGameScreen_;
		bool resetOffscreen_;
		
		public GameForm
				() : base( AppData.FORMID_GAME )
		{
			// The constructor caches the AppData, Canvas and FormManager singletons that Init and
			// StaticRender read through apdat_, canvas_ and formMan_.
			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
			SubForm menuForm = new SubForm();
			SubForm subForm = new SubForm();
			RankForm rankForm = new RankForm();
			game.DelayEvent delayEvent = new game.DelayEvent();
			game.Human human = new game.Human();
			game.Map map = new game.Map();
			game.MapChip mapChip = new game.MapChip();
			panel.MainPanel mainPanel = new panel.MainPanel();
		}
    

		public bool isBuildTrack_;
		public int buildDownX_;
		public int buildDownY_;
		public bool buildLock_;
		
		public int touchBuildDragFrame_;
		public bool touchSkip_;
		public bool touchCursorRevision_;	//	タップアウト時のカーソル補正を切る
		public static int DLGID_TESTLIMIT = 100;

		public bool autoSave_;

		internal int touchCameraDelay_	= 10;
		internal bool touchDragCamera_;
		internal bool touchBuildDrag_	= false;
		
		internal kairo.unity.m3d4.util3d.Vector3D touchCameraSpeed_ = new kairo.unity.m3d4.util3d.Vector3D();
		internal kairo.unity.m3d4.util3d.Vector3D touchCameraDecimal_ = new kairo.unity.m3d4.util3d.Vector3D();

		/// <summary>
		/// Debug text of the mode and the two error markers; state 2, errFunc_ 5 and errLine_ 12
		/// give "GameForm:2,5,12".
		/// </summary>
		public override string ToString() {
			return "GameForm:" + state_ + "," + errFunc_ + "," + errLine_;
		}
		public override bool Init() {
			base.Init();
			
			// The previous season's chip sheet is disposed before the field is replaced, so a
			// second Init does not keep two sheets loaded.
			if ( apdat_.resChipSeason_ != null )
				apdat_.resChipSeason_.Dispose();

			apdat_.resChipSeason_ = null;
			// The season comes from the saved month, is kept in loadedChipResourceSeason_ and
			// forms the descriptor name, so season 1 loads "img1.inf".
			apdat_.loadedChipResourceSeason_ = apdat_.GetSeason( apdat_.save_.ints[ AppData.SAVEI_MONTH ] );
			apdat_.resChipSeason_ = new ResourceManager(
					"img" + apdat_.loadedChipResourceSeason_ + ".inf",
					null,
					null,
					null,
					null,
					null,
					null
			);
			// The sheet's data is read from the resource record store; this must run after the
			// ResourceManager above exists.
			apdat_.resChipSeason_.Load( RecordStore.ReadRecord( AppData.RS_RESOURCE, AppData.RSRES_SEASON_CHIP ), 3 );
			scale_ = 100;
			// With PINCH_SCALE_PADDING at 40 this gives 100 + 20 = 120, half the padding above the
			// reset scale.
			pinchScaleValue_ = 100 + PINCH_SCALE_PADDING / 2;
			menu_ = new SubForm( SubForm.TYPE_MAIN_MENU, 5, 25 );
			
			// The saved cursor cell is applied before ChangeState, so the main mode starts with
			// the restored position.
			SetCursor( apdat_.save_.ints[ AppData.SAVEI_CURSOR_X ], apdat_.save_.ints[ AppData.SAVEI_CURSOR_Y ] );
			ChangeState( STATE_MAIN );
			
			script_ = new Vector();
			
			// CheckIn runs only when the saved check-in count is still zero.
			if ( apdat_.save_.ints[ AppData.SAVEI_CHECKIN_TIME_COUNT ] == 0 ) {
				CheckIn();
			}

			// int.MaxValue here is a large sentinel for the season frame counter.
			seasonFrame_ = int.MaxValue;

			app_.SetOrientation( apdat_.sysSave_.ints[ AppData.SYSSAVEI_SCREEN_ORIENTATION ] );

			SetTouchValue( 393216, GetTouchValue( 393216, 0 ) );
			
			ResetCursor();

			// The offscreen drives drawing through the three callbacks, so StaticRender and
			// GameScreenLayout run from it and not from Init.
			offGameScreen_ = kairo.unity.graphics.Offscreen.CreateOffscreen( RenderGameScreen, StaticRender, GameScreenLayout, 0 );
			kairo.unity.graphics.Offscreen.SetLowDepthScaling( 512f );
			return true;
		}

		/// <summary>
		/// The size is the game view scaled by 100/60 with integer division, plus one pixel for the
		/// truncated remainder; a 240-wide view gives 24000 / 60 + 1 = 401.
		/// </summary>
		public void GameScreenLayout( out int width, out int height, out kairo.unity.ui.Image.Format format, out kairo.unity.ui.Image.Filter filterMode ) {
			width = view_.GetGameWidth() * 100 / 60 + 1;
			height = view_.GetGameHeight() * 100 / 60 + 1;
			format = kairo.unity.ui.Image.Format.RGB565;
			filterMode = kairo.unity.ui.Image.Filter.NEAREST;
		}

		int[] getCurCellLocation_tmp = new int[ 2 ];
		int[] getCellLocation_tmp = new int[ 2 ];
		/// <summary>
		/// Three cell offsets, (0,1), (1,0) and (1,1), the neighbours below, right and diagonal of
		/// a cell.
		/// </summary>
		internal int[][] CHECK = new int[][]{ new int[]{ 0, 1 }, new int[]{ 1, 0 }, new int[]{ 1, 1 } };
		int[] getScaleRange_tmp = new int[ 2 ];

		/// <summary>
		/// Rebuilds the shared z-sort list from scratch, one pass over every map chip, then draws
		/// it and returns true.
		/// </summary>
		public bool StaticRender( kairo.unity.ui.Graphics g, kairo.unity.graphics.Offscreen offscreen ) {
			/* ビューポート描画 */

			bool nightTime = apdat_.CheckNightTime();
			
			// The list is shared in AppData, so it is emptied first; otherwise the previous pass's
			// objects would be drawn again.
			apdat_.ClearZSortObjects();

			MapChip[][] mapchips = apdat_.map_.mapchips_;

			for ( int yi=0 ; yi<mapchips.Length ; ++yi ) {
				for ( int xi=0 ; xi<mapchips[ yi ].Length ; ++xi ) {
					MapChip mapchip = mapchips[ yi ][ xi ];
					ChipModel model = mapchip.GetModel();
					Building building = mapchip.GetBuilding();
					
					int mapchipX = mapchip.xi_;
					int mapchipY = mapchip.yi_;
					
					if ( building != null ) {
						// A building bigger than one cell is drawn from its anchor chip only;
						// other covered chips are skipped unless the building is still being
						// built.
						if ( model.structureTest_.Length * model.structureTest_[ 0 ].Length > 1
									&& ( ( ( mapchipX != building.xi_ )
											|| ( mapchipY != building.yi_ )
											) && !building.IsConstructing()
										)
								)
						{
							continue;
						}
					}

					// This flag marks the chip to be shaded: it is set at night
					// for unlit chips and for guest rooms that are asleep or empty.
					bool dark = false;

					// At night a chip without FLAG_LIGHT is dark, and a guest room is dark when
					// its building is asleep or has no humans.
					if ( nightTime ) {
						if ( mapchip.Check( ChipModel.FLAG_LIGHT ) == false )
							dark = true;

						if ( model.type_ == ChipModel.TYPE_GUEST_ROOM ) {
							if ( ( building.sleeping_ ) || ( building.humans_.Size() == 0 ) )
								dark = true;
						}
					}
					
					if ( !mapchip.IsConstructing() && model != null ) {
						//	各ビジュアルチップの表示

							for ( int iy=0;iy<model.structureTest_.Length ; ++iy ) {
								for ( int ix=0 ; ix<model.structureTest_[ iy ].Length ; ++ix ) {
									int cid = model.structureTest_[ iy ][ ix ];
									ChipModel chipModel = apdat_.chipModels_[ cid ];

									// The structure grid ends at this chip, so the anchor is its
									// bottom-right cell; for a 2x2 model at (x,y), iy=0 and ix=0
									// read chip (y-1, x-1) and iy=1, ix=1 read (y, x).
									MapChip mapchipMng = apdat_.map_.mapchips_[ mapchipY - ( model.structureTest_.Length - 1 ) + iy ][ mapchipX - ( model.structureTest_[ iy ].Length - 1 ) + ix ];
									int drawX2 = mapchipMng.drawX_;
									int drawY2 = mapchipMng.drawY_;
									// Depth grows with screen Y, lowered by the part's own depth_,
									// so parts further down the screen sort in front.
									int z = drawY2 + Map.STEP_Y - chipModel.depth_;
									
									if ( BitUtil.Check( chipModel.flag_, ChipModel.FLAG_LOWEST ) ) {
										// The key packs part id, row and column as id*10000 +
										// y*100 + x; id 5 at row 3, column 7 gives 50307, which
										// stays unique while coordinates are below 100.
										apdat_.InsertGameObject( 3, chipModel.id_*10000+mapchipY*100+mapchipX, z - 100, chipModel.seb_, mapchip.GetFrame(), drawX2, drawY2, dark );
									} else {
										// A part without FLAG_LOWEST is added twice, to layer 3 at
										// z - 100 and to layer 2 at z, while a lowest part gets
										// only the layer 3 entry.
										apdat_.InsertGameObject( 3, chipModel.id_*10000+mapchipY*100+mapchipX, z - 100, chipModel.seb_, mapchip.GetFrame(), drawX2, drawY2, dark );
										apdat_.InsertGameObject( 2, chipModel.id_*10000+mapchipY*100+mapchipX, z, chipModel.seb_, mapchip.GetFrame(), drawX2, drawY2, dark );
									}

									// Bathhouse curtains and mats add the gender value from the
									// model's data to a base frame, so male and female variants
									// share one sprite sheet.
									if ( chipModel.type_ == ChipModel.TYPE_BATHHOUSE ) {
										if ( chipModel.id_ == AppData.CHIP_BATHHOUSE_MALE_H || chipModel.id_ == AppData.CHIP_BATHHOUSE_FEMALE_H ) {
											int x1 = drawX2 + 2;
											int y1 = drawY2 + 11;

											apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, drawY2 + Map.STEP_Y - chipModel.depth_ + 13, AppData.RESGAME_SEB_BATHHOUSE00_NOREN, 2 + chipModel.data_[ ChipModel.DATA_BATHHOUSE_GENDER ], x1, y1, dark );
											x1 += 28;
											y1 -= 14;
											apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, drawY2 + Map.STEP_Y - chipModel.depth_ + 1, AppData.RESGAME_SEB_MAT, 4 + chipModel.data_[ ChipModel.DATA_BATHHOUSE_GENDER ], x1, y1, dark );
										} else {
											apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, drawY2 + Map.STEP_Y - chipModel.depth_ + 13, AppData.RESGAME_SEB_BATHHOUSE00_NOREN, chipModel.data_[ ChipModel.DATA_BATHHOUSE_GENDER ], drawX2 + 28, drawY2 + 10, dark );
											if ( chipModel.id_ == AppData.CHIP_BATHHOUSE_MALE || chipModel.id_ == AppData.CHIP_BATHHOUSE_FEMALE ) {
												apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, drawY2 + Map.STEP_Y - chipModel.depth_ + 1, AppData.RESGAME_SEB_MAT, 0 + chipModel.data_[ ChipModel.DATA_BATHHOUSE_GENDER ], drawX2 + 12 - 2, drawY2 - 3, dark );
											}
											
											if ( chipModel.id_ == AppData.CHIP_LBATHHOUSE_MALE || chipModel.id_ == AppData.CHIP_LBATHHOUSE_FEMALE ) {
												apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, drawY2 + Map.STEP_Y - chipModel.depth_ + 1, AppData.RESGAME_SEB_MAT, 2 + chipModel.data_[ ChipModel.DATA_BATHHOUSE_GENDER ], drawX2 + 6, drawY2 - 5, dark );
											}
										}
									}

									if ( chipModel.id_ == AppData.CHIP_LOBBY_OUTCOUNTER ) {
										// The offsets reduce to drawX2 + 18 and drawY2 + 18; the
										// desk sorts 5 pixels below its own top.
										int x1 = drawX2 + 42 + 10 - 30 - 4;
										int y1 = drawY2 + 2 - 5 + 15 + 6;
										apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, y1 + 5, AppData.RESGAME_SEB_LOBBY_PARTS, AppData.LOBBY_PARTS_DESK, x1, y1, dark );
									}
									if ( chipModel.id_ == AppData.CHIP_LOBBY_INCOUNTER ) {
										// This reduces to drawX2 + 40 and drawY2 + 12; the two
										// desk parts sort at y1 + 11 and y1 + 5, so DESK2 is
										// ordered in front of DESK3.
										int x1 = drawX2 + 33 + 10 - 3;
										int y1 = drawY2 + 14 - 5 + 3;
										apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, y1 + 11, AppData.RESGAME_SEB_LOBBY_PARTS, AppData.LOBBY_PARTS_DESK2, x1, y1, dark );
										apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, y1 + 5, AppData.RESGAME_SEB_LOBBY_PARTS, AppData.LOBBY_PARTS_DESK3, x1, y1, dark );
										x1 = drawX2 + 20 - 6;
										y1 = drawY2 + 10 + 3;
										apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, y1, AppData.RESGAME_SEB_LOBBY_PARTS, AppData.LOBBY_PARTS_TREE, x1, y1, dark );
									}
									
									/* エステ */
									if ( chipModel.id_ == AppData.CHIP_ESTHE_ROOM ) {
										// The bed sorts 3 pixels past the chip's STEP_Y line, just
										// in front of its floor.
										int x1 = drawX2 + 30 - 5;
										int y1 = drawY2 + 15 - 5;
										apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, drawY2 + Map.STEP_Y + 3, AppData.RESGAME_SEB_ESTHE_BED, 0, x1, y1, dark );
									}
									/* 読書 */
									if ( chipModel.id_ == AppData.CHIP_READING ) {
										int x1 = drawX2 + 35;
										int y1 = drawY2 + 15;
										int sid = AppData.RESGAME_SEB_READING_DESK;
										apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, drawY2 + Map.STEP_Y + 10, sid, 0, x1, y1, dark );
									}
									/* ピンボール */
									if ( chipModel.id_ == AppData.CHIP_PINBALL ) {
										int x1 = drawX2 + 32;
										int y1 = drawY2 + 9;
										int sid = AppData.RESGAME_SEB_PINBALL_CHAIR;
										apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, drawY2 + Map.STEP_Y + 5, sid, 0, x1, y1, dark );
									}
									/* BAR */
									if ( chipModel.id_ == AppData.CHIP_BAR ) {
										// The chair at drawX2 + 41, drawY2 + 13 sorts at STEP_Y +
										// 13, ahead of the desk at STEP_Y + 5, so the chair is
										// ordered in front of the counter.
										int x1 = drawX2 + 34 + 7;
										int y1 = drawY2 + 17 - 4;
										int sid = AppData.RESGAME_SEB_BAR_CHAIR;
										apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, drawY2 + Map.STEP_Y + 13, sid, 0, x1, y1, dark );
										x1 = drawX2 + 24 + 6;
										y1 = drawY2 + 12 - 3;
										sid = AppData.RESGAME_SEB_BAR_DESK;
										apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, drawY2 + Map.STEP_Y + 5, sid, 0, x1, y1, dark );
									}
									/* 運命 */
									if ( chipModel.id_ == AppData.CHIP_FORTUNE ) {
										int x1 = drawX2 + 40;
										int y1 = drawY2 + 15;
										int sid = AppData.RESGAME_SEB_FORTUNE_CHAIR;
										apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, drawY2 + Map.STEP_Y + 12, sid, 0, x1, y1, dark );
									}
									/* カラオケ */
									if ( chipModel.id_ == AppData.CHIP_KARAOKE ) {
										int x1 = drawX2 + 24;
										int y1 = drawY2 + 12;
										int sid = AppData.RESGAME_SEB_KARAOKE_STAND;
										apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, drawY2 + Map.STEP_Y + 12, sid, 0, x1, y1, dark );
									}
									//	卓球
									if ( chipModel.id_ == AppData.CHIP_PINGPONG_R ) {
										// Offsets reduce to drawX2 + 16 and drawY2 + 4.
										int x1 = drawX2 + 12 + 4;
										int y1 = drawY2 + 6 - 2;
										int sid = AppData.RESGAME_SEB_PINGPONG_TABLE;
										apdat_.InsertGameObject( 4, mapchipY*100+mapchipX, drawY2 + Map.STEP_Y + 2, sid, 0, x1, y1, dark );
									}
								}
							}
					}
				}
			}
			
			//	メインのチャンク家具描画
            apdat_.DrawZSortObjects(g, true);
			
			// Cleared once the full list has been drawn, so the flag marks only the state before
			// the next complete static redraw.
			resetOffscreen_ = false;
			return true;
		}
	}
}
