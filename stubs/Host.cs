// Stand-in for the engine: the console host loop that creates the application, runs its frames and turns
// typed commands (stdin, one a line) into key presses and touches.
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using java.lang;
using kairo.unity.ui;
using form;
using surface;
namespace host
{
	public class Host
	{
		private static readonly Dictionary<string, int> keys_ = new Dictionary<string, int>
		{
			{ "left", global::main.AppData.CTRLKEY_LEFT }, { "up", global::main.AppData.CTRLKEY_UP }, { "right", global::main.AppData.CTRLKEY_RIGHT }, { "down", global::main.AppData.CTRLKEY_DOWN }, { "input", global::main.AppData.CTRLKEY_INPUT },
			{ "soft1", Canvas.KEY_SOFT1 }, { "soft2", Canvas.KEY_SOFT2 },
		};
		private const int FRAME_MS = 50;

		private global::main.Main app_;
		private int held_;
		private bool quit_;
		private readonly Stopwatch clock_ = Stopwatch.StartNew();
		private long lastFrame_ = -FRAME_MS;
		private string lastError_;
		private int repeats_;
		private readonly StringBuilder out_ = new StringBuilder();
		/// <summary>Every exception a frame (or a touch) threw, in order.</summary>
		public readonly List<System.Exception> errors_ = new List<System.Exception>();
		public int frameCount_;

		/// <summary>A fresh application: new Canvas, FormManager, GameView and AppData (main.Main), BootForm added.</summary>
		public static Host Start()
		{
			Host h = new Host();
			h.app_ = new global::main.Main();
			h.Try(() => FormManager.GetInstance().ApplyPushes());
			h.Flush();
			return h;
		}

		/// <summary>True after quit, or once the form stack is empty.</summary>
		public bool Ended { get { return quit_ || FormManager.GetInstance().GetFormsNum() == 0; } }

		private void Try(Action a)
		{
			try
			{
				a();
			}
			catch (System.Exception e)
			{
				errors_.Add(e);
				string text = e.ToString();
				if (text == lastError_)
				{
					repeats_++;
					return;
				}
				Flush();
				lastError_ = text;
				out_.Append("frame ").Append(frameCount_).Append(" exception: ").Append(text).Append('\n');
			}
		}

		private void Flush()
		{
			if (repeats_ > 0)
				out_.Append("(the same exception ").Append(repeats_).Append(" more times)\n");
			repeats_ = 0;
			lastError_ = null;
			if (out_.Length > 0)
				Console.Write(out_.ToString());
			out_.Clear();
		}

		/// <summary>One frame: key input, update of the top form with the form changes it queued, drawing of all
		/// forms, then the actions queued for the frame thread. Paced at 50 ms while a game thread runs.</summary>
		private void Frame()
		{
			if (Ended)
				return;
			if (JThread.AliveCount > 0)
			{
				long wait = lastFrame_ + FRAME_MS - clock_.ElapsedMilliseconds;
				if (wait > 0)
					JThread.Sleep(wait);
			}
			lastFrame_ = clock_.ElapsedMilliseconds;
			FormManager fm = FormManager.GetInstance();
			Canvas.GetInstance().BeginFrame(held_);
			Try(fm.UpdateFrame);
			Try(() =>
			{
				GameView.GetInstance().ClearTouchComponent();
				fm.DrawAllForms();
			});
			Try(app_.RunUiActions);
			frameCount_++;
		}

		public void Frames(int n)
		{
			for (int i = 0; i < n && !Ended; i++)
				Frame();
			Flush();
		}

		private void Touch(int type, int x, int y, int pinch)
		{
			if (!Ended)
				Try(() => GameView.GetInstance().DispatchTouch(type, x, y, pinch));
		}

		/// <summary>The strings the last frame drew, top to bottom ("x,y text"), then the top form's soft keys
		/// ("soft: left | right"); with all, the rect/line/image/sprite lines follow after "--".</summary>
		public string Screen(bool all = false)
		{
			string s = FormManager.GetInstance().LastGraphics.Dump(all);
			if (FormManager.GetInstance().GetTopForm() is MyFormBase top)
				s += "soft: " + top.softLeft_ + " | " + top.softRight_ + "\n";
			return s;
		}

		/// <summary>Runs one typed command; returns what it prints (the screen for "screen").</summary>
		public string Command(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				return "";
			try
			{
				switch (w[0])
				{
				case "key":
					int key = keys_[w[1]];
					for (int i = 0, n = w.Length > 2 ? int.Parse(w[2]) : 1; i < n; i++)
					{
						held_ = key;
						Frame();
						held_ = 0;
						Frame();
					}
					break;
				case "touch":
					int tx = int.Parse(w[1]), ty = int.Parse(w[2]);
					Touch(0, tx, ty, 0);
					Frame();
					Touch(1, tx, ty, 0);
					Touch(5, tx, ty, 0);
					Frame();
					break;
				case "drag":
					int x1 = int.Parse(w[1]), y1 = int.Parse(w[2]), x2 = int.Parse(w[3]), y2 = int.Parse(w[4]);
					Touch(0, x1, y1, 0);
					Frame();
					for (int i = 1; i <= 4; i++)
					{
						Touch(8, x1 + (x2 - x1) * i / 4, y1 + (y2 - y1) * i / 4, 0);
						Frame();
					}
					Touch(1, x2, y2, 0);
					Frame();
					break;
				case "pinch":
					Touch(12, 120, 120, w[1].ToUpperInvariant() == "OUT" ? 20 : -20);
					Frame();
					break;
				case "text":
					if (!InputDialog.Answer(line.Trim().Substring(4).Trim()))
						return "no text entry open\n";
					Frame();
					break;
				case "frames":
					Frames(int.Parse(w[1]));
					break;
				case "screen":
					return Screen(w.Length > 1 && w[1] == "all");
				case "quit":
					quit_ = true;
					break;
				default:
					return "unknown command: " + line + "\n";
				}
			}
			catch (System.Exception e) when (e is KeyNotFoundException || e is FormatException || e is IndexOutOfRangeException)
			{
				return "bad command: " + line + "\n";
			}
			finally
			{
				Flush();
			}
			return "";
		}

		public static void Main(string[] args)
		{
			Host h = Start();
			string line;
			while (!h.Ended && (line = Console.ReadLine()) != null)
				Console.Write(h.Command(line));
			if (!h.quit_ && h.Ended)
				Console.WriteLine("no form left: end");
		}
	}
}
