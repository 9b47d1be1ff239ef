// Stand-in for java.lang.Thread: runs a JRunnable on a real background thread.
using System;
using System.Threading;
namespace java.lang
{
	public class JThread
	{
		private static int alive_;
		private readonly JRunnable r_;
		public JThread(JRunnable r) { r_ = r; }
		/// <summary>Number of started game threads that have not ended yet (the host paces frames while any runs).</summary>
		public static int AliveCount { get { return Volatile.Read(ref alive_); } }
		public static void Sleep(long ms) { Thread.Sleep((int)ms); }
		public void Start()
		{
			Interlocked.Increment(ref alive_);
			Thread t = new Thread(() =>
			{
				try { r_.Run(); }
				catch (Exception e) { Console.WriteLine("thread exception: " + e); }
				finally { Interlocked.Decrement(ref alive_); }
			});
			t.IsBackground = true;
			t.Start();
		}
	}
}
