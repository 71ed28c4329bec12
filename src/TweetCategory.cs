/*
 * Forwards Category, actor, count and priority unchanged to addTweet, then ends the action with
 * success in the same call.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;
using UnityEngine;

public class TweetCategory : ActionTask
{
    public twitkategoty Category;
    public string actor;
    public int count;
    public int priority;
    protected override void OnExecute()
    {
        GameManager.Instance.addTweet(Category, actor, count,priority);
        base.OnExecute();
        EndAction(true);
    }
}
