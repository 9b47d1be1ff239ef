// Stand-in for java.lang.Integer: a boxed int.
using System.Globalization;
namespace java.lang
{
	public class JInteger
	{
		private readonly int v_;
		public JInteger(int v) { v_ = v; }
		public int IntValue() { return v_; }
		/// <summary>
		/// Unlike Java, which rejects whitespace, surrounding whitespace is accepted, and bad input
		/// throws FormatException.
		/// </summary>
		public static int ParseInt(string s) { return int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture); }
		public override string ToString() { return v_.ToString(CultureInfo.InvariantCulture); }
	}
}
