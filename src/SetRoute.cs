/*
 * Ends at once with success; OnExecute does nothing else.
 */
using NodeCanvas.Framework;
using gmstate = GameManager.gamestate;
using UnityEngine;

public class SetRoute : ActionTask {
    public routetype route;
    protected override void OnExecute() {
        base.OnExecute();
        EndAction(true);
    }
}
