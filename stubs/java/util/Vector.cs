// Stand-in for java.util.Vector: a growable list of objects.
using System.Collections.Generic;
namespace java.util
{
	/// <summary>
	/// Unlike Java's synchronized Vector, nothing locks, and a bad index or an empty list throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public class Vector
	{
		private readonly List<object> list_ = new List<object>();
		public void AddElement(object o) { list_.Add(o); }
		public object ElementAt(int i) { return list_[i]; }
		public object FirstElement() { return list_[0]; }
		public int IndexOf(object o) { return list_.IndexOf(o); }
		public void InsertElementAt(object o, int index) { list_.Insert(index, o); }
		public object LastElement() { return list_[list_.Count - 1]; }
		public void RemoveAllElements() { list_.Clear(); }
		public void RemoveElementAt(int index) { list_.RemoveAt(index); }
		public void SetElementAt(object o, int index) { list_[index] = o; }
		public int Size() { return list_.Count; }
	}
}
