// Stand-in for the framework's Image: a blank image that only knows where it comes from.
namespace kairo.unity.ui
{
	public class Image
	{
		public enum Filter { NEAREST, LINEAR }
		public enum Format { ARGB, RGB565 }
		public static Format DEFAULT_FORMAT;
		public readonly string name_;
		/// <summary>Set when this is the image of an offscreen; drawing it renders the offscreen.</summary>
		public readonly graphics.Offscreen offscreen_;
		public Image(string name, graphics.Offscreen offscreen) { name_ = name; offscreen_ = offscreen; }
	}
}
