// Stand-in for Java's String.length() and substring(begin, end).
namespace java.lang
{
	public class StringEx
	{
		public static int Length(string s) { return s.Length; }
		public static string SubstringJ(string s, int begin, int end) { return s.Substring(begin, end - begin); }
	}
}
