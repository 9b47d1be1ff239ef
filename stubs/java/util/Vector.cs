using System;
using java.io;
using java.lang;
using kairo.common.cfg;
using kairo.unity.form;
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
namespace java.util
{
	public class Vector
	{
		public Vector() { }
		public void AddElement(object o) { throw new NotImplementedException(); }
		public object ElementAt(int i) { throw new NotImplementedException(); }
		public object FirstElement() { throw new NotImplementedException(); }
		public int IndexOf(object o) { throw new NotImplementedException(); }
		public void InsertElementAt(object o, int index) { throw new NotImplementedException(); }
		public object LastElement() { throw new NotImplementedException(); }
		public void RemoveAllElements() { throw new NotImplementedException(); }
		public void RemoveElementAt(int index) { throw new NotImplementedException(); }
		public void SetElementAt(object o, int index) { throw new NotImplementedException(); }
		public int Size() { throw new NotImplementedException(); }
	}
}
