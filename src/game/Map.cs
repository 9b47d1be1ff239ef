using java.io;
using java.util;
using kairo.unity.util;
using main;
using data;
namespace game
{
	public class Map
	{
		public static int STEP_X = 32;
		public static int STEP_Y = 16;
		public static int SIZE_W = 64;
		public static int SIZE_H = 32;
		//Walking direction of each appear area: 0 the sidewalk below the lot, 1 the one right of it.
		public static int[][] SIDEWALK_DIRECT = { new int[] { 1, 0 }, new int[] { 0, 1 } };
		//The first map: its size, the lot's top-left cell and size. The map holds every cell of the
		//view's rectangle around the lot, also once its land purchases have grown it by 5.
		private const int MAP_W = 52, MAP_H = 52, LOT_X = 22, LOT_Y = 22, LOT_W = 12, LOT_H = 12;
		//Cells shown around the lot (left/top, right/bottom).
		private const int VIEW_MARGIN = 4;

		private AppData apdat_;

		public MapChip[][] mapchips_;
		public int lotLeft_, lotTop_, lotRight_, lotBottom_;
		public int viewX_, viewY_, viewW_, viewH_;
		public Vector buildings_;
		public Vector[] modelTable_;
		public int[] combinations_;
		public int[][][] appearPoints_;
		public bool update_ = true;
		public bool loading_;

		public Map() {
			apdat_ = AppData.GetInstance();
		}

		public int GetWidthNum() {
			return mapchips_[0].Length;
		}

		public int GetHeightNum() {
			return mapchips_.Length;
		}

		public bool CheckDataRange(int xi, int yi) {
			return 0 <= yi && yi < mapchips_.Length && 0 <= xi && xi < mapchips_[yi].Length;
		}

		public bool CheckLot(int xi, int yi) {
			return lotLeft_ <= xi && xi < lotRight_ && lotTop_ <= yi && yi < lotBottom_;
		}

		//The first map: ground, a wall round the lot with a gate in its bottom side, the sidewalks
		//below and right of it, and the entrance with its lobby counters and a road to the gate.
		public void NewGame() {
			loading_ = true;
			update_ = true;
			buildings_ = new Vector();
			mapchips_ = new MapChip[MAP_H][];
			for (int y = 0; y < MAP_H; y++) {
				mapchips_[y] = new MapChip[MAP_W];
				for (int x = 0; x < MAP_W; x++) {
					mapchips_[y][x] = new MapChip(x, y);
					mapchips_[y][x].SetModelId(AppData.CHIP_GROUND, 0);
				}
			}
			lotLeft_ = LOT_X;
			lotTop_ = LOT_Y;
			lotRight_ = LOT_X + LOT_W;
			lotBottom_ = LOT_Y + LOT_H;
			for (int x = lotLeft_ - 1; x <= lotRight_; x++) {
				mapchips_[lotTop_ - 1][x].SetModelId(AppData.CHIP_WALL, 0);
				mapchips_[lotBottom_][x].SetModelId(AppData.CHIP_WALL, 0);
			}
			for (int y = lotTop_ - 1; y <= lotBottom_; y++) {
				mapchips_[y][lotLeft_ - 1].SetModelId(AppData.CHIP_WALL, 0);
				mapchips_[y][lotRight_].SetModelId(AppData.CHIP_WALL, 0);
			}
			for (int i = 0; i < MAP_W; i++) mapchips_[lotBottom_ + 1][i].SetModelId(AppData.CHIP_SIDEWALK, 0);
			for (int i = 0; i < MAP_H; i++) mapchips_[i][lotRight_ + 1].SetModelId(AppData.CHIP_SIDEWALK, 0);
			int gx = lotLeft_ + LOT_W / 2;
			PlaceGate(AppData.CHIP_GATE_LEFT, gx, lotBottom_);
			PlaceGate(AppData.CHIP_GATE_RIGHT, gx + 1, lotBottom_);
			ChipModel entrance = apdat_.chipModels_[AppData.CHIP_ENTRANCE];
			int ey = lotBottom_ - 4;
			Build(AppData.CHIP_ENTRANCE, gx, ey, true);
			for (int y = ey + 1; y < lotBottom_; y++) Build(AppData.CHIP_ROAD, gx, y, true);
			int cx = gx - entrance.GetWidthNum();
			Build(AppData.CHIP_LOBBY_INCOUNTER, cx, ey, true);
			Build(AppData.CHIP_LOBBY_OUTCOUNTER, cx, ey - apdat_.chipModels_[AppData.CHIP_LOBBY_INCOUNTER].GetHeightNum(), true);
			for (int y = 0; y < MAP_H; y++) {
				for (int x = 0; x < MAP_W; x++) mapchips_[y][x].BuildEnd();
			}
			loading_ = false;
			SetupLot();
			UpdateTables();
			int[] c = apdat_.GetCellCenter(gx, ey);
			apdat_.save_.ints[AppData.SAVEI_CURSOR_X] = c[0];
			apdat_.save_.ints[AppData.SAVEI_CURSOR_Y] = c[1];
		}

