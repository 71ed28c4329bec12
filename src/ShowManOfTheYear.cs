/*
 * Logs Headline with a man-of-the-year magazine label and ends with success immediately, without
 * waiting for any input.
 */
using SmartLocalization;
using NodeCanvas.Framework;
using UnityEngine.UI;
using gmstate = GameManager.gamestate;
using UnityEngine;

public class ShowManOfTheYear : ActionTask
{
    public string Headline;
    protected override void OnExecute()
    {
        Debug.Log("Man Of The Year Magazine: " + Headline);
        base.OnExecute();
        EndAction(true);
    }
}
