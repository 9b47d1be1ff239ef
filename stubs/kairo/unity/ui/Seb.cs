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
	public class Seb
	{
		public void Draw(Graphics g, float x, float y, Image[] img, int anchor) { throw new NotImplementedException(); }
		public void Draw(Graphics g, int x, int y, Image[] img) { throw new NotImplementedException(); }
		public void Draw(Graphics g, int x, int y, Image[] img, int anchor) { throw new NotImplementedException(); }
		public void DrawFrame(Graphics g, float x, float y, Image[] img, int frame) { throw new NotImplementedException(); }
		public void DrawFrame(Graphics g, float x, float y, Image[] img, int frame, int anchor) { throw new NotImplementedException(); }
		public void DrawFrame(Graphics g, int x, int y, Image[] img, int frame) { throw new NotImplementedException(); }
		public void DrawFrame(Graphics g, int x, int y, Image[] img, int frame, int anchor) { throw new NotImplementedException(); }
		public void Frame() { throw new NotImplementedException(); }
		public int GetMaxFrame() { throw new NotImplementedException(); }
		public int[] GetSprite(int frame) { throw new NotImplementedException(); }
		public int[] GetSprite(int frame, int index) { throw new NotImplementedException(); }
		public int[][] GetSprites(int frame) { throw new NotImplementedException(); }
	}
}