		//A gate replaces the wall, which stays under it.
		private void PlaceGate(int id, int xi, int yi) {
			MapChip chip = mapchips_[yi][xi];
			chip.underStack_.InsertElementAt(new short[] { (short)chip.GetModelId(), (short)chip.GetFrame() }, 0);
			Build(id, xi, yi, true);
		}

		//View rectangle and appear points follow the lot.
		private void SetupLot() {
			int x0 = AppData.ClampMin(lotLeft_ - VIEW_MARGIN, 0), y0 = AppData.ClampMin(lotTop_ - VIEW_MARGIN, 0);
			int x1 = AppData.ClampMax(lotRight_ + VIEW_MARGIN - 1, GetWidthNum() - 1);
			int y1 = AppData.ClampMax(lotBottom_ + VIEW_MARGIN - 1, GetHeightNum() - 1);
			viewX_ = apdat_.GetIsometricX(x0, y1);
			viewY_ = apdat_.GetIsometricY(x0, y0);
			viewW_ = apdat_.GetIsometricX(x1, y0) + SIZE_W - viewX_;
			viewH_ = apdat_.GetIsometricY(x1, y1) + SIZE_H - viewY_;
			appearPoints_ = new int[][][] {
				new int[][] { new int[] { x0, lotBottom_ + 1 } },
				new int[][] { new int[] { lotRight_ + 1, y0 }, new int[] { lotRight_ + 1, y0 + 1 } }
			};
		}

		//Every table that depends on what stands on the map.
		private void UpdateTables() {
			UpdateModelTable();
			UpdateAroundCombination();
			UpdateMood(false);
			UpdateAffinity(false);
			UpdateRoomPopularity(false);
			UpdateEntranceLink(false);
		}

		//Places a model anchored at its bottom-right cell (xi, yi). Facilities, selectable models,
		//guest rooms and models of several cells get a Building, which is constructed unless skip;
		//a model of several parts gets one for the whole structure as well.
		public MapChip Build(int modelNo, int xi, int yi, bool skip) {
			ChipModel model = apdat_.chipModels_[modelNo];
			int[][] st = model.structure_;
			if (st.Length * st[0].Length > 1) {
				Building sb = NewBuilding(model, xi, yi, !skip);
				for (int i = 0; i < st.Length; i++) {
					for (int j = 0; j < st[i].Length; j++) {
						BuildPart(apdat_.chipModels_[st[i][j]], xi - (st[i].Length - 1) + j, yi - (st.Length - 1) + i, skip, sb);
					}
				}
			} else {
				BuildPart(model, xi, yi, skip, null);
			}
			if (!loading_) UpdateModelTable();
			return mapchips_[yi][xi];
		}

