/*
 * Parses tab-separated data rows into the data classes, places a list by each item's id, splits
 * event scripts, and round-trips runtime fields through SerializeData and DeserializeData before
 * publishing a guide book result. NewGameData resets the runtime fields, which lets the round trip
 * show that the values came back from the stream.
 */
using data;
using java.io;
using main;
using Xunit;

public class DataTests
{
	[Fact]
	public void ChipRowParsesFlagsAndDefaultsStructure()
	{
		// The row's fields are tab-separated with the id first; with the structure field empty the
		// model is one cell of its own id, builds on ground 0 and has no joint chip (-1).
		ChipModel road = new ChipModel(0, "8\t道\tx\t0\t6286\t0\t0\t1\t500\t\t\t8\t0\t0\t0\t1,1\t\t\t0");
		Assert.Equal(8, road.id_);
		Assert.True(road.Check(ChipModel.FLAG_WALK) && road.Check(ChipModel.FLAG_ROAD) && road.Check(ChipModel.FLAG_CONTINUE));
		Assert.False(road.Check(ChipModel.FLAG_GROUND));
		Assert.Equal(new[] { new[] { 8 } }, road.structureTest_);
		Assert.Equal(new[] { 0 }, road.buildGrounds_);
		Assert.Equal(-1, road.jointMapChip_);
		// In the structure, '/' separates rows and ',' separates cells, so two rows of three give
		// width 3 and height 2.
		ChipModel big = new ChipModel(1, "20\tbig\tx\t2\t0\t1\t0\t0\t1\t\t\t0\t0\t0\t0\t1,1\t20,21,22/23,24,25");
		Assert.Equal(3, big.GetWidthNum());
		Assert.Equal(2, big.GetHeightNum());
	}

	[Fact]
	public void AdjustDataListPlacesByIdWithHoles()
	{
		// The first field is the id: ids 3 and 1 give an array of 4, each item at its id and null
		// in the gaps.
		CategoryData[] list = { new CategoryData(0, "3\tb\t1"), new CategoryData(1, "1\ta\t0") };
		object[] r = new AppData().AdjustDataList(list, AppData.DATA_CATEGORY);
		CategoryData[] adjusted = (CategoryData[])r;
		Assert.Equal(4, adjusted.Length);
		Assert.Same(list[1], adjusted[1]);
		Assert.Same(list[0], adjusted[3]);
		Assert.Null(adjusted[0]);
		Assert.Null(adjusted[2]);
	}

	[Fact]
	public void ParseScriptSplitsCommands()
	{
		// ';' separates commands and ',' separates their numbers; an empty script has no commands.
		Assert.Equal(new[] { new[] { 6, 3, 1 }, new[] { 18, 2 } }, EventData.ParseScript("6,3,1;18,2"));
		Assert.Empty(EventData.ParseScript(""));
	}

	[Fact]
	public void RuntimeDataRoundTripsThroughSave()
	{
		AppData a = new AppData();
		a.chipModels_ = new ChipModel[] { null, new ChipModel(0, "1\troom") };
		a.characters_ = new[] { new Character(0, "0\tguest\t-1\t0") };
		a.itemData_ = new[] { new ItemData(0, "0\titem\tx\t0\t0\t0\t0\t3\t100") };
		a.investData_ = new[] { new InvestData(0, "plan") };
		// The last field, -1,90000, is the prize that Publish scales at the end.
		a.guideBookData_ = new[] { new GuideBookData(0, "book\tx\t0\t0\t0\t3\t1\t5\t100\t-1,90000") };
		a.customerZone_ = new[] { new CustomerZone(0, "a"), new CustomerZone(1, "b") };
		a.efficacyData_ = new EfficacyData[0];
		a.NewGameData();
		ChipModel m = a.chipModels_[1];
		m.bonusEarnings_ = 50;
		m.customerZoneAffinity_[1] = 30;
		m.itemUseNum_[0] = 2;
		a.characters_[0].state_ = Character.STATE_FINDED;
		a.itemData_[0].saleNum_ = 1;
		a.investData_[0].developTime_ = 1234;
		GuideBookData g = a.guideBookData_[0];
		g.entry_ = true;
		g.points_ = 60;
		g.votes_.AddElement(new object[] { "1月", new[] { 0, 60 } });
		ByteArrayOutputStream os = new ByteArrayOutputStream();
		a.SerializeData(os);
		// The reset is checked first, so the values asserted after DeserializeData can only have
		// come from the stream.
		a.NewGameData();
		Assert.Equal(0, m.bonusEarnings_);
		a.DeserializeData(new ByteArrayInputStream(os.ToByteArray()));
		Assert.Equal(50, m.bonusEarnings_);
		Assert.Equal(new[] { 0, 30 }, m.customerZoneAffinity_);
		Assert.Equal(2, m.itemUseNum_[0]);
		Assert.Equal(Character.STATE_FINDED, a.characters_[0].state_);
		Assert.Equal(1, a.itemData_[0].saleNum_);
		Assert.Equal(1234, a.investData_[0].developTime_);
		Assert.True(g.entry_);
		Assert.Equal(new[] { 0, 60 }, (int[])((object[])g.votes_.ElementAt(0))[GuideBookData.VOTE_INTARY]);
		// 60 of 100 target points among 5 hotels: rank 3, a third of the money, no items
		int[][] prize = g.Publish();
		Assert.Equal(3, g.ranking_);
		Assert.Equal(new[] { new[] { -1, 30000 } }, prize);
	}
}
