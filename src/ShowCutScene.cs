/*
 * Logs Cutscenetitle as the cutscene to show, then ends the action with success at once; nothing
 * else is done here.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class ShowCutScene : ActionTask
{
    public string Cutsceneid;
    public string Cutscenetitle;
    protected override void OnExecute()
    {
        Debug.Log("Show cutscene: " + Cutscenetitle);
        base.OnExecute();
        EndAction(true);
    }
}
