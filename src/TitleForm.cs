using kairo.common.cfg;
using kairo.unity.ui;
using main;

namespace form
{
	/// <summary>
	/// The title: the title string over the title art, with the save menu (continue, new game,
	/// delete) on top. A press brings the menu back after it was closed.
	/// </summary>
	public class TitleForm : MyFormBase
	{
		bool menuShown_;
		int loop_;

		public TitleForm() : base(AppData.FORMID_TITLE) { }

		public override bool Init()
		{
			base.Init();
			menuShown_ = false;
			SetSoftLabel(AppData.softLabels_[AppData.SOFT_NONE], AppData.softLabels_[AppData.SOFT_NONE], null, null);
			return true;
		}

		public override bool Update()
		{
			base.Update();
			loop_++;
			if (!menuShown_ || canvas_.CheckKeyPulse(AppData.CTRLKEY_INPUT))
			{
				menuShown_ = true;
				return Push(new SubForm(SubForm.TYPE_SAVE_MENU, 82, 120));
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			g.SetColor(Graphics.GetColorOfRGB(70, 28, 142));
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
			g.SetOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2);
			apdat_.resCom_.DrawSeb(g, 40, 100, AppData.RESCOM_SEB_CHARA, 1 + loop_ / 2 % 2);
			apdat_.resCom_.DrawSeb(g, 200, 100, AppData.RESCOM_SEB_CHARA, 6 + loop_ / 12 % 2);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString("ゆけむり温泉郷" + (Config.TRIAL_VERSION ? " Lite版" : string.Empty), 120, 60, Graphics.TEXTALIGN_CENTER);
			g.DrawString("(C)サンプル工房", 120, 215, Graphics.TEXTALIGN_CENTER);
			if (apdat_.IsTopForm(this))
				surface.GameView.AddTouch(2);
			g.SetOrigin(0, 0);
		}
	}
}
