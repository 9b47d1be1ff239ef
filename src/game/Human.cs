/*
 * Simulates one person on the map, either a customer or a member of staff. Each frame Update
 * advances timers and, for customers, Move steps along path_; when path_ is empty it takes the
 * next entry of cmds_, and finishing a path toward a target building calls Arrive. Control is the
 * customers' decision step: once path_ and cmds_ are empty it routes them to lobby service, a
 * facility visit, the morning stay-or-leave choice, or Decide. home_ and reserve_ are kept paired
 * with the room's humans_ and reserveCustomer_ by CheckIn, LeaveHome and LeaveReserve. Paths come
 * from a breadth-first search over walkable, finished cells, and Serialize stores building links
 * as indices into the buildings vector that Deserialize resolves.
 */
using System;
using System.Collections.Generic;
using java.io;
using java.util;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using data;
using form;
namespace game
{
	public class Human
	{
		public const int TYPE_CUSTOMER = 0;
		public const int TYPE_STAFF = 1;
		public const int STATE_NORMAL = 0;
		public const int STATE_VISIT = 1;
		public const int STATE_SHOP = 2;
		public const int STATE_PINGPONG = 3;
		public const int STATE_HOME = 4;
		public const int STATE_SLEEP = 5;
		// FLAG_NUDE / FLAG_BATHROBE are the DrawHuman bits AppData.HUMANFLAG_NUDE / HUMANFLAG_BATHROBE.
		public const int FLAG_NUDE = 1;
		public const int FLAG_BATHROBE = 2;
		public const int FLAG_ENTRANCE = 1 << 4;
		public const int FLAG_EXIT = 1 << 5;
		public const int FLAG_CHECKOUT = 1 << 6;
		public const int FLAG_RECEIVED_KEY = 1 << 7;
		public const int FLAG_ALREADY_ROOM = 1 << 8;
		public const int FLAG_RUN = 1 << 9;
		public const int FLAG_FIRE = 1 << 10;
		public const int QUEUETYPE_LOBBY_IN = 0;
		public const int QUEUETYPE_LOBBY_OUT = 1;
		public const int QUEUETYPE_VISIT = 2;
		public const int ACTREC_NAME = 0;
		public const int ACTREC_INTARY = 1;
		public const int ACTRECINT_MONEY = 0;
		public const int ACTRECINT_SATISFACTION = 1;
		public const int FUKIDASHI_HEIGHT = 4;
		public const int CUST_CHAR0 = 0;

		/// <summary>
		/// Command rows are {CMD_MOVE, x, y, 0}, {CMD_STEP, x, y, upDown}, {CMD_GOTO, xi, yi} and
		/// {CMD_REMOVE}; StartCommand dispatches on element 0.
		/// </summary>
		const int CMD_MOVE = 0, CMD_STEP = 1, CMD_GOTO = 2, CMD_REMOVE = 3;
		// Staff hand over the key while their frame_ runs 0..SERVE_FRAMES (key shown at 5..29).
		const int SERVE_FRAMES = 30;
		/// <summary>
		/// Frames a visitor waits at a full facility, counted by visitTime_ from arrival, before
		/// giving up.
		/// </summary>
		const int QUEUE_PATIENCE = 120;
		const int REST_FRAMES = 60;
		/// <summary>
		/// Rows kept per month in a building's visitor record; older rows fall off the end.
		/// </summary>
		const int VISITOR_RECORD_MAX = 30;
		/// <summary>
		/// Votes kept per guide book, ordered highest points first.
		/// </summary>
		const int VOTE_MAX = 10;
		const int HEAD_HEIGHT = 16;
		/// <summary>
		/// Distance moved per frame, doubled while FLAG_RUN is set.
		/// </summary>
		const float SPEED = 3f;
		/// <summary>
		/// The four orthogonal steps used by the path search and the door test.
		/// </summary>
		static readonly int[][] DIRS = { new int[] { 1, 0 }, new int[] { -1, 0 }, new int[] { 0, 1 }, new int[] { 0, -1 } };

		public int type_;
		public int state_;
		public int flag_;
		public float x_;
		public float y_;
		public int h_;
		public int characterIndex_;
		public int frame_;
		public int visitTime_;
		public int money_;
		public int[] interests_;
		public Vector actionRecord_;
		public Building home_;
		public Building reserve_;
		public Building visit_;
		public Human groupParent_;
		public int lodgingDaysMax_;
		public int lodgingDays_;
		public int returnTime_;
		public int bedtime_;
		public int wakeupTime_;
		public int inviteInvest_;
		public int fukidashiNo_;
		public int fukidashiTime_;
		public int addSatisfactionFrame_;
		public int lodgingEffectFrame_;
		public bool draw_;
		public int paintNum_;
		public int[][] paintInfo_;
		public int headCenterX_;
		public int headTopY_;

		internal bool removed_;
		/// <summary>
		/// -1 when in no queue, otherwise one of QUEUETYPE_*.
		/// </summary>
		internal int queueType_ = -1;
		internal int queueXi_, queueYi_;
		/// <summary>
		/// int.MaxValue until the human arrives at the queue building, then a ticket from
		/// apdat_.queueTicket_, so earlier arrivals get lower numbers.
		/// </summary>
		internal int queueNo_;
		// 係員の持ち場（カウンターの建物）
		internal Building work_;
		AppData apdat_;
		List<int[]> path_ = new List<int[]>();
		List<int[]> cmds_ = new List<int[]>();
		/// <summary>
		/// goto_ is the building the current path leads to and at_ the one last reached; Walk
		/// clears at_ and Arrive moves goto_ into it.
		/// </summary>
		Building goto_, at_;
		/// <summary>
		/// inside_ hides the human inside a building, failed_ marks a trip that could not be routed
		/// and is handled by the next Control, and serving_ marks the front customer being handled
		/// at a lobby counter.
		/// </summary>
		bool inside_, failed_, serving_;
		int wait_, dir_, drawX_, drawY_, cx_, cy_;

