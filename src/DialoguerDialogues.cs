/// <summary>
/// Numbered dialogue identifiers; the values jump from 0 to 2, so 1 names no dialogue.
/// </summary>
public enum DialoguerDialogues
{
    My_First_Dialogue	= 0,
	My_Second_Dialogue	= 2,
	Temp	= 3,
}
