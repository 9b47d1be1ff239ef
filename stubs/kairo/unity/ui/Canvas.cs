// Stand-in for the framework's Canvas: key state per frame (held, pressed edge, auto-repeat) and the browser.
using System;
using System.Collections.Generic;
using System.Threading;
namespace kairo.unity.ui
{
	public class Canvas
	{
		public static int KEY_SOFT1 = 2097152, KEY_SOFT2 = 4194304;
		/// <summary>Every address OpenBrowser was asked to open since the last Canvas was made.</summary>
		public static List<string> openedUrls = new List<string>();
		private static Canvas instance_;
		private int state_, pulse_, repeat_, virtual_, clicks_;
		private readonly int[] held_ = new int[32];
		private int repeatInterval_ = 10;

		public Canvas()
		{
			instance_ = this;
			openedUrls.Clear();
		}

		public static Canvas GetInstance() { return instance_; }

		/// <summary>Host: starts a frame with the keys the host holds down; KeyClick and KeyDown of the
		/// previous frame take effect here.</summary>
		public void BeginFrame(int keys)
		{
			int now = keys | virtual_;
			int clicks = Interlocked.Exchange(ref clicks_, 0);
			int pulse = (now & ~state_) | clicks;
			int repeat = pulse;
			for (int b = 0; b < 32; b++)
			{
				if ((now & (1 << b)) == 0)
				{
					held_[b] = 0;
					continue;
				}
				held_[b]++;
				if (held_[b] > 1 && (held_[b] - 1) % repeatInterval_ == 0)
					repeat |= 1 << b;
			}
			state_ = now;
			pulse_ = pulse;
			repeat_ = repeat;
		}

		public bool CheckKeyState(int key) { return (state_ & key) != 0; }
		public bool CheckKeyPulse(int key) { return (pulse_ & key) != 0; }
		/// <summary>True on the press, then every repeat interval while the key stays held.</summary>
		public bool CheckKeyRepeat(int key) { return (repeat_ & key) != 0; }
		public int GetKeypadState() { return state_; }
		/// <summary>A press of key for the next frame (pulse and repeat), as a touch button gives.</summary>
		public void KeyClick(int key)
		{
			int c, n;
			do { c = clicks_; n = c | key; } while (Interlocked.CompareExchange(ref clicks_, n, c) != c);
		}
		/// <summary>Holds (on) or releases a key from the next frame on.</summary>
		public void KeyDown(int key, bool on) { virtual_ = on ? virtual_ | key : virtual_ & ~key; }
		public void SetKeyRepeatInterval(int v) { repeatInterval_ = Math.Max(1, v); }
		public void SetKeyDoubleInterval(int v) { }

		public static void OpenBrowser(string url)
		{
			Console.WriteLine("browser: " + url);
			openedUrls.Add(url);
		}
	}
}
