using kairo.unity.ui;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		// Scroll-only bars: the drag moves scrollValue_ and selects nothing.
		public void DrawScroll(Graphics g, int[] wnd, int num, int showMax)
		{
			DrawScroll(g, wnd, num, showMax, 0, -1);
		}

		public void DrawScroll(Graphics g, int[] wnd, int num, int showMax, int expand)
		{
			DrawScroll(g, wnd, num, showMax, expand, -1);
		}
	}
}
