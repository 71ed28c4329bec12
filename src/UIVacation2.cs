/*
 * Lists every vacation from DataStore as a card and sends the named employee on the one picked.
 * OnEnable fades the panel in on unscaled time and rebuilds the cards, and each card's button
 * passes its index to SendVacation. SendVacation refuses a plain motivation boost for an employee
 * already at max motivation, then checks cash against the scaled cost. If the cash covers it, it
 * marks the employee away, charges the cost, queues a VacationProggress and may raise one random
 * event. OnDisable restores full alpha and the normal cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIVacation2 : MonoBehaviour
{
    [SerializeField]
    Transform buttonParent;
    [SerializeField]
    Transform trainingvacationnode;

    /// <summary>
    /// Employee name, looked up through getemployeebyname each time a vacation is sent. It must be
    /// set before any card is clicked.
    /// </summary>
    public string SelectedEmployee;
    /// <summary>
    /// Candidate events for one send; the list is rebuilt on every successful vacation.
    /// </summary>
    List<eventtemp> eventpool = new List<eventtemp>();

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        foreach (Image im in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            im.DOFade(0f, 0.6f).From().SetUpdate(true);
        }
        foreach (Text te in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            te.DOFade(0f, 0.6f).From().SetUpdate(true);
        }
        // Cards are rebuilt on every enable, so they match the current vacation list and cost
        // multiplier.
        UpdateVacationList();
    }

    void UpdateVacationList()
    {
        RemoveAllVacation();
        for (int i = 0; i < DataStore.Instance.VacationList.Count; i++)
        {
            Transform but = Instantiate(trainingvacationnode);
            setprop(but, DataStore.Instance.VacationList[i]);
            but.SetParent(buttonParent);
            but.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            // Copied on each pass so every button's listener keeps its own index.
            int i2 = i;
            but.FindChild("Detail").FindChild("Image").FindChild("Button").GetComponent<Button>().onClick.AddListener(() => SendVacation(i2));
        }
    }


    void setprop(Transform button, Vacation vacation)
    {
        button.FindChild("Detail").FindChild("Name").GetComponent<Text>().text = vacation.name;
        button.FindChild("Image").FindChild("img").GetComponent<Image>().sprite = vacation.thumb;

        // Both branches set every element's visibility explicitly, so neither a demo-locked card
        // nor an open card depends on the prefab's defaults.
        if (vacation._excludeindemo)
        {
            button.FindChild("Detail").FindChild("Desc").GetComponent<Text>().text = "Not Available in Demo";
            button.FindChild("Detail").FindChild("Name").FindChild("Time").gameObject.SetActive(false);
            button.FindChild("Detail").FindChild("Effect").gameObject.SetActive(false);
            button.FindChild("Detail").FindChild("Image").FindChild("Button").gameObject.SetActive(false);
            button.FindChild("Lock").gameObject.SetActive(true);
        }
        else
        {
            button.FindChild("Detail").FindChild("Desc").GetComponent<Text>().text = vacation.description;
            button.FindChild("Detail").FindChild("Name").FindChild("Time").gameObject.SetActive(true);
            button.FindChild("Detail").FindChild("Effect").gameObject.SetActive(true);
            button.FindChild("Detail").FindChild("Image").FindChild("Button").gameObject.SetActive(true);
            button.FindChild("Lock").gameObject.SetActive(false);
        }

        button.FindChild("Detail").FindChild("Name").FindChild("Time").GetComponent<Text>().text = (vacation.time / 7) + " Weeks";
        // A vacation that raises max motivation shows that effect; otherwise the plain motivation
        // gain is shown. For example, a max increment of 0 and a motivation increment of 15 give
        // "Motivation +15".
        if (vacation.maxmotivationincrement > 0)
        {
            button.FindChild("Detail").FindChild("Effect").GetComponent<Text>().text = "Max Motivation +" + (vacation.maxmotivationincrement);
        }
        else
        {
            button.FindChild("Detail").FindChild("Effect").GetComponent<Text>().text = "Motivation +" + (vacation.motivationincrement);
        }
        // The price shown is the cost times the vacation multiplier, rounded to whole dollars. It
        // is the same product that SendVacation checks and charges.
        button.FindChild("Detail").FindChild("Image").FindChild("Button").FindChild("Text").GetComponent<Text>().text = "$" + Math.Round(vacation.cost * GameManager.GameInstance.Multi.Vacationcostmultiplier, 0);
    }


    void RemoveAllVacation()
    {
        // The count is taken before the loop because DestroyImmediate removes each child at once,
        // which moves the next child to index 0.
        int _childamount = buttonParent.childCount;
        for (int i = 0; i < _childamount; i++)
        {
            DestroyImmediate(buttonParent.GetChild(0).gameObject);
        }
    }

    public void SendVacation(int _selected)
    {
        // Blocks a vacation that only raises current motivation when the employee's motivation
        // already equals its max. Vacations with a max-motivation increment still go through in
        // that case.
        if(DataStore.Instance.VacationList.Count > _selected && DataStore.Instance.VacationList[_selected].maxmotivationincrement == 0 && GameManager.Instance.getemployeebyname(SelectedEmployee).Motivation.Value == GameManager.Instance.getemployeebyname(SelectedEmployee).Motivation.Max)
        {
            GameManager.Instance.ShowWarning("Can't increase employee motivation anymore");
            return;
        }

        // Uses the same multiplied cost that is deducted below. With too little cash, only a
        // warning is shown.
        if (DataStore.Instance.VacationList[_selected].cost * GameManager.GameInstance.Multi.Vacationcostmultiplier <= GameManager.Instance.cashtemp)
        {
            if (DataStore.Instance.VacationList.Count > _selected)
            {
                Employee em = GameManager.Instance.getemployeebyname(SelectedEmployee);
                GameManager.Instance.playsongs(soundtype.cashout);

                em.Available = false;
                em.Activity = "On Vacation";
                GameManager.Instance.getemployeebehavior(SelectedEmployee).sendvacation2();
                GameManager.Instance.senddata("BeginVacation", DataStore.Instance.VacationList[_selected].name);
                GameManager.Instance.Addcash(-DataStore.Instance.VacationList[_selected].cost * GameManager.GameInstance.Multi.Vacationcostmultiplier);
                GameManager.GameInstance.VacationOnProgress.Add(new VacationProggress(DataStore.Instance.VacationList[_selected], SelectedEmployee));
                GameManager.Instance.UpdateProggress();
                eventpool = new List<eventtemp>();
                // CEOs never trigger vacation events.
                if (em.Title != EmployeeTitle.CEO)
                {
                    // Range(0, 100) returns 0 to 99, so a probability of 25 fires on 25 of 100
                    // rolls. The two events are rolled independently.
                    if (UnityEngine.Random.Range(0, 100) < GameManager.Instance.geteventprobability(eventname.takenhostage))
                    {
                        eventpool.Add(new eventtemp(eventname.takenhostage, SelectedEmployee, string.Empty, string.Empty));
                    }

                    if (UnityEngine.Random.Range(0, 100) < GameManager.Instance.geteventprobability(eventname.vacation2))
                    {
                        eventpool.Add(new eventtemp(eventname.vacation2, SelectedEmployee, string.Empty, string.Empty));
                    }

                    // When both events hit, one is picked at random, so each vacation adds at most
                    // one event.
                    if (eventpool.Count > 0)
                    {
                        GameManager.Instance.addevent(eventpool[UnityEngine.Random.Range(0, eventpool.Count)]);
                    }
                }
                GameManager.Instance.deactiveallwindow();
            }
        }
        else
        {
            GameManager.Instance.ShowWarning("Whoops. It looks like you don't have enough money. Try to do some contract work.");
        }
    }



    void tes()
    {
        transform.FindChild("Panel").DOScale(new Vector3(1f, 1f, 1f), 0.1f).SetUpdate(true);
    }

    void OnDisable()
    {
        foreach (Image im in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            // Forces alpha back to 1, so a fade cut short by disabling does not become the end
            // value of the next From() fade.
            im.color = new Color(im.color.r, im.color.g, im.color.b, 1f);
        }
        foreach (Text te in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            te.color = new Color(te.color.r, te.color.g, te.color.b, 1f);
        }
        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21.0f, 10.0f), CursorMode.Auto);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
