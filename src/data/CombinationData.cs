/*
 * Holds one combination row: the facilities, the neighbouring facilities, its range and its effect
 * script. It also keeps a found state, which NewGame resets to the file's value and Serialize and
 * Deserialize store as two bytes. GetFacilityName joins the facilities' model names.
 */
using java.io;
using kairo.unity.util;
using main;
namespace data
{
	// combinations.txt (id = row): facilities (alternatives), aroundFacilities, explain,
	// range (cells around the facility), effects (`code,value;...` as ItemData.useEffect_), state.
	// The found state is kept in the system save.
	public class CombinationData
	{
		public static int STATE_UNFINDED = 0;
		public static int STATE_FINDED = 1;

		/// <summary>
		/// The file's starting state, kept so that NewGame can restore it.
		/// </summary>
		int initState_;

		public int id_;
		public int[] facilities_;
		public int[] aroundFacility_;
		public string explain_;
		public int range_;
		public int[][] effect_;
		public int state_;
		public bool new_;

		public CombinationData(int id, string src)
		{
			id_ = id;
			DataRow r = new DataRow(src);
			facilities_ = r.L(0);
			aroundFacility_ = r.L(1);
			explain_ = r.S(2);
			// A blank range defaults to 1 cell.
			range_ = r.I(3, 1);
			effect_ = r.Script(4);
			initState_ = r.I(5);
			NewGame();
		}

		public void NewGame()
		{
			state_ = initState_;
			new_ = false;
		}

		public string GetFacilityName()
		{
			ChipModel[] models = AppData.GetInstance().chipModels_;
			string s = "";
			for (int i = 0; i < facilities_.Length; i++)
			{
				// A name already contained in the result is skipped, so alternatives that share a
				// name show once; the check is a substring match.
				string name = models[facilities_[i]].name_;
				if (!s.Contains(name))
					s += (s.Length > 0 ? "・" : "") + name;
			}
			return s;
		}

		public string GetEffectRange()
		{
			return "周囲" + range_ + "マス";
		}

		public void Serialize(OutputStream s)
		{
			// Stored as single bytes, state then new flag; Deserialize must read them in the same
			// order.
			StreamUtil.WriteByte(s, (byte)state_);
			StreamUtil.WriteByte(s, (byte)(new_ ? 1 : 0));
		}

		public void Deserialize(InputStream s)
		{
			state_ = StreamUtil.ReadByte(s);
			new_ = StreamUtil.ReadByte(s) != 0;
		}
	}
}
