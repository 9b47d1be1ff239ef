/*
 * Drives the game screen through host commands: arrow keys move the cursor kept in the save and
 * stop at the view's edge, pinches zoom, and the top bar is read from the screen text. Each test
 * starts from a new game with its talks closed.
 */
using game;
using main;
using Xunit;

public class GameScreenTests
{
	[Fact]
	public void ArrowKeysMoveTheCursorWhichStaysInTheMapsView()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		int x = a.save_.ints[AppData.SAVEI_CURSOR_X], y = a.save_.ints[AppData.SAVEI_CURSOR_Y];
		TestGame.host_.Command("key right 3");
		Assert.True(a.save_.ints[AppData.SAVEI_CURSOR_X] > x);
		Assert.Equal(y, a.save_.ints[AppData.SAVEI_CURSOR_Y]);
		TestGame.host_.Command("key down 200");
		Map m = a.map_;
		// 200 presses down stop the cursor 6 rows above the view's bottom.
		Assert.Equal(m.viewY_ + m.viewH_ - 6, a.save_.ints[AppData.SAVEI_CURSOR_Y]);
		// the view's corner cells hold map data: building there draws and takes taps
		a.frmGame_.BuildMode(AppData.CHIP_ROAD);
		TestGame.host_.Command("key right 200");
		// The cursor is pushed to the right edge first, so the build preview and the touch fall on
		// the view's corner cells.
		TestGame.host_.Command("touch 239 200");
		TestGame.host_.Frames(2);
		Assert.Empty(TestGame.host_.errors_);
	}

	[Fact]
	public void APinchZoomsBetweenTheScaleBounds()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		TestGame.host_.Command("pinch OUT");
		TestGame.host_.Command("pinch OUT");
		// Pinching out raises scale_ above 100; repeated pinches stop at 200 and, inward, at 60.
		Assert.True(a.frmGame_.scale_ > 100);
		for (int i = 0; i < 20; i++)
			TestGame.host_.Command("pinch OUT");
		Assert.Equal(200, a.frmGame_.scale_);
		for (int i = 0; i < 40; i++)
			TestGame.host_.Command("pinch IN");
		Assert.Equal(60, a.frmGame_.scale_);
	}

	[Fact]
	public void TheTopBarShowsTheSavesYearMonthAndMoney()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		a.save_.ints[AppData.SAVEI_YEAR] = 2;
		a.save_.ints[AppData.SAVEI_MONTH] = 4;
		a.save_.lngs[AppData.SAVEL_MONEY] = 1234567;
		TestGame.host_.Frames(1);
		string[] lines = TestGame.host_.Screen().Split('\n');
		// Screen lines read "x,y text": 0-based year 2 and month 4 show as 3 and 5, and the money
		// has commas and 円.
		Assert.Contains(lines, l => l.EndsWith(",6 1,234,567円"));
		Assert.Contains("40,7 3", lines);
		Assert.Contains("74,7 5", lines);
	}
}
