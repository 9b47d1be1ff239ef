/*
 * Shows a 200 x 100 window over the shaded screen with the best clear-point total from the system
 * save, and pops itself when the back soft key or the confirm key is pressed.
 */
using kairo.unity.ui;
using main;
using surface;
namespace form
{
	/// <summary>The high score: the best clear-point total of the system save. Back or confirm closes it.</summary>
	public class RankForm : MyFormBase
	{
		public RankForm() : base(AppData.FORMID_RANK) { }

		public override bool Init()
		{
			SetSoftLabel(AppData.softLabels_[AppData.SOFT_NONE], AppData.softLabels_[AppData.SOFT_MODORU], null, null);
			return true;
		}

		public override bool Update()
		{
			// Only the right soft key has a label (back), so pressing it or confirm pops this
			// form; any other input keeps it open.
			if (apdat_.IsPushSoftLabel(AppData.SOFT_MODORU) || canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT))
				return Pop();
			return true;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			int[] ret = DrawWindow(g, 200, 100, LT("ハイスコア"), 8, 8, 8, 80, WNDFLAG_BOX);
			// The heading sits 14 px below the box top and the score 24 px under it; x 120 centres
			// both on the 240-wide layout.
			int y = ret[WNDRET_BOX_TOP] + 14;
			g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
			g.DrawString(LT("最高ｸﾘｱﾎﾟｲﾝﾄ"), 120, y, Graphics.TEXTALIGN_CENTER);
			g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			g.DrawString(AppData.CommaSeparate(apdat_.sysSave_.ints[AppData.SYSSAVEI_HIGH_SCORE]) + "P", 120, y + 24, Graphics.TEXTALIGN_CENTER);
			GameView.AddTouch(2);
		}
	}
}
