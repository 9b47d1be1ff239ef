namespace data
{
	// customerZones.txt (id = row): age label
	public class CustomerZone
	{
		// per age row: {male zone, female zone}
		public static int[][] GENDER_SEPARATE_LIST = {
			new int[] { 0, 1 },
			new int[] { 2, 3 },
			new int[] { 4, 5 },
		};

		public int id_;
		public string age_;

		public CustomerZone(int id, string src)
		{
			id_ = id;
			age_ = new DataRow(src).S(0);
		}
	}
}
