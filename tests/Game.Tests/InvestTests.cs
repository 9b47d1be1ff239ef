/*
 * Tests investment plans and guidebooks on a full game using key presses and clock changes.
 * InvestList sets the invest flag and opens the list from the main menu. Choose moves the cursor
 * to a plan's row and selects it. The investment tests cover cost, development and finish script,
 * the three-plan limit, and the linked-room check for an invited guest. PastGuidebookTime runs the
 * clock over the monthly guidebook point, so entry, publishing, ranking and prize money can be
 * checked.
 */
using data;
using form;
using game;
using main;
using Xunit;

public class InvestTests
{
	static SubForm Top() { return (SubForm)TestGame.Top(); }

	// The investment list opened from the main menu (投資 is the third entry once investing is open).
	static SubForm InvestList(AppData a)
	{
		a.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_INVEST;
		TestGame.Keys("soft2", "down", "down", "input");
		TestGame.Talks();
		Assert.Equal(SubForm.TYPE_INVEST_LIST, Top().type_);
		return Top();
	}

	static void Choose(SubForm list, InvestData plan)
	{
		// The plan's row is where its id sits in list1_, and the cursor moves down that many rows.
		TestGame.host_.Command("key down " + System.Array.IndexOf(list.list1_, plan.id_));
		TestGame.Keys("input");
	}

