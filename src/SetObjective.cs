/*
 * Calls setobjective with no arguments and then ends the action with success immediately.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SetObjective : ActionTask {
    protected override void OnExecute() {
        GameManager.Instance.setobjective();
        base.OnExecute();
        EndAction(true);
    }
}
