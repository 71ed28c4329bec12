/*
 * Upgrade window that pauses the game while open and offers the office one level above the current
 * one. The current office is the entry whose officeID equals the company's companyID; if it or a
 * next-level office is missing, the max panel is shown instead. After the cash check,
 * executeupgrade fades out, charges the cost, switches companyID to the new office, saves and
 * loads that office's scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class UIUpgradeOffice : MonoBehaviour {
    Transform panelmax, paneldetail, stats;
    public Transform upgradeanimation;
    List<OfficeData> nextoffice, currentoffice;
    int nextID;
    List<OfficeData> next;

    void init()
    {
        paneldetail = transform.FindChild("Panel");
        panelmax = transform.FindChild("PanelMax");
        stats = paneldetail.FindChild("Properties").FindChild("OfficeDetail").FindChild("StatDetail");
    }

    void OnEnable()
    {
        Time.timeScale = 0;
        GameManager.Instance.PauseGame();
        if (paneldetail == null)
        {
            init();
        }
        setdetail();
    }

    void setdetail(){
        nextoffice = null;
        currentoffice = DataStore.Instance.office.Where(x => x.officeID == GameManager.GameInstance.CompanyProperties.companyID).ToList();
        // Zero marks that no upgrade is available, and UpgradeOffice then does nothing.
        nextID = 0;
        if (currentoffice.Count > 0)
        {
            // Only the first match of each lookup is used when several entries share an ID or
            // level.
            nextoffice = DataStore.Instance.office.Where(x => x.officelevel == currentoffice[0].officelevel + 1).ToList();
        }

        if (currentoffice.Count < 1 || nextoffice == null || nextoffice.Count <1 )
        {
            panelmax.gameObject.SetActive(true);
            paneldetail.gameObject.SetActive(false);
        }
        else
        {
            panelmax.gameObject.SetActive(false);
            paneldetail.gameObject.SetActive(true);

            paneldetail.FindChild("Image").GetComponent<Image>().sprite = nextoffice[0].officeimage;
            paneldetail.FindChild("OfficeName").GetComponent<Text>().text = nextoffice[0].officename;
            paneldetail.FindChild("OfficeDesc").GetComponent<Text>().text = nextoffice[0].officedec;

            stats.FindChild("Current").FindChild("Employee").GetComponent<Text>().text = currentoffice[0].officeemployee + "";
            stats.FindChild("Current").FindChild("Rent").GetComponent<Text>().text = "$" + currentoffice[0].officemonthly;
            stats.FindChild("Current").FindChild("Cost").GetComponent<Text>().text = "";

            stats.FindChild("Next").FindChild("Employee").GetComponent<Text>().text = nextoffice[0].officeemployee + "";
            stats.FindChild("Next").FindChild("Rent").GetComponent<Text>().text = "$" + nextoffice[0].officemonthly;
            stats.FindChild("Next").FindChild("Cost").GetComponent<Text>().text = "$" + nextoffice[0].officecost;

            nextID = nextoffice[0].officeID;
        }
    }

    public void UpgradeOffice()
    {
        if (nextID != 0)
        {
            next = DataStore.Instance.office.Where(x => x.officeID == nextID).ToList();
            // Cash is only compared against cashtemp here; it is deducted later in
            // executeupgrade2.
            if (next.Count > 0 && next[0].officecost <= GameManager.Instance.cashtemp)
            {
                upgradeanimation.gameObject.SetActive(true);
                GameManager.Instance.playsongs(soundtype.truck);
            }
            else
            {
                GameManager.Instance.ShowWarning("Whoops. It looks like you don't have enough money. Try to do some contract work.");
            }
        }
    }

    public void executeupgrade()
    {
        GameManager.Instance.fadein();
        StartCoroutine(executeupgrade2());
        upgradeanimation.gameObject.SetActive(false);
    }

    /// <summary>
    /// Uses next as filled by UpgradeOffice. The realtime wait matters because OnEnable set
    /// Time.timeScale to 0, under which a scaled wait would never finish.
    /// </summary>
    public IEnumerator executeupgrade2(){
        yield return new WaitForSecondsRealtime(GameProperties.Instance.fadedelay);
        GameManager.Instance.Addcash(-next[0].officecost);
        GameManager.GameInstance.CompanyProperties.companyID = nextID;
        GameManager.Instance.senddata("UpgradeOffice", GameManager.GameInstance.CompanyProperties.companylevel + "");
        GameManager.Instance.PauseGame();
        // The extra furniture is added only when companylevel is 1 at this point.
        if (GameManager.GameInstance.CompanyProperties.companylevel == 1)
        {
            GameManager.Instance.AddFurniture(DataStore.Instance.FurnitureList[3]);
            GameManager.Instance.AddFurniture(DataStore.Instance.FurnitureList[6]);
            GameManager.Instance.AddFurniture(DataStore.Instance.FurnitureList[9]);
        }
        GameManager.Instance.savegame();
        // Saving before the scene load keeps the new companyID and the deducted cash.
        GameManager.Instance.LoadScene(next[0].officeScene);
    }

    /// <summary>
    /// Restores the normal cursor with the same hotspot that changecursor uses on mouse exit.
    /// </summary>
    void OnDisable()
    {
        GameManager.Instance.ResumeGame();
        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21,10), CursorMode.Auto);
    }

}
