/*
 * Animates a clickable bulb sprite. On each enable it fades in and rises, then bobs up and down in
 * a loop for as long as it stays active. A click stops the movement, lifts and enlarges the bulb,
 * pops its first child, and then flies it off while shrinking it to nothing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BulbAnimation : MonoBehaviour
{

    public Transform target;
    /// <summary>
    /// Captured once in Awake; every enable puts the bulb back to this local position and scale.
    /// </summary>
    Vector3 initpos, initscale;

    // Use this for initialization
    void Awake()
    {
        initpos = transform.localPosition;
        initscale = transform.localScale;
    }

    void Start()
    {

    }

    private void OnEnable()
    {
        // Resetting first means a bulb that an earlier click moved or shrank starts again from its
        // original pose.
        reset();
        appear();
    }

    void reset()
    {
        transform.localPosition = initpos;
        transform.localScale = initscale;
    }

    private void OnDisable()
    {

    }

    public void appear()
    {
        // With From, the alpha animates from 0 up to the sprite's current alpha over 3 seconds.
        GetComponent<SpriteRenderer>().DOFade(0, 3).From();
        // Rises 0.3 above the start height over 2 seconds, then hands off to the idle bob.
        transform.DOLocalMoveY(initpos.y + 0.3f, 2).OnComplete(idleDown).SetEase(Ease.OutSine);
    }

    /// <summary>
    /// idleDown and idleUp call each other, moving 0.15 from the current height every 2 seconds, so
    /// a bulb starting at height 0 bobs between 0.3 and 0.15. The activeSelf check ends the loop
    /// once the object is off.
    /// </summary>
    void idleDown()
    {
        if (gameObject.activeSelf)
            transform.DOLocalMoveY(transform.localPosition.y - 0.15f, 2).OnComplete(idleUp).SetEase(Ease.OutSine);
    }

    void idleUp()
    {
        if (gameObject.activeSelf)
            transform.DOLocalMoveY(transform.localPosition.y + 0.15f, 2).OnComplete(idleDown).SetEase(Ease.Linear);
    }

    private void OnMouseUp()
    {
        // Kills the tweens that target the transform, which stops the bob. The fade targets the
        // SpriteRenderer, so this call does not stop it.
        DOTween.Kill(transform);
        // Over half a second the bulb rises one world unit and grows by a quarter, while child 0
        // (which must exist) pops to 1.5 with an overshoot. flyaway runs when the rise ends.
        transform.DOMoveY(transform.position.y + 1, 0.5f).OnComplete(flyaway);
        transform.DOScale(transform.localScale * 1.25f, 0.5f);
        transform.GetChild(0).DOScale(1.5f, 0.25f).SetEase(Ease.OutBack);
    }

    void flyaway()
    {
        // Flies the bulb to a fixed world point and shrinks it to zero scale.
        transform.DOMove(new Vector3(10, 6, 0), 0.3f).SetEase(Ease.Linear);
        transform.DOScale(0, 0.3f);
    }
}
