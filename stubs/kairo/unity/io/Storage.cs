// Stand-in for the framework's bundled-file storage: area 3 is the program's res/ folder.
using System;
using System.IO;
using kairo.unity.ui;
namespace kairo.unity.io
{
	public class Storage
	{
		public static byte[] Read(int area, bool a, string name)
		{
			byte[] data = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "res", name));
			ResourceManager.NameData(data, name);
			return data;
		}
	}
}
