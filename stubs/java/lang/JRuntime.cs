// Stand-in for java.lang.Runtime (free memory only).
using System;
namespace java.lang
{
	public class JRuntime
	{
		private static readonly JRuntime instance_ = new JRuntime();
		public static JRuntime GetRuntime() { return instance_; }
		/// <summary>
		/// Unlike Java's free heap figure, this subtracts the managed bytes in use from all the
		/// memory the GC may use.
		/// </summary>
		public long FreeMemory() { return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes - GC.GetTotalMemory(false); }
	}
}