		private void BuildPart(ChipModel model, int xi, int yi, bool skip, Building structure) {
			int[] r = Building.GetAroundRect(model, xi, yi, 0);
			bool building = model.Check(ChipModel.FLAG_SELECT) || model.Check(ChipModel.FLAG_VISIT)
				|| model.type_ == ChipModel.TYPE_GUEST_ROOM || r[2] * r[3] > 1;
			Building b = building ? NewBuilding(model, xi, yi, !skip) : null;
			for (int y = r[1]; y < r[1] + r[3]; y++) {
				for (int x = r[0]; x < r[0] + r[2]; x++) {
					MapChip chip = mapchips_[y][x];
					chip.structBuilding_ = structure;
					if (b != null) {
						chip.SetBuilding(b);
						chip.parentXi_ = xi;
						chip.parentYi_ = yi;
					} else {
						chip.SetModelId(model.id_, 0);
					}
					if (b == null || skip) chip.BuildEnd();
				}
			}
		}

		private Building NewBuilding(ChipModel model, int xi, int yi, bool construct) {
			Building b = new Building(model, xi, yi, construct);
			int n = 1;
			for (int i = 0; i < buildings_.Size(); i++) {
				if (((Building)buildings_.ElementAt(i)).GetModelId() == model.id_) n++;
			}
			b.name_ = n + "号";
			buildings_.AddElement(b);
			return b;
		}

		//Removes what stands on the chip: the whole structure or building covering it, or its model.
		public void Destruct(MapChip chip) {
			Building b = chip.GetBuilding(true);
			if (b == null) {
				chip.DestructEnd();
			} else {
				Vector cells = new Vector();
				for (int y = 0; y < mapchips_.Length; y++) {
					for (int x = 0; x < mapchips_[y].Length; x++) {
						MapChip c = mapchips_[y][x];
						if (c.GetBuilding() == b || c.structBuilding_ == b) cells.AddElement(c);
					}
				}
				for (int i = 0; i < cells.Size(); i++) {
					MapChip c = (MapChip)cells.ElementAt(i);
					RemoveBuilding(c.GetBuilding());
					RemoveBuilding(c.structBuilding_);
					c.DestructEnd();
				}
			}
			if (!loading_) UpdateModelTable();
		}

		private void RemoveBuilding(Building b) {
			int i = buildings_.IndexOf(b);
			if (i != -1) buildings_.RemoveElementAt(i);
		}

		//Commits the lot after GameForm moved its edges and walls.
		public void PurchaseLot() {
			SetupLot();
			UpdateEntranceLink(true);
		}

		public Building[] GetTypeMapChips(int type) {
			Vector v = new Vector();
			for (int i = 0; i < buildings_.Size(); i++) {
				Building b = (Building)buildings_.ElementAt(i);
				if (b.GetModel(true).type_ == type) v.AddElement(b);
			}
			return ToArray(v);
		}

		public Building[] GetMapChips(int flag) {
			Vector v = new Vector();
			for (int i = 0; i < buildings_.Size(); i++) {
				Building b = (Building)buildings_.ElementAt(i);
				if (b.Check(flag)) v.AddElement(b);
			}
			return ToArray(v);
		}

		private static Building[] ToArray(Vector v) {
			Building[] a = new Building[v.Size()];
			for (int i = 0; i < a.Length; i++) a[i] = (Building)v.ElementAt(i);
			return a;
		}

		public Building GetStructBuilding(int xi, int yi) {
			return mapchips_[yi][xi].structBuilding_;
		}

		//Frame of a merging chip from its neighbours of the same family: bits 1 up, 2 right,
		//4 down, 8 left; -1 when none joins.
		public int GetMergeFrame(int xi, int yi) {
			ChipModel m = mapchips_[yi][xi].GetModel();
			if (m == null) return -1;
			int code = 0;
			for (int i = 0; i < AppData.DIRECT1.Length; i++) {
				int x = xi + AppData.DIRECT1[i][0], y = yi + AppData.DIRECT1[i][1];
				if (!CheckDataRange(x, y)) continue;
				ChipModel n = mapchips_[y][x].GetModel();
				if (n != null && n.Check(ChipModel.FLAG_MERGE) && MergeFamily(n) == MergeFamily(m)) code |= 1 << i;
			}
			return code == 0 ? -1 : code;
		}

