/*
 * Enums of the engine: message box styles and answers, the menu action kind and the dial's turn.
 */
namespace IxlaVel.Gaming.Engine
{
	public enum MessageBoxStyle
	{
		Ok,
		OkCancel,
		YesOkNo,
		YesNo
	}

	public enum MessageResult
	{
		Ok,
		Cancel,
		Yes,
		No
	}

	public enum MenuExecutation
	{
		SelectionTap
	}

	public enum RotaionDirection
	{
		Forward,
		Reverse
	}
}
