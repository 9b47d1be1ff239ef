/*
 * Drives the merchant, customer, facility and hotel information screens with key presses on a full
 * game from TestGame.NewGame. Each test closes the opening talks, opens a screen from the main
 * menu with a fixed key sequence, and then checks the game data the screen changed and what it
 * shows. TestGame.Talks runs after opening, so Top returns the screen and not a talk shown above
 * it.
 */
using data;
using form;
using game;
using main;
using Xunit;

public class InfoTests
{
	/// <summary>
	/// Casts the top form, so callers must know a SubForm is on top.
	/// </summary>
	static SubForm Top() { return (SubForm)TestGame.Top(); }

	// A new game's merchant screen, opened from the menu's 購入.
	static SubForm OpenMerchant(AppData a)
	{
		TestGame.CloseTalks();
		// The merchant flag makes the menu offer the purchase entry that these keys pick.
		a.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_MERCHANT;
		// soft2 opens the main menu, and two downs reach its third entry.
		TestGame.Keys("soft2", "down", "down", "input");
		TestGame.Talks();
		return Top();
	}

	[Fact]
	public void BuyingFromTheMerchantTakesThePriceAddsStockAndRaisesThePriceUntilSoldOut()
	{
		AppData a = TestGame.NewGame();
		SubForm shop = OpenMerchant(a);
		Assert.Equal(SubForm.TYPE_PURCHASE, shop.type_);
		// Row count before buying; selling out the first item should remove exactly one row.
		int rows = shop.ary1_.Size();
		// ary1_ holds boxed item ids, and the first row's id indexes itemData_.
		ItemData item = a.itemData_[((java.lang.JInteger)shop.ary1_.ElementAt(0)).IntValue()];
		long money = a.save_.lngs[AppData.SAVEL_MONEY];
		int price = item.GetPurchaseCost(), stock = a.stock_[item.id_];
		TestGame.Keys("input");
		TestGame.Talks();
		Assert.Equal(money - price, a.save_.lngs[AppData.SAVEL_MONEY]);
		Assert.Equal(stock + 1, a.stock_[item.id_]);
		Assert.True(TestGame.ShowsOnRow("所有数", "" + (stock + 1)));
		// Each purchase raises the price by the item's PURCHASE_RAISE value.
		Assert.Equal(price + item.purchaseData_[ItemData.PURCHASE_RAISE], item.GetPurchaseCost());
		// Buys again until saleNum_ reaches zero, with at most ten tries.
		for (int i = 0; i < 10 && item.saleNum_ > 0; i++)
		{
			TestGame.Keys("input");
			TestGame.Talks();
		}
		// The sold-out item's row is gone from the list.
		Assert.Equal(rows - 1, shop.ary1_.Size());
	}

	[Fact]
	public void AfterTheNoMoneyDialogTheMerchantStillTakesBack()
	{
		AppData a = TestGame.NewGame();
		SubForm shop = OpenMerchant(a);
		// With no money, the next input opens a dialog instead of buying.
		a.save_.lngs[AppData.SAVEL_MONEY] = 0;
		TestGame.Keys("input");
		Assert.Equal(SubForm.TYPE_DIALOG, Top().type_);
		// Confirming the dialog returns to the shop, and soft2 must then still close it.
		TestGame.Keys("input");
		Assert.Same(shop, Top());
		TestGame.Keys("soft2");
		TestGame.Talks();
		Assert.NotSame(shop, Top());
	}

