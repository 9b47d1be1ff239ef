namespace data
{
	// One row of a data text file: fields split by tabs; int lists `1,2,3`; grids `1,2/3,4`;
	// scripts `op,arg;op,arg`. Missing trailing fields read as empty.
	class DataRow
	{
		string[] f_;

		public DataRow(string line)
		{
			f_ = line.Split('\t');
		}

		public string S(int i)
		{
			return i < f_.Length ? f_[i].Trim() : "";
		}

		public int I(int i, int def)
		{
			string s = S(i);
			return s.Length == 0 ? def : int.Parse(s);
		}

		public int I(int i)
		{
			return I(i, 0);
		}

		public int[] L(int i)
		{
			return Ints(S(i));
		}

		public int[][] G(int i)
		{
			return Split(S(i), '/');
		}

		public int[][] Script(int i)
		{
			return EventData.ParseScript(S(i));
		}

		// The list lengthened with zeros to at least n entries.
		public static int[] Pad(int[] a, int n)
		{
			System.Array.Resize(ref a, System.Math.Max(a.Length, n));
			return a;
		}

		public static int[] Ints(string s)
		{
			if (s.Trim().Length == 0)
				return new int[0];
			string[] p = s.Split(',');
			int[] r = new int[p.Length];
			for (int i = 0; i < p.Length; i++)
				r[i] = int.Parse(p[i].Trim());
			return r;
		}

		public static int[][] Split(string s, char sep)
		{
			System.Collections.Generic.List<int[]> r = new System.Collections.Generic.List<int[]>();
			foreach (string p in s.Split(sep))
			{
				if (p.Trim().Length > 0)
					r.Add(Ints(p));
			}
			return r.ToArray();
		}
	}
}
