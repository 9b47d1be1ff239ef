/*
 * Checks the map of a game made directly: the walled first lot, building and demolishing, the
 * entrance's links to rooms and appear points, and serializing chips and buildings. The tests call
 * Map methods directly instead of using key input. Cells are read as mapchips_[y][x], row first.
 */
using data;
using game;
using host;
using form;
using java.io;
using kairo.unity.ui;
using main;
using Xunit;

public class MapTests
{
	static AppData NewGame() { return TestGame.DirectNewGame(); }

	static Building Entrance(Map m) { return m.GetTypeMapChips(ChipModel.TYPE_ENTRANCE)[0]; }

	[Fact]
	public void FirstMapIsAWalledLotWhoseEntranceReachesEveryAppearPoint()
	{
		AppData a = NewGame();
		Map m = a.map_;
		// The lot takes in lotLeft_ and lotBottom_ - 1 but not lotLeft_ - 1 or lotBottom_, so
		// lotBottom_ is an exclusive bound.
		Assert.True(m.CheckLot(m.lotLeft_, m.lotBottom_ - 1));
		Assert.False(m.CheckLot(m.lotLeft_ - 1, m.lotTop_));
		Assert.False(m.CheckLot(m.lotRight_ - 1, m.lotBottom_));
		// A wall stands one row above the lot.
		Assert.Equal(AppData.CHIP_WALL, m.mapchips_[m.lotTop_ - 1][m.lotRight_].GetModelId());
		Assert.True(a.frmGame_.IsBuildPossible(AppData.CHIP_ROOM00, m.lotLeft_, m.lotTop_));
		Assert.False(a.frmGame_.IsBuildPossible(AppData.CHIP_ROOM00, m.lotLeft_ - 1, m.lotTop_));
		// The entrance links to three appear points.
		Assert.Equal(3, Entrance(m).linkAppears_.Length);
	}

	[Fact]
	public void BuildingATwoByTwoModelCoversItsCellsWithOneBuildingAndChargesNothing()
	{
		AppData a = NewGame();
		Map m = a.map_;
		a.chipModels_[AppData.CHIP_ROOM00].sizeWidth_ = a.chipModels_[AppData.CHIP_ROOM00].sizeHeight_ = 2;
		long money = a.save_.lngs[AppData.SAVEL_MONEY];
		int n = m.buildings_.Size();
		int x = m.lotLeft_ + 2, y = m.lotTop_ + 2;
		// A false last argument charges nothing, and the building starts under construction.
		m.Build(AppData.CHIP_ROOM00, x, y, false);
		Building b = m.mapchips_[y][x].GetBuilding();
		Assert.Equal(n + 1, m.buildings_.Size());
		Assert.Equal(money, a.save_.lngs[AppData.SAVEL_MONEY]);
		// The cell up and to the left of the given one points to the same building and stores the
		// given column in parentXi_, so the 2x2 footprint grows up and left.
		Assert.Same(b, m.mapchips_[y - 1][x - 1].GetBuilding());
		Assert.Equal(x, m.mapchips_[y - 1][x - 1].parentXi_);
		// Two rows up is already outside the footprint.
		Assert.Null(m.mapchips_[y - 2][x].GetBuilding());
		Assert.True(b.IsConstructing());
		// Update returns false for BUILD_TIME - 1 calls and true on the last one, when
		// construction ends.
		for (int i = 0; i < Building.BUILD_TIME - 1; i++) Assert.False(b.Update());
		Assert.True(b.Update());
		Assert.False(b.IsConstructing());
	}

	[Fact]
	public void DestructRestoresTheChipFromItsUnderStack()
	{
		AppData a = NewGame();
		Map m = a.map_;
		MapChip c = m.mapchips_[m.lotTop_ + 1][m.lotLeft_ + 1];
		// Inserting at index 0 puts the CHIP_UME entry below what the cell already covers, as the
		// two destructs below show.
		c.underStack_.InsertElementAt(new short[] { (short)AppData.CHIP_UME, 0 }, 0);
		m.Build(AppData.CHIP_ROOM00, c.xi_, c.yi_, true);
		Building b = c.GetBuilding();
		m.Destruct(c);
		// the ground the room was built on comes back first, then what lay under the ground
		Assert.Equal(AppData.CHIP_GROUND, c.GetModelId());
		Assert.Null(c.GetBuilding());
		Assert.Equal(-1, m.buildings_.IndexOf(b));
		// A second destruct restores CHIP_UME, and the cell is counted in that model's table.
		m.Destruct(c);
		Assert.Equal(AppData.CHIP_UME, c.GetModelId());
		Assert.Equal(1, m.modelTable_[AppData.CHIP_UME].Size());
	}

	[Fact]
	public void AnEntranceReachesARoomOnlyOverARoad()
	{
		AppData a = NewGame();
		Map m = a.map_;
		Building e = Entrance(m);
		// The room is two columns right and two rows up from the entrance, not touching it.
		m.Build(AppData.CHIP_ROOM00, e.xi_ + 2, e.yi_ - 2, true);
		m.UpdateEntranceLinkFlush();
		Assert.Empty(e.linkRooms_);
		// Three road cells in the column between them, from the entrance row up two rows, join the
		// entrance to the room.
		for (int i = 0; i < 3; i++) m.Build(AppData.CHIP_ROAD, e.xi_ + 1, e.yi_ - i, true);
		m.UpdateEntranceLinkFlush();
		Assert.Single(e.linkRooms_);
		Assert.Equal(e.xi_ + 2, e.linkRooms_[0].xi_);
		Assert.Equal(4, e.linkRoomsDist_[0]);
	}

	[Fact]
	public void SavedMapLoadsBackWithTheSameChipsAndBuildings()
	{
		AppData a = NewGame();
		Map m = a.map_;
		m.Build(AppData.CHIP_ROOM00, m.lotLeft_ + 1, m.lotTop_ + 1, false);
		Building room = m.mapchips_[m.lotTop_ + 1][m.lotLeft_ + 1].GetBuilding();
		// A visitor record holding 5000 in its money field, in record list 3, checked after
		// loading.
		room.visitorRecord_[3].AddElement(new int[] { 2, 40, 5000 });
		ByteArrayOutputStream os = new ByteArrayOutputStream();
		m.Serialize(os);
		Map l = new Map();
		a.map_ = l;
		l.Deserialize(new ByteArrayInputStream(os.ToByteArray()));
		Assert.Equal(m.buildings_.Size(), l.buildings_.Size());
		for (int y = 0; y < m.GetHeightNum(); y++) {
			for (int x = 0; x < m.GetWidthNum(); x++) {
				Assert.Equal(m.mapchips_[y][x].GetModelId(), l.mapchips_[y][x].GetModelId());
				// Buildings are compared by their index in each list, because the loaded ones are
				// new objects.
				Assert.Equal(m.buildings_.IndexOf(m.mapchips_[y][x].GetBuilding()), l.buildings_.IndexOf(l.mapchips_[y][x].GetBuilding()));
			}
		}
		Building lr = l.mapchips_[room.yi_][room.xi_].GetBuilding();
		// The under-construction state survives the round trip.
		Assert.True(lr.IsConstructing());
		Assert.Equal(5000, ((int[])lr.visitorRecord_[3].ElementAt(0))[Building.VRECORD_MONEY]);
		// The entrance links are set up again on load, with three appear points.
		Assert.Equal(3, Entrance(l).linkAppears_.Length);
	}
}
