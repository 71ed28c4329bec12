/*
 * Runs a paged furniture shop: Itemlist's slots show twelve entries of
 * DataStore.Instance.FurnitureList per page, and choosing a slot fills Detail with that item's
 * name, image, price, description and stat bonuses. page and selected are the shared state, with
 * selected holding the absolute list index page*12 plus slot. Both the slot grid and the detail
 * view put each item in one of three states: locked by company level, covered by better owned
 * quality, or buyable. Opening the panel pauses the game and animates it in, closing resumes it,
 * and buying shows buyanim before executebuy adds the item and redraws.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIFurniture : MonoBehaviour
{
    /// <summary>
    /// Itemlist's children are the reusable item slots, and each slot's own Image acts as its
    /// selection highlight.
    /// </summary>
    public Transform Detail, pagetransform, Itemlist, leftArrow, rightArrow, BuyButton, Notif,buyanim;
    /// <summary>
    /// page is zero-based, selected is an index into FurnitureList, lastselected is the slot within
    /// the page, and maxpage is recomputed on every page change.
    /// </summary>
    int page, maxpage, selected, lastselected;
    string dumptext;

    private void Awake()
    {
        
    }

    // Use this for initialization
    void Start ()
    {
       
    }

    /// <summary>
    /// Turns off the highlight on every slot so that at most the newly chosen one is lit
    /// afterwards.
    /// </summary>
    void resetselected()
    {
        for(int i = 0; i < Itemlist.childCount; i++)
        {
            Itemlist.GetChild(i).GetComponent<Image>().enabled = false;
        }
    }

    /// <summary>
    /// Lets OnEnable pick a slot with b set to false, so no sound plays when the panel opens.
    /// </summary>
    void setdetailinit(int a,bool b)
    {
        setdetailrev(a,b);
    }

    /// <summary>
    /// Selects slot a on the current page, always with a sound because b keeps its default.
    /// </summary>
    public void setdetail(int a)
    {
        setdetailrev(a);
    }

    /// <summary>
    /// a is a slot on the current page and b decides whether a sound plays; the detail view is
    /// rebuilt from scratch on each call.
    /// </summary>
    void setdetailrev(int a,bool b=true)
    {
        resetselected();
        lastselected = a;
        Itemlist.GetChild(a).GetComponent<Image>().enabled = true;
        // For example, slot 5 on page 2 gives list index 29.
        selected = page * 12 + a;

        Detail.FindChild("Name").GetComponent<Text>().text = DataStore.Instance.FurnitureList[selected].FurnitureName;
        Detail.FindChild("ImageDetail").FindChild("BG").FindChild("Image").GetComponent<Image>().sprite = DataStore.Instance.FurnitureList[selected]._spriteimage;
        Detail.FindChild("Price").GetChild(0).GetChild(0).GetComponent<Text>().text = "$" + DataStore.Instance.FurnitureList[selected].FurniturePrice;
        Detail.FindChild("Description").GetComponent<Text>().text = DataStore.Instance.FurnitureList[selected].Description;
        // Cleared first so stats from the previous item never carry over; each nonzero stat adds
        // one line, and Comfort comes last because it has no trailing newline.
        dumptext = string.Empty;
        if (DataStore.Instance.FurnitureList[selected].tech != 0)
            dumptext += "- Tech +" + DataStore.Instance.FurnitureList[selected].tech + "\n";
        if (DataStore.Instance.FurnitureList[selected].usability != 0)
            dumptext += "- Usability +" + DataStore.Instance.FurnitureList[selected].usability + "\n";
        if (DataStore.Instance.FurnitureList[selected].aesthetic != 0)
            dumptext += "- Aesthetic +" + DataStore.Instance.FurnitureList[selected].aesthetic + "\n";
        if (DataStore.Instance.FurnitureList[selected].Comfort != 0)
            dumptext += "- Comfort +" + DataStore.Instance.FurnitureList[selected].Comfort + "%";
        Detail.FindChild("Effect").GetComponent<Text>().text = dumptext;

        // The order of checks matters: the level lock wins even when a better quality is already
        // owned, and only unlocked items reach the ownership check.
        if(GameManager.GameInstance.CompanyProperties.companylevel < DataStore.Instance.FurnitureList[selected]._unlock)
        {
            if (b)
            GameManager.Instance.playsongs(soundtype.locked);
            foreach(Image img in Detail.FindChild("ImageDetail").GetComponentsInChildren<Image>())
            {
                img.color = new Color(img.color.r,img.color.g,img.color.b,1f);
            }
            Detail.FindChild("ImageDetail").FindChild("Lock").gameObject.SetActive(true);
            // The loop above has just set this overlay to full alpha, so its half alpha is applied
            // afterwards.
            Detail.FindChild("ImageDetail").FindChild("Lock").GetComponent<Image>().color = new Color(Detail.FindChild("ImageDetail").FindChild("Lock").GetComponent<Image>().color.r, Detail.FindChild("ImageDetail").FindChild("Lock").GetComponent<Image>().color.g, Detail.FindChild("ImageDetail").FindChild("Lock").GetComponent<Image>().color.b, .5f);
            BuyButton.gameObject.SetActive(false);
            Notif.gameObject.SetActive(true);
            // Only _unlock values 1 to 3 set a message; any other value leaves the previous Notif
            // text in place.
            switch (DataStore.Instance.FurnitureList[selected]._unlock)
            {
                case 1:
                    Notif.GetChild(1).GetChild(0).GetComponent<Text>().text = "Feature Unlocked at Second Office";
                    break;
                case 2:
                    Notif.GetChild(1).GetChild(0).GetComponent<Text>().text = "Feature Unlocked at Third Office";
                    break;
                case 3:
                    Notif.GetChild(1).GetChild(0).GetComponent<Text>().text = "Feature Unlocked at Fourth Office";
                    break;
            }
            Detail.FindChild("Price").gameObject.SetActive(true);
        }
        else if(GameManager.Instance.alreadyhavebetterquality(selected))
        {
            if (b)
            GameManager.Instance.playsongs(soundtype.locked);
            // Only the first child of ImageDetail is dimmed to half alpha, and the price is hidden
            // because the item cannot be bought.
            foreach (Image img in Detail.FindChild("ImageDetail").GetChild(0).GetComponentsInChildren<Image>())
            {
                img.color = new Color(img.color.r, img.color.g, img.color.b, 0.5f);
            }
            Detail.FindChild("ImageDetail").FindChild("Lock").gameObject.SetActive(false);
            BuyButton.gameObject.SetActive(false);
            Notif.gameObject.SetActive(true);
            Detail.FindChild("Price").gameObject.SetActive(false);
            Notif.GetChild(1).GetChild(0).GetComponent<Text>().text = "You Already Bought This Furniture";
        }
        else
        {
            if (b)
            GameManager.Instance.playsongs(soundtype.click);
            // Restoring full alpha here undoes the dimming left by an earlier owned selection.
            foreach (Image img in Detail.FindChild("ImageDetail").GetComponentsInChildren<Image>())
            {
                img.color = new Color(img.color.r, img.color.g, img.color.b, 1);
            }
            Detail.FindChild("ImageDetail").FindChild("Lock").gameObject.SetActive(false);
            BuyButton.gameObject.SetActive(true);
            Notif.gameObject.SetActive(false);
            Detail.FindChild("Price").gameObject.SetActive(true);
        }
    }

    void OnEnable()
    {
        // With timeScale at zero, the tweens below use SetUpdate(true) so they run on unscaled
        // time and still animate.
        Time.timeScale = 0;
        GameManager.Instance.PauseGame();
        page = 0;
        // The page is reset before the redraw, so the panel always reopens silently on page 0 with
        // slot 0 selected.
        changepageinit(0,false);
        setdetailinit(0,false);
        foreach (Image i in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            // From() starts each graphic at alpha 0 and fades it to the alpha it has now, which
            // OnDisable resets to 1.
            i.DOFade(0,0.6f).From().SetUpdate(true);
        }
        foreach(Text t in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            t.DOFade(0,0.6f).From().SetUpdate(true);
        }
        // Overshoots to 1.1 then settle brings it back to 1, giving a short pop.
        transform.FindChild("Panel").DOScale(1.1f,0.3f).OnComplete(settle).SetUpdate(true);
    }

    /// <summary>
    /// Second half of the opening pop, running on unscaled time like the first.
    /// </summary>
    void settle()
    {
        transform.FindChild("Panel").DOScale(1, 0.1f).SetUpdate(true);
    }

    void OnDisable()
    {
        GameManager.Instance.ResumeGame();
        // A scale of zero here is the starting point for the grow tween on the next OnEnable.
        transform.FindChild("Panel").localScale = new Vector3(0, 0, 0);
        foreach (Image i in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            // Restores full alpha so that a close during the fade-in does not leave the next fade
            // ending at a partial value.
            i.color = new Color(i.color.r, i.color.g, i.color.b, 1);
        }
        foreach (Text t in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            t.color = new Color(t.color.r, t.color.g, t.color.b, 1);
        }
        // The hotspot (21, 10) sets which pixel of the normal cursor texture is the click point.
        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto);
    }

    /// <summary>
    /// a is a page offset such as -1 or 1, and a click sound always plays.
    /// </summary>
    public void changePage(int a)
    {
        changepagerev(a);
    }

    void changepageinit(int a,bool b)
    {
        changepagerev(a,b);
    }

    void changepagerev(int a,bool b=true)
    {
        if(b)
        GameManager.Instance.playsongs(soundtype.click);
        // For example, 30 items give maxpage = ceil(2.5) = 3, which is pages 0 to 2.
        maxpage = Mathf.CeilToInt(DataStore.Instance.FurnitureList.Count / 12f);
        page += a;
        page = Mathf.Clamp(page, 0, maxpage);
        setContent();

        // The first page hides the left arrow, the page where page+1 equals maxpage hides the
        // right arrow, and middle pages show both.
        if (page == 0)
        {
            leftArrow.gameObject.SetActive(false);
            rightArrow.gameObject.SetActive(true);
        }
        else if (page + 1 == maxpage)
        {
            leftArrow.gameObject.SetActive(true);
            rightArrow.gameObject.SetActive(false);
        }
        else
        {
            leftArrow.gameObject.SetActive(true);
            rightArrow.gameObject.SetActive(true);
        }
        // With one page or an empty list, the label and both arrows are hidden; otherwise the
        // label is one-based, for example "2/3".
        if (maxpage <= 1)
        {
            pagetransform.gameObject.SetActive(false);
            leftArrow.gameObject.SetActive(false);
            rightArrow.gameObject.SetActive(false);
        }
        else
            pagetransform.GetComponent<Text>().text = (page + 1) + "/" + maxpage;

        // On page 0 this only hides the left arrow, so a right arrow hidden by the single-page
        // block stays hidden.
        if (page == 0)
            leftArrow.gameObject.SetActive(false);
        else if (page + 1 == maxpage)
            rightArrow.gameObject.SetActive(false);
        else
        {
            leftArrow.gameObject.SetActive(true);
            rightArrow.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Maps slot i to list index page*12+i and redraws every slot. Each branch sets every visual
    /// property explicitly, because slots are reused across pages and would otherwise keep an
    /// earlier item's look.
    /// </summary>
    public void setContent()
    {
        resetselected();
        for (int i = 0; i < Itemlist.childCount; i++)
        {
            if (DataStore.Instance.FurnitureList.Count > page * 12 + i)
            {
                Itemlist.GetChild(i).gameObject.SetActive(true);
                Itemlist.GetChild(i).FindChild("Content").FindChild("Text").GetComponent<Text>().text = "$" + DataStore.Instance.FurnitureList[page * 12 + i].FurniturePrice;
                Itemlist.GetChild(i).FindChild("Content").FindChild("ImageBG").FindChild("Image").GetComponent<Image>().sprite = DataStore.Instance.FurnitureList[page * 12 + i]._spriteimage;
                // The highlight follows the selected item rather than the slot position, so it
                // only shows on the page that holds it.
                if (page * 12 + i == selected)
                {
                    Itemlist.GetChild(i).GetComponent<Image>().enabled = true;
                }
                // Same three-way check as the detail view: a locked item keeps full alpha and its
                // price under a half-alpha lock, an owned item hides its price at half alpha, and
                // a buyable item shows at full alpha with no lock.
                if(GameManager.GameInstance.CompanyProperties.companylevel < DataStore.Instance.FurnitureList[page*12+i]._unlock)
                {
                    foreach (Image a in Itemlist.GetChild(i).GetChild(0).GetComponentsInChildren<Image>())
                    {
                        a.color = new Color(a.color.r, a.color.g, a.color.b, 1);
                    }
                    foreach(Text t in Itemlist.GetChild(i).GetComponentsInChildren<Text>())
                    {
                        t.color = new Color(t.color.r, t.color.g, t.color.b, 1);
                    }
                    Itemlist.GetChild(i).FindChild("Content").FindChild("Text").gameObject.SetActive(true);
                    Itemlist.GetChild(i).FindChild("Lock").gameObject.SetActive(true);
                    Itemlist.GetChild(i).FindChild("Lock").GetComponent<Image>().color = new Color(Itemlist.GetChild(i).FindChild("Lock").GetComponent<Image>().color.r, Itemlist.GetChild(i).FindChild("Lock").GetComponent<Image>().color.g, Itemlist.GetChild(i).FindChild("Lock").GetComponent<Image>().color.b, .5f);
                }
                else if (GameManager.Instance.alreadyhavebetterquality(page * 12 + i))
                {
                    Itemlist.GetChild(i).FindChild("Content").FindChild("Text").gameObject.SetActive(false);
                    foreach (Image a in Itemlist.GetChild(i).GetChild(0).GetComponentsInChildren<Image>())
                    {
                        a.color = new Color(a.color.r, a.color.g, a.color.b, 0.5f);
                    }
                    foreach (Text t in Itemlist.GetChild(i).GetComponentsInChildren<Text>())
                    {
                        t.color = new Color(t.color.r, t.color.g, t.color.b, 0.5f);
                    }
                    Itemlist.GetChild(i).FindChild("Lock").gameObject.SetActive(false);
                }
                else
                {
                    Itemlist.GetChild(i).FindChild("Content").FindChild("Text").gameObject.SetActive(true);
                    foreach (Image a in Itemlist.GetChild(i).GetChild(0).GetComponentsInChildren<Image>())
                    {
                        a.color = new Color(a.color.r, a.color.g, a.color.b, 1f);
                    }
                    foreach (Text t in Itemlist.GetChild(i).GetComponentsInChildren<Text>())
                    {
                        t.color = new Color(t.color.r, t.color.g, t.color.b, 1);
                    }
                    Itemlist.GetChild(i).FindChild("Lock").gameObject.SetActive(false);
                }
            }
            else
            {
                // Slots past the end of the list are hidden; for example, 30 items on page 2 leave
                // slots 6 to 11 inactive.
                Itemlist.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only plays the sound and shows buyanim; the purchase itself is made in executebuy.
    /// </summary>
    public void buyfurniture()
    {
        if(selected<DataStore.Instance.FurnitureList.Count)
        {
            GameManager.Instance.playsongs(soundtype.cashout);
            buyanim.gameObject.SetActive(true);
        }
    }

    public void executebuy()
    {
        GameManager.Instance.AddFurniture(DataStore.Instance.FurnitureList[selected]);
        // Goes back to the bought item's page, which may not be the one shown, and redraws it.
        changepageinit(selected / 12 - page, false);
        // selected % 12 turns the list index back into its slot, for example 29 gives slot 5.
        // setdetail then rebuilds the detail view from whatever state AddFurniture left.
        setdetail(selected % 12);
    }

    // Update is called once per frame
    void Update ()
    {

    }
}
