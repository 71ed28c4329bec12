/*
 * Logs Headline under a national newspaper label, then ends the action with success; no other game
 * state is touched here.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;
using UnityEngine;
using gmstate = GameManager.gamestate;
using UnityEngine.UI;

public class ShowNationalNewspaper : ActionTask
{
    public string Headline;
    protected override void OnExecute()
    {
        Debug.Log("National Newspaper: " + Headline);
        base.OnExecute();
        EndAction(true);
    }
}
