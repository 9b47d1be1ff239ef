// Stand-in for java.io.OutputStream: Write(b) writes the low byte of b.
namespace java.io
{
	public class OutputStream
	{
		public virtual void Write(int b) { }
	}
}
