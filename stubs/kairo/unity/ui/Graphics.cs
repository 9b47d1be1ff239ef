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
	public class Graphics
	{
		public void ClearClip() { throw new NotImplementedException(); }
		public void DrawImage(Image img, int dx, int dy, int sx, int sy, int sw, int sh) { throw new NotImplementedException(); }
		public void DrawLine(int x1, int y1, int x2, int y2) { throw new NotImplementedException(); }
		public void DrawLine(int x1, int y1, int x2, int y2, int width) { throw new NotImplementedException(); }
		public void DrawRect(float x, float y, float w, float h) { throw new NotImplementedException(); }
		public void DrawRect(int x, int y, int w, int h) { throw new NotImplementedException(); }
		public void DrawScaledImage(Image img, int dx, int dy, int dw, int dh, int sx, int sy, int sw, int sh) { throw new NotImplementedException(); }
		public void DrawString(Font f, string s, int x, int y) { throw new NotImplementedException(); }
		public void DrawString(Font f, string s, int x, int y, int anchor) { throw new NotImplementedException(); }
		public void DrawString(int value, int x, int y, int anchor) { throw new NotImplementedException(); }
		public void DrawString(string s, float x, float y) { throw new NotImplementedException(); }
		public void DrawString(string s, float x, float y, int anchor) { throw new NotImplementedException(); }
		public void DrawString(string s, int x, int y) { throw new NotImplementedException(); }
		public void DrawString(string s, int x, int y, int anchor) { throw new NotImplementedException(); }
		public void DrawString2(Font f, string s, int x, int y) { throw new NotImplementedException(); }
		public void DrawString2(string s, int x, int y, int anchor) { throw new NotImplementedException(); }
		public void DrawStringBold(string s, int x, int y, int edgeColor, int anchor) { throw new NotImplementedException(); }
		public void FillRect(float x, float y, float w, float h) { throw new NotImplementedException(); }
		public void FillRect(int x, int y, int w, int h) { throw new NotImplementedException(); }
		public int GetColor() { throw new NotImplementedException(); }
		public static int GetColorOfRGB(int r, int g, int b) { throw new NotImplementedException(); }
		public Font GetFont(Font f) { throw new NotImplementedException(); }
		public int GetOriginX() { throw new NotImplementedException(); }
		public int GetOriginY() { throw new NotImplementedException(); }
		public static void SetAutoTextLayout(bool on) { throw new NotImplementedException(); }
		public void SetCameraDepth(int depth) { throw new NotImplementedException(); }
		public void SetClip(float x, float y, float w, float h) { throw new NotImplementedException(); }
		public void SetClip(int x, int y, int w, int h) { throw new NotImplementedException(); }
		public void SetColor(int color) { throw new NotImplementedException(); }
		public void SetColor(int r, int g, int b) { throw new NotImplementedException(); }
		public void SetOrigin(int x, int y) { throw new NotImplementedException(); }
		public void SetRenderMode() { throw new NotImplementedException(); }
		public void SetRenderMode(int mode, int alpha) { throw new NotImplementedException(); }
		public void SetRenderMode(int mode, int alpha, int param) { throw new NotImplementedException(); }
		public void SetSharpnessEnable(bool on) { throw new NotImplementedException(); }
		public void SetSharpnessEnable(bool on, int a, int b, int c) { throw new NotImplementedException(); }
		public static int RENDER_ADD;
		public static int TEXTALIGN_CENTER;
		public static int TEXTALIGN_RIGHT;
	}
}
