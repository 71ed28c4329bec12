/*
 * Shows a queue of signed numbers on a Text, one popup at a time. Each value fades in with a sign
 * and colour, scales up and back, then floats up 30 units while fading out. addanimation queues a
 * value and starts the sequence only when the queue was empty. done drops the finished value and
 * starts the next, and BeginAnimation hides the object once the queue is empty. Durations are
 * scaled by GameProperties.daypersecond and run on unscaled time; with iscash set, the value is
 * also tweened into GameManager.cashtemp.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class NumberAnimation : MonoBehaviour {

    public float delay = 0.5f;
    private Vector3 initpos;
    /// <summary>
    /// The head of the list is the value on screen; it is removed only in done, so Count == 1 right
    /// after Add means nothing was running.
    /// </summary>
    private List<double> animationqueue = new List<double>();
    /// <summary>
    /// Stops a second sequence from starting while one is still running.
    /// </summary>
    private bool doneanimation = true;
    public Color IncreaseColor, DecreaseColor;
    public bool iscash = false;

    private double cash;

    // Use this for initialization
    void Awake()
    {
        initpos = transform.localPosition;
    }

    void Start() {
	 
	}

    public void addanimation(float a)
    {
        animationqueue.Add((double)a);
        if (animationqueue.Count == 1)
        {
            BeginAnimation();
        }
    }

    public void addanimation(double a)
    {
        animationqueue.Add(a);
        if (animationqueue.Count == 1)
        {
            BeginAnimation();
        }
    }

  
    private void BeginAnimation()
    {
        if (animationqueue.Count > 0 && doneanimation)
        {
            doneanimation = false;
            transform.gameObject.SetActive(true);
            if (animationqueue[0] < 0)
            {
                transform.GetComponent<Text>().color = DecreaseColor;
                transform.GetComponent<Text>().text = string.Empty;
            }
            else {
                transform.GetComponent<Text>().color = IncreaseColor;
                transform.GetComponent<Text>().text = "+";
            }
            // Negative values carry their own minus sign from Math.Round, so only positive ones
            // get "+": 12.6 shows "+13" and -4.2 shows "-4".
            transform.GetComponent<Text>().text += Math.Round(animationqueue[0]);
            cash = animationqueue[0];
            transform.localPosition = initpos;
            // From() fades the text in from alpha 0 to its current alpha; with delay 0.5 and
            // daypersecond 2 this takes 0.5 s.
            transform.GetComponent<Text>().DOFade(0, delay / 2f * GameProperties.Instance.daypersecond).SetUpdate(true).From().OnComplete(Scaleup);
        }
        else
        {
            transform.gameObject.SetActive(false);
        }
    }

    public void Scaleup()
    {
        // Each half of the scale pulse takes delay / 10 × daypersecond, e.g. 0.1 s for delay 0.5
        // and daypersecond 2.
        transform.DOScale(1.2f, delay / 5f / 2f * GameProperties.Instance.daypersecond).SetUpdate(true).OnComplete(scaledown);
    }

    public void scaledown()
    {
        transform.DOScale(1f, delay / 5f / 2f * GameProperties.Instance.daypersecond).SetUpdate(true).OnComplete(fadeout);
    }

    public void fadeout()
    {
        if (iscash)
        {
			// Counts cashtemp up by the shown amount from its value when the tween starts, over a
			// quarter of delay × daypersecond.
			DOTween.To(()=> GameManager.Instance.cashtemp, x=> GameManager.Instance.cashtemp = x, GameManager.Instance.cashtemp+cash, delay/2f/2f * GameProperties.Instance.daypersecond).SetUpdate(true);
		}
        // The float-up and the fade run together; only the fade's completion moves the queue on.
        transform.DOMoveY( transform.position.y + 30, delay / 2f * GameProperties.Instance.daypersecond).SetUpdate(true);
        transform.GetComponent<Text>().DOFade(0, delay / 2f * GameProperties.Instance.daypersecond).SetUpdate(true).OnComplete(done);
    }

    private void done()
    {
        // Dequeues after the fade ends; BeginAnimation then shows the next value or hides the
        // object.
        animationqueue.RemoveAt(0);
        doneanimation = true;
        BeginAnimation();
    }

    // Update is called once per frame
    void Update () {
      
	}
}
