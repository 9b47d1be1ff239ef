// Stand-in for the engine's host loop (placeholder until the host is written).
namespace host
{
	public class Host
	{
		public static void Main(string[] args)
		{
		}
	}
}
