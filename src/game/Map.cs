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
using data;
using form;
using surface;
namespace game
{
	public class Map
	{
		public Map() { }
		public MapChip Build(int modelNo, int xi, int yi, bool a) { throw new NotImplementedException(); }
		public bool CheckDataRange(int xi, int yi) { throw new NotImplementedException(); }
		public bool CheckLot(int xi, int yi) { throw new NotImplementedException(); }
		public void Destruct(MapChip chip) { throw new NotImplementedException(); }
		public int GetHeightNum() { throw new NotImplementedException(); }
		public Building[] GetMapChips(int flag) { throw new NotImplementedException(); }
		public int GetMergeFrame(int xi, int yi) { throw new NotImplementedException(); }
		public Building GetStructBuilding(int xi, int yi) { throw new NotImplementedException(); }
		public Building[] GetTypeMapChips(int type) { throw new NotImplementedException(); }
		public int GetWidthNum() { throw new NotImplementedException(); }
		public void PurchaseLot() { throw new NotImplementedException(); }
		public void UpdateAffinity(bool a) { throw new NotImplementedException(); }
		public void UpdateAroundCombination() { throw new NotImplementedException(); }
		public void UpdateEntranceLink(bool a) { throw new NotImplementedException(); }
		public void UpdateEntranceLinkFlush() { throw new NotImplementedException(); }
		public void UpdateModelTable() { throw new NotImplementedException(); }
		public void UpdateMood() { throw new NotImplementedException(); }
		public void UpdateMood(bool a) { throw new NotImplementedException(); }
		public void UpdateRoomPopularity(bool a) { throw new NotImplementedException(); }
		public void UpdateSpringEfficacy(bool a) { throw new NotImplementedException(); }
		public static int[][] SIDEWALK_DIRECT;
		public static int SIZE_H;
		public static int SIZE_W;
		public static int STEP_X;
		public static int STEP_Y;
		public int[][][] appearPoints_;
		public Vector buildings_;
		public int[] combinations_;
		public bool loading_;
		public int lotBottom_;
		public int lotLeft_;
		public int lotRight_;
		public int lotTop_;
		public MapChip[][] mapchips_;
		public Vector[] modelTable_;
		public bool update_;
		public int viewH_;
		public int viewW_;
		public int viewX_;
		public int viewY_;
		public void NewGame() { throw new NotImplementedException(); }
		public void Serialize(OutputStream os) { throw new NotImplementedException(); }
		public void Deserialize(InputStream @is) { throw new NotImplementedException(); }
	}
}
