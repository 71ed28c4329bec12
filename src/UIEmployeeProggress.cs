/*
 * Slides a panel in and out in two chained steps: Show moves the button and then the content,
 * while Hide moves the content and then the button. finish blocks new requests until the chain
 * ends, and hide records the state, so Show does nothing until Hide has run once.
 */
using UnityEngine;
using DG.Tweening;

public class UIEmployeeProggress : MonoBehaviour {
    bool hide;

    public Transform button;
    public Transform content;
    private bool finish = true;
    // Use this for initialization
    void Start() {

    }
    public void Show() {
        Debug.Log("123");
        if (hide && finish) {
            GameManager.Instance.playsongs(soundtype.click);
            Debug.Log("456");
            finish = false;
            hide = false;

            button.DOLocalMoveX(595, 1f).OnComplete(Show2);
        }
    }

    public void Hide() {
        if (!hide && finish) {
            GameManager.Instance.playsongs(soundtype.click);
            finish = false;
            hide = true;

            content.DOLocalMoveX(1015, 1f).OnComplete(Hide2);
        }
    }

    private void Show2() {
        content.DOLocalMoveX(-1.5f, 1f).OnComplete(finished);
    }

    private void Hide2() {
        button.DOLocalMoveX(535, 1f).OnComplete(finished);
    }

    private void finished() {
        finish = true;
    }


    // Update is called once per frame
    void Update() {

    }
}
