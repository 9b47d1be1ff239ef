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
	public class Property
	{
		public Property(string[] p, int[] i, long[] l, string[] s, byte[][] b) { throw new NotImplementedException(); }
		public void Load(byte[] data) { throw new NotImplementedException(); }
		public byte[][] bins;
		public int[] ints;
		public long[] lngs;
		public string[] strs;
		public byte[] Save() { throw new NotImplementedException(); }
	}
}
