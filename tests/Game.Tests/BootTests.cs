/*
 * Boots the game through the shared TestGame host and checks where each start-up path ends: the
 * title form with its two menu entries, a registration countdown that has fallen due, a slot
 * record kept in the older whole-save form, and an unreadable data archive. Tests that boot twice
 * use their own folder from NewSaveDir, so the second boot reads what the first one wrote.
 */
using kairo.unity.io;
using main;
using Xunit;

public class BootTests
{
	[Fact]
	public void AFreshSaveFolderBootsToTheTitleAndItsMenu()
	{
		TestGame.Boot();
		Assert.IsType<form.TitleForm>(kairo.unity.ui.FormManager.GetInstance().GetForm(0));
		string screen = TestGame.host_.Screen();
		Assert.Contains("続きから", screen);
		Assert.Contains("最初から", screen);
	}

	[Fact]
	public void ADueRegistrationThatIsRefusedEndsInTheHttpErrorDialog()
	{
		string dir = TestGame.NewSaveDir();
		TestGame.Boot(dir);
		AppData a = AppData.GetInstance();
		// A fresh folder gets REGIST_WAIT from InitSystemSaveData, and one boot has already
		// lowered it by one.
		Assert.Equal(AppData.REGIST_WAIT - 1, a.sysSave_.ints[AppData.SYSSAVEI_REGIST_WAIT]);
		// With the count at 1 and saved, the next boot's decrement reaches the due point, and that
		// registration is refused.
		a.sysSave_.ints[AppData.SYSSAVEI_REGIST_WAIT] = 1;
		a.SaveSystem();
		string printed = TestGame.BootPrinting(dir);
		// The expected text comes from GetHttpErrorText, so a change to that wording does not
		// break this test.
		Assert.Contains(AppData.GetInstance().GetHttpErrorText(), printed);
		Assert.True(TestGame.host_.Ended);
	}

	[Fact]
	public void ALegacySlotRecordIsConvertedIntoItsSummary()
	{
		string dir = TestGame.NewSaveDir();
		TestGame.Boot(dir);
		// A full save Property built from the default layouts and written raw into RSSYS_SAVE2
		// stands for the older record that held a whole slot rather than its summary.
		Property old = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
		old.ints[AppData.SAVEI_YEAR] = 2;
		old.ints[AppData.SAVEI_MONTH] = 3;
		old.ints[AppData.SAVEI_WEEK] = 1;
		old.lngs[AppData.SAVEL_MONEY] = 12345;
		old.strs[AppData.SAVES_NAME] = "ゆけむり荘";
		RecordStore.WriteRecord(AppData.RS_SYSTEM, AppData.RSSYS_SAVE2, old.Save());
		TestGame.Boot(dir);
		Property sys = AppData.GetInstance().sysSave_;
		// The date packs year, month and week as year*10000 + month*100 + week, so 2, 3 and 1 give
		// 20301.
		Assert.Equal(20301, sys.ints[AppData.SYSSAVEI_SAVE2_DATE]);
		Assert.Equal("12345", sys.strs[AppData.SYSSAVES_SAVE2_MONEY]);
		Assert.Equal("ゆけむり荘", sys.strs[AppData.SYSSAVES_SAVE2_NAME]);
		// Slot 1 was never written, so its date keeps -1, the empty mark.
		Assert.Equal(-1, sys.ints[AppData.SYSSAVEI_SAVE1_DATE]);
	}

	[Fact]
	public void ABrokenDataFileEndsInTheErrorDialog()
	{
		// The archive is the copy under res next to the test binaries; it is replaced with three
		// bytes and put back in finally, so later tests load real data even if the assertion
		// throws.
		string zip = System.IO.Path.Combine(System.AppContext.BaseDirectory, "res", "xls.zip");
		byte[] good = System.IO.File.ReadAllBytes(zip);
		try
		{
			System.IO.File.WriteAllBytes(zip, new byte[] { 1, 2, 3 });
			Assert.Contains("読み込みに失敗しました。", TestGame.BootPrinting());
		}
		finally
		{
			System.IO.File.WriteAllBytes(zip, good);
		}
		Assert.True(TestGame.host_.Ended);
	}
}
