// Stand-in for the framework's touch event: type 0 press, 8 move, 1 release, 5 tap, 12 pinch.
namespace kairo.unity.surface
{
	public class TouchEvent
	{
		public TouchComponent component;
		public int type;
		public int x, y;
		/// <summary>Movement since the previous event of the gesture.</summary>
		public int dx, dy;
		/// <summary>Pinch amount in percent of scale (&gt; 0 out, &lt; 0 in).</summary>
		public int pinch;
	}
}
