// Stand-in for the framework's touch component: a touchable area registered while a form draws.
namespace kairo.unity.surface
{
	public class TouchComponent
	{
		public int id;
		public int value;
		/// <summary>The area on the screen (after the origin).</summary>
		public int x, y, w, h;
		/// <summary>Where the component was painted (for effects).</summary>
		public int paintX, paintY;
		public TouchOption option;
	}
}
