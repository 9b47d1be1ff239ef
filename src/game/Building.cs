/*
 * Represents one placed facility on the map grid, anchored at its bottom-right cell (xi_, yi_),
 * since GetAroundRect extends the model's width and height up and left from it. Each frame Update
 * counts down construction, calling BuildEnd on every covered map chip when it reaches zero, and
 * advances the check-in animation and speech bubble timers. Combination results are rebuilt by
 * ResetCombination and AddEffects, then folded with the model's base values by UpdateEfficacy,
 * UpdateAffinity and UpdateMood; UpdatePopularity reads mood and affinity, so it reflects them
 * only after those run. UpdateEntrances searches walkable cells breadth-first to link appear
 * points and guest rooms with walking distances, and Serialize and Deserialize mirror each other
 * field for field.
 */
using java.io;
using java.util;
using kairo.unity.util;
using main;
using data;
namespace game
{
	public class Building
	{
		public static int FUKIDASHI_HEIGHT = 10;
		//Visitor record row: {character, satisfaction (-1 none), money (-1 none)}.
		public static int VRECORD_CHARA = 0;
		public static int VRECORD_SATISFACTION = 1;
		public static int VRECORD_MONEY = 2;
		//Frames a construction takes.
		public static int BUILD_TIME = 60;
		//Cells around a building that gardens reach.
		public static int MOOD_MARGIN = 2;

		private AppData apdat_;
		private ChipModel model_;
		private int buildTime_;
		//Effects of the combinations this building is the main facility of.
		private int[] comboEfficacies_;
		private int[] comboAffinity_;
		private int comboMood_;

		public int xi_, yi_;
		public int mood_;
		public int bonusCharge_;
		public int bonusSatisfaction_;
		public int[] efficacies_;
		public int[] customerZoneAffinity_;
		public int[] combinations_;
		public int[] popularity_;
		public MapChip[] linkAppears_ = new MapChip[0];
		public int[] linkAppearsDist_ = new int[0];
		public MapChip[] linkRooms_ = new MapChip[0];
		public int[] linkRoomsDist_ = new int[0];
		public bool updateEntranceReserved_;
		public Vector humans_ = new Vector();
		public bool sleeping_;
		public int sleepingCount_;
		/// <summary>
		/// Customer holding a reservation on this room; Human only clears it when it still points
		/// at that customer.
		/// </summary>
		public Human reserveCustomer_;
		/// <summary>
		/// -1 when no invitation holds this room; Human.CheckIn passes over guest rooms whose value
		/// is anything else.
		/// </summary>
		public int inviteInvestId_ = -1;
		/// <summary>
		/// int.MaxValue means no check-in animation is playing; setting it to 0 starts one, and
		/// Update counts it up to the check-in sprite's frame count and then parks it back at
		/// int.MaxValue.
		/// </summary>
		public int checkInOutFrame_ = int.MaxValue;
		public int fukidashiNo_ = -1;
		public int fukidashiTime_;
		public int fukidashiTimeMax_;
		public int drawFukidashiNo_ = -1;
		public int drawFukidashiTime_;
		public int drawFukidashiTimeMax_;
		/// <summary>
		/// One list per month, indexed by the save's month value; Human.Pay inserts the newest row
		/// at the front and trims each list to 30 rows, and RemoveVisitorRecord empties one month.
		/// </summary>
		public Vector[] visitorRecord_ = new Vector[12];
		public int highestCharge_;
		public int highestSatisfaction_;
		public int thisMonthProfit_;
		public int lastMonthProfit_;
		public string name_ = "";
		public bool isNameChange_;

		public Building(ChipModel model, int xi, int yi, bool construct) {
			apdat_ = AppData.GetInstance();
			model_ = model;
			xi_ = xi;
			yi_ = yi;
			// Loaded buildings pass false here and take buildTime_ from the save instead.
			if (construct) buildTime_ = BUILD_TIME;
			for (int i = 0; i < visitorRecord_.Length; i++) visitorRecord_[i] = new Vector();
			// Array sizes come from AppData's tables at construction, so those tables must be
			// loaded before any Building is created.
			efficacies_ = new int[apdat_.efficacyData_.Length];
			comboEfficacies_ = new int[efficacies_.Length];
			customerZoneAffinity_ = new int[apdat_.customerZone_.Length];
			comboAffinity_ = new int[customerZoneAffinity_.Length];
			popularity_ = new int[customerZoneAffinity_.Length];
			combinations_ = new int[apdat_.combinationData_.Length];
		}

