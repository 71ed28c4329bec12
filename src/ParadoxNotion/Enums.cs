/*
 * Shared option enumerations: mouse buttons, collision and trigger event kinds, click and hover
 * events, key press types, play directions, a two-value status, comparison operators and
 * arithmetic operations.
 */
namespace ParadoxNotion
{
	public enum ButtonKeys
	{
		Left = 0,
		Right = 1,
		Middle = 2,
	}

	public enum CollisionTypes
	{
		CollisionEnter = 0,
		CollisionExit = 1,
		CollisionStay = 2,
	}

	public enum CompactStatus
	{
		Failure = 0,
		Success = 1,
	}

	/// <summary>
	/// GreaterOrEqualTo and LessOrEqualTo include equality; the numbers run 0 to 4.
	/// </summary>
	public enum CompareMethod
	{
		EqualTo = 0,
		GreaterThan = 1,
		LessThan = 2,
		GreaterOrEqualTo = 3,
		LessOrEqualTo = 4,
	}

	public enum MouseClickEvent
	{
		MouseDown = 0,
		MouseUp = 1,
	}

	public enum MouseInteractionTypes
	{
		MouseEnter = 0,
		MouseExit = 1,
		MouseOver = 2,
	}

	public enum OperationMethod
	{
		Set = 0,
		Add = 1,
		Subtract = 2,
		Multiply = 3,
		Divide = 4,
	}

	public enum PlayDirections
	{
		Forward = 0,
		Backward = 1,
		Toggle = 2,
	}

	public enum PressTypes
	{
		Down = 0,
		Up = 1,
		Pressed = 2,
	}

	public enum TriggerTypes
	{
		TriggerEnter = 0,
		TriggerExit = 1,
		TriggerStay = 2,
	}
}
