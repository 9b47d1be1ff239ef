namespace java.io
{
	public class ByteArrayOutputStream : OutputStream
	{
		public byte[] ToByteArray() { throw new System.NotImplementedException(); }
	}
}
