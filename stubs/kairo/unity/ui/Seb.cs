// Stand-in for the framework's sprite set: frames of blank sprites; drawing records one sprite line.
namespace kairo.unity.ui
{
	public class Seb
	{
		private readonly string name_;
		private readonly int index_;
		/// <summary>frames_[frame][sprite] = {?, image, sx, sy, w, h, dx, dy}.</summary>
		private readonly int[][][] frames_;
		private int cur_;

		public Seb(string name, int index, int[][][] frames)
		{
			name_ = name;
			index_ = index;
			frames_ = frames;
		}

		public void Frame() { cur_ = (cur_ + 1) % frames_.Length; }
		public int GetMaxFrame() { return frames_.Length; }
		public int[][] GetSprites(int frame) { return frames_[frame]; }
		public int[] GetSprite(int frame) { return frames_[frame][0]; }
		// A blank frame holds fewer sprites than real art: an index past them gives the frame's last sprite.
		public int[] GetSprite(int frame, int index)
		{
			int[][] s = frames_[frame];
			return s[System.Math.Min(index, s.Length - 1)];
		}

		public void DrawFrame(Graphics g, int x, int y, Image[] img, int frame) { g.DrawSprite(name_, index_, frame, x, y); }
		public void DrawFrame(Graphics g, int x, int y, Image[] img, int frame, int anchor) { DrawFrame(g, x, y, img, frame); }
		public void DrawFrame(Graphics g, float x, float y, Image[] img, int frame) { DrawFrame(g, (int)x, (int)y, img, frame); }
		public void DrawFrame(Graphics g, float x, float y, Image[] img, int frame, int anchor) { DrawFrame(g, (int)x, (int)y, img, frame); }
		public void Draw(Graphics g, int x, int y, Image[] img) { DrawFrame(g, x, y, img, cur_); }
		public void Draw(Graphics g, int x, int y, Image[] img, int anchor) { DrawFrame(g, x, y, img, cur_); }
		public void Draw(Graphics g, float x, float y, Image[] img, int anchor) { DrawFrame(g, (int)x, (int)y, img, cur_); }
	}
}
