// Stand-in for the framework's stream helpers: big-endian numbers, strings as int length + UTF-8 (-1 = null).
using System.IO;
using System.Text;
using java.io;
namespace kairo.unity.util
{
	public class StreamUtil
	{
		public static byte[] Read(InputStream s)
		{
			MemoryStream ms = new MemoryStream();
			for (int b; (b = s.Read()) >= 0;)
				ms.WriteByte((byte)b);
			return ms.ToArray();
		}
		private static int Next(InputStream s)
		{
			int b = s.Read();
			if (b < 0)
				throw new EndOfStreamException();
			return b;
		}
		private static long ReadN(InputStream s, int n)
		{
			long v = 0;
			for (int i = 0; i < n; i++)
				v = (v << 8) | (uint)Next(s);
			return v;
		}
		private static void WriteN(OutputStream s, long v, int n)
		{
			for (int i = n - 1; i >= 0; i--)
				s.Write((int)(v >> (i * 8)) & 0xff);
		}
		public static sbyte ReadByte(InputStream s) { return (sbyte)Next(s); }
		public static short ReadShort(InputStream s) { return (short)ReadN(s, 2); }
		public static int ReadInt(InputStream s) { return (int)ReadN(s, 4); }
		public static long ReadLong(InputStream s) { return ReadN(s, 8); }
		public static void WriteByte(OutputStream s, byte v) { s.Write(v); }
		public static void WriteShort(OutputStream s, short v) { WriteN(s, v, 2); }
		public static void WriteInt(OutputStream s, int v) { WriteN(s, v, 4); }
		public static void WriteLong(OutputStream s, long v) { WriteN(s, v, 8); }
		public static void WriteString(OutputStream s, string v) { WriteBytes(s, v == null ? null : Encoding.UTF8.GetBytes(v)); }
		public static string ReadString(InputStream s)
		{
			byte[] b = ReadBytes(s);
			return b == null ? null : Encoding.UTF8.GetString(b);
		}
		/// <summary>The length (-1 for null), then the bytes.</summary>
		public static void WriteBytes(OutputStream s, byte[] v)
		{
			WriteInt(s, v == null ? -1 : v.Length);
			if (v != null)
				foreach (byte x in v)
					s.Write(x);
		}
		public static byte[] ReadBytes(InputStream s)
		{
			int n = ReadInt(s);
			if (n < 0)
				return null;
			byte[] b = new byte[n];
			for (int i = 0; i < n; i++)
				b[i] = (byte)Next(s);
			return b;
		}
	}
}
