/*
 * Writes a fixed exhibition message to the log and ends with success.
 */
using NodeCanvas.Framework;
using gmstate = GameManager.gamestate;
using UnityEngine;

public class ShowExhibition : ActionTask {
    protected override void OnExecute() {
        Debug.Log("Show Exhibition");
        base.OnExecute();
        EndAction(true);
    }
}
