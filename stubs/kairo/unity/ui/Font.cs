// Stand-in for the framework's Font: a fixed-width metric, size px per full-width char and size/2 per half-width char.
namespace kairo.unity.ui
{
	public class Font
	{
		public readonly int size_;
		public Font(int size) { size_ = size; }
		public static bool IsHalfWidth(char c) { return c < 0x100 || (c >= 0xff61 && c <= 0xff9f); }
		public int CharWidth(char c) { return IsHalfWidth(c) ? size_ / 2 : size_; }
		public int StringWidth(string s)
		{
			int w = 0;
			foreach (char c in s)
				w += CharWidth(c);
			return w;
		}
		public float StringWidthF(string s) { return StringWidth(s); }
	}
}
