/*
 * Passes gameovertype to showgameover, then ends the action with success in the same call.
 */
using NodeCanvas.Framework;
using gmstate = GameManager.gamestate;
using UnityEngine;

public class ShowGameOver : ActionTask
{
    public int gameovertype;
    protected override void OnExecute()
    {
        GameManager.Instance.showgameover(gameovertype);
        base.OnExecute();
        EndAction(true);
    }
}
