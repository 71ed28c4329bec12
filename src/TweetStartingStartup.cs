/*
 * Logs one random startup tweet followed by NumberOfReply random replies, drawing from two
 * localized texts that OnInit splits into arrays once.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;
using SmartLocalization;
using UnityEngine;

public class TweetStartingStartup : ActionTask
{
    string[] _tweets;
    string[] _tweetsReply;
    public int NumberOfReply = 3;
    protected override string OnInit()
    {
        _tweets = TagConverter.CleanStringsFromNewLineDelimeter(LanguageManager.Instance.GetTextValue("TweetStartingStartup"));
        _tweetsReply = TagConverter.CleanStringsFromNewLineDelimeter(LanguageManager.Instance.GetTextValue("StartingStartupReplyTweet"));
        return base.OnInit();
    }
    protected override void OnExecute()
    {
        Debug.Log("Tweets : " + _tweets[UnityEngine.Random.Range(0, _tweets.Length)]);
        // Each reply is drawn independently, so replies can repeat; with NumberOfReply at 0 or
        // below, only the main tweet is logged.
        for (int i = 0;i< NumberOfReply; i++)
            Debug.Log("Tweets reply: " + _tweetsReply[UnityEngine.Random.Range(0, _tweetsReply.Length)]);
        base.OnExecute();
        EndAction(true);
    }
}
