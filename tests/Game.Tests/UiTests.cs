/*
 * Checks the UI layer against fixed numbers: the isometric cell mapping, money formatting, window
 * layout and touch dispatch. Each test first makes a fresh AppData instance, which the code under
 * test reads. The touch test stacks two small RowsForms and reads the key pulses a Canvas produces
 * after each tap.
 */
using game;
using kairo.unity.surface;
using kairo.unity.ui;
using main;
using surface;
using form;
using Xunit;

public class UiTests
{
	[Fact]
	public void CellLocationInvertsTheIsometricProjection()
	{
		AppData ad = AppData.NewInstance();
		for (int yi = 0; yi < 5; yi++)
		{
			for (int xi = 0; xi < 5; xi++)
			{
				int[] c = ad.GetCellCenter(xi, yi);
				// GetCellLocation must invert GetCellCenter for every cell of the 5 by 5 grid.
				Assert.Equal(new[] { xi, yi }, ad.GetCellLocation(c[0], c[1]));
				int[] top = ad.GetIsometric(xi, yi);
				Assert.Equal(new[] { xi, yi }, ad.GetCellLocation(top[0] + Map.STEP_X, top[1]));
				// One pixel above the point STEP_X right of the isometric top already belongs to
				// cell (xi-1, yi-1).
				Assert.Equal(new[] { xi - 1, yi - 1 }, ad.GetCellLocation(top[0] + Map.STEP_X, top[1] - 1));
			}
		}
	}

	[Fact]
	public void YenHasCommasAndTheChosenCurrency()
	{
		AppData ad = AppData.NewInstance();
		ad.InitSystemSaveData();
		Assert.Equal("1,234,567円", MyFormBase.YEN("円", 1234567));
		Assert.Equal("\\-1,500", MyFormBase.YEN("\\", -1500));
		// Currency 1 ignores the symbol argument and reads the amount in hundredths: 1234560 shows
		// as $12,345.60, while -1500 is a whole -$15 and drops the cents.
		ad.sysSave_.ints[AppData.SYSSAVEI_CURRENCY] = 1;
		Assert.Equal("$12,345.60", MyFormBase.YEN("円", 1234560));
		Assert.Equal("-$15", MyFormBase.YEN("円", -1500));
	}

	[Fact]
	public void WindowBoxLiesInsideTheCentredWindow()
	{
		AppData.NewInstance();
		Graphics g = new Graphics();
		MyFormBase f = new RankForm();
		int[] r = f.DrawWindow(g, 200, 170, "題名", 8, 24, 21, 0, MyFormBase.WNDFLAG_BOX);
		// The 200 by 170 window spans (20,35) to (220,205).
		Assert.Equal(new[] { 20, 35, 220, 205 }, new[] { r[MyFormBase.WNDRET_LEFT], r[MyFormBase.WNDRET_TOP], r[MyFormBase.WNDRET_RIGHT], r[MyFormBase.WNDRET_BOTTOM] });
		// The box is inset 8 pixels on each side, so 212 - 28 gives the width of 184.
		Assert.Equal(new[] { 28, 77, 212, 184 }, new[] { r[MyFormBase.WNDRET_BOX_LEFT], r[MyFormBase.WNDRET_BOX_TOP], r[MyFormBase.WNDRET_BOX_RIGHT], r[MyFormBase.WNDRET_BOX_BOTTOM] });
		Assert.Equal(184, r[MyFormBase.WNDRET_BOX_WIDTH]);
		Assert.True(f.GetBoxHeaderY(r[MyFormBase.WNDRET_BOX_TOP]) >= 35 + AppData.WINDOW_TITLE_H);
		Assert.True(f.GetBoxFooterY(r[MyFormBase.WNDRET_BOX_BOTTOM]) + 12 <= 205);
		Assert.Contains("題名", g.Dump(false));
	}

	class RowsForm : MyFormBase
	{
		public int select_;
		int key_;
		bool back_;

		public RowsForm(int key, bool back) : base(0)
		{
			key_ = key;
			back_ = back;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			// The rows are 20 pixels high, at y 0 and y 20. The low bits after 131072 carry the
			// row index that SetTouchValue receives.
			GameView.AddTouch(g, 8, 0, 0, 100, 20, 131072 | 0);
			GameView.AddTouch(g, 8, 0, 20, 100, 20, 131072 | 1);
			if (back_)
				GameView.AddTouch(4, key_, TouchOption.Create(2));
			else
				GameView.AddTouch(g, 4, 0, 40, 100, 40, key_);
		}

		public override int GetTouchValue(int type, int index)
		{
			// Returning the current selection lets a second tap on the same row confirm it.
			return select_;
		}

		public override void SetTouchValue(int type, int value)
		{
			select_ = value;
		}
	}

	// A tap selects a row, a tap on the selected row confirms; elsewhere the top form's background
	// component clicks its key, and the form below has no touch.
	[Fact]
	public void TapsGoToTheTopFormsComponents()
	{
		Canvas canvas = new Canvas();
		FormManager fm = new FormManager();
		GameView view = new GameView();
		AppData.NewInstance();
		RowsForm top = new RowsForm(GameView.KEYID_SOFT2, true);
		fm.Push(top);
		fm.Push(new RowsForm(GameView.KEYID_LEFT, false));
		fm.ApplyPushes();
		fm.DrawAllForms();
		int[] keys = new int[3];
		int[][] taps = { new[] { 10, 25 }, new[] { 10, 25 }, new[] { 10, 60 } };
		for (int i = 0; i < 3; i++)
		{
			// Each tap is sent as the same three touch events.
			foreach (int type in new[] { 0, 1, 5 })
				view.DispatchTouch(type, taps[i][0], taps[i][1], 0);
			canvas.BeginFrame(0);
			keys[i] = (canvas.CheckKeyPulse(AppData.CTRLKEY_INPUT) ? AppData.CTRLKEY_INPUT : 0) | (canvas.CheckKeyPulse(Canvas.KEY_SOFT2) ? Canvas.KEY_SOFT2 : 0) | (canvas.CheckKeyPulse(65536) ? 65536 : 0);
		}
		Assert.Equal(1, top.select_);
		// Tap 1 lands on row 1 and only selects it. Tap 2 hits row 1 again and confirms with
		// INPUT. Tap 3 at y 60 is outside both rows and yields SOFT2, not LEFT.
		Assert.Equal(new[] { 0, AppData.CTRLKEY_INPUT, Canvas.KEY_SOFT2 }, keys);
	}
}
