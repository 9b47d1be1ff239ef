using System;
using java.io;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.graphics;
using main;
using game;
using data;
using form;
using surface;
namespace kairo.unity.ui
{
	public class SoundClip
	{
		public void SetLoop(int loop) { throw new NotImplementedException(); }
		public void SetSoundType(int type) { throw new NotImplementedException(); }
	}
}
