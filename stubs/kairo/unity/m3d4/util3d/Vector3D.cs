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
using surface;
namespace kairo.unity.m3d4.util3d
{
	public class Vector3D
	{
		public Vector3D() { }
		public void Add(Vector3D v) { throw new NotImplementedException(); }
		public void Add(float x, float y, float z) { throw new NotImplementedException(); }
		public float GetX() { throw new NotImplementedException(); }
		public float GetY() { throw new NotImplementedException(); }
		public float GetZ() { throw new NotImplementedException(); }
		public void Set(float x, float y, float z) { throw new NotImplementedException(); }
		public void SetX(float x) { throw new NotImplementedException(); }
		public void SetZ(float z) { throw new NotImplementedException(); }
	}
}
