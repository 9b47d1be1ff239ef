// Stand-in for the framework's touch options: flags, values and margins of a touch component, built by chained calls.
using System.Collections.Generic;
namespace kairo.unity.surface
{
	public class TouchOption
	{
		public int flags;
		/// <summary>Values given to Create(int[]) (a scroll bar's rows, columns and value type).</summary>
		public int[] values;
		/// <summary>More values the component carries (ExtendValues).</summary>
		public List<int> extendValues = new List<int>();
		/// <summary>Extra touch area around the component: left, right, top, bottom.</summary>
		public int marginL, marginR, marginT, marginB;
		/// <summary>Set by Drag: the component follows a drag; dragRect is null or {x, y, w, h}, dragSteps the number of steps.</summary>
		public bool drag;
		public int[] dragRect;
		public int dragSteps;

		public static TouchOption Create() { return new TouchOption(); }
		public static TouchOption Create(int flags) { return new TouchOption { flags = flags }; }
		public static TouchOption Create(int[] values) { return new TouchOption { values = values }; }
		public static TouchOption Drag(int steps, int b) { return new TouchOption { drag = true, dragSteps = steps }; }
		public static TouchOption Drag(int x, int y, int w, int h, int steps, int b) { return new TouchOption { drag = true, dragRect = new[] { x, y, w, h }, dragSteps = steps }; }
		public TouchOption ExtendValues(int v)
		{
			extendValues.Add(v);
			return this;
		}
		public TouchOption Flag(int flag)
		{
			flags |= flag;
			return this;
		}
		public TouchOption Margin(int l, int r, int t, int b)
		{
			marginL = l;
			marginR = r;
			marginT = t;
			marginB = b;
			return this;
		}
	}
}