		public ChipModel GetModel() {
			return model_;
		}

		public ChipModel GetModel(bool building) {
			return model_;
		}

		public int GetModelId() {
			return model_.id_;
		}

		public bool Check(int flag) {
			return model_.Check(flag);
		}

		public int GetFrame() {
			// A negative model frame is reported as 0.
			return AppData.ClampMin(model_.frame_, 0);
		}

		public bool IsConstructing() {
			return buildTime_ > 0;
		}

		//Frame of the construction sprite.
		public int GetBuildFrame() {
			int max = apdat_.resChip_.seb[apdat_.chipModels_[AppData.CHIP_KOUZI].seb_].GetMaxFrame();
			// Maps elapsed build frames linearly onto the construction sprite: with 60 total
			// frames and a 12-frame sprite, 15 frames left gives (60 - 15) * 12 / 60 = 9.
			return (BUILD_TIME - buildTime_) * max / BUILD_TIME;
		}

		public int GetHeight() {
			// A building under construction reports no height.
			if (IsConstructing()) return 0;
			return model_.height_;
		}

		public int GetUpkeep() {
			return model_.upkeep_;
		}

		public int GetDestructCost() {
			return model_.removal_;
		}

		public int GetMoodSatisfaction() {
			return mood_ / 10;
		}

		public int GetMoodCharge() {
			// Divides before multiplying, so charge moves in steps of 50: any mood from 30 to 39
			// gives 3 * 50 = 150, and 3 satisfaction from GetMoodSatisfaction.
			return mood_ / 10 * 50;
		}

		public int GetBonusEarnings() {
			// Stacks the model's base bonus, the combination charge gathered by AddEffects and the
			// mood charge; GetTotalEarnings then adds the model's base earnings.
			return model_.bonusEarnings_ + bonusCharge_ + GetMoodCharge();
		}

		public int GetBonusSatisfaction() {
			return model_.bonusSatisfaction_ + bonusSatisfaction_ + GetMoodSatisfaction();
		}

		public int GetTotalEarnings() {
			return model_.earnings_ + GetBonusEarnings();
		}

		public int GetTotalSatisfaction() {
			return model_.satisfaction_ + GetBonusSatisfaction();
		}

		public void RemoveVisitorRecord(int month) {
			visitorRecord_[month].RemoveAllElements();
		}

		public int GetVisitorRecordNum() {
			int n = 0;
			// Sums the rows of all twelve monthly lists.
			for (int i = 0; i < visitorRecord_.Length; i++) n += visitorRecord_[i].Size();
			return n;
		}

		//Name shown in lists: the model name and the number unless renamed.
		internal string GetDisplayName() {
			return isNameChange_ ? name_ : model_.name_ + " " + name_;
		}

		//Per-frame tick. True when the construction has just ended.
		public bool Update() {
			bool end = false;
			// The pre-decrement makes this block run exactly once, on the frame buildTime_ drops
			// from 1 to 0; a finished building with buildTime_ 0 never enters it.
			if (buildTime_ > 0 && --buildTime_ == 0) {
				int[] r = GetAroundRect(model_, xi_, yi_, 0);
				for (int y = r[1]; y < r[1] + r[3]; y++) {
					for (int x = r[0]; x < r[0] + r[2]; x++) {
						apdat_.map_.mapchips_[y][x].BuildEnd();
					}
				}
				end = true;
			}
			if (checkInOutFrame_ < int.MaxValue && ++checkInOutFrame_ >= apdat_.resGame_.seb[AppData.RESGAME_SEB_CHECK_IN].GetMaxFrame()) {
				checkInOutFrame_ = int.MaxValue;
			}
			// The bubble clears once fukidashiTime_ reaches fukidashiTimeMax_; this tick never
			// resets the time itself.
			if (fukidashiNo_ != -1 && ++fukidashiTime_ >= fukidashiTimeMax_) {
				fukidashiNo_ = -1;
			}
			// Counts consecutive sleeping frames and drops back to 0 on the first frame that
			// sleeping_ is false.
			sleepingCount_ = sleeping_ ? sleepingCount_ + 1 : 0;
			return end;
		}

