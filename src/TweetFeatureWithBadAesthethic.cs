/*
 * Logs a random line from the localized BadAesthethicInFeature text, which OnInit caches as
 * _tweets.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;
using SmartLocalization;
using UnityEngine;

public class TweetFeatureWithBadAesthethic : ActionTask
{
    string[] _tweets;
    const string localizationkey = "BadAesthethicInFeature";
    protected override string OnInit()
    {
        _tweets = TagConverter.CleanStringsFromNewLineDelimeter(LanguageManager.Instance.GetTextValue(localizationkey));
        return base.OnInit();
    }
    protected override void OnExecute()
    {
        // The index runs from 0 to Length minus 1, so _tweets needs at least one entry or the
        // lookup fails.
        Debug.Log("Tweets : " + _tweets[UnityEngine.Random.Range(0, _tweets.Length)]);
        EndAction(true);
        base.OnExecute();
    }
}
