/*
 * Logs one employee-happy line picked at random. OnInit fetches the localized text under
 * localizationkey once and turns it into _tweets with CleanStringsFromNewLineDelimeter, and every
 * execution reuses that array.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;
using SmartLocalization;
using UnityEngine;

public class TweetEmployeeHappy : ActionTask
{
    string[] _tweets;
    const string localizationkey = "EmployeeHappyTweet";
    protected override string OnInit()
    {
        _tweets = TagConverter.CleanStringsFromNewLineDelimeter(LanguageManager.Instance.GetTextValue(localizationkey));
        return base.OnInit();
    }
    protected override void OnExecute()
    {
        Debug.Log("Tweets : " + _tweets[UnityEngine.Random.Range(0, _tweets.Length)]);
        EndAction(true);
        base.OnExecute();
    }
}