		public Human() { }

		public Human(int type, int charaId)
		{
			apdat_ = AppData.GetInstance();
			type_ = type;
			characterIndex_ = charaId;
			interests_ = new int[Character.interestsFacilitys_.Length];
			Character c = GetCharacter();
			// Money varies around the character's base: for a base of 1000 it is 1000 +
			// Random(201) - 100.
			money_ = c.money_ + AppData.Random(c.money_ / 5 + 1) - c.money_ / 10;
			actionRecord_ = new Vector();
			paintInfo_ = new int[][] { new int[7], new int[7] };
			fukidashiNo_ = -1;
			inviteInvest_ = -1;
			// Starting at SERVE_FRAMES leaves a staff member's hand-over animation finished until
			// Lobby restarts it at 0.
			frame_ = SERVE_FRAMES;
		}

		public Character GetCharacter()
		{
			return apdat_.characters_[characterIndex_];
		}

		public void AddCommandMove(int[] pos, int a)
		{
			cmds_.Add(new int[] { CMD_MOVE, pos[0], pos[1], 0 });
		}

		public void AddCommandMoveStep(int x, int y, int a, bool upDown)
		{
			cmds_.Add(new int[] { CMD_STEP, x, y, upDown ? 1 : 0 });
		}

		public void AddCommandRemove()
		{
			cmds_.Add(new int[] { CMD_REMOVE });
		}

		public void SetQueue(int type, int xi, int yi, int a)
		{
			JoinQueue(type, xi, yi);
			// The queue is joined at once; the CMD_GOTO walks there when it comes up in cmds_.
			cmds_.Add(new int[] { CMD_GOTO, xi, yi });
		}

		// At the back of the queue of the chip at (xi, yi).
		void JoinQueue(int type, int xi, int yi)
		{
			queueType_ = type;
			queueXi_ = xi;
			queueYi_ = yi;
			// int.MaxValue means not yet arrived; Arrive hands out the real ticket.
			queueNo_ = int.MaxValue;
			serving_ = false;
		}

		public void ChangeState(int state)
		{
			state_ = state;
			visitTime_ = 0;
			frame_ = 0;
		}

		// second: displayed time of day; bedtimes after midnight are stored above 86400, and the
		// hours before waking belong to the night before.
		public bool CheckSleepTime(int second)
		{
			// Example: bedtime 90000 (1:00 after midnight) and wakeup 25200 (7:00); 7200 (2:00) is
			// before wakeup so becomes 93600 and counts as sleep time, while 72000 (20:00) stays
			// 72000 and does not.
			return (second < wakeupTime_ ? second + 86400 : second) >= bedtime_;
		}

		public bool VisitorEventCheck(int mask)
		{
			int ev = GetCharacter().visitorEventType_;
			// A negative visitorEventType_ never matches; otherwise bit ev of mask decides.
			return ev >= 0 && (mask & (1 << ev)) != 0;
		}

		public bool Visible()
		{
			return !removed_ && !inside_;
		}

		//========================================
		// 判断
		//========================================
		public void Control(int a)
		{
			if (removed_ || type_ != TYPE_CUSTOMER) return;
			if (path_.Count > 0 || cmds_.Count > 0) {
				// While walking, a day visitor not already entering or leaving gets a chance to
				// drop into a facility once every 30 frames of visitTime_, when Random(3) returns
				// 0.
				if (lodgingDaysMax_ == 0 && (flag_ & (FLAG_ENTRANCE | FLAG_EXIT)) == 0 && visitTime_ % 30 == 29 && AppData.Random(3) == 0) TryEnter();
				return;
			}
			if (failed_) {
				failed_ = false;
				// After a failed trip, someone in the check-out queue, or in no queue but with a
				// room, checks out first; a failed check-in trip ends in GiveUp and every other
				// case in Exit.
				if (queueType_ == QUEUETYPE_LOBBY_OUT || (queueType_ == -1 && home_ != null)) CheckOut();
				if (queueType_ == QUEUETYPE_LOBBY_IN) GiveUp(); else Exit();
				return;
			}
			// A human whose exit walk has ended is removed, as is a day visitor who never entered.
			if ((flag_ & FLAG_EXIT) != 0 || (lodgingDaysMax_ == 0 && (flag_ & FLAG_ENTRANCE) == 0)) {
				removed_ = true;
				return;
			}
			// A home room no longer among the map's buildings ends the stay.
			if (home_ != null && apdat_.map_.buildings_.IndexOf(home_) == -1) {
				GiveUp();
				return;
			}
			if (queueType_ == QUEUETYPE_LOBBY_IN || queueType_ == QUEUETYPE_LOBBY_OUT) {
				Lobby();
				return;
			}
			if (queueType_ == QUEUETYPE_VISIT) {
				Visit();
				return;
			}
			int t = apdat_.GetTime();
			// A guest whose nights are used up settles up between their wakeup time and noon,
			// where Morning chooses between another night and checking out.
			if (lodgingDaysMax_ > 0 && lodgingDays_ >= lodgingDaysMax_ && wakeupTime_ <= t && t < 12 * 3600) {
				Morning();
				return;
			}
			// Nothing new is decided while in the room, asleep or still counting down wait_.
			if (state_ == STATE_HOME || state_ == STATE_SLEEP || wait_ > 0) return;
			Decide(t);
		}

