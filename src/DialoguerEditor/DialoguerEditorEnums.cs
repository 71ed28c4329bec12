/*
 * Enumerations for a dialogue editor: the kinds of phase a dialogue can hold, how a wait phase
 * measures its wait, and the scope, type, comparison and assignment operations for dialogue
 * variables.
 */
namespace DialoguerEditor
{
    /// <summary>
    /// Members are numbered 0 to 7 with no gaps, so each phase type maps to exactly one integer.
    /// </summary>
    public enum DialogueEditorPhaseTypes
    {
        TextPhase = 0,
        BranchedTextPhase = 1,
        WaitPhase = 2,
        SetVariablePhase = 3,
        ConditionalPhase = 4,
        SendMessagePhase = 5,
        EndPhase = 6,
        EmptyPhase = 7,
    }

    public enum DialogueEditorWaitTypes
    {
        Seconds = 0,
        Frames = 1,
        Continue = 2,
    }

    public enum VariableEditorGetEquation
    {
        Equals = 0,
        NotEquals = 1,
        GreaterThan = 2,
        LessThan = 3,
        EqualOrGreaterThan = 4,
        EqualOrLessThan = 5,
    }

    public enum VariableEditorScopes
    {
        Global = 0,
        Local = 1,
    }

    public enum VariableEditorSetEquation
    {
        Equals = 0,
        Add = 1,
        Subtract = 2,
        Multiply = 3,
        Divide = 4,
        Toggle = 5,
    }

    public enum VariableEditorTypes
    {
        Boolean = 0,
        Float = 1,
        String = 2,
    }
}
