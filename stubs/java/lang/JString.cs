// Stand-in for java.lang.String's byte constructor and String.valueOf.
using System.Globalization;
using System.Text;
namespace java.lang
{
	public class JString
	{
		public static string New(byte[] bytes) { return Encoding.UTF8.GetString(bytes); }
		public static string ValueOf(long v) { return v.ToString(CultureInfo.InvariantCulture); }
	}
}