		void Decide(int t)
		{
			if (lodgingDaysMax_ == 0) {
				// Day visitors leave once returnTime_ is reached or no facility is chosen.
				if (t >= returnTime_ || !GoFacility()) Exit();
				return;
			}
			if (home_ == null) {
				GiveUp();
				return;
			}
			bool sleepy = CheckSleepTime(t);
			// Awake guests try a facility first; otherwise they walk back to the room, and once
			// there they go inside and either turn in or rest for REST_FRAMES.
			if (!sleepy && GoFacility()) return;
			if (at_ != home_) {
				cmds_.Add(new int[] { CMD_GOTO, home_.xi_, home_.yi_ });
				return;
			}
			inside_ = true;
			flag_ |= FLAG_ALREADY_ROOM;
			if (sleepy) {
				ChangeState(STATE_HOME);
			} else {
				wait_ = REST_FRAMES;
			}
		}

		// 日帰り客が通りすがりに施設へ寄る
		void TryEnter()
		{
			int hour = apdat_.GetTime() / 3600;
			if (hour < AppData.SAMEDAY_HOUR_START || AppData.SAMEDAY_HOUR_LAST < hour || apdat_.GetTime() >= returnTime_) return;
			// The current walk is set aside so GoFacility can plan a new one, and restored
			// unchanged when it chooses nothing.
			List<int[]> keepPath = path_, keepCmds = cmds_;
			path_ = new List<int[]>();
			cmds_ = new List<int[]>();
			if (GoFacility()) {
				flag_ |= FLAG_ENTRANCE;
				apdat_.AddReport(AppData.REPORTTYPE_IN, AppData.REPORT_CUSTOMER, 1);
			} else {
				path_ = keepPath;
				cmds_ = keepCmds;
			}
		}

		bool GoFacility()
		{
			// Guests hold back their room's price when judging what they can afford; day visitors
			// hold back nothing.
			int keep = lodgingDaysMax_ > 0 && home_ != null ? home_.GetTotalEarnings() : 0;
			List<Building> cands = new List<Building>();
			Vector bs = apdat_.map_.buildings_;
			for (int i = 0; i < bs.Size(); i++) {
				Building b = (Building)bs.ElementAt(i);
				if (b.IsConstructing()) continue;
				ChipModel m = b.GetModel(true);
				int k = Character.modelToInterestTable_[m.id_];
				// Skips models with no interest slot, those already tried, those not visitable,
				// and guest rooms.
				if (k < 0 || interests_[k] != 0 || !m.Check(ChipModel.FLAG_VISIT) || m.type_ == ChipModel.TYPE_GUEST_ROOM) continue;
				if (lodgingDaysMax_ == 0 && m.Check(ChipModel.FLAG_LODGING_CUSTOMER)) continue;
				if (!GenderFits(m)) continue;
				// Example: money 5000 with a 3000 room leaves 2000, so a 2500 facility is skipped.
				if (money_ - keep < b.GetTotalEarnings()) continue;
				cands.Add(b);
			}
			if (cands.Count == 0) return false;
			Building target = cands[AppData.Random(cands.Count)];
			// The interest is marked before the path search, so an unreachable choice is not
			// picked again until Morning clears the marks.
			interests_[Character.modelToInterestTable_[target.GetModel(true).id_]] = 1;
			List<int[]> p = PathTo(target);
			if (p == null) return false;
			ChangeState(STATE_NORMAL);
			JoinQueue(QUEUETYPE_VISIT, target.xi_, target.yi_);
			visit_ = target;
			Walk(p, target);
			return true;
		}

		void Visit()
		{
			Building b = visit_;
			if (b == null || apdat_.map_.buildings_.IndexOf(b) == -1 || b.IsConstructing()) {
				EndVisit();
				return;
			}
			ChipModel m = b.GetModel(true);
			bool bath = m.type_ == ChipModel.TYPE_BATH || m.type_ == ChipModel.TYPE_BATHHOUSE;
			if (state_ == STATE_NORMAL) {
				// Capacity is the placement count, raised to at least 4 for baths, bathhouses and
				// dining and at least 1 otherwise; a dining hall with 6 placements admits the
				// first 6 in its queue.
				int cap = Math.Max(m.placements_ == null ? 0 : m.placements_.Length, bath || m.type_ == ChipModel.TYPE_DINING ? 4 : 1);
				if (apdat_.GetQueue(queueXi_, queueYi_, type_).IndexOf(this) < cap) {
					inside_ = true;
					// The facility's parts choose the activity: a shop register gives STATE_SHOP,
					// a ping-pong part STATE_PINGPONG, anything else STATE_VISIT.
					ChangeState(HasPart(m, AppData.CHIP_SHOP_REGI) ? STATE_SHOP : HasPart(m, AppData.CHIP_PINGPONG_R) ? STATE_PINGPONG : STATE_VISIT);
				} else if (visitTime_ > QUEUE_PATIENCE) {
					EndVisit();
				}
				return;
			}
			// A shop visit ends when visitTime_ reaches 3, which Update advances one shop step at
			// a time; other facilities take useTime_ frames.
			if (state_ == STATE_SHOP ? visitTime_ < 3 : visitTime_ < m.useTime_) return;
			Pay(b, AppData.REPORT_FACILITY);
			if (bath) Say(AppData.FUKIDASHI_IIYUDA);
			EndVisit();
		}

