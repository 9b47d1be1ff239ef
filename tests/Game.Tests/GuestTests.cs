/*
 * Builds a small inn beside the entrance of a new game, then runs it in 50-frame blocks with talks
 * closed. The tests check that guests check in, sleep, pay and check out, that upkeep is taken at
 * the month's turn, and that a guest can be caught and its info opened. Logged scans the lodging
 * log for one entry type.
 */
using form;
using game;
using main;
using Xunit;

public class GuestTests
{
	// A new game with two rooms beside the road from the entrance and two baths across it.
	static AppData Inn()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		Building entrance = a.map_.GetTypeMapChips(data.ChipModel.TYPE_ENTRANCE)[0];
		int x = entrance.xi_, y = entrance.yi_;
		// Rooms at x + 1 on rows y + 1 and y + 2, baths at x - 1 on rows y + 2 and y + 3; "soft2"
		// leaves build mode before the next BuildMode.
		int[][] at = { new[] { x + 1, y + 1 }, new[] { x + 1, y + 2 }, new[] { x - 1, y + 2 }, new[] { x - 1, y + 3 } };
		int[] models = { AppData.CHIP_ROOM00, AppData.CHIP_ROOM00, AppData.CHIP_BATH_MALE, AppData.CHIP_BATH_FEMALE };
		for (int i = 0; i < models.Length; i++)
		{
			a.frmGame_.BuildMode(models[i]);
			TestGame.PointAt(at[i][0], at[i][1]);
			TestGame.Keys("input", "soft2");
		}
		return a;
	}

	static void Run(int frames)
	{
		// Steps in blocks of 50, so a frame count that is not a multiple of 50 rounds up.
		for (int i = 0; i < frames; i += 50)
		{
			TestGame.host_.Frames(50);
			TestGame.CloseTalks();
		}
	}

	static bool Logged(AppData a, int type)
	{
		for (int i = 0; i < a.lodgingLog_.Size(); i++)
			if (((int[])a.lodgingLog_.ElementAt(i))[AppData.LOG_TYPE] == type)
				return true;
		return false;
	}

	[Fact]
	public void AMonthBringsGuestsWhoPaySleepAndGoHome()
	{
		AppData a = Inn();
		long money = a.save_.lngs[AppData.SAVEL_MONEY];
		bool slept = false;
		// Up to 100 rounds until a checkout is logged, noting on the way whether any room was ever
		// sleeping.
		for (int i = 0; i < 100 && !Logged(a, AppData.LOGTYPE_CHECKOUT); i++)
		{
			Run(50);
			foreach (Building room in a.map_.GetTypeMapChips(data.ChipModel.TYPE_GUEST_ROOM))
				slept |= room.sleeping_;
		}
		Assert.True(a.save_.ints[AppData.SAVEI_TOTAL_LODGING_CUSTOMERS] > 0);
		Assert.True(Logged(a, AppData.LOGTYPE_CHECKIN));
		Assert.True(Logged(a, AppData.LOGTYPE_CHECKOUT));
		Assert.True(slept);
		long paid = a.recordReports_[AppData.REPORTTERM_YEAR][AppData.REPORTTYPE_IN][AppData.REPORT_LODGING];
		Assert.True(paid > 0);
		Assert.True(a.save_.lngs[AppData.SAVEL_MONEY] > money);
	}

	[Fact]
	public void UpkeepIsTakenWhenTheMonthTurns()
	{
		AppData a = Inn();
		// 80 frames, as in the build tests, let the new buildings finish before upkeep is
		// totalled.
		TestGame.host_.Frames(80);
		a.save_.ints[AppData.SAVEI_WEEK] = 3;
		// Week 3 one frame before the day's end, so the next frames turn month 0 into month 1.
		a.save_.ints[AppData.SAVEI_TIME] = 86400 - AppData.FRAME_TIME;
		int upkeep = a.GetTotalUpkeep();
		Assert.True(upkeep > 0);
		for (int i = 0; i < 10 && a.save_.ints[AppData.SAVEI_MONTH] == 0; i++)
		{
			TestGame.host_.Frames(1);
			TestGame.CloseTalks();
		}
		// The whole upkeep is booked as maintenance in the year report.
		Assert.Equal(upkeep, a.recordReports_[AppData.REPORTTERM_YEAR][AppData.REPORTTYPE_OUT][AppData.REPORT_MAINTENANCE]);
	}

	[Fact]
	public void FollowingAGuestThenConfirmingOpensItsInfo()
	{
		AppData a = Inn();
		Human guest = null;
		for (int i = 0; i < 40 && guest == null; i++)
		{
			Run(50);
			for (int j = 0; j < a.humans_.Size(); j++)
				if (a.humans_.ElementAt(j) is Human h && h.type_ == Human.TYPE_CUSTOMER && h.Visible())
					guest = h;
		}
		// The cursor goes 10 plus the guest's height above its y; "right" then "input" catch the
		// human nearest the cursor.
		a.frmGame_.SetCursor((int)guest.x_, (int)guest.y_ - 10 - guest.h_);
		TestGame.Keys("right", "input");
		Assert.Equal(GameForm.STATE_CATCH, a.frmGame_.state_);
		Assert.Equal(Human.TYPE_CUSTOMER, a.frmGame_.catchHuman_.type_);
		guest = a.frmGame_.catchHuman_; // the nearest guest to the cursor, which may walk beside the one pointed at
		TestGame.host_.Frames(8);
		// After 8 frames, a confirmation opens the caught guest's info; "right" turns it to page
		// 1.
		TestGame.Keys("input");
		SubForm info = (SubForm)TestGame.Top();
		Assert.Equal(SubForm.TYPE_CUSTOMER, info.type_);
		Assert.Same(guest, info.human_);
		TestGame.Keys("right");
		Assert.Equal(1, info.page_);
	}
}
