/*
 * Logs actor and tweet after TagConverter.TagConvert, but passes the raw, unconverted strings and
 * the priority to addTweet, then ends with success.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;
using UnityEngine;

public class TweetCustom : ActionTask
{
    public string actor;
    public string tweet;
    public int priority;
    protected override void OnExecute()
    {
        Debug.Log("tweet:"+TagConverter.TagConvert(this.actor)+" \n"+TagConverter.TagConvert(this.tweet));
        GameManager.Instance.addTweet(this.actor, this.tweet, this.priority);
        base.OnExecute();
        EndAction(true);
    }
}