		void EndVisit()
		{
			LeaveQueue();
			inside_ = false;
			ChangeState(STATE_NORMAL);
			// A short pause before Control decides again.
			wait_ = 10;
		}

		// 施設の利用料・満足度の記録
		void Pay(Building b, int report)
		{
			ChipModel m = b.GetModel(true);
			// The charge is capped at what the customer has left: a price of 800 with 500 left
			// charges 500.
			int charge = AppData.Clamp(b.GetTotalEarnings(), 0, money_);
			int sat = b.GetTotalSatisfaction();
			money_ -= charge;
			apdat_.AddMoney(charge);
			apdat_.AddReport(AppData.REPORTTYPE_IN, report, charge);
			b.thisMonthProfit_ += charge;
			m.thisMonthProfit_ += charge;
			b.highestCharge_ = Math.Max(b.highestCharge_, charge);
			b.highestSatisfaction_ = Math.Max(b.highestSatisfaction_, sat);
			int[] row = new int[3];
			row[Building.VRECORD_CHARA] = characterIndex_;
			row[Building.VRECORD_SATISFACTION] = sat;
			row[Building.VRECORD_MONEY] = charge;
			// The row goes into the current month's list, newest first.
			Vector rec = b.visitorRecord_[apdat_.save_.ints[AppData.SAVEI_MONTH]];
			rec.InsertElementAt(row, 0);
			if (rec.Size() > VISITOR_RECORD_MAX) rec.RemoveElementAt(VISITOR_RECORD_MAX);
			actionRecord_.AddElement(new object[] { apdat_.map_.mapchips_[b.yi_][b.xi_].GetModelAndBuildingName(), new int[] { charge, sat } });
			Character c = GetCharacter();
			// 満足できる施設（満足度が客の要求以上）ごとにゲージが一つ進み、満杯で人気が上がる
			if (sat >= c.claimLevel_ && ++c.estimation_ >= c.GetEstimationMax()) {
				c.estimation_ = 0;
				c.popularity_++;
			}
			// Counted down in Update.
			addSatisfactionFrame_ = 30;
		}

		//========================================
		// フロント（チェックイン・チェックアウト）
		//========================================
		void Lobby()
		{
			Building b = BuildingAt(queueXi_, queueYi_);
			// The queue cell must still hold a building anchored exactly there; otherwise the trip
			// is marked failed for Control to resolve.
			if (b == null || b.xi_ != queueXi_ || b.yi_ != queueYi_) {
				failed_ = true;
				return;
			}
			if (!serving_) {
				// Only the front of the queue starts service; serving_ then holds the customer for
				// SERVE_FRAMES while the nearest counter staff member's frame_ restarts at 0.
				if (apdat_.GetQueueHuman(queueXi_, queueYi_, type_, 0) != this) return;
				serving_ = true;
				wait_ = SERVE_FRAMES;
				Human staff = StaffFor(b, queueType_ == QUEUETYPE_LOBBY_IN ? AppData.CHIP_LOBBY_INCOUNTER : AppData.CHIP_LOBBY_OUTCOUNTER);
				if (staff != null) staff.frame_ = 0;
				return;
			}
			if (wait_ > 0) return;
			// The queue type is kept because LeaveQueue resets it to -1.
			int q = queueType_;
			LeaveQueue();
			if (q == QUEUETYPE_LOBBY_IN) {
				CheckIn();
			} else {
				CheckOut();
				Exit();
			}
		}

		// 玄関に一番近い、そのカウンターの係員
		Human StaffFor(Building entrance, int counter)
		{
			Human best = null;
			int bestDist = int.MaxValue;
			for (int i = 0; i < apdat_.humans_.Size(); i++) {
				Human h = (Human)apdat_.humans_.ElementAt(i);
				if (h.type_ != TYPE_STAFF || h.removed_ || !HasPart(h.work_.GetModel(), counter)) continue;
				// Manhattan distance between anchors; on a tie the first staff member found is
				// kept.
				int d = Math.Abs(h.work_.xi_ - entrance.xi_) + Math.Abs(h.work_.yi_ - entrance.yi_);
				if (d < bestDist) {
					bestDist = d;
					best = h;
				}
			}
			return best;
		}

		void CheckIn()
		{
			Building room = reserve_;
			// The reserved room is used only if it still exists and is empty; otherwise the first
			// finished, empty guest room not reserved by anyone else and not held by an invitation
			// is taken.
			if (room == null || room.humans_.Size() > 0 || apdat_.map_.buildings_.IndexOf(room) == -1) {
				room = null;
				Building[] rooms = apdat_.map_.GetTypeMapChips(ChipModel.TYPE_GUEST_ROOM);
				for (int i = 0; i < rooms.Length && room == null; i++) {
					Building r = rooms[i];
					if (!r.IsConstructing() && r.humans_.Size() == 0 && (r.reserveCustomer_ == null || r.reserveCustomer_ == this) && r.inviteInvestId_ == -1) room = r;
				}
			}
			List<int[]> p = room == null ? null : PathTo(room);
			if (p == null) {
				GiveUp();
				return;
			}
			// The old reservation is released before the new room is claimed.
			if (reserve_ != room) {
				LeaveReserve();
				reserve_ = room;
				room.reserveCustomer_ = this;
			}
			home_ = room;
			room.humans_.AddElement(this);
			// Starts the room's check-in animation.
			room.checkInOutFrame_ = 0;
			flag_ |= FLAG_RECEIVED_KEY;
			apdat_.AddLodgingLog(characterIndex_, AppData.LOGTYPE_CHECKIN, 0);
			apdat_.AddReport(AppData.REPORTTYPE_IN, AppData.REPORT_CUSTOMER, 1);
			apdat_.save_.ints[AppData.SAVEI_TOTAL_LODGING_CUSTOMERS]++;
			GetCharacter().lodgingCount_++;
			Walk(p, room);
		}

