/*
 * Queues short tweets and shows them one at a time in an animated bubble. addTweet converts tags,
 * adds the tweet, re-sorts by priority when a positive priority arrives and starts the display
 * loop if it is idle; the other overload picks distinct random tweets of one category from
 * DataStore. tweetproccess waits two seconds, triggers the animator, shows the next tweet and
 * starts tweethide. tweethide, after chirupdelay, triggers the animator again, then either shows
 * the next tweet or marks the loop idle; gohide does that step at once. tweetstarted keeps
 * addTweet from starting a second loop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UIChirup : MonoBehaviour {

    private Transform TweetTransform;
    private Animator anim;
    private bool tweetstarted;
    /// <summary>
    /// Set when a tweet is shown and cleared by gohide; tweethide acts only while it is still set.
    /// </summary>
    private bool hide;
    private Coroutine hiding;
    public List<TweetNode> TweetList = new List<TweetNode>();


	// Use this for initialization
	void Awake () {
        TweetTransform = transform.FindChild("Image");
        anim = TweetTransform.GetComponent<Animator>();
    }

    void Start()
    {
    }

    public TweetNode getweet()
    {
        // An empty queue yields a blank tweet with priority 0, not null.
        TweetNode temp = new TweetNode(string.Empty,string.Empty,0);
        if (TweetList.Count > 0)
        {
            temp = TweetList[0];
            TweetList.RemoveAt(0);
            return temp;
        }
        return temp;
    }

    public void emptytext()
    {
        TweetTransform.FindChild("Text").GetComponent<Text>().text = string.Empty;
    }

    public void addTweet(string name = "",string twit ="",int priority = 0)
    {
        TweetList.Add(new TweetNode(TagConverter.TagConvert(name),TagConverter.TagConvert(twit),priority));
        if (priority > 0)
        {
            // OrderByDescending is a stable sort, so equal priorities keep their arrival order; a
            // priority-0 tweet triggers no re-sort and simply goes to the end.
            TweetList = TweetList.OrderByDescending(x => x.Priority).ToList();
        }
        if (!tweetstarted)
        {
            tweetstarted = true;
            StartCoroutine(tweetproccess());
        }
    }

    public void addTweet(twitkategoty tweetype,int count=1,int priority = 0,string name="Anon")
    {
        // Caps count at the number of tweets in the category so that the distinct-pick loop can
        // finish; asking for 5 out of 3 picks all 3.
        if (DataStore.Instance.TweetList[tweetype].Length < count)
        {
            count = DataStore.Instance.TweetList[tweetype].Length;
        }
        List<int> tempforcheck = new List<int>();
        // i advances only on an index not drawn before, so the loop retries until count distinct
        // tweets are queued.
        for (int i = 0; i < count; )
        {
            int tweetno = UnityEngine.Random.Range(0, DataStore.Instance.TweetList[tweetype].Length);
            if (!tempforcheck.Contains(tweetno))
            {
                tempforcheck.Add(tweetno);
                i++;
                addTweet(name, DataStore.Instance.TweetList[tweetype][tweetno], priority);
            }
        }
    }

    private IEnumerator tweetproccess()
    {
        yield return new WaitForSeconds(2);
        anim.SetTrigger("Click");
        TweetNode temp = getweet();
        // The name is bolded with rich-text tags in front of the tweet body.
        TweetTransform.FindChild("Text").GetComponent<Text>().text = "<b>" + temp.Name + "</b> " + temp.Tweet;
        hide = true;
        hiding = StartCoroutine(tweethide());
    }

    /// <summary>
    /// Manual hide; the pending tweethide is stopped, so a tweet is never hidden twice and the
    /// next tweet keeps its full chirupdelay.
    /// </summary>
    public void gohide()
    {
        anim.SetTrigger("Click");
        if (hiding != null)
        {
            StopCoroutine(hiding);
        }
        if (TweetList.Count > 0)
        {
            StartCoroutine(tweetproccess());
        }
        else
        {
            tweetstarted = false;
        }
        // Cleared after the next tweetproccess is started; that coroutine sets it again only after
        // its two-second wait.
        hide = false;
    }

    private IEnumerator tweethide()
    {
        yield return new WaitForSeconds(GameProperties.Instance.chirupdelay);
        if(hide)
        { 
            anim.SetTrigger("Click");
            if (TweetList.Count > 0)
            {
                StartCoroutine(tweetproccess());
            }
            else
            {
                tweetstarted = false;
            }
        }
    }

    // Update is called once per frame
    void Update () {
    }
}
