// Stand-in for the framework's Property: ints, longs, strings and byte blobs saved to one record.
using System;
using System.IO;
using java.io;
using kairo.unity.util;
namespace kairo.unity.io
{
	public class Property
	{
		private const int MAGIC = 0x50524f50;
		public int[] ints;
		public long[] lngs;
		public string[] strs;
		public byte[][] bins;

		public Property(string[] p, int[] i, long[] l, string[] s, byte[][] b)
		{
			ints = (int[])i.Clone();
			lngs = (long[])l.Clone();
			strs = (string[])s.Clone();
			bins = new byte[b.Length][];
			for (int k = 0; k < b.Length; k++)
				bins[k] = (byte[])b[k]?.Clone();
		}

		/// <summary>Fills the values from a saved record; entries the record lacks keep their defaults.
		/// A never-written (empty or all-zero) record throws.</summary>
		public void Load(byte[] data)
		{
			if (data == null || Array.TrueForAll(data, x => x == 0))
				throw new IOException("empty record");
			ByteArrayInputStream s = new ByteArrayInputStream(data);
			if (StreamUtil.ReadInt(s) != MAGIC)
				throw new IOException("not a property record");
			for (int k = 0, n = StreamUtil.ReadInt(s); k < n; k++)
			{
				int v = StreamUtil.ReadInt(s);
				if (k < ints.Length) ints[k] = v;
			}
			for (int k = 0, n = StreamUtil.ReadInt(s); k < n; k++)
			{
				long v = StreamUtil.ReadLong(s);
				if (k < lngs.Length) lngs[k] = v;
			}
			for (int k = 0, n = StreamUtil.ReadInt(s); k < n; k++)
			{
				string v = StreamUtil.ReadString(s);
				if (k < strs.Length) strs[k] = v;
			}
			for (int k = 0, n = StreamUtil.ReadInt(s); k < n; k++)
			{
				byte[] v = StreamUtil.ReadBytes(s);
				if (k < bins.Length) bins[k] = v;
			}
		}

		public byte[] Save()
		{
			ByteArrayOutputStream s = new ByteArrayOutputStream();
			StreamUtil.WriteInt(s, MAGIC);
			StreamUtil.WriteInt(s, ints.Length);
			foreach (int v in ints) StreamUtil.WriteInt(s, v);
			StreamUtil.WriteInt(s, lngs.Length);
			foreach (long v in lngs) StreamUtil.WriteLong(s, v);
			StreamUtil.WriteInt(s, strs.Length);
			foreach (string v in strs) StreamUtil.WriteString(s, v);
			StreamUtil.WriteInt(s, bins.Length);
			foreach (byte[] v in bins) StreamUtil.WriteBytes(s, v);
			return s.ToByteArray();
		}
	}
}
