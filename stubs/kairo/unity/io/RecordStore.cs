// Stand-in for the framework's record store: each store is a file under GAME_SAVE_DIR (default ./save);
// the resource store is read-only and reads the files in the program's res/ folder.
using System;
using System.Collections.Generic;
using System.IO;
using main;
namespace kairo.unity.io
{
	public class RecordStore
	{
		private static readonly object lock_ = new object();
		private readonly int store_;
		private readonly List<byte[]> records_;

		private RecordStore(int store, List<byte[]> records)
		{
			store_ = store;
			records_ = records;
		}

		private static string FileOf(int store)
		{
			string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
			if (string.IsNullOrEmpty(dir))
				dir = "save";
			return Path.Combine(dir, AppData.RSFILENAMESS[store][0] + ".rs");
		}

		private static List<byte[]> LoadStore(int store)
		{
			List<byte[]> records = new List<byte[]>();
			lock (lock_)
			using (BinaryReader r = new BinaryReader(File.OpenRead(FileOf(store))))
				for (int n = r.ReadInt32(), i = 0; i < n; i++)
					records.Add(r.ReadBytes(r.ReadInt32()));
			return records;
		}

		private static void SaveStore(int store, List<byte[]> records)
		{
			string file = FileOf(store);
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			lock (lock_)
			using (BinaryWriter w = new BinaryWriter(File.Create(file)))
			{
				w.Write(records.Count);
				foreach (byte[] rec in records)
				{
					w.Write(rec.Length);
					w.Write(rec);
				}
			}
		}

		private static byte[] ReadResource(int record)
		{
			return Storage.Read(3, false, AppData.RSFILENAMESS[AppData.RS_RESOURCE][record]);
		}

		/// <summary>Creates the system store anew, with no records.</summary>
		public static void CreateRecordStore() { SaveStore(AppData.RS_SYSTEM, new List<byte[]>()); }

		/// <summary>Opens a store; throws when a writable store does not exist yet.</summary>
		public static RecordStore OpenRecordStore(int store)
		{
			return new RecordStore(store, store == AppData.RS_RESOURCE ? null : LoadStore(store));
		}

		public void AddRecord(int size) { records_.Add(new byte[size]); }

		public void CloseRecordStore()
		{
			if (records_ != null)
				SaveStore(store_, records_);
		}

		public byte[] ReadRecord(int record)
		{
			if (records_ == null)
				return ReadResource(record);
			return (byte[])records_[record].Clone();
		}

		public static byte[] ReadRecord(int store, int record) { return OpenRecordStore(store).ReadRecord(record); }

		/// <summary>Writes data at the start of a record, zero-filling the rest; the record keeps its size.</summary>
		public static void WriteRecord(int store, int record, byte[] data)
		{
			if (store == AppData.RS_RESOURCE)
				throw new IOException("resource store is read-only");
			lock (lock_)
			{
				List<byte[]> records = LoadStore(store);
				byte[] rec = records[record];
				if (data.Length > rec.Length)
					throw new IOException("record " + record + " holds " + rec.Length + " bytes, not " + data.Length);
				Array.Clear(rec, 0, rec.Length);
				Array.Copy(data, rec, data.Length);
				SaveStore(store, records);
			}
		}
	}
}
