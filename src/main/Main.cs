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
		private class UiJob
		{
			public Action action;
			public ManualResetEventSlim done;
			public Exception error;
		}
		private static Main current_;
		private readonly Queue<UiJob> uiJobs_ = new Queue<UiJob>();
		private bool abandoned_;

		public Main()
		{
			frameThread_ = Thread.CurrentThread;
			current_?.Abandon();
			current_ = this;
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

		public string GetPackageName() { return "jp.example.onsenl"; }

		/// <summary>Runs action on the frame thread: now when called there, else at the next frame
		/// (blocking until it ran when wait is set; an exception it throws is rethrown to the waiter).</summary>
		public void RunOnUiThread(Action action, bool wait)
		{
			if (Thread.CurrentThread == frameThread_)
			{
				action();
				return;
			}
			UiJob job = new UiJob { action = action, done = wait ? new ManualResetEventSlim() : null };
			lock (uiJobs_)
			{
				if (abandoned_)
					throw new ObjectDisposedException("application replaced");
				uiJobs_.Enqueue(job);
			}
			if (!wait)
				return;
			job.done.Wait();
			if (job.error != null)
				ExceptionDispatchInfo.Capture(job.error).Throw();
		}

		/// <summary>Host: runs the actions queued for the frame thread.</summary>
		public void RunUiActions()
		{
			while (true)
			{
				UiJob job;
				lock (uiJobs_)
				{
					if (uiJobs_.Count == 0)
						return;
					job = uiJobs_.Dequeue();
				}
				try
				{
					job.action();
				}
				catch (Exception e) when (job.done != null)
				{
					job.error = e;
				}
				finally
				{
					job.done?.Set();
				}
			}
		}

		/// <summary>A new application replaces this one: threads still waiting on it get an exception.</summary>
		private void Abandon()
		{
			lock (uiJobs_)
			{
				abandoned_ = true;
				foreach (UiJob job in uiJobs_)
				{
					job.error = new ObjectDisposedException("application replaced");
					job.done?.Set();
				}
				uiJobs_.Clear();
			}
		}
	}
}
