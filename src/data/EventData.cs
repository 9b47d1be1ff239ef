namespace data
{
	public class EventData
	{
		// strtbl.txt, one entry a line; the script format refers to nothing in it.
		static string[] stringTable_ = new string[0];

		public int id_;
		public int[][] termsScript_;
		public int[][] script_;

		// id<TAB>terms<TAB>script
		public EventData(string src)
		{
			DataRow r = new DataRow(src);
			id_ = r.I(0);
			termsScript_ = r.Script(1);
			script_ = r.Script(2);
		}

		public static void LoadStringTable(string table)
		{
			stringTable_ = table.Split('\n');
		}

		// `op,arg,arg;op,arg` -> {{op,arg,arg},{op,arg}}; empty -> no commands.
		public static int[][] ParseScript(string src)
		{
			return DataRow.Split(src ?? "", ';');
		}
	}
}
