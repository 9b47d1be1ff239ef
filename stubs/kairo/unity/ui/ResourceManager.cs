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
	public class ResourceManager
	{
		public ResourceManager(string a, string b, string c, string d, string e, string f, string g) { throw new NotImplementedException(); }
		public void Dispose() { throw new NotImplementedException(); }
		public void DrawSeb(Graphics g, float x, float y, int seb) { throw new NotImplementedException(); }
		public void DrawSeb(Graphics g, int x, int y, int seb) { throw new NotImplementedException(); }
		public void DrawSeb(Graphics g, int x, int y, int seb, int frame) { throw new NotImplementedException(); }
		public void Load(byte[] data, int mode) { throw new NotImplementedException(); }
		public void Load(string file, int mode) { throw new NotImplementedException(); }
		public Image[] img;
		public Seb[] seb;
		public SoundClip[] sound;
	}
}