		//{left, top, width, height} of the model's cells at anchor (xi, yi) widened by margin.
		public static int[] GetAroundRect(ChipModel model, int xi, int yi, int margin) {
			int w = model.GetWidthNum(), h = model.GetHeightNum();
			// Example: a 3x2 model anchored at (10, 5) with margin 2 gives {6, 2, 7, 6}, a
			// rectangle whose lower-right corner is the anchor pushed out by the margin.
			return new int[] { xi - (w - 1) - margin, yi - (h - 1) - margin, w + margin * 2, h + margin * 2 };
		}

		//Strength 1..3 of a mood effect at (x, y) of a w x h area: 1 on the outer ring, rising inward.
		public static int GetMoodEffectPower(int x, int y, int w, int h) {
			// d is the distance to the nearest edge: in a 7x6 area, (0, 3) gives power 1, (1, 1)
			// gives 2 and (2, 2) gives 3; anything deeper inside also stops at 3.
			int d = AppData.Min(AppData.Min(x, y), AppData.Min(w - 1 - x, h - 1 - y));
			return AppData.Clamp(d + 1, 0, 3);
		}

		//Base mood plus the combinations' and the gardens' within reach, each weighted by the
		//power of its range at the nearest cell of this building.
		public int UpdateMood() {
			Map map = apdat_.map_;
			int mood = model_.GetMood() + comboMood_;
			int[] own = GetAroundRect(model_, xi_, yi_, 0);
			int[] r = GetAroundRect(model_, xi_, yi_, MOOD_MARGIN);
			for (int y = r[1]; y < r[1] + r[3]; y++) {
				for (int x = r[0]; x < r[0] + r[2]; x++) {
					// The margin can reach past the map edges, so out-of-range cells are skipped.
					if (!map.CheckDataRange(x, y)) continue;
					MapChip chip = map.mapchips_[y][x];
					ChipModel m = chip.GetModel();
					Building b = chip.GetBuilding();
					if (m == null || b == this || !m.Check(ChipModel.FLAG_GARDEN)) continue;
					// A garden that is a building counts only at its anchor cell, so a multi-cell
					// garden is added once, and not while it is still being built; garden chips
					// without a building count at each such cell.
					if (b != null && (b.xi_ != x || b.yi_ != y || b.IsConstructing())) continue;
					int[] g = GetAroundRect(m, x, y, MOOD_MARGIN);
					int power = 0;
					// power is the strongest ring of the garden's reach covering any of this
					// building's cells, left at 0 when none does.
					for (int oy = own[1]; oy < own[1] + own[3]; oy++) {
						for (int ox = own[0]; ox < own[0] + own[2]; ox++) {
							if (ox < g[0] || oy < g[1] || ox >= g[0] + g[2] || oy >= g[1] + g[3]) continue;
							power = AppData.Max(power, GetMoodEffectPower(ox - g[0], oy - g[1], g[2], g[3]));
						}
					}
					// Integer division: a garden with mood 6 at power 2 adds 6 * 2 / 3 = 4, and
					// only power 3 adds its whole mood.
					mood += m.GetMood() * power / 3;
				}
			}
			// Negative garden moods can pull the total down, but never below 0.
			mood_ = AppData.ClampMin(mood, 0);
			return mood_;
		}

		/// <summary>
		/// Clears every combination result, including the bonus charge and satisfaction; AddEffects
		/// called without this first would add on top of the previous totals.
		/// </summary>
		internal void ResetCombination() {
			for (int i = 0; i < combinations_.Length; i++) combinations_[i] = 0;
			for (int i = 0; i < comboEfficacies_.Length; i++) comboEfficacies_[i] = 0;
			for (int i = 0; i < comboAffinity_.Length; i++) comboAffinity_[i] = 0;
			comboMood_ = 0;
			bonusCharge_ = 0;
			bonusSatisfaction_ = 0;
		}

		//Effect rows {code, value}: -1 charge, -2 satisfaction, 0.. zone affinity, 1000.. efficacy, 2000.. mood.
		internal void AddEffects(int[][] effects) {
			for (int i = 0; i < effects.Length; i++) {
				// Example rows: {1003, 2} adds 2 to efficacy 3, {5, -1} takes 1 off zone 5's
				// affinity, and every code from 2000 up goes to mood whatever its exact value.
				int code = effects[i][0], v = effects[i][1];
				if (code == -1) bonusCharge_ += v;
				else if (code == -2) bonusSatisfaction_ += v;
				else if (code < 1000) comboAffinity_[code] += v;
				else if (code < 2000) comboEfficacies_[code - 1000] += v;
				else comboMood_ += v;
			}
		}

