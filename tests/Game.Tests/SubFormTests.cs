/*
 * Tests single SubForm screens pushed onto the form stack from the title, and the clear-point
 * screen's sums and high score. ToTitle boots a fresh host to the save menu. Open pushes a form
 * and runs two frames so it is on top before keys are sent. Points adds up every number that one
 * regex captures from the screen text.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using form;
using host;
using kairo.unity.form;
using kairo.unity.ui;
using main;
using Xunit;

public class SubFormTests
{
	static FormBase Top() { return TestGame.Top(); }

	// A fresh process state booted to the title, with its save menu on top.
	static Host ToTitle()
	{
		Host h = TestGame.Boot();
		Assert.Equal(SubForm.TYPE_SAVE_MENU, ((SubForm)Top()).type_);
		return h;
	}

	static void Open(Host h, FormBase f)
	{
		FormManager.GetInstance().Push(f);
		h.Frames(2);
		Assert.Same(f, Top());
	}

	[Fact]
	public void DialogConfirmSetsResultAndCloses()
	{
		Host h = ToTitle();
		SubForm dlg = SubForm.MakeDialog("テスト", SubForm.BUTTONSTR_HAI_IIE);
		Open(h, dlg);
		// input confirms, which gives RESULT_OK and closes the dialog.
		h.Command("key input");
		Assert.Equal(FormIS.RESULT_OK, dlg.result_);
		Assert.NotSame(dlg, Top());
	}

	[Fact]
	public void BackClosesMenuWithBackResult()
	{
		Host h = ToTitle();
		SubForm menu = new SubForm(SubForm.TYPE_SYSTEM_MENU, 5, 25);
		Open(h, menu);
		// A non-default result shows that soft2 replaces it with -1.
		menu.result_ = 7;
		h.Command("key soft2");
		Assert.Equal(-1, menu.result_);
		Assert.NotSame(menu, Top());
	}

	[Fact]
	public void ManualWrapsFromLastPageToFirst()
	{
		Host h = ToTitle();
		SubForm manual = new SubForm(SubForm.TYPE_MANUAL);
		Open(h, manual);
		// left on the first page wraps to the last page.
		h.Command("key left");
		Assert.Equal(AppData.GetInstance().manualTexts_.Length - 1, manual.page_);
		h.Command("key right");
		Assert.Equal(0, manual.page_);
	}

	static long Points(string screen, string pattern)
	{
		// Group 1 of each match is parsed with its commas removed and summed; the patterns allow a
		// minus sign.
		return Regex.Matches(screen, pattern).Cast<Match>().Sum(m => long.Parse(m.Groups[1].Value.Replace(",", "")));
	}

	[Fact]
	public void ClearPointTotalIsTheSumOfItsLinesBestIsKeptThenEndingToTitle()
	{
		Host h = ToTitle();
		AppData app = AppData.GetInstance();
		// A new game with 37 lodging customers and a zero high score, so this total becomes the
		// best.
		app.NewGame();
		app.save_.ints[AppData.SAVEI_TOTAL_LODGING_CUSTOMERS] = 37;
		app.sysSave_.ints[AppData.SYSSAVEI_HIGH_SCORE] = 0;
		SubForm cp = new SubForm(SubForm.TYPE_CLEARPOINT);
		Open(h, cp);
		h.Command("key input");
		h.Frames(1);
		string pageA = h.Screen();
		long sub = Points(pageA, @"小計 ([-\d,]+)P");
		// Page A's subtotal must equal the sum of its '= +' lines.
		Assert.Equal(Points(pageA, @"= \+ ([-\d,]+)P"), sub);
		h.Command("key input");
		h.Command("key input");
		h.Frames(1);
		string pageB = h.Screen();
		long total = Points(pageB, @"合計 ([-\d,]+)P");
		// The total is the subtotal plus page B's lines, and it is stored as the high score.
		Assert.Equal(sub + Points(pageB, @"= \+ ([-\d,]+)P"), total);
		Assert.Equal(total, app.sysSave_.ints[AppData.SYSSAVEI_HIGH_SCORE]);
		h.Command("key input");
		Assert.Equal(SubForm.TYPE_ENDING, ((SubForm)Top()).type_);
		h.Command("key input");
		// After the ending, the title form is at the bottom of the stack.
		Assert.IsType<TitleForm>(FormManager.GetInstance().GetForm(0));

		// A lower total leaves the best one.
		app.sysSave_.ints[AppData.SYSSAVEI_HIGH_SCORE] = (int)total + 1;
		SubForm again = new SubForm(SubForm.TYPE_CLEARPOINT);
		Open(h, again);
		// Three inputs run the screen to its end again, leaving the higher stored score.
		h.Command("key input");
		h.Command("key input");
		h.Command("key input");
		Assert.Equal(total + 1, app.sysSave_.ints[AppData.SYSSAVEI_HIGH_SCORE]);
	}
}
