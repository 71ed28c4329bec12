/*
 * Shows queued messages one at a time: each slides in from off-screen, stays for waittime seconds,
 * slides out, and the next follows. With permanent set, the panel instead shows a live count of
 * days left to pay the debt and never hides or dequeues itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class UILog : MonoBehaviour {

    public float waittime;
    public bool permanent;
    List<string> Log = new List<string>();
    void Start () {
	
	}

    public void Addlog(string a = ""){
        Log.Add(a);
        // Count is 1 only if the queue was empty; otherwise a cycle is running and end will reach
        // this message.
        if(Log.Count <= 1){
            begin();
        }
    }

    public void begin(){
        if (!permanent)
        {
            transform.GetChild(0).FindChild("Text").GetComponent<Text>().text = Log[0];
        }
        transform.localPosition = new Vector3(-1676,transform.localPosition.y,transform.localPosition.z);
        Appear();
    }
    void checkqueue()
    {
        if (Log.Count > 0)
        {
            begin();
        }
    }

    void Appear()
    {
        GameManager.Instance.playsongs(soundtype.message);
        transform.DOLocalMoveX(-259, 0.5f).OnComplete(Wait);
    }

    public void Wait(){
        if (!permanent)
        {
            StartCoroutine(wait());
        }
    }

    IEnumerator wait(){
        yield return new WaitForSeconds(waittime);
        Hide();
    }

    public void Hide(){
        transform.DOLocalMoveX(-1676, 0.5f).OnComplete(end);
    }

    void end(){
        if (!permanent)
        {
            // A message leaves the queue only after it has slid out.
            Log.RemoveAt(0);
            checkqueue();
        }
    }

    void Update()
    {
        if (permanent)
        {
            transform.GetChild(0).FindChild("Text").GetComponent<Text>().text = "You Have " + (GameProperties.Instance.gameoverdelay - GameManager.GameInstance.Gameovercount) +" Days to pay your debt";
        }    
    }
}
