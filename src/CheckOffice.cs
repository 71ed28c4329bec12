using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;


/// <summary>
/// Compares the company level with a slider value from 0 to 4.
/// </summary>
public class CheckOffice : ConditionTask
{
	[SliderField(0, 4)] public int officelevel;
	public CompareMethod checkType;

	// Called whenever the condition gets checked.
	// You can want to cache boolean to return here.
	protected override bool OnCheck() {

			
		return OperationTools.Compare(GameManager.GameInstance.CompanyProperties.companylevel, officelevel,checkType);

	}
}