	[Fact]
	public void ASoldOutItemComesBackAfterItsArrivalInterval()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		a.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_MERCHANT;
		ItemData item = a.itemData_[0];
		// The item is sold out; each loop turns one month until stock returns, for at most six
		// months.
		item.saleNum_ = 0;
		int months = 0;
		for (; months < 6 && item.saleNum_ == 0; months++)
			TestGame.TurnMonth(a);
		// months is counted after each turn, including the one that restocks, so it equals the
		// number of months waited.
		Assert.Equal(item.arrivalData_[ItemData.ARRIVAL_INTERVAL], months);
	}

	[Fact]
	public void ATargetSlotTakesAFoundCustomerButNotOneThatAnotherSlotHolds()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		a.characters_[2].money_ = 50000;
		// The second menu entry opens the customer list.
		TestGame.Keys("soft2", "down", "input");
		TestGame.Talks();
		Assert.Equal(SubForm.TYPE_CUSTOMER_LIST, Top().type_);
		// input on the list opens the target picker for the first slot.
		TestGame.Keys("input");
		SubForm target = Top();
		Assert.Equal(SubForm.TYPE_CUSTOMER_TARGET, target.type_);
		// an empty slot's list holds no -1 entry and is sorted by money from its first customer
		Assert.Equal(System.Linq.Enumerable.OrderBy(target.list1_, c => a.characters_[c].money_), target.list1_);
		// The first candidate, the one with the least money, is taken for slot 0.
		int chara = target.list1_[0];
		TestGame.Keys("input");
		Assert.Equal(chara, a.customerSlot_[0]);
		// right moves to slot 1, and picking that same top candidate gives a dialog because slot 0
		// already holds it.
		TestGame.Keys("right", "input", "input");
		Assert.Equal(SubForm.TYPE_DIALOG, Top().type_);
		TestGame.Keys("input", "soft2");
		// Closing the dialog and backing out leaves slot 1 empty, which is -1.
		Assert.Equal(-1, a.customerSlot_[1]);
	}

	[Fact]
	public void TheFacilityListSortsByProfitAndAPickMovesTheCursorToTheFacility()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		Building[] rooms = new Building[3];
		for (int i = 0; i < 3; i++)
		{
			// Each room is built through build mode at a cell from TestGame.Buildable, then given
			// a last-month profit.
			a.frmGame_.BuildMode(AppData.CHIP_ROOM00);
			int[] c = TestGame.Buildable(AppData.CHIP_ROOM00);
			TestGame.PointAt(c[0], c[1]);
			TestGame.Keys("input", "soft2");
			rooms[i] = a.map_.mapchips_[c[1]][c[0]].GetBuilding();
			// The profits 500, 900 and 100 are out of order in build order, so a sorted list shows
			// that sorting happened.
			rooms[i].lastMonthProfit_ = new[] { 500, 900, 100 }[i];
		}
		// Runs 80 frames and then closes any talks that came up meanwhile.
		TestGame.host_.Frames(80);
		TestGame.CloseTalks();
		// The third menu entry opens the info menu, and the second input picks its first entry,
		// the facility group list.
		TestGame.Keys("soft2", "down", "down", "input", "input");
		TestGame.Talks();
		Assert.Equal(SubForm.TYPE_FACILITY_GROUP_LIST, Top().type_);
		int row = System.Array.IndexOf(Top().list1_, AppData.CHIP_ROOM00);
		// Moves down by the row where the room model id sits in the group list.
		TestGame.host_.Command("key down " + row);
		TestGame.Keys("input");
		SubForm list = Top();
		Assert.Equal(SubForm.TYPE_FACILITY_LIST, list.type_);
		// This sequence picks the profit sort from the choice that soft1 opens, and the list must
		// be back on top afterwards.
		TestGame.Keys("soft1", "down", "down", "down", "down", "input", "soft2");
		Assert.Same(list, Top());
		int[] profits = new int[list.ary1_.Size()];
		for (int i = 0; i < profits.Length; i++)
			profits[i] = ((Building)list.ary1_.ElementAt(i)).lastMonthProfit_;
		// Descending by last month's profit.
		Assert.True(profits[0] >= profits[1] && profits[1] >= profits[2]);
		Building first = (Building)list.ary1_.ElementAt(0);
		TestGame.Keys("input");
		Assert.Equal(SubForm.TYPE_INFO_MENU, Top().type_);
		TestGame.Keys("soft2", "soft2");
		TestGame.host_.Frames(20);
		Assert.Same(a.frmGame_, TestGame.Top());
		// The cursor is saved in position units, and GetCellLocation turns it back into a cell
		// index to compare with the picked facility.
		int[] cell = a.GetCellLocation(a.save_.ints[AppData.SAVEI_CURSOR_X], a.save_.ints[AppData.SAVEI_CURSOR_Y]);
		Assert.Equal(new[] { first.xi_, first.yi_ }, cell);
	}

	[Fact]
	public void TheHotelInfoShowsItsMainReportAndLogPages()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		// One lodging income entry and one checkout log entry give report page 2 and log page 3
		// something to show.
		a.AddReport(AppData.REPORTTYPE_IN, AppData.REPORT_LODGING, 12000);
		a.AddLodgingLog(4, AppData.LOGTYPE_CHECKOUT, 8000);
		TestGame.Keys("soft2", "down", "down", "input", "down", "input");
		TestGame.Talks();
		Assert.Equal(SubForm.TYPE_HOTEL_INFO, Top().type_);
		Assert.Contains("旅館情報 1/3", TestGame.host_.Screen());
		TestGame.Keys("right");
		string report = TestGame.host_.Screen();
		Assert.Contains("旅館情報 2/3", report);
		Assert.Contains("合計", report);
		// The report page writes amounts with a backslash prefix and thousands separators, and the
		// log page uses a 円 suffix.
		Assert.Contains("\\12,000", report);
		TestGame.Keys("right");
		string log = TestGame.host_.Screen();
		Assert.Contains("旅館情報 3/3", log);
		Assert.Contains("8,000円", log);
		// The host recorded no errors while drawing the pages.
		Assert.Empty(TestGame.host_.errors_);
	}
}
