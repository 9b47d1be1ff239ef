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
	public class TextLayout
	{
		public TextLayout() { }
		public TextLayout(bool a, bool b) { throw new NotImplementedException(); }
		public static void AddPictograph(string name, Seb seb, int a, int b, int c, int d, int e) { throw new NotImplementedException(); }
		public void Draw(Graphics g, int x, int y) { throw new NotImplementedException(); }
		public void Draw(Graphics g, int x, int y, int scrollY) { throw new NotImplementedException(); }
		public static void Draw(Font f, Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace) { throw new NotImplementedException(); }
		public static void Draw(Font f, Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int flags) { throw new NotImplementedException(); }
		public static void Draw(Graphics g, string text, float x, float y, float w, float h, int color, int lineSpace, int flags) { throw new NotImplementedException(); }
		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace) { throw new NotImplementedException(); }
		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int flags) { throw new NotImplementedException(); }
		public void Flush() { throw new NotImplementedException(); }
		public int GetHeight() { throw new NotImplementedException(); }
		public bool IsEnd() { throw new NotImplementedException(); }
		public void SetColor(int color) { throw new NotImplementedException(); }
		public void SetFontSize(int size) { throw new NotImplementedException(); }
		public void SetLineSpace(int space) { throw new NotImplementedException(); }
		public void SetSize(float w, float h) { throw new NotImplementedException(); }
		public void SetSpeed(int speed) { throw new NotImplementedException(); }
		public void SetText(string text) { throw new NotImplementedException(); }
		public void SetTextCheckSize(int size) { throw new NotImplementedException(); }
	}
}
