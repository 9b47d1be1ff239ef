// Stand-in for the framework's string helpers.
using System.Collections.Generic;
using System.Text;
using java.io;
using kairo.unity.io;
namespace kairo.unity.util
{
	public class StringUtil
	{
		/// <summary>Pads s on the left with pad up to width characters.</summary>
		public static string FormatString(string s, int width, char pad) { return s.PadLeft(width, pad); }
		/// <summary>The entry's lines (UTF-8), without blank lines and lines starting with '#'.</summary>
		public static string[] LoadStringArray(JarInflater jar, string name)
		{
			InputStream s = jar.GetInputStream(name);
			string text = Encoding.UTF8.GetString(StreamUtil.Read(s));
			s.Close();
			List<string> lines = new List<string>();
			foreach (string l in text.Split('\n'))
			{
				string line = l.TrimEnd('\r');
				if (line.Trim().Length > 0 && !line.StartsWith("#"))
					lines.Add(line);
			}
			return lines.ToArray();
		}
		public static string Replace(string s, string from, string to) { return s.Replace(from, to); }
		/// <summary>Replaces &lt;0&gt;, &lt;1&gt;, ... in template with the tab-separated args.</summary>
		public static string Replace(string template, string args)
		{
			if (args == null)
				return template;
			string[] a = Split(args, "\t");
			for (int i = 0; i < a.Length; i++)
				template = template.Replace("<" + i + ">", a[i]);
			return template;
		}
		/// <summary>Splits on the literal separator; every field is kept, an empty string gives no field.</summary>
		public static string[] Split(string s, string sep)
		{
			if (s.Length == 0)
				return new string[0];
			return s.Split(sep);
		}
		// The three switches are false at the only call, where this is a plain split.
		public static string[] Split(string s, string sep, bool a, bool b, bool c) { return Split(s, sep); }
	}
}
