using kairo.unity.ui;
using kairo.unity.util;

namespace game {

	public class MapChip {
		private static main.AppData apdat_;
		private static data.ChipModel[] chipModels_;

		//A chip model placed.
		private data.ChipModel model_;
		//frame of model. this changes chip surface and mood effect.
		private int frame_;
		//Pointer to building object. this changes chip surface and mood effect.
		private Building building_;
		//Pointer to the chip which has building. normally it's null.
		public Building structBuilding_;
		//Backgrounds are stacked at here.
		public java.util.Vector underStack_;
		//Chip position.
		public int xi_, yi_;
		//Draw position.
		public int drawX_, drawY_;
		//mood effect.
		public int mood_;
		//When this chip had shown by other chip, this is the position of parent chip.
		public int parentXi_, parentYi_;

		//[Save data only]Building object index.
		private int deserializeBuilding_;
		private int deserializeStructBuilding_;

		//Constructor
		public MapChip() {
			Init(0, 0);
		}

		//Constructor
		public MapChip(int xi, int yi) {
			Init(xi, yi);
		}

		//Initialize
		private void Init(int xi, int yi) {
			// The static app data and model table are fetched by the first chip built for the
			// current app data, and shared by every later chip.
			if (apdat_ != main.AppData.GetInstance()) {
				apdat_ = main.AppData.GetInstance();
				chipModels_ = apdat_.chipModels_;
			}
			xi_ = xi;
			yi_ = yi;
			parentXi_ = parentYi_ = -1;
			// The draw position is fixed here from the grid position and is not recomputed if xi_
			// or yi_ change later.
			drawX_ = apdat_.GetIsometricX(xi, yi);
			drawY_ = apdat_.GetIsometricY(xi, yi);
			underStack_ = new java.util.Vector();
		}

		//Get model placed or building placed.
		public data.ChipModel GetModel() {
			return GetModel(true);
		}
		
		//Get model placed or building placed.
		public data.ChipModel GetModel(bool building) {
			if (building && building_ != null) {
				return building_.GetModel();
			}
			return model_;
		}
		
		//Get model id placed or building placed.
		public int GetModelId() {
			return GetModelId(true);
		}
		
		//Get model id placed or building placed.
		public int GetModelId(bool building) {
			data.ChipModel model = GetModel(building);
			if (model == null) return -1;
			return model.id_;
		}
		
		//Set model id and frame.
		public void SetModelId(int id) {
			SetModelId(id, frame_);
		}

		//Set model id and frame.
		public void SetModelId(int id, int frame) {
			data.ChipModel model;
			if (id == -1) {
				model = null;
			} else {
				model = apdat_.chipModels_[id];
			}
			// Compares references, so a repeated call with the same model and frame returns early
			// and skips the model-table rebuild and offscreen redraw.
			if (model == model_ && frame == frame_) return;
			model_ = model;
			frame_ = frame;
			// Skipped while the map is loading or updates are off, so a bulk load does not rebuild
			// the table once per chip.
			if (!apdat_.map_.loading_ && apdat_.map_.update_) {
				apdat_.map_.UpdateModelTable();
				apdat_.frmGame_.ResetOffscreen();
			}
		}

		//Get building object.
		public Building GetBuilding() {
			return building_;
		}

		//Get building object.
		public Building GetBuilding(bool preferStruct) {
			if (preferStruct) {
				Building build;
				build = GetStructBuilding();
				if (build != null) return build;
			}
			return building_;
		}

		//Set building.
		public void SetBuilding(Building building) {
			building_ = building;
			if (building_ == null) return;
			//Push model data to under stack when building on the ground
			if (model_ != null && model_.Check(data.ChipModel.FLAG_GROUND)) {
				underStack_.InsertElementAt(new short[]{(short)model_.id_, (short)frame_}, 0);
			}
			// Clearing model_ lets GetModel fall through to the building's model from now on.
			SetModelId(-1, 0);
			apdat_.frmGame_.ResetOffscreen();
		}

		//Get frame.
		public int GetFrame() {
			return GetFrame(true);
		}

		//Get frame.
		public int GetFrame(bool building) {
			if (building && building_ != null) {
				return building_.GetFrame();
			}
			return frame_;
		}
		
		public void SetFrame(int frame) {
			if (frame_ != frame) {
				apdat_.frmGame_.ResetOffscreen();
			}
			frame_ = frame;
		}
		
		public int GetBuildFrame() {
			if (building_ != null) return building_.GetBuildFrame();
			return 0;
		}

		public void BuildEnd() {
			BuildEnd(false);
		}
		
		//When building construct has completed.
		public void BuildEnd(bool skip) {
			data.ChipModel model = GetModel();
			if (model == null) return;
			//Change model id along frame of joined chip.
			if (Check(data.ChipModel.FLAG_MERGE)) {
				// -1 means no joined frame fits, and the current model is kept.
				int frame = apdat_.map_.GetMergeFrame(xi_, yi_);
				if (frame != -1) {
					SetModelId(model.jointMapChip_, frame);
				}
			}
			//Change model of around chips.
			MergeAround();
			if (!apdat_.map_.loading_ && apdat_.map_.update_) {
				apdat_.map_.UpdateAroundCombination();
				apdat_.map_.UpdateSpringEfficacy(true);
				apdat_.map_.UpdateMood(true);
				apdat_.map_.UpdateAffinity(true);
				apdat_.map_.UpdateRoomPopularity(true);
				apdat_.map_.UpdateEntranceLink(true);
				apdat_.frmGame_.ResetOffscreen();
			}
		}
		
