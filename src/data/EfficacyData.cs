using java.io;
using kairo.unity.util;
namespace data
{
	// efficacies.txt (id = row): name, explain, state. The found state is kept in the system save.
	public class EfficacyData
	{
		public static int STATE_UNFINDED = 0;
		public static int STATE_FINDED = 1;

		// efficacy ranks a facility can reach
		public static int RANK_MAX = 3;

		int initState_;

		public string name_;
		public string explain_;
		public int state_;

		public EfficacyData(int id, string src)
		{
			DataRow r = new DataRow(src);
			name_ = r.S(0);
			explain_ = r.S(1);
			initState_ = r.I(2);
			NewGame();
		}

		public void NewGame()
		{
			state_ = initState_;
		}

		public void Serialize(OutputStream s)
		{
			StreamUtil.WriteByte(s, (byte)state_);
		}

		public void Deserialize(InputStream s)
		{
			state_ = StreamUtil.ReadByte(s);
		}
	}
}