		// 起床：連泊するかチェックアウトか
		void Morning()
		{
			if (home_ == null) {
				Exit();
				return;
			}
			home_.sleeping_ = false;
			ChangeState(STATE_NORMAL);
			Pay(home_, AppData.REPORT_LODGING);
			// The night is paid first; the guest stays another night only if the room is still the
			// reserved one and they can pay it again, which raises lodgingDaysMax_ and clears the
			// marks on facilities already tried.
			if (reserve_ == home_ && money_ >= home_.GetTotalEarnings()) {
				lodgingDaysMax_++;
				lodgingEffectFrame_ = 1;
				apdat_.AddLodgingLog(characterIndex_, AppData.LOGTYPE_CONTINUE, lodgingDaysMax_);
				for (int i = 0; i < interests_.Length; i++) {
					if (interests_[i] > 0) interests_[i] = 0;
				}
				return;
			}
			flag_ |= FLAG_CHECKOUT;
			Building entrance = null;
			// The goal test records the entrance of each cell it checks, so when a path is
			// returned, entrance is the one at the goal cell.
			List<int[]> p = FindPath((x, y) => (entrance = DoorOf(x, y, null)) != null);
			if (p == null) {
				CheckOut();
				Exit();
				return;
			}
			inside_ = false;
			JoinQueue(QUEUETYPE_LOBBY_OUT, entrance.xi_, entrance.yi_);
			Walk(p, entrance);
		}

		void CheckOut()
		{
			int spent = 0;
			// Adds up the money of every recorded action, skipping -1 entries.
			for (int i = 0; i < actionRecord_.Size(); i++) {
				int[] v = (int[])((object[])actionRecord_.ElementAt(i))[ACTREC_INTARY];
				if (v[ACTRECINT_MONEY] != -1) spent += v[ACTRECINT_MONEY];
			}
			apdat_.AddLodgingLog(characterIndex_, AppData.LOGTYPE_CHECKOUT, spent);
			if (inviteInvest_ != -1) {
				InvestData d = apdat_.investData_[inviteInvest_];
				// An invitation completes only from STATE_EXECUTE: its re-appear time resets, a
				// popup is shown and the finish script is queued with a 50 wait and the invited
				// character.
				if (d.state_ == InvestData.STATE_EXECUTE) {
					d.state_ = InvestData.STATE_COMPLETE;
					d.reAppearTime_ = 0;
					apdat_.AddPopupMessage(AppData.POPUP_ASSIST, MyFormBase.LT("『<co=008000><0></co>』が完了", d.name_));
					apdat_.save_.ints[AppData.SAVEI_RIDE_TALK_CHARA] = d.inviteChara_;
					apdat_.delayEvents_.AddElement(new DelayEvent(apdat_.GetDelayId(d.finishScript_), 0, 50, -1, d.inviteChara_, null, null));
				}
				// Releases the room's invitation hold if it is this guest's.
				if (home_ != null && home_.inviteInvestId_ == inviteInvest_) home_.inviteInvestId_ = -1;
			}
			Vote();
			Say(AppData.FUKIDASHI_MATA_KOYOU);
			LeaveHome();
		}

		// エントリー中のガイドブックへ、滞在の満足度の合計を投票する
		void Vote()
		{
			int sat = 0;
			// Negative satisfactions count as 0; the point is a tenth of the total, at least 1:
			// totals 0..19 give 1 and 245 gives 24.
			for (int i = 0; i < actionRecord_.Size(); i++) sat += Math.Max(((int[])((object[])actionRecord_.ElementAt(i))[ACTREC_INTARY])[ACTRECINT_SATISFACTION], 0);
			int point = Math.Max(sat / 10, 1);
			// Label built from the one-based month and week of the save.
			string visit = (apdat_.save_.ints[AppData.SAVEI_MONTH] + 1) + "月" + (apdat_.save_.ints[AppData.SAVEI_WEEK] + 1) + "週";
			foreach (GuideBookData gb in apdat_.guideBookData_) {
				if (!gb.entry_) continue;
				gb.points_ += point;
				int k = 0;
				while (k < gb.votes_.Size() && ((int[])((object[])gb.votes_.ElementAt(k))[GuideBookData.VOTE_INTARY])[GuideBookData.VOTEINT_POINT] >= point) k++;
				gb.votes_.InsertElementAt(new object[] { visit, new int[] { characterIndex_, point } }, k);
				if (gb.votes_.Size() > VOTE_MAX) gb.votes_.RemoveElementAt(VOTE_MAX);
			}
		}

		void GiveUp()
		{
			Say(AppData.FUKIDASHI_MICHIGANAI);
			Exit();
		}

