/*
 * Runs a paused furniture shop: it lists every entry of DataStore.Instance.FurnitureList as a
 * button, shows the clicked item's details and charges for a purchase. List children sit at the
 * same index as their furniture, so checkavailability and setDetail both use a child index as a
 * data index. Selected carries the current index between setDetail, buyfurniture and executebuy.
 * buyfurniture only charges and starts buyanim; executebuy adds the furniture and refreshes the
 * list and the detail. Opening pauses time and plays tweens on unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using System;

public class UIFurniture2 : MonoBehaviour {
    public Transform furniturenode;
    public Transform furnitureparent;
    public Transform furnituredetail;
    public Transform notif;
    public Transform buyanim;
    public Transform buybutton;
    /// <summary>
    /// Index of the item shown in the detail panel. It starts at 0, so the first item is shown
    /// after Awake.
    /// </summary>
    int Selected;

    string dumptext;

    // Use this for initialization
    void Awake() {
        // The list is built once in Awake; later openings only refresh availability.
        updatefurniturelist();
    }

    // Use this for initialization
    void Start () {
	
	}

    void OnEnable()
    {
        // Time.timeScale is 0 while the shop is open, which is why every tween here uses
        // SetUpdate(true) to run on unscaled time.
        Time.timeScale = 0f;
        GameManager.Instance.PauseGame();
        // Availability runs before the fades because From() animates from 0 back to each element's
        // current alpha, so locked nodes fade in to their dimmed 0.5 and not to full opacity.
        checkavailability();
        foreach (Image g in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            g.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        foreach (Text g in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            g.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        // Overshoots to 1.1 and then settle brings it back to 1, giving a small pop; OnDisable sets the
        // scale back to 0 so the pop starts from nothing each time.
        transform.FindChild("Panel").DOScale(1.1f, 0.3f).SetUpdate(true).OnComplete(settle);

        
    }
    void settle()
    {
        transform.FindChild("Panel").DOScale(1f, 0.1f).SetUpdate(true);
    }
    void emptylist()
    {
        // The count is read once. DestroyImmediate removes each child at once, so index 0 always
        // holds the next child.
        int a = furnitureparent.childCount;
        for (int i = 0; i < a; i++)
        {
            DestroyImmediate(furnitureparent.GetChild(0).gameObject);
        }
    }
    void checkavailability()
    {
        // There are three cases per node. A locked node (company level below _unlock, e.g. level 1
        // with _unlock 2) stays visible at alpha 0.5 with the lock icon. Furniture outranked by
        // something already owned is hidden. Anything else is shown at full alpha without the
        // lock.
        for (int i=0;i<furnitureparent.childCount;i++)
        {
            if (GameManager.GameInstance.CompanyProperties.companylevel < DataStore.Instance.FurnitureList[i]._unlock)
            {
                furnitureparent.GetChild(i).gameObject.SetActive(true);
                foreach (Image g in furnitureparent.GetChild(i).GetComponentsInChildren<Image>())
                {
                    // Objects named Selected keep their alpha so the highlight still shows on a
                    // locked item.
                    if (g.gameObject.name != "Selected")
                        g.color = new Color(g.color.r,g.color.g,g.color.b,0.5f);
                }
                foreach (Text g in furnitureparent.GetChild(i).GetComponentsInChildren<Text>())
                {
                    if (g.gameObject.name != "Selected")
                        g.color = new Color(g.color.r, g.color.g, g.color.b, 0.5f);
                }
                furnitureparent.GetChild(i).FindChild("Lock").gameObject.SetActive(true);
            }
            else if (GameManager.Instance.alreadyhavebetterquality(DataStore.Instance.FurnitureList[i]))
            {
                furnitureparent.GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                furnitureparent.GetChild(i).gameObject.SetActive(true);
                foreach (Image g in furnitureparent.GetChild(i).GetComponentsInChildren<Image>())
                {
                    g.color = new Color(g.color.r, g.color.g, g.color.b, 1f);
                }
                foreach (Text g in furnitureparent.GetChild(i).GetComponentsInChildren<Text>())
                {
                    g.color = new Color(g.color.r, g.color.g, g.color.b, 1f);
                }
                furnitureparent.GetChild(i).FindChild("Lock").gameObject.SetActive(false);
            }
        }
    }

    public void buyfurniture()
    {
        // The price is checked against cashtemp before anything is charged; when cash is short,
        // only the warning appears.
        if (DataStore.Instance.FurnitureList[Selected].FurniturePrice <= GameManager.Instance.cashtemp)
        {
            if (Selected < DataStore.Instance.FurnitureList.Count)
            {
                GameManager.Instance.Addcash(-DataStore.Instance.FurnitureList[Selected].FurniturePrice);
                GameManager.Instance.playsongs(soundtype.cashout);
                // The item is not added here; executebuy adds it and refreshes the view.
                buyanim.gameObject.SetActive(true);
                GameManager.Instance.playsongs(soundtype.truck);
            }
        }
        else
            GameManager.Instance.ShowWarning("Whoops. It looks like you don't have enough money. Try to do some contract work.");
    }

    public void executebuy()
    {
        // After adding, the list is rechecked because ownership feeds the alreadyhavebetterquality
        // test that hides nodes. The detail is redrawn with b false so no sound plays.
        GameManager.Instance.AddFurniture(DataStore.Instance.FurnitureList[Selected]);
        checkavailability();
        setDetail(Selected,false);
    }

    void updatefurniturelist()
    {
        emptylist();
        for (int i=0;i< DataStore.Instance.FurnitureList.Count; i++)
        {
            Transform temp = Instantiate(furniturenode);
            setprop(temp, DataStore.Instance.FurnitureList[i]);
            temp.SetParent(furnitureparent);
            temp.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            // Each listener keeps its own copy of the index; capturing i would give every button
            // the loop's final value.
            int _i = i;
            temp.GetComponent<Button>().onClick.AddListener(delegate
            {
                setDetail(_i);
            });
        }
        // Passing false fills the detail for Selected without a click or locked sound.
        setdetailinit(Selected, false);
    }
    void setdetailinit(int index, bool b)
    {
        setDetail(index, b);
    }
    void setprop(Transform but, Furniture fur)
    {
        but.FindChild("Item").FindChild("Selected").gameObject.SetActive(false);
        but.FindChild("Item").FindChild("Image").GetComponent<Image>().sprite = fur._spriteimage;
        but.FindChild("TextBG").FindChild("Selected").gameObject.SetActive(false);
        but.FindChild("TextBG").FindChild("Text").GetComponent<Text>().text ="$"+fur.FurniturePrice;
    }
    void OnDisable()
    {
        GameManager.Instance.ResumeGame();

        // Alpha is reset to 1 on close so a fade cut short does not leave the next opening ending
        // at a partial opacity; checkavailability reapplies the dimming on enable.
        transform.FindChild("Panel").localScale = new Vector3(0, 0, 0);
        foreach (Image g in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            g.color = new Color(g.color.r, g.color.g, g.color.b, 1);
        }
        foreach (Text g in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            g.color = new Color(g.color.r, g.color.g, g.color.b, 1);
        }

        // This is the same normal cursor and hotspot that case 0 of setcursor in the training
        // window uses.
        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto);
    }
    /// <summary>
    /// b only decides whether a sound plays: Awake and executebuy pass false, and button clicks use
    /// the default true. Indexes at or past the child count skip the highlight and detail refresh.
    /// </summary>
    void setDetail(int i, bool b = true)
    {
        if (i < furnitureparent.childCount)
        {
            resetselected();
            Selected = i;
            furnitureparent.GetChild(i).FindChild("Item").FindChild("Selected").gameObject.SetActive(true);
            furnitureparent.GetChild(i).FindChild("TextBG").FindChild("Selected").gameObject.SetActive(true);

            


            furnituredetail.FindChild("Name").GetComponent<Text>().text = DataStore.Instance.FurnitureList[Selected].FurnitureName;
            furnituredetail.FindChild("ImageDetail").FindChild("Image").GetComponent<Image>().sprite = DataStore.Instance.FurnitureList[Selected]._spriteimage;
            furnituredetail.FindChild("Desc").FindChild("Desc").GetComponent<Text>().text = DataStore.Instance.FurnitureList[Selected].Description;
            // The effect text lists only nonzero stats, one per line with a plus sign. A tech of 2
            // and Comfort of 10 give "- Tech +2" then "- Comfort +10%", the last without a
            // newline.
            dumptext = string.Empty;
            if (DataStore.Instance.FurnitureList[Selected].tech != 0)
            {
                dumptext += "- Tech +" + DataStore.Instance.FurnitureList[Selected].tech + "\n";
            }
            if (DataStore.Instance.FurnitureList[Selected].usability != 0)
            {
                dumptext += "- Usability +" + DataStore.Instance.FurnitureList[Selected].usability + "\n";
            }
            if (DataStore.Instance.FurnitureList[Selected].aesthetic != 0)
            {
                dumptext += "- Aesthetic +" + DataStore.Instance.FurnitureList[Selected].aesthetic + "\n";
            }
            if (DataStore.Instance.FurnitureList[Selected].Comfort != 0)
            {
                dumptext += "- Comfort +" + DataStore.Instance.FurnitureList[Selected].Comfort + "%";
            }
            furnituredetail.FindChild("Effect").GetComponent<Text>().text = dumptext;

            // Locked items keep the image at full alpha but draw the lock at alpha 0.2 over it,
            // hide the buy button and show the unlock notice.
            if (GameManager.GameInstance.CompanyProperties.companylevel < DataStore.Instance.FurnitureList[Selected]._unlock)
            {
                if (b)
                    GameManager.Instance.playsongs(soundtype.locked);
                foreach (Image g in furnituredetail.FindChild("ImageDetail").GetComponentsInChildren<Image>())
                {
                    g.color = new Color(g.color.r, g.color.g, g.color.b, 1);
                }
                furnituredetail.FindChild("ImageDetail").FindChild("Lock").gameObject.SetActive(true);
                furnituredetail.FindChild("ImageDetail").FindChild("Lock").GetComponent<Image>().color = new Color(furnituredetail.FindChild("ImageDetail").FindChild("Lock").GetComponent<Image>().color.r, furnituredetail.FindChild("ImageDetail").FindChild("Lock").GetComponent<Image>().color.g, furnituredetail.FindChild("ImageDetail").FindChild("Lock").GetComponent<Image>().color.b, 0.2f);
                buybutton.gameObject.SetActive(false);
                notif.gameObject.SetActive(true);
                // _unlock values 1, 2 and 3 name the second, third and fourth office; any other
                // value leaves the notice text as it was.
                switch (DataStore.Instance.FurnitureList[Selected]._unlock)
                {
                    case 1:
                        notif.GetChild(1).GetChild(0).GetComponent<Text>().text ="Furniture Unlocked at Second Office";
                        break;
                    case 2:
                        notif.GetChild(1).GetChild(0).GetComponent<Text>().text ="Furniture Unlocked at Third Office";
                        break;
                    case 3:
                        notif.GetChild(1).GetChild(0).GetComponent<Text>().text ="Furniture Unlocked at Fourth Office";
                        break;
                }
            }
            else if (GameManager.Instance.alreadyhavebetterquality(Selected))
            {
                if (b)
                    GameManager.Instance.playsongs(soundtype.locked);
                // For owned furniture, only the images under the first child of ImageDetail are
                // dimmed to 0.5.
                foreach (Image g in furnituredetail.FindChild("ImageDetail").GetChild(0).GetComponentsInChildren<Image>())
                {
                    g.color = new Color(g.color.r, g.color.g, g.color.b, 0.5f);
                }
                furnituredetail.FindChild("ImageDetail").FindChild("Lock").gameObject.SetActive(false);
                buybutton.gameObject.SetActive(false);
                notif.gameObject.SetActive(true);
                notif.GetChild(1).GetChild(0).GetComponent<Text>().text = "You Already Bought This Furniture";
            }
            else
            {
                if (b)
                    GameManager.Instance.playsongs(soundtype.click);
                foreach (Image g in furnituredetail.FindChild("ImageDetail").GetComponentsInChildren<Image>())
                {
                    g.color = new Color(g.color.r, g.color.g, g.color.b, 1);
                }
                furnituredetail.FindChild("ImageDetail").FindChild("Lock").gameObject.SetActive(false);
                buybutton.gameObject.SetActive(true);
                // The buy button shows the plain FurniturePrice, the same amount that buyfurniture
                // deducts.
                buybutton.FindChild("Text").GetComponent<Text>().text = "$" + DataStore.Instance.FurnitureList[Selected].FurniturePrice;
                notif.gameObject.SetActive(false);
            }

        }
        // This check runs after the branches above. For demo-excluded items, its hidden effect
        // text, replacement description, hidden notice, faint lock and hidden buy button override
        // whatever those branches set.
        if (DataStore.Instance.FurnitureList[Selected]._excludeindemo)
        {
            furnituredetail.FindChild("Effect").gameObject.SetActive(false);
            furnituredetail.FindChild("Desc").FindChild("Desc").GetComponent<Text>().text = "Not Available in Demo";

            notif.gameObject.SetActive(false);

            furnituredetail.FindChild("ImageDetail").FindChild("Lock").GetComponent<Image>().color = new Color(furnituredetail.FindChild("ImageDetail").FindChild("Lock").GetComponent<Image>().color.r, furnituredetail.FindChild("ImageDetail").FindChild("Lock").GetComponent<Image>().color.g, furnituredetail.FindChild("ImageDetail").FindChild("Lock").GetComponent<Image>().color.b, 0.2f);
            furnituredetail.FindChild("ImageDetail").FindChild("Lock").gameObject.SetActive(true);
            buybutton.gameObject.SetActive(false);
        }
        else
        {
            // Effect is shown again here because an earlier demo-excluded selection hides it.
            furnituredetail.FindChild("Effect").gameObject.SetActive(true);
        }
    }
    void resetselected()
    {
        // Clears both highlight objects on every node so only one item looks selected after
        // setDetail.
        for(int i=0;i< furnitureparent.childCount; i++)
        {
            furnitureparent.GetChild(i).FindChild("Item").FindChild("Selected").gameObject.SetActive(false);
            furnitureparent.GetChild(i).FindChild("TextBG").FindChild("Selected").gameObject.SetActive(false);
        }
    }
}
