/*
 * Fills and animates a newspaper popup held under the child NewsPaper, looking that child up again
 * whenever it has not been found yet.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIEvent : MonoBehaviour
{
    private Transform newspaper;
    public float newspapertime;
    public int newspaperloop;

    private void Awake()
    {
        init();
    }

    private void init()
    {
        newspaper = transform.FindChild("NewsPaper");
    }

    /// <summary>
    /// The title defaults to "Success Story" when the caller gives none.
    /// </summary>
    private void setnewspaper(Sprite image,string content,string title = "Success Story")
    {
        if (newspaper == null)
        {
            init();
        }

        newspaper.FindChild("BG").FindChild("MainContent").FindChild("Image").GetComponent<Image>().sprite = image;
        newspaper.FindChild("BG").FindChild("MainContent").FindChild("Title").FindChild("Text").GetComponent<Text>().text = title;
        newspaper.FindChild("BG").FindChild("MainContent").FindChild("Content").GetComponent<Text>().text = content;
    }

    public void newspaperappear()
    {
        if (newspaper == null)
        {
            init();
        }

        newspaper.FindChild("BG").transform.localScale = new Vector3(1,1,1);
        newspaper.FindChild("BG").DOScale(0, newspapertime).From();
        // FastBeyond360 lets the angle pass 360, so a loop value of 3 spins the paper three full
        // turns while it grows from zero scale.
        newspaper.FindChild("BG").DORotate(new Vector3(0, 0, 360 * newspaperloop), newspapertime, RotateMode.FastBeyond360);
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
