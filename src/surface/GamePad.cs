namespace surface
{
	/// <summary>The on-screen pad. This screen has none, so it never overlaps the view.</summary>
	public class GamePad
	{
		public static int MODE_NONE = 0, MODE_OVERLAP = 1;

		public int GetMode()
		{
			return MODE_NONE;
		}

		public float GetScaleRatio()
		{
			return 1f;
		}
	}
}
