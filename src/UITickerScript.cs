/*
 * Scrolls tweets leftward as a news ticker, using a fixed pool of Text transforms (twittransform)
 * with one active flag per slot. The addTweet overloads queue TweetNodes, either given directly or
 * drawn at random from DataStore by category, and keep higher priorities at the front. Each frame
 * Update frees slots whose child chirupcollider reports exitscreen. It then pops the next queued
 * tweet once the last popped one reports enterscreen, or on the first frame, adding a random city
 * tweet if the queue is empty. Finally it moves every active slot left.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class UITickerScript : MonoBehaviour {
    public bool[] active;
    public Transform[] twittransform;
    public float speed;
    public List<TweetNode> TweetList = new List<TweetNode>();
    public Transform startingposition;
    bool init = true;
    public int lastpopindex;

    void Awake()
    {

        // twittransform must already be set in the Inspector here, because active is sized from
        // it.
        active = new bool[twittransform.Length];
        for(int i=0;i<active.Length;i++)
        {
            active[i] = false;
        }
    }

    void Start () {
    }

    public void addTweet(string name = "", string twit = "", int priority = 0)
    {
        TweetList.Add(new TweetNode(TagConverter.TagConvert(name), TagConverter.TagConvert(twit), priority));
        // The queue is re-sorted only for a positive priority. OrderByDescending is stable, so
        // equal priorities keep their arrival order, and a priority-0 tweet just goes to the end.
        if(priority>0)
            TweetList = TweetList.OrderByDescending(x => x.Priority).ToList();
    }

    public void addTweet(twitkategoty tweetype, int count = 1, int priority = 0, string name = "Anon")
    {
        // Caps count at the number of tweets in the category, so the distinct-pick loop below can
        // finish.
        if(DataStore.Instance.TweetList[tweetype].Length<count)
        {
            count = DataStore.Instance.TweetList[tweetype].Length;
        }
        List<int> templist = new List<int>();
        // i advances only on an index not drawn before, so count 3 from 5 tweets queues 3
        // different tweets.
        for (int i = 0;i<count;)
        {
            int temp = Random.Range(0, DataStore.Instance.TweetList[tweetype].Length);
            if(!templist.Contains(temp))
            {
                templist.Add(temp);
                i++;
                addTweet(name, DataStore.Instance.TweetList[tweetype][temp], priority);
            }
        }
    }

    void movechild()
    {
        for (int i = 0; i < twittransform.Length; i++)
            if (active[i])
                twittransform[i].Translate(-speed * Time.deltaTime, 0, 0);
    }

    void poptweet()
    {
        if (TweetList.Count > 0)
        {
            // With no free slot, getdeactivechildindex logs a warning and returns 0, so slot 0 is
            // reused.
            int temp = getdeactivechildindex();
            lastpopindex = temp;
            twittransform[temp].GetComponent<Text>().text = "<color=#f73739> @" + TweetList[0].Name + "</color> " + '"' + TweetList[0].Tweet + '"';
            twittransform[temp].GetComponent<Text>().text += "";
            // Both collider flags are cleared so state left over from the slot's previous run
            // cannot free it or trigger the next pop at once.
            twittransform[temp].GetChild(0).GetComponent<chirupcollider>().exitscreen = false;
            twittransform[temp].GetChild(0).GetComponent<chirupcollider>().enterscreen = false;
            twittransform[temp].gameObject.SetActive(true);
            // Forces a canvas update so the RectTransform size read next reflects the new text.
            Canvas.ForceUpdateCanvases();
            // Puts x at the start point plus half the slot's width, so with a centred pivot the
            // text begins at startingposition.
            twittransform[temp].localPosition = new Vector3(startingposition.localPosition.x + twittransform[temp].GetComponent<RectTransform>().sizeDelta.x / 2, twittransform[temp].localPosition.y, twittransform[temp].localPosition.z);
            active[temp] = true;
            TweetList.RemoveAt(0);
        }

    }

    IEnumerator popcont(int temp)
    {
        yield return new WaitForSeconds(2);
        twittransform[temp].localPosition = new Vector3(startingposition.localPosition.x + twittransform[temp].GetComponent<RectTransform>().sizeDelta.x / 2, twittransform[temp].localPosition.y, twittransform[temp].localPosition.z);
        active[temp] = true;
        TweetList.RemoveAt(0);
    }

    bool noactivetweet()
    {
        foreach(bool slotactive in active)
        {
            if (slotactive)
                return false;
        }
        return true;
    }

    int getdeactivechildindex()
    {
        for(int i=0;i<twittransform.Length;i++)
        {
            if (!active[i])
                return i;
        }
        // Falls back to slot 0, the same slot poptweet then overwrites.
        Debug.LogWarning("no Active TweetTransform, please add child capacity");
        return 0;
    }

    void Update () {
        for (int i=0;i< twittransform.Length;i++)
        {
            if (twittransform[i].GetChild(0).GetComponent<chirupcollider>().exitscreen)
            {
                active[i] = false;
                // An exiting slot is pushed a further 1000 frames' worth of travel left, then
                // deactivated and marked free.
                twittransform[i].Translate(1000 * -speed * Time.deltaTime, 0, 0);
                twittransform[i].gameObject.SetActive(false);
            }
        }
        // The next tweet is popped only after the last popped slot reports enterscreen, so tweets
        // enter one after another. init covers the first frame, when nothing has entered yet.
        if (twittransform[lastpopindex].GetChild(0).GetComponent<chirupcollider>().enterscreen || init)
        {
            init = false;
            if(TweetList.Count<1)
                addTweet(twitkategoty.aboutcity, 1, 0,new RandomNameGenerator().CreateRandomName().Replace('"'.ToString(), string.Empty));
            poptweet();
        }
        movechild();
    }
}
