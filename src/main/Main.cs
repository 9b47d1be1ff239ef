using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using form;
using surface;
namespace main
{
	/// <summary>
	/// The game's application class, the one the engine creates: it sets up the framework singletons and
	/// the game data, and pushes the boot form.
	/// </summary>
	public class Main : IApplication
	{
		public static object jingle_;

		private int orientation_ = -1;
		private readonly Thread frameThread_;
		private readonly Queue<Action> uiActions_ = new Queue<Action>();

		public Main()
		{
			frameThread_ = Thread.CurrentThread;
			IApplication.SetCurrentApp(this);
			new Canvas();
			new FormManager();
			new GameView();
			new SoundPlayer();
			jingle_ = null;
			AppData.NewInstance();
			FormManager.GetInstance().Push(new BootForm());
		}

		/// <summary>The fixed orientation, or 1 (portrait) while none is fixed.</summary>
		public int GetOrientation() { return orientation_ < 0 ? 1 : orientation_; }
		public void SetOrientation(int orientation) { orientation_ = orientation; }
		public void ResetOrientation() { orientation_ = -1; }

		public string GetPackageName() { return "jp.example.onsen.lite"; }

		/// <summary>Runs action on the frame thread: now when called there, else at the next frame
		/// (blocking until it ran when wait is set; an exception it throws is rethrown to the waiter).</summary>
		public void RunOnUiThread(Action action, bool wait)
		{
			if (Thread.CurrentThread == frameThread_)
			{
				action();
				return;
			}
			if (!wait)
			{
				lock (uiActions_)
					uiActions_.Enqueue(action);
				return;
			}
			Exception error = null;
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				lock (uiActions_)
					uiActions_.Enqueue(() =>
					{
						try { action(); }
						catch (Exception e) { error = e; }
						finally { done.Set(); }
					});
				done.Wait();
			}
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}

		/// <summary>Host: runs the actions queued for the frame thread.</summary>
		public void RunUiActions()
		{
			while (true)
			{
				Action a;
				lock (uiActions_)
				{
					if (uiActions_.Count == 0)
						return;
					a = uiActions_.Dequeue();
				}
				a();
			}
		}
	}
}