		// 最寄りの出現地点へ歩いて消える
		void Exit()
		{
			LeaveQueue();
			LeaveHome();
			flag_ |= FLAG_EXIT;
			inside_ = serving_ = false;
			ChangeState(STATE_NORMAL);
			// Pending commands are dropped so the exit walk comes next; with no reachable appear
			// point the human is removed at once.
			cmds_.Clear();
			List<int[]> p = FindPath((x, y) => IsAppearPoint(x, y));
			if (p == null) {
				removed_ = true;
				return;
			}
			Walk(p, null);
			// Removal runs only after the walk to the appear point is done.
			cmds_.Add(new int[] { CMD_REMOVE });
		}

		void Say(int no)
		{
			fukidashiNo_ = no;
			fukidashiTime_ = 0;
		}

		internal void LeaveQueue()
		{
			queueType_ = -1;
			serving_ = false;
		}

		internal void LeaveHome()
		{
			if (home_ != null) {
				int i = home_.humans_.IndexOf(this);
				if (i >= 0) home_.humans_.RemoveElementAt(i);
				// An emptied room stops sleeping.
				if (home_.humans_.Size() == 0) home_.sleeping_ = false;
				home_ = null;
			}
			LeaveReserve();
		}

		void LeaveReserve()
		{
			// The room's reservation is cleared only if it is still this customer's, so someone
			// else's newer reservation is kept.
			if (reserve_ != null && reserve_.reserveCustomer_ == this) reserve_.reserveCustomer_ = null;
			reserve_ = null;
		}

		//========================================
		// 移動
		//========================================
		public void Update(int a)
		{
			if (!removed_) {
				// A speech bubble lasts 40 frames.
				if (fukidashiNo_ != -1 && ++fukidashiTime_ >= 40) fukidashiNo_ = -1;
				if (addSatisfactionFrame_ > 0) addSatisfactionFrame_--;
				// Runs from 1 up past 60 and then stops at 0; Morning starts it at 1.
				if (lodgingEffectFrame_ > 0 && ++lodgingEffectFrame_ > 60) lodgingEffectFrame_ = 0;
				if (wait_ > 0) wait_--;
				if (type_ == TYPE_STAFF) {
					// Staff frame_ counts up to SERVE_FRAMES and holds there.
					if (frame_ < SERVE_FRAMES) frame_++;
				} else if (state_ == STATE_SHOP) {
					// レジ（visitTime_ 2）は店員のアニメーションが終わるまで
					if (++frame_ >= (visitTime_ == 2 ? 5 + apdat_.resGame_.seb[AppData.RESGAME_SEB_CLERK_RUN].GetMaxFrame() : 10)) {
						visitTime_++;
						frame_ = 0;
					}
				} else {
					visitTime_++;
					Move();
				}
			}
			// SweepHumans is called only from the update of the list's last human.
			if (apdat_.humans_.LastElement() == this) apdat_.SweepHumans();
		}

		void Move()
		{
			if (path_.Count == 0 && cmds_.Count > 0) StartCommand();
			if (path_.Count == 0) return;
			int[] p = path_[0];
			float dx = p[0] - x_, dy = p[1] - y_;
			float d = (float)Math.Sqrt(dx * dx + dy * dy);
			float sp = (flag_ & FLAG_RUN) != 0 ? SPEED * 2 : SPEED;
			// dir_ 0 faces down for dy of 0 or more and 1 otherwise; UpdatePaintInfo uses the _D
			// sprites for 0 and _R for 1.
			if (d > 0) dir_ = dy >= 0 ? 0 : 1;
			frame_++;
			// Farther than one step away, the human moves sp along the direction; otherwise it
			// snaps onto the point, so it never overshoots.
			if (d > sp) {
				x_ += dx * sp / d;
				y_ += dy * sp / d;
				return;
			}
			x_ = p[0];
			y_ = p[1];
			path_.RemoveAt(0);
			// Arrival fires only when the last point of a path with a target is reached.
			if (path_.Count == 0 && goto_ != null) Arrive();
		}

		void Arrive()
		{
			at_ = goto_;
			goto_ = null;
			visitTime_ = 0;
			if (queueType_ != -1 && queueNo_ == int.MaxValue) queueNo_ = ++apdat_.queueTicket_;
		}

		void Walk(List<int[]> p, Building target)
		{
			inside_ = false;
			at_ = null;
			path_ = p;
			goto_ = target;
			// An empty path toward a target means the human is already at the door, so arrival
			// happens at once.
			if (p.Count == 0 && target != null) Arrive();
		}

		void StartCommand()
		{
			int[] c = cmds_[0];
			cmds_.RemoveAt(0);
			if (c[0] == CMD_REMOVE) {
				removed_ = true;
				return;
			}
			if (c[0] == CMD_GOTO) {
				Building b = BuildingAt(c[1], c[2]);
				List<int[]> gp = b == null ? null : PathTo(b);
				// A goto whose building is gone or unreachable sets failed_ and drops the
				// remaining commands.
				if (gp == null) {
					failed_ = true;
					cmds_.Clear();
					return;
				}
				Walk(gp, b);
				return;
			}
			// Move and step commands walk cell by cell to the cell holding the point and then
			// straight to it; without a cell path, a step first moves along one axis (keeping x
			// when upDown is set, else y) and a move goes straight.
			int[] cell = apdat_.GetCellLocation(c[1], c[2]);
			List<int[]> p = FindPath((x, y) => x == cell[0] && y == cell[1]);
			if (p == null) {
				p = new List<int[]>();
				if (c[0] == CMD_STEP) p.Add(c[3] != 0 ? new int[] { (int)x_, c[2] } : new int[] { c[1], (int)y_ });
			}
			p.Add(new int[] { c[1], c[2] });
			Walk(p, null);
		}