		public void DestructEnd() {
			DestructEnd(true);
		}

		//When building destruct has completed.
		public void DestructEnd(bool dust) {
			data.ChipModel model = GetModel();
			//Put dust smoke.
			if (dust && model != null && model.Check(data.ChipModel.FLAG_DESTRUCT_DUST)) {
				apdat_.destructSmokes_.AddElement(new int[]{drawX_, drawY_, 0});
			}
			// The building references are cleared before the model is restored, so GetModel in
			// SetModelId and BuildEnd sees the ground, not the old building.
			building_ = null;
			structBuilding_ = null;
			if (underStack_.Size() > 0) {
				//Pop last data from stack.
				short[] pop;
				// Takes the element at index 0, the most recently pushed entry (every push inserts
				// there), and removes it after it has been applied.
				pop = (short[])underStack_.FirstElement();
				SetModelId(pop[0], pop[1]);
				underStack_.RemoveElementAt(0);
			} else {
				// With nothing stacked, the tile falls back to plain ground at frame 0.
				SetModelId(main.AppData.CHIP_GROUND, 0);
			}
			parentXi_ = -1;
			parentYi_ = -1;
			//Change model of around chips.
			BuildEnd();
		}

		//Change model of around chips.
		public void MergeAround() {
			Map map = apdat_.map_;
			data.ChipModel model = GetModel();
			if (model != null) {
				//It's hack code...
				//Close the gap when gate and wall destructed.
				if (model.id_ == main.AppData.CHIP_WALL) {
					if (yi_+1 < map.mapchips_.Length && map.mapchips_[yi_+1][xi_].GetModelId() == main.AppData.CHIP_SIDEWALK) {
						map.mapchips_[yi_+1][xi_].SetFrame(2);
					}
					if (xi_+1 < map.mapchips_[yi_].Length && map.mapchips_[yi_][xi_+1].GetModelId() == main.AppData.CHIP_SIDEWALK) {
						map.mapchips_[yi_][xi_+1].SetFrame(5);
					}
				} else if (model.id_ == main.AppData.CHIP_GATE_LEFT) {
					// The gate branches index yi_+1 or xi_+1 with no range check, so gates must
					// not sit on the last row or column.
					map.mapchips_[yi_+1][xi_].SetFrame(3);
				} else if (model.id_ == main.AppData.CHIP_GATE_RIGHT) {
					map.mapchips_[yi_+1][xi_].SetFrame(4);
				} else if (model.id_ == main.AppData.CHIP_GATE_TOP) {
					map.mapchips_[yi_][xi_+1].SetFrame(6);
				} else if (model.id_ == main.AppData.CHIP_GATE_BOTTOM) {
					map.mapchips_[yi_][xi_+1].SetFrame(7);
				}
			}
			// Offsets for up, right, down and left.
			int[][] dirs = {
				new int[]{0,-1}, new int[]{1,0}, new int[]{0,1}, new int[]{-1,0}
			};
			for (int i=0; i<4; i++) {
				int xi = xi_+dirs[i][0], yi = yi_+dirs[i][1];
				if (!map.CheckDataRange(xi, yi)) continue;
				MapChip chip;
				chip = map.mapchips_[yi][xi];
				model = chip.GetModel();
				if (chip.Check(data.ChipModel.FLAG_MERGE)) {
					int code = map.GetMergeFrame(xi, yi);
					if (code == -1) {
						// With no joined frame, a merged chip falls back to its parent model if it
						// has one.
						if (model.parentMapChip_ != -1) {
							chip.SetModelId(model.parentMapChip_, 0);
						}
					} else {
						chip.SetModelId(model.jointMapChip_, code);
					}
				}
			}
		}

		// Get upkeep of placed model.
		public int GetUpkeep() {
			if (building_ != null) return building_.GetUpkeep();
			if (model_ != null) return model_.upkeep_;
			return 0;
		}

		public int GetDestructCost() {
			Building build;
			build = GetStructBuilding();
			// A struct building covering this tile takes priority over this tile's own building
			// and model.
			if (build != null) return build.GetDestructCost();
			if (building_ != null) return building_.GetDestructCost(); 
			if (model_ != null) return model_.removal_;
			return 0;
		}
		
		public bool Check(int flag) {
			data.ChipModel model = GetModel();
			if (building_ != null) {
				// The flag is checked against building_.GetModel(true) rather than the plain
				// GetModel result.
				model = building_.GetModel(true);
			}
			if (model == null) return false;
			return model.Check(flag);
		}

		//Check under constructing.
		public bool IsConstructing() {
			if (building_ != null) return building_.IsConstructing();
			return false;
		}

