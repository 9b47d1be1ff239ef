/*
 * Tests guest behaviour on a game made directly, with no key input. Guest places a customer on the
 * road cell below the entrance, and Lodger also links it to a new room beside the entrance,
 * optionally with a reservation. Step runs all humans through the Control pass and then the Update
 * pass, as one frame does. Morning moves the clock so that one step triggers the morning handling.
 * The tests check giving up without a route, facility payment bookkeeping, checkout logging,
 * continuing a stay, and the guest-room links after a save and load.
 */
using data;
using game;
using host;
using kairo.unity.ui;
using main;
using Xunit;

public class HumanTests
{
	static AppData NewGame() { return TestGame.DirectNewGame(); }

	// The game's loops: every Control, then every Update, over a count taken first.
	static void Step(AppData a, int frames)
	{
		for (int f = 0; f < frames; f++) {
			// The count is read again before the Update pass, so each pass covers humans_ as it
			// stands when that pass starts.
			int n = a.humans_.Size();
			for (int i = 0; i < n; i++) ((Human)a.humans_.ElementAt(i)).Control(-1);
			n = a.humans_.Size();
			for (int i = 0; i < n; i++) ((Human)a.humans_.ElementAt(i)).Update(-1);
		}
	}

	/// <summary>
	/// Takes the first entrance listed, so every helper here assumes the map has at least one.
	/// </summary>
	static Building Entrance(AppData a) { return a.map_.GetTypeMapChips(ChipModel.TYPE_ENTRANCE)[0]; }

	// A guest standing on the road below the entrance; character 4 is a man with money for a few nights.
	static Human Guest(AppData a)
	{
		Building e = Entrance(a);
		Human h = new Human(Human.TYPE_CUSTOMER, 4);
		// GetCellCenter turns the cell index into the position that x_ and y_ hold.
		int[] c = a.GetCellCenter(e.xi_, e.yi_ + 1);
		h.x_ = c[0];
		h.y_ = c[1];
		// A one-night stay by default; tests that need another length set it after Guest returns.
		h.lodgingDaysMax_ = 1;
		h.flag_ |= Human.FLAG_ENTRANCE;
		// Only humans in humans_ are driven by Step.
		a.humans_.AddElement(h);
		return h;
	}

	static Building Room(AppData a, int xi, int yi)
	{
		// Unlike a false last argument, which the map tests show leaving a building under
		// construction, this uses true so the room is there at once.
		a.map_.Build(AppData.CHIP_ROOM00, xi, yi, true);
		return a.map_.mapchips_[yi][xi].GetBuilding();
	}

	// A guest lodging in a new room beside the entrance (reserved there for the next night too when reserved).
	static Human Lodger(AppData a, bool reserved)
	{
		Building e = Entrance(a);
		// One column right of the entrance and two rows down, next to the cell where Guest puts
		// the guest.
		Building room = Room(a, e.xi_ + 1, e.yi_ + 2);
		Human h = Guest(a);
		// The link is two-sided: home_ on the guest, and membership in the room's humans_, which
		// later assertions count.
		h.home_ = room;
		room.humans_.AddElement(h);
		if (reserved)
		{
			// The reservation is also set on both sides, reserve_ on the guest and
			// reserveCustomer_ on the room.
			h.reserve_ = room;
			room.reserveCustomer_ = h;
		}
		return h;
	}

	// Displayed 9:00, the morning of a new day.
	static void Morning(AppData a)
	{
		a.save_.ints[AppData.SAVEI_WEEK] = 1;
		// Week and time are set together: 86400 is subtracted for the one week set here.
		// ADelayedScriptWaitsForItsHour subtracts three times that for week 3, so the shown clock
		// lands on the hour.
		a.save_.ints[AppData.SAVEI_TIME] = 9 * 3600 * AppData.ONE_DAY_WEEK - 86400;
	}

	[Fact]
	public void AGuestWithNoWalkablePathToTheRoomLeavesWithoutCheckingIn()
	{
		AppData a = NewGame();
		// The room sits at the lot's top-left corner with nothing built between it and the
		// entrance, so there is no walkable route.
		Building room = Room(a, a.map_.lotLeft_ + 1, a.map_.lotTop_ + 1);
		Human h = Guest(a);
		h.reserve_ = room;
		room.reserveCustomer_ = h;
		h.SetQueue(Human.QUEUETYPE_LOBBY_IN, Entrance(a).xi_, Entrance(a).yi_, -1);
		Step(a, 60);
		// After 60 frames the guest has given up: the exit flag is set, the reservation is cleared
		// on the room, and no lodging log entry exists.
		Assert.True((h.flag_ & Human.FLAG_EXIT) != 0);
		Assert.Null(h.home_);
		Assert.Equal(0, room.humans_.Size());
		Assert.Null(room.reserveCustomer_);
		Assert.Equal(0, a.lodgingLog_.Size());
		// Another 400 frames let the leaving guest walk off and be removed from humans_.
		Step(a, 400);
		Assert.Equal(-1, a.humans_.IndexOf(h));
	}

