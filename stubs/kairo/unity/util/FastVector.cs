// Stand-in for the framework's FastVector (an unsynchronised Vector).
using System.Collections.Generic;
namespace kairo.unity.util
{
	public class FastVector
	{
		private readonly List<object> list_ = new List<object>();
		public void AddElement(object o) { list_.Add(o); }
		public object FirstElement() { return list_[0]; }
		public void InsertElementAt(object o, int index) { list_.Insert(index, o); }
		public object LastElement() { return list_[list_.Count - 1]; }
		public void RemoveAllElements() { list_.Clear(); }
		public void RemoveElementAt(int index) { list_.RemoveAt(index); }
		public int Size() { return list_.Count; }
	}
}
