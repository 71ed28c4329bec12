// Stand-in for the ParadoxNotion runtime (OperationTools, EventData, the Design attributes): not the real library;
// only what src/ calls. The ParadoxNotion enums (CompareMethod ...) are the game's own files in src/.
using System;

namespace ParadoxNotion
{
	public class EventData { }

	public static class OperationTools
	{
		// EqualTo holds within floatingPoint; the other methods compare exactly. src/ calls it with ints, floats and a
		// double (company cash), with and without a tolerance: one form serves them all.
		public static bool Compare(double a, double b, CompareMethod cm, double floatingPoint = 0)
		{
			switch (cm)
			{
				case CompareMethod.EqualTo: return Math.Abs(a - b) <= floatingPoint;
				case CompareMethod.GreaterThan: return a > b;
				case CompareMethod.LessThan: return a < b;
				case CompareMethod.GreaterOrEqualTo: return a >= b;
				default: return a <= b;
			}
		}
	}
}

namespace ParadoxNotion.Design
{
	[AttributeUsage(AttributeTargets.Class)]
	public class CategoryAttribute : Attribute { public CategoryAttribute(string category) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class SliderFieldAttribute : Attribute { public SliderFieldAttribute(float left, float right) { } }
}