	[Fact]
	public void AGuestUsingAFacilityPaysIntoTheMoneyTheReportAndTheFacilityProfit()
	{
		AppData a = NewGame();
		Building e = Entrance(a);
		a.map_.Build(AppData.CHIP_BATH_MALE, e.xi_ + 1, e.yi_ + 2, true);
		Building bath = a.map_.mapchips_[e.yi_ + 2][e.xi_ + 1].GetBuilding();
		Human h = Guest(a);
		// Zero lodging days and a return time that is never reached, for a guest the test expects
		// to visit the facility rather than lodge.
		h.lodgingDaysMax_ = 0;
		h.returnTime_ = int.MaxValue;
		long money = a.save_.lngs[AppData.SAVEL_MONEY];
		// The charge and the starting money are read before any step, so the sums below compare
		// against the state before the visit.
		int charge = bath.GetTotalEarnings();
		Step(a, 30);
		Assert.Equal(Human.STATE_VISIT, h.state_);
		Assert.Same(h, a.GetQueueHuman(bath.xi_, bath.yi_, Human.TYPE_CUSTOMER, 0));
		// Waits the model's use time plus two frames so that the use ends and the payment is
		// taken.
		Step(a, bath.GetModel(true).useTime_ + 2);
		// One charge lands in four places: the money, the monthly facility income report, the
		// building's profit and its model's profit.
		Assert.Equal(money + charge, a.save_.lngs[AppData.SAVEL_MONEY]);
		Assert.Equal(charge, a.recordReports_[AppData.REPORTTERM_MONTH][AppData.REPORTTYPE_IN][AppData.REPORT_FACILITY]);
		Assert.Equal(charge, bath.thisMonthProfit_);
		Assert.Equal(charge, bath.GetModel(true).thisMonthProfit_);
		Assert.Equal(1, h.actionRecord_.Size());
		Assert.True((h.flag_ & Human.FLAG_EXIT) != 0);
	}

	[Fact]
	public void AGuestWhoseStayEndsChecksOutAtTheLobbyAndLogsTheMoneySpent()
	{
		AppData a = NewGame();
		Human h = Lodger(a, false);
		Building room = h.home_;
		// One night lodged meets the one-night maximum set by Guest, so the stay is over.
		h.lodgingDays_ = 1;
		h.ChangeState(Human.STATE_SLEEP);
		// Both the guest state and the room flag show sleep, so the morning step has to clear
		// them.
		room.sleeping_ = true;
		Morning(a);
		Step(a, 1);
		Assert.False(room.sleeping_);
		Assert.True((h.flag_ & Human.FLAG_CHECKOUT) != 0);
		// 80 frames let the guest reach the lobby and check out, which writes the log entry.
		Step(a, 80);
		int[] log = (int[])a.lodgingLog_.FirstElement();
		Assert.Equal(AppData.LOGTYPE_CHECKOUT, log[AppData.LOG_TYPE]);
		// The checkout log's argument is the room's total earnings.
		Assert.Equal(room.GetTotalEarnings(), log[AppData.LOG_ARG]);
		Assert.Equal(0, room.humans_.Size());
		Assert.True((h.flag_ & Human.FLAG_EXIT) != 0);
	}

	[Fact]
	public void AGuestReservedForAnotherNightStays()
	{
		AppData a = NewGame();
		Human h = Lodger(a, true);
		Building room = h.home_;
		h.lodgingDays_ = 1;
		Morning(a);
		Step(a, 1);
		// Because the same room is reserved, the stay is extended: the maximum goes from 1 to 2, a
		// continue entry is logged, and no checkout flag is set.
		Assert.Equal(2, h.lodgingDaysMax_);
		Assert.Equal(AppData.LOGTYPE_CONTINUE, ((int[])a.lodgingLog_.FirstElement())[AppData.LOG_TYPE]);
		Assert.Equal(0, h.flag_ & Human.FLAG_CHECKOUT);
		Assert.Same(room, h.home_);
	}

	[Fact]
	public void LodgersComeBackIntoTheirRoomsAfterSaveAndLoad()
	{
		AppData a = NewGame();
		Human h = Lodger(a, true);
		Building room = h.home_;
		// Loading replaces the building list, so the room is found again afterwards by its index.
		int ri = a.map_.buildings_.IndexOf(room);
		a.SaveGame(0);
		Assert.True(a.LoadGame(0));
		room = (Building)a.map_.buildings_.ElementAt(ri);
		// The guest reached through the loaded room must link back both ways, keep its x position,
		// and be in humans_.
		Human back = (Human)room.humans_.FirstElement();
		Assert.Same(room, back.home_);
		Assert.Same(back, room.reserveCustomer_);
		Assert.Equal((int)h.x_, (int)back.x_);
		Assert.NotEqual(-1, a.humans_.IndexOf(back));
	}
}
