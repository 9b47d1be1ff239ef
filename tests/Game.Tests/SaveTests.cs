/*
 * Checks saving through the menu, continuing and deleting from the title, and the autosave on a
 * month turn. Snapshot joins money, date, clock, building count and every cell's model id, with -1
 * for none, into one string. Two games then compare as equal strings before a save and after a
 * restart.
 */
using game;
using kairo.unity.ui;
using main;
using Xunit;

public class SaveTests
{
	static string Snapshot(AppData a)
	{
		System.Text.StringBuilder s = new System.Text.StringBuilder();
		s.Append(a.save_.lngs[AppData.SAVEL_MONEY]).Append('/').Append(a.save_.ints[AppData.SAVEI_YEAR]).Append('/')
			.Append(a.save_.ints[AppData.SAVEI_MONTH]).Append('/').Append(a.save_.ints[AppData.SAVEI_WEEK]).Append('/')
			.Append(a.save_.ints[AppData.SAVEI_TIME]).Append('/').Append(a.map_.buildings_.Size()).Append(':');
		foreach (MapChip[] row in a.map_.mapchips_)
			foreach (MapChip c in row)
				s.Append(c.GetModel() == null ? -1 : c.GetModel().id_).Append(',');
		return s.ToString();
	}

	[Fact]
	public void AGameSavedToASlotComesBackFromTheTitlesContinue()
	{
		string dir = TestGame.NewSaveDir();
		AppData a = TestGame.NewGame(dir);
		TestGame.CloseTalks();
		TestGame.Build(a, AppData.CHIP_ROOM00);
		string before = Snapshot(a);
		// soft1 opens the save menu, and two inputs save to the first slot, which records the
		// inn's name.
		TestGame.Keys("soft1", "input", "input");
		Assert.Equal("つばき旅館", a.sysSave_.strs[AppData.SYSSAVES_SAVE1_NAME]);
		TestGame.Boot(dir);
		TestGame.Keys("input", "input");
		AppData b = AppData.GetInstance();
		Assert.Same(b.frmGame_, TestGame.Top());
		// The loaded game must match the saved one cell for cell, and its money must be on screen.
		Assert.Equal(before, Snapshot(b));
		Assert.Contains(MyMoney(b), TestGame.host_.Screen());
		// Screen(true) also carries a line with the room model's seb_ value, so the loaded model
		// data is checked as well.
		Assert.Contains("chip.txt seb " + b.chipModels_[AppData.CHIP_ROOM00].seb_ + " ", TestGame.host_.Screen(true));
	}

	[Fact]
	public void TheTitlesDeleteAsksAndThenDeletesTheSlot()
	{
		string dir = TestGame.NewSaveDir();
		TestGame.NewGame(dir);
		TestGame.CloseTalks();
		TestGame.Keys("soft1", "input", "input");
		TestGame.Boot(dir);
		// Two downs on the title reach delete, and input asks first.
		TestGame.Keys("down", "down", "input", "input");
		Assert.Equal(form.SubForm.TYPE_DIALOG, ((form.SubForm)TestGame.Top()).type_);
		// left then input confirms, and the slot's date becomes -1.
		TestGame.Keys("left", "input");
		Assert.Equal(-1, AppData.GetInstance().sysSave_.ints[AppData.SYSSAVEI_SAVE1_DATE]);
	}

	static string MyMoney(AppData a)
	{
		return form.MyFormBase.YEN("円", a.save_.lngs[AppData.SAVEL_MONEY]);
	}

	[Fact]
	public void TheAutosaveSlotIsWrittenWhenTheMonthTurns()
	{
		AppData a = TestGame.NewGame();
		TestGame.CloseTalks();
		// -1 marks an empty autosave slot.
		Assert.Equal(-1, a.sysSave_.ints[AppData.SYSSAVEI_AUTO1_DATE]);
		TestGame.TurnMonth(a);
		Assert.Equal(1, a.save_.ints[AppData.SAVEI_MONTH]);
		Assert.Equal(100, a.sysSave_.ints[AppData.SYSSAVEI_AUTO1_DATE]);
		// Slot 2 holds the autosave, and loading it gives back month 1.
		Assert.True(a.LoadGame(2));
		Assert.Equal(1, a.save_.ints[AppData.SAVEI_MONTH]);
	}
}