		private static int MergeFamily(ChipModel m) {
			return m.jointMapChip_ != -1 ? m.jointMapChip_ : m.id_;
		}

		//Placed instances by model: the buildings, and the chips standing without one.
		public void UpdateModelTable() {
			ChipModel[] models = apdat_.chipModels_;
			modelTable_ = new Vector[models.Length];
			for (int i = 0; i < modelTable_.Length; i++) modelTable_[i] = new Vector();
			for (int i = 0; i < buildings_.Size(); i++) {
				Building b = (Building)buildings_.ElementAt(i);
				modelTable_[b.GetModelId()].AddElement(b);
			}
			for (int y = 0; y < mapchips_.Length; y++) {
				for (int x = 0; x < mapchips_[y].Length; x++) {
					MapChip c = mapchips_[y][x];
					if (c.GetBuilding() == null && c.GetModelId() != -1) modelTable_[c.GetModelId()].AddElement(c);
				}
			}
		}

		//Bath efficacies: the model's plus its combinations', and the best bath so far.
		public void UpdateSpringEfficacy(bool a) {
			for (int i = 0; i < buildings_.Size(); i++) {
				Building b = (Building)buildings_.ElementAt(i);
				b.UpdateEfficacy();
				if (b.GetModel(true).type_ != ChipModel.TYPE_BATH) continue;
				int sum = 0;
				for (int j = 0; j < b.efficacies_.Length; j++) sum += b.efficacies_[j];
				if (sum > apdat_.save_.ints[AppData.SAVEI_BEST_EFFICACY]) {
					apdat_.save_.ints[AppData.SAVEI_BEST_EFFICACY] = sum;
					apdat_.save_.strs[AppData.SAVES_BEST_EFFICACY] = b.GetDisplayName();
				}
			}
		}

		//Finds the combinations standing on the map: a finished main facility with every
		//around facility within the combination's range. Newly seen ones become found.
		public void UpdateAroundCombination() {
			CombinationData[] combs = apdat_.combinationData_;
			combinations_ = new int[combs.Length];
			for (int i = 0; i < buildings_.Size(); i++) ((Building)buildings_.ElementAt(i)).ResetCombination();
			for (int i = 0; i < buildings_.Size(); i++) {
				Building b = (Building)buildings_.ElementAt(i);
				if (b.IsConstructing()) continue;
				for (int k = 0; k < combs.Length; k++) {
					CombinationData c = combs[k];
					if (AppData.SearchInteger(c.facilities_, b.GetModelId()) == -1) continue;
					int[] r = Building.GetAroundRect(b.GetModel(), b.xi_, b.yi_, c.range_);
					Building[] found = new Building[c.aroundFacility_.Length];
					bool all = true;
					for (int n = 0; n < found.Length && all; n++) {
						all = false;
						for (int y = r[1]; y < r[1] + r[3] && !all; y++) {
							for (int x = r[0]; x < r[0] + r[2] && !all; x++) {
								if (!CheckDataRange(x, y)) continue;
								MapChip chip = mapchips_[y][x];
								if (chip.GetBuilding() == b || chip.GetModelId() != c.aroundFacility_[n] || chip.IsConstructing()) continue;
								found[n] = chip.GetBuilding();
								all = true;
							}
						}
					}
					if (!all) continue;
					combinations_[k]++;
					b.combinations_[k]++;
					b.AddEffects(c.effect_);
					for (int n = 0; n < found.Length; n++) {
						if (found[n] != null) found[n].combinations_[k]++;
					}
					if (c.state_ != CombinationData.STATE_FINDED) {
						c.state_ = CombinationData.STATE_FINDED;
						c.new_ = true;
					}
				}
			}
			UpdateSpringEfficacy(false);
		}

		public void UpdateMood() {
			UpdateMood(false);
		}