		List<int[]> PathTo(Building b)
		{
			return FindPath((x, y) => DoorOf(x, y, b) != null);
		}

		// 歩けるマスを幅優先で探索し、goal を満たすマスまでのマス中心の列を返す（見つからなければ null）
		List<int[]> FindPath(Func<int, int, bool> goal)
		{
			Map map = apdat_.map_;
			int w = map.GetWidthNum(), h = map.GetHeightNum();
			int[] s = apdat_.GetCellLocation((int)x_, (int)y_);
			if (!map.CheckDataRange(s[0], s[1])) return null;
			int[] prev = new int[w * h];
			for (int i = 0; i < prev.Length; i++) prev[i] = -1;
			int[] q = new int[w * h];
			int head = 0, tail = 0;
			// The start cell is its own predecessor, which marks it visited and ends the rebuild
			// below; a goal at the start gives an empty path.
			q[tail++] = prev[s[1] * w + s[0]] = s[1] * w + s[0];
			while (head < tail) {
				int c = q[head++];
				if (goal(c % w, c / w)) {
					List<int[]> p = new List<int[]>();
					// The path holds the cell centres after the start, up to and including the
					// goal.
					for (; prev[c] != c; c = prev[c]) p.Insert(0, apdat_.GetCellCenter(c % w, c / w));
					return p;
				}
				foreach (int[] d in DIRS) {
					int nx = c % w + d[0], ny = c / w + d[1];
					// Only walkable cells are entered; the start cell itself need not be walkable.
					if (map.CheckDataRange(nx, ny) && prev[ny * w + nx] == -1 && Walkable(nx, ny)) {
						prev[ny * w + nx] = c;
						q[tail++] = ny * w + nx;
					}
				}
			}
			return null;
		}

		bool Walkable(int xi, int yi)
		{
			MapChip c = apdat_.map_.mapchips_[yi][xi];
			// Cells under construction block walking.
			return c.Check(ChipModel.FLAG_WALK) && !c.IsConstructing();
		}

		Building BuildingAt(int xi, int yi)
		{
			return apdat_.map_.CheckDataRange(xi, yi) ? apdat_.map_.mapchips_[yi][xi].GetBuilding() : null;
		}

		// 歩けるマスで、b（null なら玄関）に含まれるか隣接していればその建物
		Building DoorOf(int xi, int yi, Building b)
		{
			if (!Walkable(xi, yi)) return null;
			// i = -1 tests the cell itself, then its four neighbours; with b null any finished
			// entrance counts.
			for (int i = -1; i < DIRS.Length; i++) {
				Building o = i < 0 ? BuildingAt(xi, yi) : BuildingAt(xi + DIRS[i][0], yi + DIRS[i][1]);
				if (o != null && (b == null ? o.GetModel(true).type_ == ChipModel.TYPE_ENTRANCE && !o.IsConstructing() : o == b)) return o;
			}
			return null;
		}

		bool IsAppearPoint(int xi, int yi)
		{
			foreach (int[][] area in apdat_.map_.appearPoints_) {
				foreach (int[] pt in area) {
					if (pt[0] == xi && pt[1] == yi) return true;
				}
			}
			return false;
		}

		// 男女別の浴場（脱衣所の部品の性別）が客の性別と合うか
		bool GenderFits(ChipModel m)
		{
			// Any bathhouse part whose gender value differs from the character's rules the
			// facility out; facilities without such parts fit everyone.
			foreach (int[] row in m.structureTest_) {
				foreach (int id in row) {
					ChipModel part = apdat_.chipModels_[id];
					if (part.type_ == ChipModel.TYPE_BATHHOUSE && part.data_[ChipModel.DATA_BATHHOUSE_GENDER] != GetCharacter().gender_) return false;
				}
			}
			return true;
		}

		static bool HasPart(ChipModel m, int id)
		{
			foreach (int[] row in m.structureTest_) {
				if (Array.IndexOf(row, id) >= 0) return true;
			}
			return false;
		}

		// フロントのカウンター部品のマス（無ければ null）
		internal static int[] CounterCell(Building b)
		{
			int[][] st = b.GetModel().structureTest_;
			for (int i = 0; i < st.Length; i++) {
				for (int j = 0; j < st[i].Length; j++) {
					// Rows run top to bottom and columns left to right, ending at the anchor: with
					// 3 rows of 4, part (row 1, column 2) sits at (xi - 1, yi - 1).
					if (st[i][j] == AppData.CHIP_LOBBY_INCOUNTER || st[i][j] == AppData.CHIP_LOBBY_OUTCOUNTER) return new int[] { b.xi_ - (st[i].Length - 1) + j, b.yi_ - (st.Length - 1) + i };
				}
			}
			return null;
		}

		//========================================
		// 描画
		//========================================
		public void RecordPosition()
		{
			drawX_ = (int)x_;
			// The draw position is lifted by h_.
			drawY_ = (int)y_ - h_;
		}

		public int GetDrawX()
		{
			return drawX_;
		}

		public int GetDrawY()
		{
			return drawY_;
		}

		public ResourceManager GetResource()
		{
			return apdat_.resBody_;
		}

