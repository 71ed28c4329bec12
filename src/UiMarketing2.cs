/*
 * Drives the regional marketing screen: enabling it pauses the game, clears the chosen region,
 * hides the campaign and employee pickers, tints each continent by its market leader and names the
 * tooltip rows. Picking a region shows one of two detail panels and fills in its title,
 * demographic share bars and list of finished and running campaigns. Starting a campaign goes
 * through gotoselectemployee, which checks the money and the chosen campaign and variant, then
 * godevelopmarketing, which pays, queues the campaign and marks the staff busy. Init must cache
 * the panel transforms before any refresh, and cancelabandon indexes the lists built by the last
 * refresh.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;

public class UiMarketing2 : MonoBehaviour
{

    /// <summary>
    /// Each of these arrays holds two entries cached by Init, index 0 from detailpanel1 and index 1
    /// from detailpanel2, and is read with active as the index.
    /// </summary>
    Transform[] marketshare;
    Transform[] Title;
    Transform[] ActiveMarketing;
    public Transform selectemployee;
    public Transform selectmarketing;
    public Transform detailpanel1;
    public Transform detailpanel2;
    /// <summary>
    /// Entry i is tinted with the colour worked out for region i.
    /// </summary>
    public Transform[] continent;

    /// <summary>
    /// Finished and running campaigns for the region on show, kept from the last setactivemarketing
    /// so that cancelabandon can map a row number back to an entry.
    /// </summary>
    List<MarketingResult> searcres;
    List<MarketingProggress> searcres2;

    /// <summary>
    /// Which detail panel is shown (0 or 1); it stays -1 until a region from 0 to 4 is picked.
    /// </summary>
    int active = -1;
    /// <summary>
    /// -1 means no region is chosen; OnEnable resets it so the first pick always counts as a
    /// change.
    /// </summary>
    int activeregion = -1;

    /// <summary>
    /// Index into DataStore.Instance.MarketingList, while selectedvariant indexes that entry's
    /// variant array; -1 means nothing is chosen.
    /// </summary>
    public int selectedmarketing = -1;
    public int selectedvariant = -1;
    /// <summary>
    /// Names of the employees picked for the campaign, later looked up with getemployeebyname.
    /// </summary>
    List<string> selectedemployee = new List<string>();

    #region 'Monobehaviour'

    // Use this for initialization
    void Awake()
    {
        // Awake runs before OnEnable, so the cached transforms exist before the first refresh.
        Init();
    }

    void OnEnable()
    {

        activeregion = -1;
        selectmarketing.gameObject.SetActive(false);
        selectemployee.gameObject.SetActive(false);
        // Called with -1, this hides both detail panels.
        selectregion(activeregion);
        setregioncolor();
        setdemographicname();
        // The game is paused here and resumed in OnDisable, so it stays stopped only while the
        // screen is open.
        GameManager.Instance.PauseGame();
    }

    void OnDisable()
    {
        selectmarketing.gameObject.SetActive(false);
        selectemployee.gameObject.SetActive(false);
        GameManager.Instance.ResumeGame();
    }

    #endregion

    #region 'functions'

    public void gotoselectemployee()
    {
        if (selectemployee != null && selectmarketing != null && selectmarketing.GetComponent<UISelectMarketing>() != null)
        {

            // The cost is checked against cashtemp, but godevelopmarketing deducts it from
            // CompanyProperties.Cash. With no campaign chosen there is no cost, and the warning below shows.
            if (selectedmarketing == -1 || DataStore.Instance.MarketingList[selectedmarketing].developmentcost <= GameManager.Instance.cashtemp)
            {
                // The choice is copied into fields so that godevelopmarketing can use it once the
                // employee pick is confirmed.
                selectedmarketing = selectmarketing.GetComponent<UISelectMarketing>().Selectedmarketing;
                selectedvariant = selectmarketing.GetComponent<UISelectMarketing>().Selectedvariant;

                // Either index still at -1 means the player has not finished choosing, so the
                // picker's warning is shown instead.
                if (selectedmarketing == -1 || selectedvariant == -1)
                {
                    selectmarketing.GetComponent<UISelectMarketing>().ShowWarning();
                }
                else
                {
                    selectemployee.gameObject.SetActive(true);
                    selectemployee.GetComponent<UIEmployeeResearchSelect>().UpdateEmployeeList();
                    selectemployee.GetComponent<UIEmployeeResearchSelect>().setDesc();
                }
            }
            else
            {
                GameManager.Instance.ShowWarning("Whoops. It looks like you don't have enough money. Try to do some contract work.");
            }
        }
    }

    void setdemographicname()
    {
        foreach (Transform temp in marketshare)
        {
            for (int i = 0; i < temp.childCount; i++)
            {
                // The last child of Value is left out; child 0 is the player's company and child j
                // from 1 upward is competitor j - 1. For example, five children and three
                // competitors make j run from 0 to 3.
                for (int j = 0; j < temp.GetChild(i).FindChild("Bar").FindChild("Value").childCount - 1; j++)
                {
                    temp.GetChild(i).FindChild("Bar").FindChild("Value").GetChild(j).FindChild("ToolTip").gameObject.SetActive(false);
                    if (j == 0)
                    {
                        temp.GetChild(i).FindChild("Bar").FindChild("Value").GetChild(j).FindChild("ToolTip").FindChild("Name").FindChild("Value").GetComponent<Text>().text = GameManager.GameInstance.CompanyProperties.CompanyName;
                    }
                    else if (j - 1 < GameManager.GameInstance.CompetitorList.Count)
                    {
                        // Children beyond the number of competitors keep whatever name they
                        // already had.
                        temp.GetChild(i).FindChild("Bar").FindChild("Value").GetChild(j).FindChild("ToolTip").FindChild("Name").FindChild("Value").GetComponent<Text>().text = GameManager.GameInstance.CompetitorList[j - 1].CompanyName;
                    }
                }
            }
        }
    }

    void setregioncontent(int region = -1)
    {
        // Regions 0 and 1 use detail panel 0 and regions 2 to 4 use panel 1; any other value keeps
        // the current panel and active unchanged, but the region is still passed on and
        // setmarketing still runs.
        switch (region)
        {
            case 0:
            case 1:
                {
                    activedetail(0);
                    active = 0;
                    break;
                }
            case 2:
            case 3:
            case 4:
                {
                    activedetail(1);
                    active = 1;
                    break;
                }
            default:
                break;
        }
        if (selectmarketing != null && selectmarketing.GetComponent<UISelectMarketing>() != null)
        {
            // Tells the campaign picker which region the campaign is for.
            selectmarketing.GetComponent<UISelectMarketing>().Selectedregion = region;
        }
        setmarketing();
    }

    public void selectregion(int region = -1)
    {
        if (marketshare == null)
        {
            // Builds the cached transforms if they are still unset, so the refresh steps that
            // follow do not read null arrays.
            Init();
        }
        if (region != -1)
        {
            // Picking the region that is already shown does nothing, so its panel is not refreshed
            // again here.
            if (region != activeregion)
            {
                activeregion = region;
                setregioncontent(activeregion);
            }
        }
        else
        {
            // -1 hides both panels but leaves activeregion and active as they were.
            activedetail(2);
        }
    }

    void setregioncolor()
    {
        if (continent != null)
        {
            for (int i = 0; i < continent.Length; i++)
            {
                // Each continent entry needs an Image component.
                continent[i].GetComponent<Image>().color = getcontinentcolor(i);
            }
        }
    }

    /// <summary>
    /// Returns the colour of the region's leader, but only if its lead passes the threshold. temp
    /// holds the gap between the winner and the runner-up. Example: company 0.30, competitor 0.45,
    /// marketingoffset 10 gives a gap of 0.15, which is above 0.10, so the competitor colour is used.
    /// </summary>
    Color getcontinentcolor(int region = -1)
    {
        // With max starting at 0, the first branch makes the company the leader for any
        // non-negative share, and temp becomes the company's own share.
        float max = 0f;
        float competitorshare = 0f;
        float temp = 0f;
        Color res = new Color();
        if(GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count == 0)
        {
            // If the company has no features, every region stays neutral.
            return GameProperties.Instance.neutralcolor;
        }
        if (GameManager.GameInstance.CompanyProperties.getmarketshare(region) >= max)
        {
            temp = GameManager.GameInstance.CompanyProperties.getmarketshare(region) - max;
            temp = Mathf.Abs(temp);
            max = GameManager.GameInstance.CompanyProperties.getmarketshare(region);
            res = GameProperties.Instance.companycolor;
        }
        if (GameManager.GameInstance.CompetitorList != null)
        {
            for (int i = 0; i < GameManager.GameInstance.CompetitorList.Count; i++)
            {
                competitorshare = GameManager.GameInstance.CompetitorList[i].getmarketshare(region);
                // A new leader sets temp to its lead over the previous leader; otherwise a closer
                // runner-up shrinks temp. For example, company 0.40 and competitors 0.35 and 0.10
                // give temp 0.05, so with marketingoffset 10 the region stays neutral. A tie also
                // drives temp to 0.
                if (competitorshare > max)
                {
                    temp = Mathf.Abs(competitorshare - max);
                    max = competitorshare;
                    // There must be a competitorcolor entry for every competitor index.
                    res = GameProperties.Instance.competitorcolor[i];
                }
                else if (max - competitorshare < temp)
                {
                    temp = max - competitorshare;
                }
            }
        }

        // marketingoffset is in percent while shares are fractions, so an offset of 10 becomes
        // 0.10.
        if(temp> (GameProperties.Instance.marketingoffset/100f))
        {
            return res;
        }
        else
        {
            return GameProperties.Instance.neutralcolor;
        }
        
    }

    void activedetail(int id = -1)
    {
        // Both panels are turned off first, so a panel that was already active is disabled and
        // then re-enabled, which fires its components' OnDisable and OnEnable again. Any id other
        // than 0 or 1 leaves both panels off.
        switch (id)
        {
            case 0:
                {
                    detailpanel1.gameObject.SetActive(false);
                    detailpanel2.gameObject.SetActive(false);
                    detailpanel1.gameObject.SetActive(true);
                    break;
                }
            case 1:
                {
                    detailpanel1.gameObject.SetActive(false);
                    detailpanel2.gameObject.SetActive(false);
                    detailpanel2.gameObject.SetActive(true);
                    break;
                }
            default:
                {
                    detailpanel1.gameObject.SetActive(false);
                    detailpanel2.gameObject.SetActive(false);
                    break;
                }
        }
    }

    void Init()
    {
        marketshare = new Transform[2];
        Title = new Transform[2];
        ActiveMarketing = new Transform[2];
        // The paths are fixed child names in the panel hierarchy; FindChild returns null for a
        // missing name, so renaming a child causes a NullReferenceException here.
        marketshare[0] = detailpanel1.FindChild("Panel").FindChild("Content").FindChild("DemographyContent").FindChild("Content");
        marketshare[1] = detailpanel2.FindChild("Panel").FindChild("Content").FindChild("DemographyContent").FindChild("Content");
        Title[0] = detailpanel1.FindChild("Panel").FindChild("Title");
        Title[1] = detailpanel2.FindChild("Panel").FindChild("Title");
        ActiveMarketing[0] = detailpanel1.FindChild("Panel").FindChild("Content").FindChild("ActiveMarketing").FindChild("Scroll").FindChild("ScrollHelper").FindChild("Content");
        ActiveMarketing[1] = detailpanel2.FindChild("Panel").FindChild("Content").FindChild("ActiveMarketing").FindChild("Scroll").FindChild("ScrollHelper").FindChild("Content");
    }

    void setmarketing()
    {
        // Nothing is refreshed unless both a panel and a region are set.
        if (active != -1 && activeregion != -1)
        {
            // Country is indexed by the same region number that the continents use.
            Title[active].GetComponent<Text>().text = GameManager.GameInstance.Country[activeregion].name;
            setmarketshare();
            setactivemarketing();
        }
    }

    void setmarketshare()
    {
        if (activeregion != -1 && active != -1)
        {
            // Row j of the demography content shows demography entry j of the region's country, so
            // the country needs at least as many entries as there are rows.
            for (int j = 0; j < marketshare[active].childCount; j++)
            {
                setdemographynode(marketshare[active].GetChild(j).FindChild("Bar").FindChild("Value"), j);
            }
        }
    }

    public void godevelopmarketing()
    {
        if (selectemployee != null && selectemployee.GetComponent<UIEmployeeResearchSelect>() != null
             && selectedvariant != -1 && selectedmarketing != -1
             && activeregion != -1)
        {
            selectedemployee = selectemployee.GetComponent<UIEmployeeResearchSelect>().GetSelectedEmployee();
            // An empty pick shows the picker's warning and keeps both pickers open.
            if (selectedemployee.Count == 0)
            {
                selectemployee.GetComponent<UIEmployeeResearchSelect>().showwarning();
            }
            else
            {
                // Paying, queueing and marking employees busy all happen together, and only once
                // at least one employee is picked.
                selectemployee.gameObject.SetActive(false);
                selectmarketing.gameObject.SetActive(false);
                GameManager.GameInstance.CompanyProperties.Cash -= DataStore.Instance.MarketingList[selectedmarketing].developmentcost;
                GameManager.GameInstance.MarketingOnProggress.Add(new MarketingProggress(selectedmarketing, selectedemployee, selectedvariant, activeregion));
                foreach (string a in selectedemployee)
                {
                    // Each picked employee is made unavailable and labelled with the marketing
                    // activity.
                    GameManager.Instance.getemployeebyname(a).Available = false;
                    GameManager.Instance.getemployeebyname(a).Activity = "Working On Marketing";
                }
                // Refreshes the panel so the new campaign appears in the active list straight
                // away.
                setmarketing();
            }
        }
    }

    void setactivemarketing()
    {
        if (activeregion != -1 && active != -1)
        {
            // Finished campaigns for the region fill the rows first, then running ones. For
            // example, two finished, one running and five rows put results in rows 0 and 1 and
            // searcres2[0] in row 2, and hide rows 3 and 4; entries beyond the row count are not
            // shown.
            searcres = GameManager.GameInstance.CompanyProperties.Companymarketing.Where(x => x.region == activeregion).ToList();
            searcres2 = GameManager.GameInstance.MarketingOnProggress.Where(x => x.Region == activeregion).ToList<MarketingProggress>();
            if (searcres.Count + searcres2.Count > 0)
            {
                // Three parents up from the row container is the ActiveMarketing section, which is
                // shown only when the region has at least one campaign.
                ActiveMarketing[active].parent.parent.parent.gameObject.SetActive(true);
                for (int j = 0; j < ActiveMarketing[active].childCount; j++)
                {
                    if (j < searcres.Count + searcres2.Count)
                    {
                        ActiveMarketing[active].GetChild(j).gameObject.SetActive(true);
                        if (j < searcres.Count)
                        {
                            setmarketingnode(ActiveMarketing[active].GetChild(j), searcres[j]);
                        }
                        else
                        {
                            setmarketingnode(ActiveMarketing[active].GetChild(j), searcres2[j - searcres.Count]);
                        }
                    }
                    else
                    {
                        ActiveMarketing[active].GetChild(j).gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                ActiveMarketing[active].parent.parent.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Scratch value used only by setdemographynode.
    /// </summary>
    float valuetemp;

    void setdemographynode(Transform demo, int id)
    {
        // The bar width is the container width times the demographic's percentage; for example, a
        // width of 300 and 40 percent give 120.
        valuetemp = demo.parent.GetComponent<RectTransform>().rect.width * GameManager.GameInstance.Country[activeregion].demography[id].precentage / 100f;
        demo.GetComponent<LayoutElement>().minWidth = valuetemp;
        demo.parent.parent.FindChild("Percentage").GetComponent<Text>().text = Mathf.RoundToInt(GameManager.GameInstance.Country[activeregion].demography[id].precentage) + "%";
        if (activeregion != -1 && id != -1)
        {
            for (int j = 0; j < demo.childCount - 1; j++)
            {
                if (j == 0)
                {
                    // Each company segment takes its market share, a fraction, of that bar: a
                    // share of 0.25 of 120 gives 30. The last child is not sized, and children for
                    // competitors that do not exist are hidden.
                    demo.GetChild(j).GetComponent<LayoutElement>().minWidth = GameManager.GameInstance.CompanyProperties.getmarketshare(activeregion, id) * demo.GetComponent<LayoutElement>().minWidth;
                }
                else if (j - 1 < GameManager.GameInstance.CompetitorList.Count)
                {
                    demo.GetChild(j).gameObject.SetActive(true);
                    demo.GetChild(j).GetComponent<LayoutElement>().minWidth = GameManager.GameInstance.CompetitorList[j - 1].getmarketshare(activeregion, id) * demo.GetComponent<LayoutElement>().minWidth;
                }
                else
                {
                    demo.GetChild(j).gameObject.SetActive(false);
                }
            }
        }
    }

    void setmarketingnode(Transform dm, MarketingResult content)
    {

        dm.FindChild("Image").GetComponent<Image>().sprite = DataStore.Instance.MarketingList[content.marketingindex].spriteImage;
        dm.FindChild("MarketingName").GetComponent<Text>().text = DataStore.Instance.MarketingList[content.marketingindex].name;
        dm.FindChild("Content").FindChild("Variant").GetComponent<Text>().text = DataStore.Instance.MarketingList[content.marketingindex].variant[content.marketingvariant].name;
        dm.FindChild("Content").FindChild("Date").gameObject.SetActive(true);
        // Shows the whole days since the campaign began.
        dm.FindChild("Content").FindChild("Date").GetComponent<Text>().text = (GameManager.GameInstance.Date - content.marketingbegin).Days + " Days";
        dm.FindChild("Score").gameObject.SetActive(true);
        dm.FindChild("Proggress").gameObject.SetActive(false);
        // Finished campaigns show a score and hide the progress bar; running ones do the reverse
        // below.
        dm.FindChild("Score").FindChild("Value").GetComponent<Text>().text = content.score + string.Empty;
    }

    void setmarketingnode(Transform dm, MarketingProggress content)
    {
        dm.FindChild("Image").GetComponent<Image>().sprite = DataStore.Instance.MarketingList[content.Marketingindex].spriteImage;
        dm.FindChild("MarketingName").GetComponent<Text>().text = DataStore.Instance.MarketingList[content.Marketingindex].name;
        dm.FindChild("Content").FindChild("Variant").GetComponent<Text>().text = DataStore.Instance.MarketingList[content.Marketingindex].variant[content.Variant].name;
        dm.FindChild("Content").FindChild("Date").gameObject.SetActive(false);
        dm.FindChild("Score").gameObject.SetActive(false);
        dm.FindChild("Proggress").gameObject.SetActive(true);
        // getProgress is read as a percentage, so 42.7 shows as 42% and fills the bar to 0.427.
        dm.FindChild("Proggress").FindChild("Value").GetComponent<Text>().text = Mathf.FloorToInt(content.Activity.getProgress(GameManager.GameInstance.Date)) + "%";
        dm.FindChild("Proggress").FindChild("Frame").FindChild("Fill").GetComponent<Image>().fillAmount = content.Activity.getProgress(GameManager.GameInstance.Date) / 100f;
    }

    public void cancelabandon(int id = -1)
    {
        // id counts rows in the order setactivemarketing laid them out, and out-of-range ids are
        // ignored; setactivemarketing must have run first so that both lists exist.
        if(id>-1&&id<searcres.Count+searcres2.Count)
        {
            if(id>=searcres.Count)
            {
                // For example, with two finished entries, id 3 cancels searcres2[1] and removes it
                // from the running list.
                searcres2[id - searcres.Count].marketingcancel();
                GameManager.GameInstance.MarketingOnProggress.Remove(searcres2[id - searcres.Count]);
            }
            else
            {
                // A finished campaign is only removed from the company's list.
                GameManager.GameInstance.CompanyProperties.Companymarketing.Remove(searcres[id]);
            }
            // Rebuilds both lists, so later row numbers match the new layout.
            setmarketing();
        }
        
    }

    #endregion
}
