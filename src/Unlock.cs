/*
 * Passes ui to unlockevent, then ends the action with success at once.
 */
using NodeCanvas.Framework;
using UnityEngine;
using gmstate = GameManager.gamestate;

public class Unlock : ActionTask
{
    public UIName ui;
    protected override void OnExecute()
    {
        GameManager.Instance.unlockevent(ui);
        base.OnExecute();
        EndAction(true);
    }
}