		internal void UpdateEfficacy() {
			for (int i = 0; i < efficacies_.Length; i++) {
				// Clamped to 0..RANK_MAX, so combinations cannot push an efficacy below zero or
				// past the top rank.
				efficacies_[i] = AppData.Clamp(model_.efficacies_[i] + comboEfficacies_[i], 0, EfficacyData.RANK_MAX);
			}
		}

		internal void UpdateAffinity() {
			for (int i = 0; i < customerZoneAffinity_.Length; i++) {
				// The upper bound is the room left above the model's base affinity, so base plus
				// bonus never exceeds AFFINITY_MAX: with a base of 3 the bonus is capped at
				// AFFINITY_MAX - 3.
				customerZoneAffinity_[i] = AppData.Clamp(comboAffinity_[i], 0, ChipModel.AFFINITY_MAX - model_.customerZoneAffinity_[i]);
			}
		}

		internal void UpdatePopularity() {
			for (int i = 0; i < popularity_.Length; i++) {
				// Per zone: total satisfaction (base, bonus and mood) plus base affinity plus the
				// clamped combination affinity.
				popularity_[i] = GetTotalSatisfaction() + model_.customerZoneAffinity_[i] + customerZoneAffinity_[i];
			}
		}

		//Links of this entrance: the appear points and guest rooms reachable over walkable cells,
		//with their walking distances.
		public void UpdateEntrances() {
			updateEntranceReserved_ = false;
			Map map = apdat_.map_;
			int w = map.GetWidthNum(), h = map.GetHeightNum();
			// dist holds walking steps per cell, -1 meaning not reached, and doubles as the
			// visited set; the queue needs only w * h slots because a cell is queued only on first
			// reach.
			int[] dist = new int[w * h];
			for (int i = 0; i < dist.Length; i++) dist[i] = -1;
			int[] queue = new int[w * h];
			int head = 0, tail = 0;
			int[] own = GetAroundRect(model_, xi_, yi_, 0);
			// Every cell of the footprint starts at distance 0, walkable or not, so distances are
			// measured from the building's edge.
			for (int y = own[1]; y < own[1] + own[3]; y++) {
				for (int x = own[0]; x < own[0] + own[2]; x++) {
					dist[y * w + x] = 0;
					queue[tail++] = y * w + x;
				}
			}
			while (head < tail) {
				int p = queue[head++];
				for (int i = 0; i < AppData.DIRECT1.Length; i++) {
					int x = p % w + AppData.DIRECT1[i][0], y = p / w + AppData.DIRECT1[i][1];
					if (!map.CheckDataRange(x, y) || dist[y * w + x] != -1) continue;
					// Only walkable cells are entered, so unreachable places keep -1.
					if (!map.mapchips_[y][x].Check(ChipModel.FLAG_WALK)) continue;
					dist[y * w + x] = dist[p] + 1;
					queue[tail++] = y * w + x;
				}
			}
			Vector chips = new Vector(), dists = new Vector();
			for (int i = 0; i < map.appearPoints_.Length; i++) {
				for (int j = 0; j < map.appearPoints_[i].Length; j++) {
					int[] pt = map.appearPoints_[i][j];
					// Unreached appear points are left out, keeping linkAppears_ and
					// linkAppearsDist_ parallel and of equal length.
					if (dist[pt[1] * w + pt[0]] < 0) continue;
					chips.AddElement(map.mapchips_[pt[1]][pt[0]]);
					dists.AddElement(new java.lang.JInteger(dist[pt[1] * w + pt[0]]));
				}
			}
			linkAppears_ = ToChips(chips);
			linkAppearsDist_ = apdat_.IntegerVectorToIntAry(dists);
			chips = new Vector();
			dists = new Vector();
			Building[] rooms = map.GetTypeMapChips(ChipModel.TYPE_GUEST_ROOM);
			for (int k = 0; k < rooms.Length; k++) {
				int best = -1;
				// For each guest room, best is the smallest reached distance among cells beside
				// any of its cells, plus one for the step into the room; a room with no reached
				// neighbour is not linked.
				int[] r = GetAroundRect(rooms[k].model_, rooms[k].xi_, rooms[k].yi_, 0);
				for (int y = r[1]; y < r[1] + r[3]; y++) {
					for (int x = r[0]; x < r[0] + r[2]; x++) {
						for (int i = 0; i < AppData.DIRECT1.Length; i++) {
							int nx = x + AppData.DIRECT1[i][0], ny = y + AppData.DIRECT1[i][1];
							if (!map.CheckDataRange(nx, ny)) continue;
							int d = dist[ny * w + nx];
							if (d >= 0 && (best == -1 || d + 1 < best)) best = d + 1;
						}
					}
				}
				if (best == -1) continue;
				// The link points at the room's anchor chip.
				chips.AddElement(map.mapchips_[rooms[k].yi_][rooms[k].xi_]);
				dists.AddElement(new java.lang.JInteger(best));
			}
			linkRooms_ = ToChips(chips);
			linkRoomsDist_ = apdat_.IntegerVectorToIntAry(dists);
		}

