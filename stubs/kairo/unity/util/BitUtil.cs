// Stand-in for the framework's bit helpers.
namespace kairo.unity.util
{
	public class BitUtil
	{
		public static bool Check(int value, int flag) { return (value & flag) != 0; }
		public static int Off(int value, int flag) { return value & ~flag; }
	}
}
