/*
 * Pops an object in by scaling it up from zero, bobs it up and down around its starting position,
 * and shrinks it away before deactivating it. Awake records the scale and local position that
 * every tween works from. The scale-in's completion starts an up/down loop in which each tween's
 * completion starts the other tween. Every tween uses SetUpdate(true), so it runs on unscaled time
 * and keeps going while Time.timeScale is zero.
 */
using UnityEngine;
using DG.Tweening;

public class EmoticonAnimation2 : MonoBehaviour {
    public float offsety;
    public bool startautomaticly;
    private Vector3 initscale;
    private Vector3 initpos;
	// Use this for initialization
    void Awake()
    {
        initscale = transform.localScale;
        initpos = transform.localPosition;
    }

	void Start () {
        if(startautomaticly)
        {
            domoveup();
        }
	}

    void domoveup()
    {
        if (transform.gameObject.activeSelf == true)
        {
            // The bob swings between initpos.y + offsety and initpos.y - offsety, a range of twice
            // offsety. The activeSelf check ends the loop once the object has been hidden.
            transform.DOLocalMoveY(initpos.y + offsety, 0.5f).SetUpdate(true).OnComplete(domovedown);
        }
    }

    void domovedown()
    {
        if (transform.gameObject.activeSelf == true)
        {
            transform.DOLocalMoveY(initpos.y - offsety, 0.5f).SetUpdate(true).OnComplete(domoveup);
        }
        
    }

    void OnEnable()
    {
        transform.localScale = new Vector3(0, 0, 0);
        transform.DOScale(initscale, 0.5f).SetUpdate(true).OnComplete(domoveup);
    }

    /// <summary>
    /// Shows the bubble: activating it runs OnEnable, which pops it in and starts the bob.
    /// </summary>
    public void begin()
    {
        gameObject.SetActive(true);
    }

    public void dodisable()
    {
        // Scale and position are reset first, so the shrink always starts from full size at the
        // rest position, even in the middle of a bob.
        transform.localScale = initscale;
        transform.localPosition = initpos;
        transform.DOScale(Vector3.zero, 0.5f).SetUpdate(true).OnComplete(deactive);
    }

    void deactive()
    {
        gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update () {
	}
}
