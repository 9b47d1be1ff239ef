using System;
using java.io;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.graphics;
using main;
using game;
using data;
using form;
using surface;
namespace kairo.unity.form
{
	public class FormBase
	{
		public virtual void Draw(Graphics g) { throw new NotImplementedException(); }
		public virtual bool Finish() { throw new NotImplementedException(); }
		public int GetId() { throw new NotImplementedException(); }
		public virtual int GetTouchValue(int type, int index) { throw new NotImplementedException(); }
		public virtual bool Init() { throw new NotImplementedException(); }
		public virtual bool OnTouchEvent(TouchEvent e) { throw new NotImplementedException(); }
		public virtual bool Resume() { throw new NotImplementedException(); }
		public virtual void SetTouchValue(int type, int value) { throw new NotImplementedException(); }
		public virtual bool Update() { throw new NotImplementedException(); }
		public int result_;
	}
}
