// Stand-in for the framework's native text entry (the phone's input dialog): Show prints its title and the text it
// starts with; the host's typed command "text NAME" closes the open one with that text.
using System;
namespace kairo.unity.ui
{
	public class InputDialog
	{
		private static InputDialog open_;
		private readonly string title_;
		private string text_;
		private bool done_;
		public InputDialog(string title, string text) { title_ = title; text_ = text; }
		public void Show() { open_ = this; Console.WriteLine("text entry: " + title_ + ": " + text_); }
		public bool IsDone() { return done_; }
		public string GetText() { return text_; }

		/// <summary>The typed answer: closes the open entry with this text; false when none is open.</summary>
		public static bool Answer(string text)
		{
			if (open_ == null)
				return false;
			open_.text_ = text;
			open_.done_ = true;
			open_ = null;
			return true;
		}
	}
}
