using System;
using java.io;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.graphics;
using main;
using game;
using data;
using form;
using surface;
namespace kairo.unity.io
{
	public class JarInflater
	{
		public JarInflater(byte[] data) { throw new NotImplementedException(); }
		public void Close() { throw new NotImplementedException(); }
		public InputStream GetInputStream(string name) { throw new NotImplementedException(); }
	}
}
