/// <summary>
/// Separates plain text phases (0) from branched text phases (1).
/// </summary>
public enum DialoguerTextPhaseType
{
    Text	= 0,
	BranchedText	= 1,
}
