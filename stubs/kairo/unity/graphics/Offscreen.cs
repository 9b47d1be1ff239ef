// Stand-in for the framework's offscreen image: drawing its Image runs the layout, then the render callback
// into a recording Graphics (RenderStatics, asked during render, records the static layer, kept until asked
// again); both recordings join the frame that draws the image.
using kairo.unity.ui;
namespace kairo.unity.graphics
{
	public class Offscreen
	{
		public delegate void LayoutCallback(out int width, out int height, out Image.Format format, out Image.Filter filter);
		public delegate bool RenderCallback(Graphics g, Offscreen offscreen);
		private readonly RenderCallback render_, renderStatics_;
		private readonly LayoutCallback layout_;
		private readonly Image image_;
		private Graphics statics_ = new Graphics(), last_;

		private Offscreen(RenderCallback render, RenderCallback renderStatics, LayoutCallback layout)
		{
			render_ = render;
			renderStatics_ = renderStatics;
			layout_ = layout;
			image_ = new Image("offscreen", this);
		}

		public static Offscreen CreateOffscreen(RenderCallback render, RenderCallback renderStatics, LayoutCallback layout, int flags) { return new Offscreen(render, renderStatics, layout); }
		public static void SetLowDepthScaling(float v) { }

		public Image Image { get { return image_; } }
		/// <summary>True until the render callback has drawn a picture.</summary>
		public bool IsEmpty { get { return last_ == null; } }

		public void Dispose() { last_ = null; }

		public void RenderStatics()
		{
			Graphics g = new Graphics();
			renderStatics_(g, this);
			statics_ = g;
		}

		public void SetStaticsTransform(int x, int y, int z, float sx, float sy) { }

		/// <summary>Called when a Graphics draws this offscreen's image.</summary>
		public void DrawInto(Graphics target)
		{
			layout_(out _, out _, out _, out _);
			Graphics g = new Graphics();
			if (render_(g, this))
				last_ = g;
			target.Append(statics_);
			if (last_ != null)
				target.Append(last_);
		}
	}
}
