/*
 * Starts a new game with its opening talks closed, then drives the game form through BuildMode and
 * DestructMode, pointer moves and key presses. Each test checks the money, the month's report, the
 * map chips and which SubForm is on top. "input" confirms the pointed cell and "soft2" leaves the
 * mode, so the order of keys matters.
 */
using data;
using form;
using game;
using main;
using Xunit;

public class BuildTests
{
	/// <summary>
	/// The talks are closed first so the keys that follow reach the game form rather than a talk.
	/// </summary>
	static AppData Game()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		return a;
	}

	/// <summary>
	/// mapchips_ is indexed row first, [y][x], while a cell array holds x at 0 and y at 1.
	/// </summary>
	static MapChip Chip(AppData a, int[] c) { return a.map_.mapchips_[c[1]][c[0]]; }

	// The text of the dialog on top.
	static string Message()
	{
		// The dialog type is asserted before the screen is read, so a missing dialog fails here
		// rather than on the text.
		Assert.Equal(SubForm.TYPE_DIALOG, ((SubForm)TestGame.Top()).type_);
		return TestGame.host_.Screen();
	}

	[Fact]
	public void BuildingAModelTakesItsPriceThenTheChipIsUnderConstructionThenBuilt()
	{
		AppData a = Game();
		long money = a.save_.lngs[AppData.SAVEL_MONEY];
		int price = a.chipModels_[AppData.CHIP_ROOM00].price_;
		a.frmGame_.BuildMode(AppData.CHIP_ROOM00);
		int[] c = TestGame.Buildable(AppData.CHIP_ROOM00);
		TestGame.PointAt(c[0], c[1]);
		TestGame.Keys("input");
		Assert.Equal(money - price, a.save_.lngs[AppData.SAVEL_MONEY]);
		// The price is also booked as outgoing build money in the month's report.
		Assert.Equal(price, a.recordReports_[AppData.REPORTTERM_MONTH][AppData.REPORTTYPE_OUT][AppData.REPORT_BUILD]);
		Building b = Chip(a, c).GetBuilding();
		Assert.Equal(AppData.CHIP_ROOM00, b.GetModelId());
		Assert.True(b.IsConstructing());
		TestGame.Keys("soft2");
		// 80 frames is enough here for construction to finish; GuestTests relies on the same wait.
		TestGame.host_.Frames(80);
		Assert.False(b.IsConstructing());
	}

	[Fact]
	public void ARoadLaidOverNCellsChargesNRoads()
	{
		AppData a = Game();
		long money = a.save_.lngs[AppData.SAVEL_MONEY];
		a.frmGame_.BuildMode(AppData.CHIP_ROAD);
		// Road mode takes two confirmed cells, a start and an end, and lays the road between them.
		Assert.Equal(GameForm.STATE_BUILD_ROAD, a.frmGame_.state_);
		int y = a.map_.lotTop_;
		TestGame.PointAt(a.map_.lotLeft_, y);
		TestGame.Keys("input");
		TestGame.PointAt(a.map_.lotLeft_ + 4, y);
		TestGame.Keys("input");
		// Start at lotLeft_ and end at lotLeft_ + 4 on one row cover five cells, ends included, so
		// five road prices are charged.
		Assert.Equal(money - 5 * a.chipModels_[AppData.CHIP_ROAD].price_, a.save_.lngs[AppData.SAVEL_MONEY]);
		for (int x = a.map_.lotLeft_; x <= a.map_.lotLeft_ + 4; x++)
			Assert.Equal(AppData.CHIP_ROAD, a.map_.mapchips_[y][x].GetModel().id_);
		money = a.save_.lngs[AppData.SAVEL_MONEY];
		TestGame.Keys("soft2");
		a.frmGame_.DestructMode();
		// This first input comes before any cell is pointed at in destruct mode.
		TestGame.Keys("input");
		TestGame.PointAt(a.map_.lotLeft_, y);
		TestGame.Keys("input");
		// One confirmation on the road's first cell removes all five cells: five removal costs are
		// charged and the middle cell, lotLeft_ + 2, is ground again.
		Assert.Equal(money - 5 * a.chipModels_[AppData.CHIP_ROAD].removal_, a.save_.lngs[AppData.SAVEL_MONEY]);
		Assert.Equal(AppData.CHIP_GROUND, a.map_.mapchips_[y][a.map_.lotLeft_ + 2].GetModel().id_);
	}

	[Fact]
	public void BuildingWhereItIsNotAllowedOrWithoutMoneyGivesItsMessage()
	{
		AppData a = Game();
		a.frmGame_.BuildMode(AppData.CHIP_ROOM00);
		Building entrance = a.map_.GetTypeMapChips(ChipModel.TYPE_ENTRANCE)[0];
		TestGame.PointAt(entrance.xi_, entrance.yi_);
		TestGame.Keys("input");
		Assert.Contains("128 そこには建てられません", Message());
		// The second input closes the refusal dialog, so the money case starts from build mode
		// again.
		TestGame.Keys("input");
		a.save_.lngs[AppData.SAVEL_MONEY] = 0;
		int[] c = TestGame.Buildable(AppData.CHIP_ROOM00);
		TestGame.PointAt(c[0], c[1]);
		TestGame.Keys("input");
		Assert.Contains("資金が足りません", Message());
		// A refused build leaves the chip without a building.
		Assert.Null(Chip(a, c).GetBuilding());
	}

	[Fact]
	public void DemolishingRestoresTheChipUnderIt()
	{
		AppData a = Game();
		int[] c = TestGame.Build(a, AppData.CHIP_ROOM00);
		a.frmGame_.DestructMode();
		TestGame.PointAt(c[0], c[1]);
		TestGame.Keys("input");
		TestGame.host_.Frames(80);
		Assert.Null(Chip(a, c).GetBuilding());
		Assert.Equal(AppData.CHIP_GROUND, Chip(a, c).GetModel().id_);
	}

	[Fact]
	public void UsingAnItemOnAFacilityRaisesItsValues()
	{
		AppData a = Game();
		int[] c = TestGame.Build(a, AppData.CHIP_BATH_MALE);
		Building bath = Chip(a, c).GetBuilding();
		int satisfaction = bath.GetTotalSatisfaction();
		// One of item 0 is put in stock; the frame that follows may open talks, which are closed
		// before pointing at the bath.
		a.stock_[0] = 1;
		TestGame.host_.Frames(1);
		TestGame.CloseTalks();
		TestGame.PointAt(c[0], c[1]);
		TestGame.Keys("input");
		Assert.Equal(SubForm.TYPE_BUILD_INFO, ((SubForm)TestGame.Top()).type_);
		// From the build info, two confirmations reach the facility-use form, which uses up the
		// item.
		TestGame.Keys("input", "input");
		Assert.Equal(SubForm.TYPE_USE_FACILITY, ((SubForm)TestGame.Top()).type_);
		Assert.Equal(0, a.stock_[0]);
		Assert.True(bath.GetTotalSatisfaction() > satisfaction);
		Assert.Equal(EfficacyData.STATE_UNFINDED, a.efficacyData_[3].state_);
		// Rounds of 60 frames and an input, at most ten, until the new-efficacy form appears;
		// efficacy 3 goes from unfound to found.
		for (int i = 0; i < 10 && ((SubForm)TestGame.Top()).type_ != SubForm.TYPE_NEW_EFFICACY; i++)
		{
			TestGame.host_.Frames(60);
			TestGame.Keys("input");
		}
		Assert.Equal(SubForm.TYPE_NEW_EFFICACY, ((SubForm)TestGame.Top()).type_);
		Assert.Equal(EfficacyData.STATE_FINDED, a.efficacyData_[3].state_);
	}

	[Fact]
	public void ARenameTakesTheTypedNameKeptThroughSaveAndLoadAndAnEmptyEntryKeepsIt()
	{
		// The test uses its own folder so that the later Boot(dir) loads the game saved here.
		string dir = TestGame.NewSaveDir();
		AppData a = TestGame.NewGame(dir);
		TestGame.CloseTalks();
		int[] c = TestGame.Build(a, AppData.CHIP_ROOM00);
		TestGame.Keys("input", "soft1");
		// The host's "text" command types the name into the open entry.
		TestGame.host_.Command("text 月見の湯");
		Assert.Contains("客室 月見の湯", TestGame.host_.Screen());
		// These keys leave the info and save the game to the folder, as the reload that follows
		// relies on.
		TestGame.Keys("soft2", "soft1", "input", "input");
		TestGame.Boot(dir);
		// From the title, two inputs reach the saved game.
		TestGame.Keys("input", "input");
		TestGame.PointAt(c[0], c[1]);
		TestGame.Keys("input", "soft1");
		// "text" with no words is an empty entry: the info form stays on top, the old name remains
		// and isNameChange_ stays true.
		TestGame.host_.Command("text");
		Assert.Equal(SubForm.TYPE_BUILD_INFO, ((SubForm)TestGame.Top()).type_);
		Assert.Contains("客室 月見の湯", TestGame.host_.Screen());
		Assert.True(Chip(AppData.GetInstance(), c).GetBuilding().isNameChange_);
	}

	[Fact]
	public void TheLandEventBuysLandAndTheLotGrows()
	{
		AppData a = Game();
		Map m = a.map_;
		// The lot's width and height are taken before the event so that its growth can be
		// measured.
		int w = m.lotRight_ - m.lotLeft_, h = m.lotBottom_ - m.lotTop_;
		// 20 lodging customers and 800000 money are set so the land event can fire; the first loop
		// runs single frames until money changes.
		a.save_.ints[AppData.SAVEI_TOTAL_LODGING_CUSTOMERS] = 20;
		a.save_.lngs[AppData.SAVEL_MONEY] = 800000;
		for (int i = 0; i < 100 && a.save_.lngs[AppData.SAVEL_MONEY] == 800000; i++)
		{
			TestGame.host_.Frames(1);
			TestGame.CloseTalks();
		}
		// Ten rounds of 40 frames, with talks closed each time, let the event finish and the game
		// return to STATE_MAIN.
		for (int i = 0; i < 10; i++)
		{
			TestGame.host_.Frames(40);
			TestGame.CloseTalks();
		}
		// 800000 - 300000: the land cost 500000, and the lot's width and height each grow by 2.
		Assert.Equal(300000, a.save_.lngs[AppData.SAVEL_MONEY]);
		Assert.Equal(w + 2, m.lotRight_ - m.lotLeft_);
		Assert.Equal(h + 2, m.lotBottom_ - m.lotTop_);
		Assert.Equal(GameForm.STATE_MAIN, a.frmGame_.state_);
	}

	[Fact]
	public void ANewlyFoundModelIsAnnounced()
	{
		AppData a = Game();
		// A one-command script naming CHIP_VIP_ROOM; two frames later the new-build form is on top
		// and the model is found.
		a.ExecuteScript(new[] { 9, AppData.CHIP_VIP_ROOM }, true, null, null);
		TestGame.host_.Frames(2);
		Assert.Equal(SubForm.TYPE_NEW_BUILD, ((SubForm)TestGame.Top()).type_);
		Assert.Equal(ChipModel.STATE_FINDED, a.chipModels_[AppData.CHIP_VIP_ROOM].state_);
		TestGame.CloseTalks();
		Assert.Same(a.frmGame_, TestGame.Top());
	}
}
