// Stand-in for a helper that builds Java-style multi-dimensional (jagged) arrays.
using System;
namespace java.lang
{
	public class JTool
	{
		public static T MakeArray<T>(int[] dims) { return (T)(object)Make(typeof(T), dims, 0); }
		private static Array Make(Type t, int[] dims, int d)
		{
			Type e = t.GetElementType();
			Array a = Array.CreateInstance(e, dims[d]);
			if (d + 1 < dims.Length && e.IsArray)
				for (int i = 0; i < dims[d]; i++)
					a.SetValue(Make(e, dims, d + 1), i);
			return a;
		}
	}
}
