// Stand-in for the framework's form base class.
using kairo.unity.surface;
using kairo.unity.ui;
namespace kairo.unity.form
{
	public class FormBase
	{
		private readonly int id_;
		public int result_;
		public FormBase(int id = 0) { id_ = id; }
		public int GetId() { return id_; }
		public virtual bool Init() { return true; }
		public virtual bool Update() { return true; }
		public virtual void Draw(Graphics g) { }
		public virtual bool Resume() { return true; }
		public virtual bool Finish() { return true; }
		public virtual bool OnTouchEvent(TouchEvent e) { return false; }
		public virtual int GetTouchValue(int type, int index) { return 0; }
		public virtual void SetTouchValue(int type, int value) { }
	}
}
