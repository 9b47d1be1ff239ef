// Stand-in for the framework's form manager: the form stack. Only the top form updates; pushes are queued and
// applied after the update in reverse order (the first form pushed ends on top); all forms draw bottom to top.
// Init runs when a form is added, Resume when a form already in the stack becomes the top, Finish on removal.
using System.Collections.Generic;
using kairo.unity.form;
namespace kairo.unity.ui
{
	public class FormManager
	{
		private static FormManager instance_;
		private readonly List<FormBase> forms_ = new List<FormBase>();
		private readonly List<FormBase> pending_ = new List<FormBase>();
		private Graphics last_ = new Graphics();

		public FormManager() { instance_ = this; }
		public static FormManager GetInstance() { return instance_; }

		/// <summary>What the last DrawAllForms recorded.</summary>
		public Graphics LastGraphics { get { return last_; } }

		public bool Push(FormBase f)
		{
			lock (pending_)
				pending_.Add(f);
			return true;
		}

		/// <summary>Host: one update of the top form, with the queued pushes applied before and after it.</summary>
		public void UpdateFrame()
		{
			ApplyPushes();
			try
			{
				FormBase top = GetTopForm();
				if (top != null)
					top.Update();
			}
			finally
			{
				ApplyPushes();
			}
		}

		public void ApplyPushes()
		{
			while (true)
			{
				List<FormBase> batch;
				lock (pending_)
				{
					if (pending_.Count == 0)
						return;
					batch = new List<FormBase>(pending_);
					pending_.Clear();
				}
				for (int i = batch.Count - 1; i >= 0; i--)
				{
					forms_.Add(batch[i]);
					batch[i].Init();
				}
			}
		}

		private void Resumed(FormBase before)
		{
			FormBase top = GetTopForm();
			if (top != null && top != before)
				top.Resume();
		}

		/// <summary>Removes f (the top form when null) wherever it is; the new top form resumes.</summary>
		public bool Pop(FormBase f = null)
		{
			FormBase before = GetTopForm();
			f = f ?? before;
			lock (pending_)
				pending_.Remove(f);
			if (f == null || !forms_.Remove(f))
				return false;
			f.Finish();
			Resumed(before);
			return true;
		}

		/// <summary>With f in the stack, removes the forms above it; otherwise replaces the whole stack with f.</summary>
		public void ChangeCurrentForm(FormBase f)
		{
			FormBase before = GetTopForm();
			int at = forms_.IndexOf(f);
			for (int i = forms_.Count - 1; i > at; i--)
			{
				FormBase r = forms_[i];
				forms_.RemoveAt(i);
				r.Finish();
			}
			if (at < 0)
			{
				forms_.Add(f);
				f.Init();
			}
			else
				Resumed(before);
		}

		public void RemoveAllForms()
		{
			lock (pending_)
				pending_.Clear();
			while (forms_.Count > 0)
			{
				FormBase r = forms_[forms_.Count - 1];
				forms_.RemoveAt(forms_.Count - 1);
				r.Finish();
			}
		}

		public void MoveToTop(FormBase f)
		{
			FormBase before = GetTopForm();
			if (forms_.Remove(f))
			{
				forms_.Add(f);
				Resumed(before);
			}
		}

		/// <summary>Moves f to the bottom of the stack.</summary>
		public void MoveToDown(FormBase f)
		{
			FormBase before = GetTopForm();
			if (forms_.Remove(f))
			{
				forms_.Insert(0, f);
				Resumed(before);
			}
		}

		/// <summary>Index 0 is the bottom form.</summary>
		public FormBase GetForm(int index) { return forms_[index]; }
		public int GetFormsNum() { return forms_.Count; }
		public FormBase GetTopForm() { return forms_.Count == 0 ? null : forms_[forms_.Count - 1]; }

		/// <summary>Draws every form, bottom to top, into a fresh recording Graphics.</summary>
		public void DrawAllForms()
		{
			Graphics g = new Graphics();
			last_ = g;
			foreach (FormBase f in forms_.ToArray())
				f.Draw(g);
		}

		public int GetFps() { return 20; }
		public bool IsPause() { return false; }
	}
}
