using System;
using java.io;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.graphics;
using main;
using game;
using data;
using form;
using surface;
namespace kairo.unity.ui
{
	public class FormManager
	{
		public void ChangeCurrentForm(FormBase f) { throw new NotImplementedException(); }
		public void DrawAllForms() { throw new NotImplementedException(); }
		public FormBase GetForm(int index) { throw new NotImplementedException(); }
		public int GetFormsNum() { throw new NotImplementedException(); }
		public int GetFps() { throw new NotImplementedException(); }
		public static FormManager GetInstance() { throw new NotImplementedException(); }
		public FormBase GetTopForm() { throw new NotImplementedException(); }
		public bool IsPause() { throw new NotImplementedException(); }
		public void MoveToDown(FormBase f) { throw new NotImplementedException(); }
		public void MoveToTop(FormBase f) { throw new NotImplementedException(); }
		public bool Push(FormBase f) { throw new NotImplementedException(); }
		public void RemoveAllForms() { throw new NotImplementedException(); }
	}
}
