using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Action task that removes the named objective through the game manager.
/// </summary>
public class RemoveObjective : ActionTask
{
    public string objective;
    protected override void OnExecute()
    {
        GameManager.Instance.removeobjective(objective);
        base.OnExecute();
        EndAction(true);
    }
}
