// Stand-in for java.io.ByteArrayOutputStream.
using System.IO;
namespace java.io
{
	public class ByteArrayOutputStream : OutputStream
	{
		private readonly MemoryStream ms_ = new MemoryStream();
		public override void Write(int b) { ms_.WriteByte((byte)b); }
		public byte[] ToByteArray() { return ms_.ToArray(); }
	}
}
