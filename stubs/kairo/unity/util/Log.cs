// Stand-in for the framework's log: prints to stdout only when Config.PRINT is on.
using System;
using kairo.common.cfg;
namespace kairo.unity.util
{
	public class Log
	{
		public static void Info(Exception e) { Info(null, e); }
		public static void Info(string msg) { Info(msg, null); }
		public static void Info(string msg, Exception e)
		{
			if (!Config.PRINT)
				return;
			if (msg != null)
				Console.WriteLine("log: " + msg);
			if (e != null)
				Console.WriteLine("log: " + e);
		}
	}
}