	[Fact]
	public void InvestingTakesThePriceAndThePlanFinishesAfterItsTimeAndRunsItsFinish()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		InvestData plan = a.investData_[1];
		long money = a.save_.lngs[AppData.SAVEL_MONEY];
		Choose(InvestList(a), plan);
		// Two more inputs confirm the investment.
		TestGame.Keys("input", "input");
		Assert.Equal(money - plan.cost_, a.save_.lngs[AppData.SAVEL_MONEY]);
		Assert.Equal(InvestData.STATE_DEVELOP, plan.state_);
		TestGame.Keys("soft2", "soft2");
		// The second value of the plan's first finish command is used as a chip model index.
		int bar = plan.finishScript_[0][1];
		// That model is still unfound before the plan finishes.
		Assert.Equal(ChipModel.STATE_UNFINDED, a.chipModels_[bar].state_);
		// Runs up to 80 blocks of 50 frames, closing talks the plan raises, until the model is
		// found.
		for (int i = 0; i < 80 && a.chipModels_[bar].state_ == ChipModel.STATE_UNFINDED; i++)
		{
			TestGame.host_.Frames(50);
			TestGame.CloseTalks();
		}
		Assert.Equal(InvestData.STATE_COMPLETE, plan.state_);
		Assert.Equal(ChipModel.STATE_FINDED, a.chipModels_[bar].state_);
	}

	[Fact]
	public void AFourthPlanIsRefused()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		for (int i = 1; i <= 3; i++)
			a.investData_[i].state_ = InvestData.STATE_DEVELOP;
		Choose(InvestList(a), a.investData_[4]);
		Assert.Equal(SubForm.TYPE_DIALOG, Top().type_);
		Assert.Contains("すでに三つ投資しています", TestGame.host_.Screen());
		// The refused plan stays in the found state instead of starting development.
		Assert.Equal(InvestData.STATE_FINDED, a.investData_[4].state_);
	}

	[Fact]
	public void AnInvitedGuestsRoomMustBeLinkedToTheEntrance()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		// a special script entry with no argument is dropped and does not stop the script
		a.frmGame_.AddCommandSpecial(null);
		// One frame is enough for the script to move past the dropped entry.
		TestGame.host_.Frames(1);
		Assert.Null(a.frmGame_.GetFirstScript());
		// This room has no road linking it to the entrance.
		int[] room = TestGame.Build(a, AppData.CHIP_ROOM00);
		InvestData plan = a.investData_[2];
		Choose(InvestList(a), plan);
		TestGame.Keys("input", "input");
		TestGame.host_.Frames(3);
		TestGame.Talks();
		// In the guide-room state the player must point at the room for the invited guest.
		Assert.Equal(GameForm.STATE_GUIDE_ROOM, a.frmGame_.state_);
		TestGame.PointAt(room[0], room[1]);
		TestGame.Keys("input");
		// Picking the unlinked room is refused with a message, the plan does not start, and the
		// room gets no invite id.
		Assert.Contains("その部屋と玄関は繋がって", TestGame.host_.Screen());
		Assert.Equal(InvestData.STATE_FINDED, plan.state_);
		Assert.Equal(-1, a.map_.mapchips_[room[1]][room[0]].GetBuilding().inviteInvestId_);
	}

	// Runs the clock over the month's 12:10, where the guidebooks advance and their events fire.
	static void PastGuidebookTime(AppData a)
	{
		a.save_.ints[AppData.SAVEI_WEEK] = 2;
		// Two frame steps before the point, so the four frames below carry the clock past it.
		a.save_.ints[AppData.SAVEI_TIME] = 2400 - AppData.FRAME_TIME * 2;
		TestGame.host_.Frames(4);
	}

	[Fact]
	public void Month6LeadsToTheEntryScreenAndAnEnteredGuidebookWithNoVotesIsPublishedInLastPlace()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		// Month value 5 is the one whose guidebook point opens the entry screen.
		a.save_.ints[AppData.SAVEI_MONTH] = 5;
		PastGuidebookTime(a);
		TestGame.Talks();
		Assert.Equal(SubForm.TYPE_GUIDEBOOK_ENTRY, ((SubForm)TestGame.Top()).type_);
		GuideBookData book = a.guideBookData_[GuideBookData.ID_CHOUNAI];
		// Two inputs enter the ID_CHOUNAI guidebook.
		TestGame.Keys("input", "input");
		Assert.True(book.entry_);
		TestGame.CloseTalks();
		// One guidebook point per publish interval leads to the issue.
		for (int i = 0; i < book.publishInterval_; i++)
			PastGuidebookTime(a);
		SubForm issue = (SubForm)TestGame.Top();
		Assert.Equal(SubForm.TYPE_GUIDE_BOOK, issue.type_);
		Assert.Same(book, issue.guideBook_);
		// no votes: the last place
		Assert.Equal(book.hotels_, book.ranking_);
		TestGame.host_.Frames(60);
		// After 60 frames the issue shows the rank row with the last-place number, which equals
		// the number of hotels.
		Assert.True(TestGame.ShowsOnRow("位", "" + book.hotels_));
	}

	[Fact]
	public void TheSpringFeatureFindsAndEntersTheSpecialGuidebook()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		int[] c = TestGame.Build(a, AppData.CHIP_BATH_MALE);
		// One of item 0 in stock, to use on the new bath.
		a.stock_[0] = 1;
		TestGame.PointAt(c[0], c[1]);
		TestGame.Keys("input", "input");
		// Presses input every 60 frames until the stock is used and the use-item screen is on top,
		// at most ten times.
		for (int i = 0; i < 10 && (a.stock_[0] > 0 || ((SubForm)TestGame.Top()).type_ != SubForm.TYPE_USE_ITEM); i++)
		{
			TestGame.host_.Frames(60);
			TestGame.Keys("input");
		}
		TestGame.Keys("soft2", "soft2");
		// Guidebooks open only now, so the next point finds the special book.
		a.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_GUIDEBOOK;
		PastGuidebookTime(a);
		GuideBookData special = a.guideBookData_[1];
		Assert.True(special.Check(GuideBookData.FLAG_SPECIAL));
		Assert.Equal(GuideBookData.STATE_FINDED, special.state_);
		Assert.True(special.entry_);
		// Entering the special book leaves the ID_CHOUNAI book unentered.
		Assert.False(a.guideBookData_[GuideBookData.ID_CHOUNAI].entry_);
		TestGame.CloseTalks();
		PastGuidebookTime(a);
		// The following point publishes the special book and clears its entry.
		Assert.Same(special, ((SubForm)TestGame.Top()).guideBook_);
		Assert.False(special.entry_);
	}

	[Fact]
	public void AGuidebookWonByTheInnGivesItsTrophyAndPrizeOnce()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		GuideBookData book = a.guideBookData_[0];
		book.Entry();
		book.points_ = 1000;
		// The second value in the first row that Publish returns is taken as the prize.
		int prize = book.Publish()[0][1];
		long money = a.save_.lngs[AppData.SAVEL_MONEY];
		for (int round = 0; round < 2; round++)
		{
			// Points are set again each round so that the inn wins both times.
			book.points_ = 1000;
			a.PublishGuideBook(book.id_);
			TestGame.host_.Frames(1);
			// Presses input every 20 frames until the game form is back on top, at most 60 times.
			for (int i = 0; i < 60 && TestGame.Top() != a.frmGame_; i++)
			{
				TestGame.host_.Frames(20);
				TestGame.Keys("input");
			}
			Assert.Equal(1, book.ranking_);
			Assert.True(book.acquiredTrophy_);
		}
		// the prize money both times, the trophy's own script (3,50000) the first time only
		Assert.Equal(money + 2 * prize + book.trophyScript_[0][1], a.save_.lngs[AppData.SAVEL_MONEY]);
	}
}
