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
	public class CombinationData
	{
		public CombinationData(int id, string src) { throw new NotImplementedException(); }
		public void Deserialize(InputStream s) { throw new NotImplementedException(); }
		public string GetEffectRange() { throw new NotImplementedException(); }
		public string GetFacilityName() { throw new NotImplementedException(); }
		public void NewGame() { throw new NotImplementedException(); }
		public static int STATE_FINDED;
		public int[] aroundFacility_;
		public string explain_;
		public int[] facilities_;
		public int id_;
		public bool new_;
		public int state_;
	}
}
