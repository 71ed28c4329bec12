/*
 * Writes a fixed voting-time message to the log, then ends the action with success straight away.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;
using SmartLocalization;
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class ShowVotingTime : ActionTask
{
    protected override void OnExecute()
    {
        Debug.Log("Show Voting Time");
        base.OnExecute();
        EndAction(true);
    }
}
