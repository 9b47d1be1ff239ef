// Stand-in for the framework's sound clip: silent; Play/Stop tell the SoundPlayer which clip plays.
using kairo.unity.util;
namespace kairo.unity.ui
{
	public class SoundClip
	{
		public readonly int index_;
		public int loop_, type_;
		public SoundClip(int index) { index_ = index; }
		public void SetLoop(int loop) { loop_ = loop; }
		public void SetSoundType(int type) { type_ = type; }
		public void Play() { SoundPlayer.GetInstance().playing_ = this; }
		public void Stop()
		{
			SoundPlayer p = SoundPlayer.GetInstance();
			if (p.playing_ == this)
				p.playing_ = null;
		}
	}
}
