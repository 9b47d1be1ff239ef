using System;
using java.lang;
using java.util;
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
namespace java.io
{
	public class InputStream
	{
		public virtual void Close() { throw new NotImplementedException(); }
	}
}
