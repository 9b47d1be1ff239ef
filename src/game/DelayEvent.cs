/*
 * Holds one event queued to run later: script id, line, wait, an hour and ride character that
 * default to -1, and string and int arguments.
 */
namespace game
{
	public class DelayEvent
	{
		public int delayId_;
		public int line_;
		public int wait_;
		public int hour_ = -1;
		public int rideChara_ = -1;
		public string args_;
		public int[] argi_;

		public DelayEvent() { }

		public DelayEvent(int delayId, int line, int wait, int hour, int rideChara, string args, int[] argi) {
			delayId_ = delayId;
			line_ = line;
			wait_ = wait;
			hour_ = hour;
			rideChara_ = rideChara;
			args_ = args;
			argi_ = argi;
		}
	}
}
