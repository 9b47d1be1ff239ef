/*
 * Shows a caught exception on a black full screen: its full type name and message in white at the
 * top left. It pops only when the back soft key is pressed.
 */
using System;
using kairo.unity.ui;
using main;
using surface;
namespace form
{
	/// <summary>The error detail shown when boot fails: the exception's type and message. Back closes it.</summary>
	public class SpForm : MyFormBase
	{
		/// <summary>
		/// Draw reads this every frame, so the constructor needs a non-null exception.
		/// </summary>
		Exception e_;

		public SpForm(Exception e) : base(AppData.FORMID_SUB)
		{
			e_ = e;
		}

		public override bool Init()
		{
			SetSoftLabel(AppData.softLabels_[AppData.SOFT_NONE], AppData.softLabels_[AppData.SOFT_MODORU], null, null);
			return true;
		}

		public override bool Update()
		{
			if (apdat_.IsPushSoftLabel(AppData.SOFT_MODORU))
				return Pop();
			return true;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(e_.GetType().FullName, 4, 4);
			g.DrawString(e_.Message, 4, 22);
		}
	}
}
