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
		TestGame.Keys("input", "input");
		Assert.Equal(money - plan.cost_, a.save_.lngs[AppData.SAVEL_MONEY]);
		Assert.Equal(InvestData.STATE_DEVELOP, plan.state_);
		TestGame.Keys("soft2", "soft2");
		int bar = plan.finishScript_[0][1];
		Assert.Equal(ChipModel.STATE_UNFINDED, a.chipModels_[bar].state_);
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
		Assert.Equal(InvestData.STATE_FINDED, a.investData_[4].state_);
	}

	[Fact]
	public void AnInvitedGuestsRoomMustBeLinkedToTheEntrance()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		int[] room = TestGame.Build(a, AppData.CHIP_ROOM00);
		InvestData plan = a.investData_[2];
		Choose(InvestList(a), plan);
		TestGame.Keys("input", "input");
		TestGame.host_.Frames(3);
		TestGame.Talks();
		Assert.Equal(GameForm.STATE_GUIDE_ROOM, a.frmGame_.state_);
		TestGame.PointAt(room[0], room[1]);
		TestGame.Keys("input");
		Assert.Contains("その部屋と玄関は繋がって", TestGame.host_.Screen());
		Assert.Equal(InvestData.STATE_FINDED, plan.state_);
		Assert.Equal(-1, a.map_.mapchips_[room[1]][room[0]].GetBuilding().inviteInvestId_);
	}

	[Fact]
	public void AGuidebookWonByTheInnGivesItsTrophyAndPrizeOnce()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		GuideBookData book = a.guideBookData_[0];
		book.Entry();
		book.points_ = 1000;
		int prize = book.Publish()[0][1];
		long money = a.save_.lngs[AppData.SAVEL_MONEY];
		for (int round = 0; round < 2; round++)
		{
			book.points_ = 1000;
			a.PublishGuideBook(book.id_);
			TestGame.host_.Frames(1);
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
