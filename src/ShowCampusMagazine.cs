/*
 * Only logs the headline with a campus news label, then ends the action successfully right away.
 */
using NodeCanvas.Framework;
using gmstate = GameManager.gamestate;
using UnityEngine;

public class ShowCampusMagazine : ActionTask {
    public string Headline;

    protected override void OnExecute() {
        Debug.Log("Campus News Headline : " + Headline);
        base.OnExecute();
        EndAction(true);
    }
}
