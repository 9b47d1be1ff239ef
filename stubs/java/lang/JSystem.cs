// Stand-in for java.lang.System: array copy and the wall clock.
using System;
namespace java.lang
{
	public class JSystem
	{
		public static void Arraycopy(object src, int srcPos, object dst, int dstPos, int length) { Array.Copy((Array)src, srcPos, (Array)dst, dstPos, length); }
		public static long CurrentTimeMillis() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
	}
}
