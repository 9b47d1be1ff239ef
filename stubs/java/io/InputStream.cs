// Stand-in for java.io.InputStream: Read() gives the next byte (0..255) or -1 at the end.
namespace java.io
{
	public class InputStream
	{
		public virtual int Read() { return -1; }
		public virtual void Close() { }
	}
}
