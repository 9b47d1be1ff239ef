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
using form;
namespace surface
{
	public class GameView
	{
		public TouchEffect AddEffect(int id, int x, int y, int tex, object arg) { throw new NotImplementedException(); }
		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value) { throw new NotImplementedException(); }
		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value, TouchOption opt) { throw new NotImplementedException(); }
		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h) { throw new NotImplementedException(); }
		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value) { throw new NotImplementedException(); }
		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption opt) { throw new NotImplementedException(); }
		public static void AddTouch(int id) { throw new NotImplementedException(); }
		public static void AddTouch(int id, TouchOption opt) { throw new NotImplementedException(); }
		public static void AddTouch(int id, int value, TouchOption opt) { throw new NotImplementedException(); }
		public bool CheckFirstTouch(int id) { throw new NotImplementedException(); }
		public void ClearTouchComponent() { throw new NotImplementedException(); }
		public TouchComponent GetComponent(int id, int value) { throw new NotImplementedException(); }
		public int GetGameHeight() { throw new NotImplementedException(); }
		public int GetGameWidth() { throw new NotImplementedException(); }
		public static GameView GetInstance() { throw new NotImplementedException(); }
		public float GetScaleRatio() { throw new NotImplementedException(); }
		public int GetSideSoftWidth() { throw new NotImplementedException(); }
		public static int KEYID_LEFT;
		public static int KEYID_RIGHT;
		public static int KEYID_SOFT2;
		public static int TEX_LEFT_ARW_L;
		public static int TEX_RIGHT_ARW_L;
		public int lastTouchX;
		public int lastTouchY;
		public long notesEffect_;
		public void DispatchTouch(int type, int x, int y, int pinch) { throw new NotImplementedException(); }
	}
}