		// Serialize data for save.
		public void Serialize(java.io.OutputStream os) {
			short modelId = -1;
			if (model_ != null) modelId = (short)model_.id_;
			short buildId = -1;
			// Buildings are saved as their index in the map's building list, or -1 for none, so
			// that list must be saved and loaded in the same order.
			if (building_ != null) buildId = (short)apdat_.map_.buildings_.IndexOf(building_);
			short structBuildId = -1;
			if (structBuilding_ != null) structBuildId = (short)apdat_.map_.buildings_.IndexOf(structBuilding_);
			StreamUtil.WriteShort(os, modelId);
			StreamUtil.WriteByte(os, (byte)frame_);
			StreamUtil.WriteShort(os, buildId);
			StreamUtil.WriteShort(os, structBuildId);
			// Parent positions are written as single bytes, so they must fit in 0 to 255. -1 is
			// written as the byte 0xFF.
			StreamUtil.WriteByte(os, (byte)parentXi_);
			StreamUtil.WriteByte(os, (byte)parentYi_);
			int length = underStack_.Size();
			//32767을 넘어가는 사이즈가 되면 로드시 프로그램이 강제종료되는것을 막기 위해서.
			if (length > 10) length = 10;
			StreamUtil.WriteByte(os, (byte)length);
			for (int i=0; i<length; i++) {
				short[] entry = (short[])underStack_.ElementAt(i);
				StreamUtil.WriteShort(os, entry[0]);
				StreamUtil.WriteByte(os, (byte)entry[1]);
			}
		}
		
		// Load serialized data.
		public void Deserialize(java.io.InputStream stream) {
			int modelId = StreamUtil.ReadShort(stream);
			frame_ = StreamUtil.ReadByte(stream);
			deserializeBuilding_ = StreamUtil.ReadShort(stream);
			deserializeStructBuilding_ = StreamUtil.ReadShort(stream);
			parentXi_ = StreamUtil.ReadByte(stream);
			parentYi_ = StreamUtil.ReadByte(stream);
			// Called before underStack_ is replaced. Whether it triggers table updates depends on
			// the map's loading_ and update_ flags.
			SetModelId(modelId, frame_);
			underStack_ = new java.util.Vector();
			// The count is masked to 0 to 255. Every entry is still read to keep the stream
			// aligned, but only the first 10 are kept.
			for (int length=StreamUtil.ReadByte(stream)&0xff, i=0; i<length; i++) {
				short id = StreamUtil.ReadShort(stream);
				short frame = StreamUtil.ReadByte(stream);
				//UnderStack length over 10 will crush game.
				if (i < 10) {
					underStack_.AddElement(new short[]{id, frame});
				}
			}
		}
		
		/// <summary>
		/// Must run after the map's building list is loaded, since the saved indices are resolved
		/// against it.
		/// </summary>
		public void DeserializeFinal() {
			building_ = null;
			if (deserializeBuilding_ != -1) {
				building_ = (Building)apdat_.map_.buildings_.ElementAt(deserializeBuilding_);
			}
			structBuilding_ = null;
			if (deserializeStructBuilding_ != -1) {
				structBuilding_ = (Building)apdat_.map_.buildings_.ElementAt(deserializeStructBuilding_);
			}
		}
		
		public ResourceManager GetResource() {
			data.ChipModel model = GetModel();
			ResourceManager res = apdat_.resChip_;
			// Models with seb_ of 100 or more draw from the seasonal chip resources. GetModel must
			// not be null here.
			if (model.seb_ >= 100) {
				res = apdat_.resChipSeason_;
			}
			return res;
		}
		
		public int[] GetCenter() {
			return GetCenter(0, 0);
		}

		public int[] GetCenter(int ofsX, int ofsY) {
			int[] center = apdat_.GetCellCenter(xi_, yi_, ofsX, ofsY);
			return center;
		}

		//Update mood effect of this placed model.
		public int UpdateMood() {
			Building build = GetBuilding();
			data.ChipModel model = GetModel();
			mood_ = 0;
			if (build != null) {
				// The computed mood is copied to the struct building so both report the same
				// value.
				mood_ = build.UpdateMood();
				if (structBuilding_ != null) {
					structBuilding_.mood_ = mood_;
				}
			} else if (model != null) {
				mood_ += model.GetMood();
			}
			return mood_;
		}

		public string GetModelAndBuildingName() {
			Building build = GetBuilding(true);
			string name = "";
			if (build != null) {
				data.ChipModel bmodel = build.GetModel(true);
				//It's hack code...
				//Original Sim City "Lite" refers building with spaces by using from two chips.
				//Most of old code assume that a chip has just one building object.
				if (bmodel == null || !bmodel.Check(data.ChipModel.FLAG_VISIT)) {
					if (bmodel != null) name += bmodel.name_;
				} else {
					name += bmodel.name_ + " " + build.name_;
				}
			} else if (model_ != null) {
				name += model_.name_;
			}
			return name;
		}
		
		public Building GetStructBuilding() {
			return apdat_.map_.GetStructBuilding(xi_, yi_);
		}
		
		public int GetHeight() {
			//Markings for apron have 0 height.
			if (IsConstructing()) return 0;
			return GetModel().height_;
		}
	}
}
