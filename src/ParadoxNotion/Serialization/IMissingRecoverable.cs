/*
 * Holds a missing type's name and a saved recovery state as strings.
 */
namespace ParadoxNotion.Serialization
{
	public interface IMissingRecoverable
	{
		string missingType{get;set;}
		string recoveryState{get;set;}
	}
}
