using kairo.unity.ui;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		public void DrawScroll(Graphics g, int[] wnd, int num, int showMax)
		{
			throw new System.NotImplementedException();
		}

		public void DrawScroll(Graphics g, int[] wnd, int num, int showMax, int expand)
		{
			throw new System.NotImplementedException();
		}
	}
}
