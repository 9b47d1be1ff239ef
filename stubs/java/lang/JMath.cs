// Stand-in for java.lang.Math.
using System;
namespace java.lang
{
	public class JMath
	{
		public static float Abs(float v) { return Math.Abs(v); }
		public static int Abs(int v) { return v < 0 ? -v : v; }
	}
}
