// Stand-in for the framework's application interface; the game's main.Main implements it and registers itself.
using System;
namespace kairo.unity.form
{
	public interface IApplication
	{
		private static IApplication current_;
		public static IApplication GetCurrentApp() { return current_; }
		public static void SetCurrentApp(IApplication app) { current_ = app; }
		int GetOrientation();
		string GetPackageName();
		void ResetOrientation();
		void RunOnUiThread(Action action, bool wait);
		void SetOrientation(int orientation);
	}
}
