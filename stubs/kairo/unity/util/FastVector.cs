using System;
using java.io;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.surface;
using kairo.unity.graphics;
using main;
using game;
using data;
using form;
using surface;
namespace kairo.unity.util
{
	public class FastVector
	{
		public FastVector() { }
		public void AddElement(object o) { throw new NotImplementedException(); }
		public object FirstElement() { throw new NotImplementedException(); }
		public void InsertElementAt(object o, int index) { throw new NotImplementedException(); }
		public object LastElement() { throw new NotImplementedException(); }
		public void RemoveAllElements() { throw new NotImplementedException(); }
		public void RemoveElementAt(int index) { throw new NotImplementedException(); }
		public int Size() { throw new NotImplementedException(); }
	}
}
