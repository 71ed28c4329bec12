/*
 * Logs Headline under a startup blog label and ends the action with success at once.
 */
using NodeCanvas.Framework;
using UnityEngine.UI;
using UnityEngine;

public class ShowStartupDaily : ActionTask {
    public string Headline;

    protected override void OnExecute() {
        Debug.Log("Startup daily Blog: " + Headline);
        base.OnExecute();
        EndAction(true);
    }
}
