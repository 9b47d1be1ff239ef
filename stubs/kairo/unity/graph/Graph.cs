// Stand-in for the framework's easing: type 0 linear, type > 0 eases out (decelerates), type < 0 eases in;
// the larger |type|, the stronger (50 = quadratic).
using System;
namespace kairo.unity.graph
{
	public class Graph
	{
		private static double Curve(int frames, int frame, int type)
		{
			if (frames <= 0)
				return 1;
			double t = Math.Clamp((double)frame / frames, 0, 1);
			double p = 1 + Math.Abs(type) / 50.0;
			return type > 0 ? 1 - Math.Pow(1 - t, p) : type < 0 ? Math.Pow(t, p) : t;
		}
		public static int Easing(int from, int to, int frames, int frame, int type) { return from + (int)Math.Round((to - from) * Curve(frames, frame, type)); }
		public static long Easing(long from, long to, int frames, int frame, int type) { return from + (long)Math.Round((to - from) * Curve(frames, frame, type)); }
	}
}
