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
	public class RecordStore
	{
		public void AddRecord(int size) { throw new NotImplementedException(); }
		public void CloseRecordStore() { throw new NotImplementedException(); }
		public static void CreateRecordStore() { throw new NotImplementedException(); }
		public static RecordStore OpenRecordStore(int store) { throw new NotImplementedException(); }
		public byte[] ReadRecord(int record) { throw new NotImplementedException(); }
		public static byte[] ReadRecord(int store, int record) { throw new NotImplementedException(); }
		public static void WriteRecord(int store, int record, byte[] data) { throw new NotImplementedException(); }
	}
}
