// Stand-in for java.lang.Integer: a boxed int with Java's equality.
using System.Globalization;
namespace java.lang
{
	public class JInteger
	{
		private readonly int v_;
		public JInteger(int v) { v_ = v; }
		public int IntValue() { return v_; }
		public static int ParseInt(string s) { return int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture); }
		public override bool Equals(object o) { return o is JInteger i && i.v_ == v_; }
		public override int GetHashCode() { return v_; }
		public override string ToString() { return v_.ToString(CultureInfo.InvariantCulture); }
	}
}
