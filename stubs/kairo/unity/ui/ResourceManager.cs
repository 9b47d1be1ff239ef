// Stand-in for the framework's resource manager: reads the placeholder resource records (blank images,
// sprite sets and silent sounds: lines `img n`, `seb frames [w h]`, `head dy`, `sound n`, in `[section]`s).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
namespace kairo.unity.ui
{
	public class ResourceManager
	{
		private static readonly ConditionalWeakTable<byte[], string> names_ = new ConditionalWeakTable<byte[], string>();
		private readonly string section_;
		public Image[] img;
		public Seb[] seb;
		public SoundClip[] sound;

		/// <summary>Reads the section named by the sprite argument, else by the image argument, else the default one.</summary>
		public ResourceManager(string imageFile, string sebFile, string c, string d, string e, string f, string g) { section_ = sebFile ?? imageFile; }

		/// <summary>Remembers which record a byte array was read from, so that drawn sprites can name it.</summary>
		public static void NameData(byte[] data, string name) { names_.AddOrUpdate(data, name); }

		public void Dispose() { }

		public void Load(string file, int mode)
		{
			Load(kairo.unity.io.Storage.Read(3, false, file), mode);
		}

		public void Load(byte[] data, int mode)
		{
			names_.TryGetValue(data, out string name);
			name = (name ?? "res") + (section_ != null ? "[" + section_ + "]" : "");
			List<Image> imgs = new List<Image>();
			List<int[][][]> sebs = new List<int[][][]>();
			List<SoundClip> sounds = new List<SoundClip>();
			string cur = null;
			bool found = section_ == null;
			foreach (string raw in Encoding.UTF8.GetString(data).Split('\n'))
			{
				string line = raw;
				int hash = line.IndexOf('#');
				if (hash >= 0)
					line = line.Substring(0, hash);
				line = line.Trim();
				if (line.Length == 0)
					continue;
				if (line.StartsWith("["))
				{
					cur = line.Substring(1, line.Length - 2);
					found |= cur == section_;
					continue;
				}
				if (cur != section_)
					continue;
				string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				int[] n = new int[w.Length - 1];
				for (int i = 1; i < w.Length; i++)
					n[i - 1] = int.Parse(w[i]);
				switch (w[0])
				{
				case "img":
					for (int i = 0; i < n[0]; i++)
						imgs.Add(new Image(name + "#" + imgs.Count, null));
					break;
				case "seb":
					int sw = n.Length > 2 ? n[1] : 16, sh = n.Length > 2 ? n[2] : 16;
					int[][][] frames = new int[n[0]][][];
					for (int i = 0; i < frames.Length; i++)
						frames[i] = new[] { new[] { 0, 1, 0, 0, sw, sh, -sw / 2, -sh } };
					sebs.Add(frames);
					break;
				case "head":
					int[][][] last = sebs[sebs.Count - 1];
					last[0] = new[] { last[0][0], new[] { 0, 0, 0, 0, 1, 1, 0, -n[0] } };
					break;
				case "sound":
					for (int i = 0; i < n[0]; i++)
						sounds.Add(new SoundClip(sounds.Count));
					break;
				default:
					throw new FormatException(name + ": unknown statement " + line);
				}
			}
			if (!found)
				throw new IOException(name + ": no section");
			img = imgs.ToArray();
			seb = new Seb[sebs.Count];
			for (int i = 0; i < seb.Length; i++)
				seb[i] = new Seb(name, i, sebs[i]);
			sound = sounds.ToArray();
		}

		public void DrawSeb(Graphics g, int x, int y, int seb) { this.seb[seb].Draw(g, x, y, img); }
		public void DrawSeb(Graphics g, float x, float y, int seb) { this.seb[seb].Draw(g, (int)x, (int)y, img); }
		public void DrawSeb(Graphics g, int x, int y, int seb, int frame) { this.seb[seb].DrawFrame(g, x, y, img, frame); }
	}
}