		private static MapChip[] ToChips(Vector v) {
			MapChip[] a = new MapChip[v.Size()];
			for (int i = 0; i < a.Length; i++) a[i] = (MapChip)v.ElementAt(i);
			return a;
		}

		// Serialize data for save. Humans and reservations are linked back by the humans' load.
		public void Serialize(OutputStream os) {
			// Values are written in this order and these widths; Deserialize reads them back in
			// the same sequence.
			StreamUtil.WriteShort(os, (short)model_.id_);
			StreamUtil.WriteByte(os, (byte)xi_);
			StreamUtil.WriteByte(os, (byte)yi_);
			StreamUtil.WriteShort(os, (short)buildTime_);
			StreamUtil.WriteInt(os, inviteInvestId_);
			StreamUtil.WriteByte(os, (byte)(sleeping_ ? 1 : 0));
			StreamUtil.WriteInt(os, sleepingCount_);
			StreamUtil.WriteInt(os, checkInOutFrame_);
			StreamUtil.WriteInt(os, highestCharge_);
			StreamUtil.WriteInt(os, highestSatisfaction_);
			StreamUtil.WriteInt(os, thisMonthProfit_);
			StreamUtil.WriteInt(os, lastMonthProfit_);
			StreamUtil.WriteString(os, name_);
			StreamUtil.WriteByte(os, (byte)(isNameChange_ ? 1 : 0));
			// Twelve lists in month order, each a short count followed by that many rows of a
			// short character id and two ints.
			for (int i = 0; i < visitorRecord_.Length; i++) {
				StreamUtil.WriteShort(os, (short)visitorRecord_[i].Size());
				for (int j = 0; j < visitorRecord_[i].Size(); j++) {
					int[] row = (int[])visitorRecord_[i].ElementAt(j);
					StreamUtil.WriteShort(os, (short)row[VRECORD_CHARA]);
					StreamUtil.WriteInt(os, row[VRECORD_SATISFACTION]);
					StreamUtil.WriteInt(os, row[VRECORD_MONEY]);
				}
			}
		}

		public static Building Deserialize(InputStream s) {
			AppData apdat = AppData.GetInstance();
			ChipModel model = apdat.chipModels_[StreamUtil.ReadShort(s)];
			int xi = StreamUtil.ReadByte(s);
			int yi = StreamUtil.ReadByte(s);
			// Made with construct false and then given the saved buildTime_, so a building saved
			// mid-construction resumes its countdown; mood, efficacies and entrance links are not
			// in the stream and start empty until the update methods run.
			Building b = new Building(model, xi, yi, false);
			b.buildTime_ = StreamUtil.ReadShort(s);
			b.inviteInvestId_ = StreamUtil.ReadInt(s);
			b.sleeping_ = StreamUtil.ReadByte(s) != 0;
			b.sleepingCount_ = StreamUtil.ReadInt(s);
			b.checkInOutFrame_ = StreamUtil.ReadInt(s);
			b.highestCharge_ = StreamUtil.ReadInt(s);
			b.highestSatisfaction_ = StreamUtil.ReadInt(s);
			b.thisMonthProfit_ = StreamUtil.ReadInt(s);
			b.lastMonthProfit_ = StreamUtil.ReadInt(s);
			b.name_ = StreamUtil.ReadString(s);
			b.isNameChange_ = StreamUtil.ReadByte(s) != 0;
			for (int i = 0; i < b.visitorRecord_.Length; i++) {
				for (int n = StreamUtil.ReadShort(s), j = 0; j < n; j++) {
					int[] row = new int[3];
					row[VRECORD_CHARA] = StreamUtil.ReadShort(s);
					row[VRECORD_SATISFACTION] = StreamUtil.ReadInt(s);
					row[VRECORD_MONEY] = StreamUtil.ReadInt(s);
					b.visitorRecord_[i].AddElement(row);
				}
			}
			return b;
		}
	}
}
