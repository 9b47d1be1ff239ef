/*
 * Holds a category row's id and flag bits, parsed from a tab-separated line; Check is true if any
 * given bit is set.
 */
namespace data
{
	// category.txt: id, name, flags
	public class CategoryData
	{
		public static int ID_ITEM = 0;
		public static int ID_BUILD = 1;

		public static int FLAG_SALE = 1;

		int flag_;

		public int id_;

		public CategoryData(int id, string src)
		{
			DataRow r = new DataRow(src);
			id_ = r.I(0);
			flag_ = r.I(2);
		}

		public bool Check(int flag)
		{
			return (flag_ & flag) != 0;
		}
	}
}