		//Mood of every chip and building, and the best facility so far.
		public void UpdateMood(bool a) {
			for (int y = 0; y < mapchips_.Length; y++) {
				for (int x = 0; x < mapchips_[y].Length; x++) mapchips_[y][x].UpdateMood();
			}
			for (int i = 0; i < buildings_.Size(); i++) {
				Building b = (Building)buildings_.ElementAt(i);
				if (!b.Check(ChipModel.FLAG_VISIT) || !b.Check(ChipModel.FLAG_BUILD_ENABLE)) continue;
				if (b.mood_ > apdat_.save_.ints[AppData.SAVEI_BEST_MOOD]) {
					apdat_.save_.ints[AppData.SAVEI_BEST_MOOD] = b.mood_;
					apdat_.save_.strs[AppData.SAVES_BEST_MOOD] = b.GetDisplayName();
				}
			}
		}

		public void UpdateAffinity(bool a) {
			for (int i = 0; i < buildings_.Size(); i++) ((Building)buildings_.ElementAt(i)).UpdateAffinity();
		}

		public void UpdateRoomPopularity(bool a) {
			Building[] rooms = GetTypeMapChips(ChipModel.TYPE_GUEST_ROOM);
			for (int i = 0; i < rooms.Length; i++) rooms[i].UpdatePopularity();
		}

		//Entrance links are recomputed later (GameForm spreads them over frames), or now when !reserve.
		public void UpdateEntranceLink(bool reserve) {
			Building[] es = GetTypeMapChips(ChipModel.TYPE_ENTRANCE);
			for (int i = 0; i < es.Length; i++) {
				if (reserve) es[i].updateEntranceReserved_ = true;
				else es[i].UpdateEntrances();
			}
		}

		public void UpdateEntranceLinkFlush() {
			Building[] es = GetTypeMapChips(ChipModel.TYPE_ENTRANCE);
			for (int i = 0; i < es.Length; i++) {
				if (es[i].updateEntranceReserved_) es[i].UpdateEntrances();
			}
		}

		// Serialize data for save: size, lot, view, buildings in list order, then every chip.
		public void Serialize(OutputStream os) {
			StreamUtil.WriteShort(os, (short)GetWidthNum());
			StreamUtil.WriteShort(os, (short)GetHeightNum());
			int[] v = { lotLeft_, lotTop_, lotRight_, lotBottom_, viewX_, viewY_, viewW_, viewH_ };
			for (int i = 0; i < v.Length; i++) StreamUtil.WriteInt(os, v[i]);
			StreamUtil.WriteShort(os, (short)buildings_.Size());
			for (int i = 0; i < buildings_.Size(); i++) ((Building)buildings_.ElementAt(i)).Serialize(os);
			for (int y = 0; y < mapchips_.Length; y++) {
				for (int x = 0; x < mapchips_[y].Length; x++) mapchips_[y][x].Serialize(os);
			}
		}

		public void Deserialize(InputStream s) {
			loading_ = true;
			update_ = true;
			int w = StreamUtil.ReadShort(s), h = StreamUtil.ReadShort(s);
			lotLeft_ = StreamUtil.ReadInt(s);
			lotTop_ = StreamUtil.ReadInt(s);
			lotRight_ = StreamUtil.ReadInt(s);
			lotBottom_ = StreamUtil.ReadInt(s);
			mapchips_ = new MapChip[h][];
			for (int y = 0; y < h; y++) {
				mapchips_[y] = new MapChip[w];
				for (int x = 0; x < w; x++) mapchips_[y][x] = new MapChip(x, y);
			}
			SetupLot();
			viewX_ = StreamUtil.ReadInt(s);
			viewY_ = StreamUtil.ReadInt(s);
			viewW_ = StreamUtil.ReadInt(s);
			viewH_ = StreamUtil.ReadInt(s);
			buildings_ = new Vector();
			for (int n = StreamUtil.ReadShort(s), i = 0; i < n; i++) buildings_.AddElement(Building.Deserialize(s));
			for (int y = 0; y < h; y++) {
				for (int x = 0; x < w; x++) mapchips_[y][x].Deserialize(s);
			}
			for (int y = 0; y < h; y++) {
				for (int x = 0; x < w; x++) mapchips_[y][x].DeserializeFinal();
			}
			loading_ = false;
			UpdateTables();
		}
	}
}
