// Stand-in for the framework's build configuration (the settings of this build).
namespace kairo.common.cfg
{
	public class Config
	{
		public static bool TRIAL_VERSION = true;
		public static bool REGIST_ENABLE = true;
		public static bool DEBUG = false;
		public static bool DEBUG_FAST = false;
		public static bool DEBUG_MONEYUP = false;
		public static bool SHOW_DEBUG = false;
		public static bool SHOW_FPS = false;
		public static bool SHOW_MEM = false;
		public static bool PTW = false;
		public static bool PRINT = false;
		public static bool ADMOB_ENABLE = false;
		public static string URL_SITE = "http://www.example.com/";
	}
}
