/*
 * Plays an end-of-demo summary screen. When the object is enabled, the row labels placed in the
 * scene are captured and blanked. One coroutine then types each row's label and then its value,
 * one row after another. Values come from GameManager.GameInstance (feature and contract counts,
 * highest and lowest scores, vacation and training counts) and from GameManager.Instance (market
 * share and a shortened total). Each typing step runs in a second coroutine, and the main sequence
 * polls the shared animdone flag to know when to move on. After the last value, the save is reset
 * and the title is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class UIEndDemo : MonoBehaviour
{

    /// <summary>
    /// Parent of the summary rows, of which at least nine are read. Each child is a Text holding
    /// the row label, and that child's own first child is the Text for the value.
    /// </summary>
    public Transform info;
    /// <summary>
    /// Holds the final line: child 0 is its label and child 1 its value.
    /// </summary>
    public Transform info2;
    /// <summary>
    /// Hidden while the summary types and shown once it has finished.
    /// </summary>
    public Transform title;

    /// <summary>
    /// Label text captured from the scene: one slot per info row, plus a last slot for the info2
    /// label. Step 9 reads slot 9, which is that last slot when info has exactly nine rows.
    /// </summary>
    string[] text;
    /// <summary>
    /// Set false when textanim starts and true when it ends. demoanimation polls it, so only one
    /// typing coroutine may run at a time.
    /// </summary>
    bool animdone;
    /// <summary>
    /// Number of characters shown so far by textanim; a new typing run resets it to zero.
    /// </summary>
    int textindex;

    /// <summary>
    /// main runs the whole sequence; sub is the typing step in progress.
    /// </summary>
    Coroutine main;
    Coroutine sub;

    /// <summary>
    /// Row being typed; it indexes both info's children and text.
    /// </summary>
    int counter;

    /// <summary>
    /// Pause between a row's label and its value.
    /// </summary>
    float delay1 = 0.5f;
    /// <summary>
    /// Longer pause, used after the market share row and after the final value.
    /// </summary>
    float delay2 = 1f;
    /// <summary>
    /// Pause before moving on to the next row.
    /// </summary>
    float delay3 = 0.7f;

    private void init()
    {
        // The array is only built on the first enable, so labels captured then survive later
        // clears. A later enable would otherwise read back the already blanked labels.
        text = text ?? new string[info.childCount + 1];

        for (int i = 0; i < info.childCount; i++)
        {
            // The labels set in the scene are kept, on the first init only, so they can be typed back
            // later. Both the label and its value are cleared so every row starts blank.
            text[i] = text[i] ?? info.GetChild(i).GetComponent<Text>().text;
            info.GetChild(i).GetComponent<Text>().text = string.Empty;

            info.GetChild(i).GetChild(0).GetComponent<Text>().text = string.Empty;
        }

        // The last slot keeps the info2 label the same way.
        text[text.Length - 1] = text[text.Length - 1] ?? info2.GetChild(0).GetComponent<Text>().text;
        info2.GetChild(0).GetComponent<Text>().text = string.Empty;

        info2.GetChild(1).GetComponent<Text>().text = string.Empty;
    }

    IEnumerator demoanimation()
    {
        // counter restarts at row 0 on each run, and the title stays hidden until the end.
        counter = 0;
        title.gameObject.SetActive(false);

        //0
        if (sub != null)
            StopCoroutine(sub);

        // StartCoroutine runs textanim up to its first yield at once, so animdone is already false
        // when the wait loop below checks it.
        sub = StartCoroutine(textanim(info.GetChild(counter).GetComponent<Text>(), text[counter]));

        while (!animdone)
            yield return null;

        // Realtime waits keep the pacing even when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(delay1);

        if (sub != null)
            StopCoroutine(sub);

        // Row 0 value: the number of company features, turned into a string by concatenation.
        sub = StartCoroutine(textanim(info.GetChild(counter).GetChild(0).GetComponent<Text>(), GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count + string.Empty));

        while (!animdone)
            yield return null;

        counter += 1;

        yield return new WaitForSecondsRealtime(delay3);

        // 1
        if (sub != null)
            StopCoroutine(sub);

        sub = StartCoroutine(textanim(info.GetChild(counter).GetComponent<Text>(), text[counter]));

        while (!animdone)
            yield return null;

        yield return new WaitForSecondsRealtime(delay1);

        if (sub != null)
            StopCoroutine(sub);

        // Max throws on an empty sequence, so an empty feature list shows "0" instead. Otherwise
        // the top score is rounded to one decimal, e.g. 7.46 shows as 7.5.
        if (GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count > 0)
        {
            sub = StartCoroutine(textanim(info.GetChild(counter).GetChild(0).GetComponent<Text>(), Math.Round(GameManager.GameInstance.CompanyProperties.CompanyFeatures.Max(x => x.score), 1) + string.Empty));
        }
        else
        {
            sub = StartCoroutine(textanim(info.GetChild(counter).GetChild(0).GetComponent<Text>(), "0"));
        }


        while (!animdone)
            yield return null;

        counter += 1;

        yield return new WaitForSecondsRealtime(delay3);

        //2
        if (sub != null)
            StopCoroutine(sub);

        sub = StartCoroutine(textanim(info.GetChild(counter).GetComponent<Text>(), text[counter]));

        while (!animdone)
            yield return null;

        yield return new WaitForSecondsRealtime(delay1);

        if (sub != null)
            StopCoroutine(sub);

        // Same guard, here for the lowest feature score.
        if (GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count > 0)
        {
            sub = StartCoroutine(textanim(info.GetChild(counter).GetChild(0).GetComponent<Text>(), Math.Round(GameManager.GameInstance.CompanyProperties.CompanyFeatures.Min(x => x.score), 1) + string.Empty));
        }
        else
        {
            sub = StartCoroutine(textanim(info.GetChild(counter).GetChild(0).GetComponent<Text>(), "0"));
        }

        while (!animdone)
            yield return null;

        counter += 1;

        yield return new WaitForSecondsRealtime(delay3);

        //3
        if (sub != null)
            StopCoroutine(sub);

        sub = StartCoroutine(textanim(info.GetChild(counter).GetComponent<Text>(), text[counter]));

        while (!animdone)
            yield return null;

        yield return new WaitForSecondsRealtime(delay1);

        if (sub != null)
            StopCoroutine(sub);

        // Row 3 value: the number of company contracts.
        sub = StartCoroutine(textanim(info.GetChild(counter).GetChild(0).GetComponent<Text>(), GameManager.GameInstance.CompanyProperties.Companycontract.Count + string.Empty));

        while (!animdone)
            yield return null;

        counter += 1;

        yield return new WaitForSecondsRealtime(delay3);

        //4
        if (sub != null)
            StopCoroutine(sub);

        sub = StartCoroutine(textanim(info.GetChild(counter).GetComponent<Text>(), text[counter]));

        while (!animdone)
            yield return null;

        yield return new WaitForSecondsRealtime(delay1);

        if (sub != null)
            StopCoroutine(sub);

        // Highest contract score rounded to one decimal, or "0" when there are no contracts.
        if (GameManager.GameInstance.CompanyProperties.Companycontract.Count > 0)
        {
            sub = StartCoroutine(textanim(info.GetChild(counter).GetChild(0).GetComponent<Text>(), Math.Round(GameManager.GameInstance.CompanyProperties.Companycontract.Max(x => x.ContractScore), 1) + string.Empty));
        }
        else
        {
            sub = StartCoroutine(textanim(info.GetChild(counter).GetChild(0).GetComponent<Text>(), "0"));
        }

        while (!animdone)
            yield return null;

        counter += 1;

        yield return new WaitForSecondsRealtime(delay3);

        //5
        if (sub != null)
            StopCoroutine(sub);

        sub = StartCoroutine(textanim(info.GetChild(counter).GetComponent<Text>(), text[counter]));

        while (!animdone)
            yield return null;

        yield return new WaitForSecondsRealtime(delay1);

        if (sub != null)
            StopCoroutine(sub);

        // Lowest contract score, under the same rule.
        if (GameManager.GameInstance.CompanyProperties.Companycontract.Count > 0)
        {
            sub = StartCoroutine(textanim(info.GetChild(counter).GetChild(0).GetComponent<Text>(), Math.Round(GameManager.GameInstance.CompanyProperties.Companycontract.Min(x => x.ContractScore), 1) + string.Empty));
        }
        else
        {
            sub = StartCoroutine(textanim(info.GetChild(counter).GetChild(0).GetComponent<Text>(), "0"));
        }


        while (!animdone)
            yield return null;

        counter += 1;

        yield return new WaitForSecondsRealtime(delay3);

        //6
        if (sub != null)
            StopCoroutine(sub);

        sub = StartCoroutine(textanim(info.GetChild(counter).GetComponent<Text>(), text[counter]));

        while (!animdone)
            yield return null;

        yield return new WaitForSecondsRealtime(delay1);

        if (sub != null)
            StopCoroutine(sub);

        // Row 6 value: Vacationcount as stored; row 7 shows Trainingcount the same way.
        sub = StartCoroutine(textanim(info.GetChild(counter).GetChild(0).GetComponent<Text>(), GameManager.GameInstance.Vacationcount + string.Empty));

        while (!animdone)
            yield return null;

        counter += 1;

        yield return new WaitForSecondsRealtime(delay3);

        //7
        if (sub != null)
            StopCoroutine(sub);

        sub = StartCoroutine(textanim(info.GetChild(counter).GetComponent<Text>(), text[counter]));

        while (!animdone)
            yield return null;

        yield return new WaitForSecondsRealtime(delay1);

        if (sub != null)
            StopCoroutine(sub);

        sub = StartCoroutine(textanim(info.GetChild(counter).GetChild(0).GetComponent<Text>(), GameManager.GameInstance.Trainingcount + string.Empty));

        while (!animdone)
            yield return null;

        counter += 1;

        yield return new WaitForSecondsRealtime(delay3);

        //8
        if (sub != null)
            StopCoroutine(sub);

        sub = StartCoroutine(textanim(info.GetChild(counter).GetComponent<Text>(), text[counter]));

        while (!animdone)
            yield return null;

        yield return new WaitForSecondsRealtime(delay1);

        if (sub != null)
            StopCoroutine(sub);

        // Market share entry 0 is a fraction, shown as a whole percent rounded up: 0.123 becomes
        // 12.3 and then 13%.
        sub = StartCoroutine(textanim(info.GetChild(counter).GetChild(0).GetComponent<Text>(), Mathf.CeilToInt(GameManager.Instance.currentmarketshare[0] * 100) + "%"));

        while (!animdone)
            yield return null;

        // Unlike the earlier rows, this row waits delay2 before moving on.
        yield return new WaitForSecondsRealtime(delay2);

        counter += 1;

        //9

        if (sub != null)
            StopCoroutine(sub);

        // The final line goes to info2, not info; counter is 9 here.
        sub = StartCoroutine(textanim(info2.GetChild(0).GetComponent<Text>(), text[counter]));

        while (!animdone)
            yield return null;

        yield return new WaitForSecondsRealtime(delay1);

        if (sub != null)
            StopCoroutine(sub);

        // The value is GameManager.Instance.valuetemp passed through shortenNumber.
        sub = StartCoroutine(textanim(info2.GetChild(1).GetComponent<Text>(), GameManager.Instance.shortenNumber(GameManager.Instance.valuetemp) + string.Empty));

        while (!animdone)
            yield return null;

        yield return new WaitForSecondsRealtime(delay2);

        counter += 1;
        // The save is reset only once the whole summary has typed. Disabling the object earlier
        // stops the coroutine before it reaches this line.
        GameManager.Instance.resetsave();
        title.gameObject.SetActive(true);
    }


    private void OnEnable()
    {
        // init must run before demoanimation, which reads text and expects blank rows.
        init();
        GameManager.Instance.demoend();

        // Stops a sequence still running from an earlier enable, so two sequences never drive the
        // same rows.
        if (main != null)
            StopCoroutine(main);

        main = StartCoroutine(demoanimation());
    }

    /// <summary>
    /// Types stringtext into uitext, one character every 0.01 s of real time. The first pass sets
    /// an empty string, and the loop ends when the text equals the target. A three-character value
    /// such as 13% therefore takes four steps, about 0.04 s.
    /// </summary>
    private IEnumerator textanim(Text uitext, string stringtext)
    {
        textindex = 0;
        animdone = false;

        // If uitext already holds stringtext, the loop never runs and animdone is set at once.
        while (uitext.text != stringtext && textindex <= 10000)
        {
            yield return new WaitForSecondsRealtime(0.01f);

            uitext.text = stringtext.Substring(0, textindex);

            textindex += 1;
        }

        animdone = true;
    }
}
