namespace surface
{
	/// <summary>A touch feedback effect (GameView.AddEffect): what was touched and how the effect moves.</summary>
	public class TouchEffect
	{
		public static int ID_BUTTON = 0, ID_BUILDTAB = 1, ID_HUMAN = 2, ID_MAPCHIP = 3;
		public object arg_;
		public float vx_;
	}
}
