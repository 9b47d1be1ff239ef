/*
 * Moves a new game to the last week of month 3 of year 2 (indices 1, 2 and 3) and to two frames
 * before midnight. It then checks that the farewell talks come in order, that the host ends, and
 * that a store page was opened.
 */
using form;
using kairo.unity.ui;
using main;
using Xunit;

public class EndingTests
{
	[Fact]
	public void TheTrialEndsAfterTheLastWeekOfMonth3OfYear2WithTheFarewellTalksAndTheStorePage()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		a.save_.ints[AppData.SAVEI_YEAR] = 1;
		a.save_.ints[AppData.SAVEI_MONTH] = 2;
		a.save_.ints[AppData.SAVEI_WEEK] = 3;
		// the day's other talks (the first evening) come first
		for (int i = 0; i < 5; i++)
		{
			TestGame.host_.Frames(1);
			TestGame.CloseTalks();
		}
		// Two frame steps short of the day's end, so the Frames(2) below crosses into the next
		// month.
		a.save_.ints[AppData.SAVEI_TIME] = 86400 - 2 * AppData.FRAME_TIME;
		TestGame.host_.Frames(2);
		string[] talks = { "おつかれさまでした。", "なお製品版では", "このあと正式版のサイト", "それではまた会いましょう。" };
		foreach (string talk in talks)
		{
			Assert.Equal(SubForm.TYPE_TALK, ((SubForm)TestGame.Top()).type_);
			Assert.Contains(talk, TestGame.host_.Screen());
			TestGame.Keys("input");
		}
		Assert.True(TestGame.host_.Ended);
		// The test canvas keeps the URLs the game opened.
		Assert.Contains(Canvas.openedUrls, u => u.StartsWith("market://details?id=jp.example.onsen&"));
	}
}
