/*
 * Plays an appear animation on a furniture object and later swaps what its parent displays. Each
 * set overload stores the next sprite or sprite-sheet name and fires the Appear trigger.
 * changefurniture then applies the value stored by the last set call to the parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class FurnitureAnimation : MonoBehaviour {

    public Sprite nextImage;
    public string nextanimator;

    /// <summary>
    /// The Animator is fetched lazily by init on the first set call, because Awake does not fetch
    /// it.
    /// </summary>
    Animator anim;

    public Sprite defaultsprite;
    void Awake() {

    }

    void init() {
        anim = GetComponent<Animator>();
    }

    public void buy() {
    }


    public void set(Sprite im) {
        nextImage = im;
        if (anim == null) {
            init();
        }
        GameManager.Instance.playsongs(soundtype.beam);
        anim.SetTrigger("Appear");
        

    }

    public void set(string ani) {
        nextanimator = ani;
        Debug.Log(nextanimator);
        if (anim == null) {
            init();
        }
        // The parent's sprite is hidden only when the parent has a ReSkinAnimation with an empty
        // sheet name. changefurniture turns the sprite back on.
        if (this.transform.parent.GetComponent<ReSkinAnimation>() != null &&
            this.transform.parent.GetComponent<ReSkinAnimation>().spriteSheetName == string.Empty) {
            this.transform.parent.GetComponent<SpriteRenderer>().enabled = false;
        }
        anim.SetTrigger("Appear");
    }
    /// <summary>
    /// If the parent has a ReSkinAnimation, the stored sheet name is applied to it. Otherwise the
    /// stored sprite replaces the parent's sprite. Both paths re-enable the renderer.
    /// </summary>
    public void changefurniture() {
        if (this.transform.parent.GetComponent<ReSkinAnimation>() != null) {
            this.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            this.transform.parent.GetComponent<ReSkinAnimation>().spriteSheetName = nextanimator;
        } else {
            this.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            this.transform.parent.GetComponent<SpriteRenderer>().sprite = nextImage;
        }
    }

    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
}
