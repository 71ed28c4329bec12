using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;

/// <summary>
/// Compares the response stored for event ev with ammount.
/// </summary>
public class Checklasteventchoice : ConditionTask
{

    public int ammount;
    public eventname ev;
    public CompareMethod checkType;

    // Called whenever the condition gets checked.
    // You can want to cache boolean to return here.
    protected override bool OnCheck()
    {
        return OperationTools.Compare(GameManager.Instance.getresponse(ev), ammount, checkType);

    }
}
