/*
 * Fades the Image on this object out or in by changing only its alpha. The fade lasts
 * GameProperties.Instance.fadedelay seconds, or one second when that instance is missing. Fading
 * out ends by deactivating the object, while fading in first reactivates it and stops any fade-out
 * still running. Both fades use unscaled time, so they keep running while the game is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIFade : MonoBehaviour
{
    /// <summary>
    /// Handle of the latest fade-out, kept so that dofadein can stop it.
    /// </summary>
    Coroutine fadeoutroutine;

    void Start()
    {

    }


    public void dofadeout()
    {
        // The object is activated first, because StartCoroutine cannot start on an inactive
        // GameObject.
        if (!gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }

        GetComponent<Image>().enabled = true;

        if (GameProperties.Instance != null)
        {
            fadeoutroutine = StartCoroutine(fadeOut(GetComponent<Image>(), GameProperties.Instance.fadedelay));
        }
        else
        {
            fadeoutroutine = StartCoroutine(fadeOut(GetComponent<Image>(), 1));
        }
    }

    public void dofadein()
    {
        GetComponent<Image>().enabled = true;
        gameObject.SetActive(true);
        // A fade-out still running would hide the object under the fade-in.
        if (fadeoutroutine != null)
            StopCoroutine(fadeoutroutine);

        if (GameProperties.Instance != null)
        {
            StartCoroutine(fadeIn(GetComponent<Image>(), GameProperties.Instance.fadedelay));
        }
        else
        {
            StartCoroutine(fadeIn(GetComponent<Image>(), 1));
        }
    }

    IEnumerator fadeOut(Image MyRenderer, float duration)
    {
        float counter = 0;

        //Get current color
        Color spriteColor = MyRenderer.color;

        while (counter < duration)
        {
            // Lerp clamps its factor, so on the frame where counter reaches duration, alpha is
            // exactly 0. With a duration of 1, alpha is 0.75 after 0.25 s.
            counter += Time.unscaledDeltaTime;

            //Fade from 1 to 0
            float alpha = Mathf.Lerp(1f, 0, counter / duration);
            Debug.Log(alpha);
            //Change alpha only
            MyRenderer.color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, alpha);

            //Wait for a frame
            yield return null;
        }

        // Deactivating the object also ends this coroutine; dofadeout reactivates the object
        // before the next fade.
        gameObject.SetActive(false);
    }

    public IEnumerator fadeIn(Image MyRenderer, float duration)
    {
        float counter = 0;

        //Get current color
        Color spriteColor = MyRenderer.color;

        while (counter < duration)
        {
            // The alpha is inverted below, so it rises from 0 to 1: with a duration of 1, it is
            // 0.25 after 0.25 s. The object stays active when the fade is done.
            counter += Time.unscaledDeltaTime;

            //Fade from 1 to 0
            float alpha = Mathf.Lerp(1f, 0, counter / duration);
            //Change alpha only
            MyRenderer.color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, 1 - alpha);

            //Wait for a frame
            yield return null;
        }
    }

    void disable()
    {
        this.transform.gameObject.SetActive(false);
    }

    void Update()
    {

    }
}
