// Stand-in for the framework's archive reader: a zip archive held in memory (System.IO.Compression).
using System.IO;
using System.IO.Compression;
using java.io;
namespace kairo.unity.io
{
	public class JarInflater
	{
		private ZipArchive zip_;
		public JarInflater(byte[] data) { zip_ = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read); }
		public void Close() { zip_.Dispose(); }
		/// <summary>The entry's bytes as a stream; throws when the archive has no such entry.</summary>
		public InputStream GetInputStream(string name)
		{
			ZipArchiveEntry e = zip_.GetEntry(name);
			if (e == null)
				throw new FileNotFoundException("no entry " + name);
			MemoryStream ms = new MemoryStream();
			using (Stream s = e.Open())
				s.CopyTo(ms);
			return new ByteArrayInputStream(ms.ToArray());
		}
	}
}
