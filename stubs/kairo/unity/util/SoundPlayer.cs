// Stand-in for the framework's sound player: no device, it keeps which clip plays and the volumes.
using kairo.unity.ui;
namespace kairo.unity.util
{
	public class SoundPlayer
	{
		private static SoundPlayer instance_ = new SoundPlayer();
		/// <summary>The clip playing now (null when none); set by SoundClip.Play/Stop.</summary>
		public SoundClip playing_;
		/// <summary>Volume per sound type (0 = music, 1 = effects).</summary>
		public int[] volumes_ = { 100, 100 };
		public SoundPlayer() { instance_ = this; }
		public static SoundPlayer GetInstance() { return instance_; }
		public void SetVolume(int type, int volume) { volumes_[type] = volume; }
	}
}
