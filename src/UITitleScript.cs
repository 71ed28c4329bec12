/*
 * Drives the title menu. Awake looks up six sibling windows under the parent (Play, About, Option,
 * Exit, Continue, Feedback), doevent opens one of them by index, and releasing the right mouse
 * button closes all six. Opening Exit plays a fade-in on its Confirm child and a scale pop to 1.1,
 * which settle brings back to 1. LoadScene switches scene at once, while loadNewScene loads
 * asynchronously and holds activation until loading is done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class UITitleScript : MonoBehaviour
{
    Transform _play;
    Transform _about;
    Transform _option;
    Transform _exit;

    Transform _continue;

    Transform _feedback;

    void Awake()
    {
        _play = transform.parent.FindChild("Play");
        _about = transform.parent.FindChild("About");
        _option = transform.parent.FindChild("Option");
        _exit = transform.parent.FindChild("Exit");
        _continue = transform.parent.FindChild("Continue");
        _feedback = transform.parent.FindChild("Feedback");
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(1))
        {
            rightMouseEvent();
        }
    }

    public void LoadScene(string _scene)
    {
        SceneManager.LoadScene(_scene);
    }

    IEnumerator loadNewScene(string _scene)
    {
        // Waits one frame before starting the load.
        yield return null;
        AsyncOperation go = SceneManager.LoadSceneAsync(_scene);
        // While activation is held, Unity stops progress at 0.9. Dividing by 0.9 rescales that to
        // 0–1, so 0.45 reads 0.5 and 0.9 reads 1, which releases activation.
        go.allowSceneActivation = false;
        while (!go.isDone)
        {
            float proggres = Mathf.Clamp01(go.progress / 0.9f);
            Debug.Log("Loading proggress : " + proggres);
            if (proggres == 1)
            {
                go.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    public void doevent(int a)
    {
        // 0 opens Play, 1 Option, 2 About, 3 Exit and 4 Continue. Feedback has no index, and any
        // other value does nothing.
        switch (a)
        {
            case 0:
                _play.gameObject.SetActive(true);
                break;
            case 1:
                _option.gameObject.SetActive(true);
                break;
            case 2:
                _about.gameObject.SetActive(true);
                break;
            case 3:
                {
                    _exit.gameObject.SetActive(true);
                    // From() tweens alpha from 0 to the current value, so every alpha is set to 1
                    // first to make the fade end fully opaque.
                    foreach (Image yes in _exit.FindChild("Confirm").GetComponentsInChildren<Image>())
                    {
                        yes.color = new Color(yes.color.r, yes.color.g, yes.color.b, 1);
                    }
                    foreach (Text yes in _exit.FindChild("Confirm").GetComponentsInChildren<Text>())
                    {
                        yes.color = new Color(yes.color.r, yes.color.g, yes.color.b, 1);
                    }

                    foreach (Image yes in _exit.FindChild("Confirm").GetComponentsInChildren<Image>())
                    {
                        // SetUpdate(true) makes the tween ignore Time.timeScale, so it still plays
                        // while the game is paused.
                        yes.DOFade(0, 0.6f).From().SetUpdate(true);
                    }
                    foreach (Text yes in _exit.FindChild("Confirm").GetComponentsInChildren<Text>())
                    {
                        yes.DOFade(0, 0.6f).From().SetUpdate(true);
                    }
                    // Grows Confirm to 1.1 over 0.3 s, then settle shrinks it to 1 over 0.1 s.
                    _exit.FindChild("Confirm").DOScale(1.1f, 0.3f).SetUpdate(true).OnComplete(settle);
                }
                break;
            case 4:
                _continue.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    void settle()
    {
        _exit.FindChild("Confirm").DOScale(1, 0.1f).SetUpdate(true);
    }

    /// <summary>
    /// True only when none of the six windows is active.
    /// </summary>
    public bool NoActiveWindow()
    {
        return !_play.gameObject.activeSelf && !_option.gameObject.activeSelf && !_about.gameObject.activeSelf && !_exit.gameObject.activeSelf && !_continue.gameObject.activeSelf && !_feedback.gameObject.activeSelf;
    }

    public void Quit()
    {
        Application.Quit();
    }

    void rightMouseEvent()
    {
        _play.gameObject.SetActive(false);
        _option.gameObject.SetActive(false);
        _about.gameObject.SetActive(false);
        _exit.gameObject.SetActive(false);
        _continue.gameObject.SetActive(false);
        _feedback.gameObject.SetActive(false);
    }
}
