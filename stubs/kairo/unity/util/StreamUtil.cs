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
	public class StreamUtil
	{
		public static byte[] Read(InputStream s) { throw new NotImplementedException(); }
		public static sbyte ReadByte(InputStream s) { throw new NotImplementedException(); }
		public static int ReadInt(InputStream s) { throw new NotImplementedException(); }
		public static short ReadShort(InputStream s) { throw new NotImplementedException(); }
		public static void WriteByte(OutputStream s, byte v) { throw new NotImplementedException(); }
		public static void WriteShort(OutputStream s, short v) { throw new NotImplementedException(); }
		public static void WriteInt(OutputStream s, int v) { throw new NotImplementedException(); }
		public static void WriteLong(OutputStream s, long v) { throw new NotImplementedException(); }
		public static long ReadLong(InputStream s) { throw new NotImplementedException(); }
		public static void WriteString(OutputStream s, string v) { throw new NotImplementedException(); }
		public static string ReadString(InputStream s) { throw new NotImplementedException(); }
	}
}
