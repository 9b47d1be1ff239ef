namespace surface
{
	/// <summary>A touch feedback effect (GameView.AddEffect): what was touched and how the effect moves.</summary>
	public class TouchEffect
	{
		public static int ID_BUTTON = 0, ID_BUILDTAB = 1, ID_HUMAN = 2, ID_MAPCHIP = 3;
		public int id_, x_, y_, tex_;
		public object arg_;
		public float vx_;

		public TouchEffect(int id, int x, int y, int tex, object arg)
		{
			id_ = id;
			x_ = x;
			y_ = y;
			tex_ = tex;
			arg_ = arg;
		}
	}
}
