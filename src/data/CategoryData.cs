using System;
using java.io;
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
using form;
using surface;
namespace data
{
	public class CategoryData
	{
		public CategoryData(int id, string src) { throw new NotImplementedException(); }
		public static int FLAG_SALE;
		public static int ID_BUILD;
		public static int ID_ITEM;
	}
}