		public void UpdatePaintInfo(int cx, int cy)
		{
			cx_ = cx;
			cy_ = cy;
			bool walk = path_.Count > 0;
			int body = walk ? (dir_ == 0 ? AppData.RESBODY_WALK_D : AppData.RESBODY_WALK_R) : (dir_ == 0 ? AppData.RESBODY_STAND_D : AppData.RESBODY_STAND_R);
			// Each walking sprite frame shows for 4 ticks of frame_; standing uses frame 0.
			int frame = walk ? frame_ / 4 % apdat_.resBody_.seb[body].GetMaxFrame() : 0;
			int head = apdat_.bodyHeadHeight_[body];
			int depth = (int)y_ + 1;
			SetPaint(0, AppData.GOBJTYPE_BODY, depth, body, frame, drawX_ + cx, drawY_ + cy);
			// The head sprite is picked by character index modulo the number of head sprites.
			SetPaint(1, AppData.GOBJTYPE_HEAD, depth, characterIndex_ % apdat_.resHead_.seb.Length, 0, drawX_ + cx, drawY_ + cy - head);
			paintNum_ = 2;
			headCenterX_ = drawX_;
			headTopY_ = drawY_ - head - HEAD_HEIGHT;
		}

		void SetPaint(int n, int type, int depth, int seb, int frame, int x, int y)
		{
			int[] p = paintInfo_[n];
			p[AppData.GOBJP_TYPE] = type;
			p[AppData.GOBJP_ID] = -1;
			p[AppData.GOBJP_DEPTH] = depth;
			p[AppData.GOBJP_SEB] = seb;
			p[AppData.GOBJP_FRAME] = frame;
			p[AppData.GOBJP_X] = x;
			p[AppData.GOBJP_Y] = y;
		}

		// 画面上の当たり矩形 {x, y, w, h}
		public int[] GetBoundingRect()
		{
			return new int[] { drawX_ + cx_ - AppData.BOUND_CENTER_X, drawY_ + cy_ - AppData.BOUND_CENTER_Y * 2, AppData.BOUND_CENTER_X * 2, AppData.BOUND_CENTER_Y * 2 + 5 };
		}

		//========================================
		// セーブ
		//========================================
		internal void Serialize(OutputStream os, Vector buildings)
		{
			// Building links become indices into buildings, and an index outside the vector reads
			// back as null in BuildingOf, so loading must use the same vector order.
			int[] v = { type_, characterIndex_, (int)x_, (int)y_, state_, flag_, visitTime_, frame_, money_, lodgingDaysMax_, lodgingDays_, returnTime_, bedtime_, wakeupTime_, inviteInvest_,
				queueType_, queueXi_, queueYi_, queueNo_, wait_, dir_, inside_ ? 1 : 0, failed_ ? 1 : 0, serving_ ? 1 : 0,
				buildings.IndexOf(home_), buildings.IndexOf(reserve_), buildings.IndexOf(visit_), buildings.IndexOf(goto_), buildings.IndexOf(at_) };
			AppData.WriteInts(os, v);
			AppData.WriteInts(os, interests_);
			AppData.WriteNamedInts(os, actionRecord_);
			// A total count and the path count let the reader split the rows back into path points
			// and commands.
			StreamUtil.WriteInt(os, path_.Count + cmds_.Count);
			StreamUtil.WriteInt(os, path_.Count);
			foreach (int[] p in path_) AppData.WriteInts(os, p);
			foreach (int[] c in cmds_) AppData.WriteInts(os, c);
		}

		// 読み込み。部屋への登録は AppData.DeserializeHumans がする
		internal static Human Deserialize(InputStream @is, Vector buildings)
		{
			int[] v = AppData.ReadInts(@is);
			// The constructor's random money and fresh arrays are overwritten from the stream
			// below.
			Human h = new Human(v[0], v[1]);
			h.x_ = v[2];
			h.y_ = v[3];
			h.state_ = v[4];
			h.flag_ = v[5];
			h.visitTime_ = v[6];
			h.frame_ = v[7];
			h.money_ = v[8];
			h.lodgingDaysMax_ = v[9];
			h.lodgingDays_ = v[10];
			h.returnTime_ = v[11];
			h.bedtime_ = v[12];
			h.wakeupTime_ = v[13];
			h.inviteInvest_ = v[14];
			h.queueType_ = v[15];
			h.queueXi_ = v[16];
			h.queueYi_ = v[17];
			h.queueNo_ = v[18];
			h.wait_ = v[19];
			h.dir_ = v[20];
			h.inside_ = v[21] != 0;
			h.failed_ = v[22] != 0;
			h.serving_ = v[23] != 0;
			h.home_ = BuildingOf(buildings, v[24]);
			h.reserve_ = BuildingOf(buildings, v[25]);
			h.visit_ = BuildingOf(buildings, v[26]);
			h.goto_ = BuildingOf(buildings, v[27]);
			h.at_ = BuildingOf(buildings, v[28]);
			h.interests_ = AppData.ReadInts(@is);
			h.actionRecord_ = AppData.ReadNamedInts(@is);
			int total = StreamUtil.ReadInt(@is), np = StreamUtil.ReadInt(@is);
			// Example: total 5 and np 2 put the first 2 rows into path_ and the other 3 into
			// cmds_.
			for (int i = 0; i < total; i++) (i < np ? h.path_ : h.cmds_).Add(AppData.ReadInts(@is));
			return h;
		}

		static Building BuildingOf(Vector buildings, int i)
		{
			return i < 0 || i >= buildings.Size() ? null : (Building)buildings.ElementAt(i);
		}
	}
}
