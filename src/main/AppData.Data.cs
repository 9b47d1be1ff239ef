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
using game;
using data;
using form;
using surface;
namespace main
{
	public partial class AppData
	{
		public object[] AdjustDataList(object[] list, int dataType) { throw new NotImplementedException(); }
		public static int CHARA_EDITOR;
		public static int CHARA_WAITRESS;
		public static int CHIP_AZALEA;
		public static int CHIP_BAR;
		public static int CHIP_BATHHOUSE_FEMALE;
		public static int CHIP_BATHHOUSE_FEMALE_H;
		public static int CHIP_BATHHOUSE_MALE;
		public static int CHIP_BATHHOUSE_MALE_H;
		public static int CHIP_BATHTUB;
		public static int CHIP_BATH_FEMALE;
		public static int CHIP_BATH_FEMALE_H;
		public static int CHIP_BATH_MALE;
		public static int CHIP_BATH_MALE_H;
		public static int CHIP_ESTHE_ROOM;
		public static int CHIP_FORTUNE;
		public static int CHIP_GATE_BOTTOM;
		public static int CHIP_GATE_LEFT;
		public static int CHIP_GATE_RIGHT;
		public static int CHIP_GATE_TOP;
		public static int CHIP_GROUND;
		public static int CHIP_HYDRANGEA;
		public static int CHIP_KARAOKE;
		public static int CHIP_KITCHEN;
		public static int CHIP_KOUZI;
		public static int CHIP_LBATHHOUSE_FEMALE;
		public static int CHIP_LBATHHOUSE_MALE;
		public static int CHIP_LBATH_FEMALE;
		public static int CHIP_LBATH_MALE;
		public static int CHIP_LOBBY_INCOUNTER;
		public static int CHIP_LOBBY_OUTCOUNTER;
		public static int CHIP_PINBALL;
		public static int CHIP_PINGPONG_R;
		public static int CHIP_READING;
		public static int CHIP_ROOM00;
		public static int CHIP_ROOM01;
		public static int CHIP_SHOP_REGI;
		public static int CHIP_SIDEWALK;
		public static int CHIP_UME;
		public static int CHIP_VIP_ROOM;
		public static int CHIP_WALL;
		public static int DATA_CATEGORY;
		public static int DATA_CHARA;
		public static int DATA_CHIP;
		public static int DATA_EVENT;
		public static int DATA_ITEM;
		public CategoryData[] categoryData_;
		public string[] characterSource_;
		public Character[] characters_;
		public ChipModel[] chipModels_;
		public CombinationData[] combinationData_;
		public CustomerZone[] customerZone_;
		public EfficacyData[] efficacyData_;
		public EventData[] eventData_;
		public GuideBookData[] guideBookData_;
		public InvestData[] investData_;
		public ItemData[] itemData_;
		public string[] manualTexts_;
		public string[] newsTexts_;
		public string[] newsTitles_;
		public int[] newsTypes_;
		public void NewGameData() { throw new NotImplementedException(); }
		public void SerializeData(OutputStream os) { throw new NotImplementedException(); }
		public void DeserializeData(InputStream @is) { throw new NotImplementedException(); }
	}
}
