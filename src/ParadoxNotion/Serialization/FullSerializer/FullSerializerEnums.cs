/*
 * Kinds of serialized data value, and the rule for which members get serialized: opt-in, opt-out
 * or default.
 */
namespace ParadoxNotion.Serialization.FullSerializer
{
	public enum fsDataType
	{
		Array = 0,
		Object = 1,
		Double = 2,
		Int64 = 3,
		Boolean = 4,
		String = 5,
		Null = 6,
	}

	public enum fsMemberSerialization
	{
		OptIn = 0,
		OptOut = 1,
		Default = 2,
	}
}
