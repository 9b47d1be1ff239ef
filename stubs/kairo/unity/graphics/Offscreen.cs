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
		private int staticsX_, staticsY_;
		private float staticsScaleX_ = 1, staticsScaleY_ = 1;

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

		/// <summary>Where the static layer (recorded in its own coordinates) lies on the offscreen image.</summary>
		public void SetStaticsTransform(int x, int y, int z, float sx, float sy)
		{
			staticsX_ = x;
			staticsY_ = y;
			staticsScaleX_ = sx;
			staticsScaleY_ = sy;
		}

		/// <summary>Called when a Graphics draws this offscreen's image: the image's (sx, sy) lands at (dx, dy)
		/// scaled, clipped to the w x h destination.</summary>
		public void DrawInto(Graphics target, int dx, int dy, float scaleX, float scaleY, int sx, int sy, int w, int h)
		{
			layout_(out _, out _, out _, out _);
			Graphics g = new Graphics();
			if (render_(g, this))
				last_ = g;
			target.Append(statics_, dx + (staticsX_ - sx) * scaleX, dy + (staticsY_ - sy) * scaleY,
				scaleX * staticsScaleX_, scaleY * staticsScaleY_, dx, dy, w, h);
			if (last_ != null)
				target.Append(last_, dx - sx * scaleX, dy - sy * scaleY, scaleX, scaleY, dx, dy, w, h);
		}
	}
}
