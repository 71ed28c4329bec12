/*
 * Calls refreshcontract with initialcontract, which nothing in this class changes from true, then
 * ends with success.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;

public class RefreshContract : ActionTask {
    bool initialcontract = true;
    protected override void OnExecute() {
        GameManager.Instance.refreshcontract(initialcontract);
        base.OnExecute();
        EndAction(true);
    }
}
