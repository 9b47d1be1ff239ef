/*
 * Walks the main menu and the settings screen with key presses, and checks that a changed setting
 * survives a save and a restart. The menu check looks through the whole form stack for the
 * expected screen type, and each screen is left by switching the current form back to the game
 * form.
 */
using form;
using kairo.unity.ui;
using main;
using Xunit;

public class MenuTests
{
	// The sub-form of that type in the stack (a first visit may put a talk above it).
	static SubForm Opened(int type)
	{
		FormManager fm = FormManager.GetInstance();
		// Searches from index 0 and returns the first match, or null when there is none.
		for (int i = 0; i < fm.GetFormsNum(); i++)
			if (fm.GetForm(i) is SubForm s && s.type_ == type)
				return s;
		return null;
	}

	// The main menu keeps its choice, so each round moves one entry further down.
	[Fact]
	public void EachMainMenuEntryOpensItsScreen()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		// With both flags on, the menu shows the six entries listed in types.
		a.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_MERCHANT | AppData.FLAG_INVEST;
		int[] types = { SubForm.TYPE_BUILD, SubForm.TYPE_CUSTOMER_LIST, SubForm.TYPE_PURCHASE, SubForm.TYPE_INVEST_LIST, SubForm.TYPE_INFO_MENU, SubForm.TYPE_SYSTEM_MENU };
		for (int i = 0; i < types.Length; i++)
		{
			TestGame.Keys("soft2");
			if (i > 0)
				TestGame.Keys("down");
			TestGame.Keys("input");
			TestGame.host_.Frames(2);
			Assert.NotNull(Opened(types[i]));
			// Goes straight back to the game form instead of closing the screen with keys.
			FormManager.GetInstance().ChangeCurrentForm(a.frmGame_);
			TestGame.host_.Frames(2);
		}
	}

	[Fact]
	public void TheSiteSoftKeyOpensTheSite()
	{
		TestGame.NewGame();
		TestGame.CloseTalks();
		TestGame.Keys("soft2", "soft1");
		// Canvas.openedUrls collects the URLs the game asked to open.
		Assert.Contains(kairo.common.cfg.Config.URL_SITE, Canvas.openedUrls);
	}

	[Fact]
	public void ASettingsChangeIsKeptThroughASaveAndLoad()
	{
		string dir = TestGame.NewSaveDir();
		AppData a = TestGame.NewGame(dir);
		TestGame.CloseTalks();
		int quality = a.save_.ints[AppData.SAVEI_QUALITY];
		// up from the first entry reaches the system menu, and input, down, input opens the
		// settings.
		TestGame.Keys("soft2", "up", "input", "down", "input");
		Assert.NotNull(Opened(SubForm.TYPE_CONFIG));
		// The direction is chosen so the 0/1 quality value flips, and three soft2 presses close
		// the screens.
		TestGame.Keys(quality == 1 ? "right" : "left", "soft2", "soft2", "soft2");
		Assert.Equal(1 - quality, a.save_.ints[AppData.SAVEI_QUALITY]);
		a.SaveGame(0);
		// Boot restarts with the same save directory, and two inputs continue the saved game.
		TestGame.Boot(dir);
		TestGame.Keys("input", "input");
		Assert.Equal(1 - quality, AppData.GetInstance().save_.ints[AppData.SAVEI_QUALITY]);
	}

	[Fact]
	public void TheSavedVolumesReachTheSoundPlayerAfterARestart()
	{
		string dir = TestGame.NewSaveDir();
		AppData a = TestGame.NewGame(dir);
		TestGame.CloseTalks();
		TestGame.Keys("soft2", "up", "input", "down", "input");
		// Two downs reach the music volume, and three lefts bring it to 3.
		TestGame.Keys("down", "down", "left", "left", "left", "soft2", "soft2", "soft2");
		Assert.Equal(3, a.sysSave_.ints[AppData.SYSSAVEI_BGM_VOLUME]);
		TestGame.Boot(dir);
		// The restarted sound player's volumes come from the saved settings.
		Assert.Equal(new[] { 50, 100 }, kairo.unity.util.SoundPlayer.GetInstance().volumes_);
	}
}
