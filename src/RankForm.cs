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
using data;
using surface;
namespace form
{
	public class RankForm : MyFormBase
	{
		public RankForm() : base(AppData.FORMID_RANK) { }
	}
}
