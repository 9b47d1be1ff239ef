// Stand-in for the framework's device language query (a Japanese device).
namespace kairo.unity.util
{
	public class Language
	{
		public static string GetLanguageCode() { return "ja-JP"; }
		public static bool IsJapaneseStyleCalendar() { return true; }
	}
}
