namespace panel
{
	/// <summary>The main panel; the game only creates it.</summary>
	public class MainPanel
	{
		public MainPanel() { }
	}
}
