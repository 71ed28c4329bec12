/*
 * Drives a vacation-picker window. On Awake it caches child UI elements, lets the player cycle
 * through DataStore.Instance.VacationList with wrap-around, and fills the name, price, time,
 * description and image for the current entry. Opening the window fades its images and texts in
 * from transparent and pops the panel to 1.1 scale before it settles at 1.0. Closing resets scale
 * to zero and alpha to one so the next open animates again. SendVacation charges the chosen
 * vacation's cost, marks the employee named in SelectedEmployee as away, records progress with
 * GameManager and may queue one random event.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIVacation : MonoBehaviour
{
    /// <summary>
    /// Index into DataStore.Instance.VacationList of the entry on screen; ChangeVacation wraps it
    /// back into range after every step.
    /// </summary>
    private int _selected;
    private Transform _leftArrow;
    private Transform _rightArrow;
    private Transform _vacationName;
    private Transform _vacationPrice;
    private Transform _vacationTime;
    private Transform _vacationDesc;
    private Transform _vacationEff;
    private Transform _vacationImage;
    /// <summary>
    /// Not assigned in this class; SendVacation uses it both to look up the employee and to tag the
    /// new progress entry.
    /// </summary>
    public string SelectedEmployee;

    private void Awake()
    {
        // Every reference hangs under Panel/Content. If a child is renamed or moved, FindChild
        // returns null and the later accesses throw.
        _leftArrow = transform.FindChild("Panel").FindChild("Content").FindChild("LeftArrowButton");
        _rightArrow = transform.FindChild("Panel").FindChild("Content").FindChild("RightArrowButton");
        _vacationTime = transform.FindChild("Panel").FindChild("Content").FindChild("VacationTime");
        // The price is written into the label of the purchase button, one level deeper than the
        // other fields.
        _vacationPrice = transform.FindChild("Panel").FindChild("Content").FindChild("Button").FindChild("Text");
        _vacationName = transform.FindChild("Panel").FindChild("Content").FindChild("VacationName");
        _vacationDesc = transform.FindChild("Panel").FindChild("Content").FindChild("VacationDescription");
        _vacationEff = transform.FindChild("Panel").FindChild("Content").FindChild("VacationEffect");
        _vacationImage = transform.FindChild("Panel").FindChild("Content").FindChild("VacationImage");
    }

    private void Start()
    {
        _selected = 0;
        ChangeVacation(0);
    }

    /// <summary>
    /// Shifts the selection by a; a step of zero just redraws without the click sound. With 3
    /// vacations, stepping -1 from index 0 gives -1, which wraps to 2, and stepping +1 from index 2
    /// gives 3, which wraps to 0.
    /// </summary>
    public void ChangeVacation(int a)
    {
        if (a != 0)
        {
            GameManager.Instance.playsongs(soundtype.click);
        }
        _selected += a;
        if (_selected < 0)
        {
            _selected = DataStore.Instance.VacationList.Count - 1;
        }
        if (_selected >= DataStore.Instance.VacationList.Count)
        {
            _selected = 0;
        }
        // With zero or one vacation there is nothing to cycle through, so both arrows are hidden.
        if (DataStore.Instance.VacationList.Count <= 1)
        {
            _leftArrow.gameObject.SetActive(false);
            _rightArrow.gameObject.SetActive(false);
        }
        else
        {
            _leftArrow.gameObject.SetActive(true);
            _rightArrow.gameObject.SetActive(true);
        }
        // Clearing the EventSystem selection drops focus from the arrow button just pressed.
        EventSystem.current.SetSelectedGameObject(null);
        setDetail();
    }

    void OnEnable()
    {


        // DOFade(...).From() starts each graphic at alpha 0 and tweens it to its current alpha
        // over 0.6 s. SetUpdate(true) runs the tween on unscaled time, so it still plays when
        // Time.timeScale is slowed or zero.
        foreach (Image a in transform.FindChild("Panel").GetComponentsInChildren<Image>())
            a.DOFade(0f, 0.6f).From().SetUpdate(true);
        foreach (Text a in transform.FindChild("Panel").GetComponentsInChildren<Text>())
            a.DOFade(0f, 0.6f).From().SetUpdate(true);

        // The panel overshoots to 1.1 and then settle brings it back to 1.0. The scale starts from
        // whatever OnDisable left, which is zero.
        transform.FindChild("Panel").DOScale(1.1f, 0.3f).OnComplete(settle).SetUpdate(true);

      


        // Every reopen starts again from the first vacation.
        _selected = 0;
        ChangeVacation(0);
    }

    private void settle()
    {

        transform.FindChild("Panel").DOScale(1.0f, 0.1f).SetUpdate(true);
    }

    /// <summary>
    /// Restores the state OnEnable animates from: zero panel scale and full alpha on every image
    /// and text, so the From() fades have alpha 1 as their target. Also resets the cursor to the
    /// normal one with hotspot (21, 10).
    /// </summary>
    void OnDisable()
    {
        transform.FindChild("Panel").localScale = new Vector3(0f, 0f, 0f);
        foreach (Image image in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
        }
        foreach (Text text in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            text.color = new Color(text.color.r, text.color.g, text.color.b, 1f);
        }
        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21f, 10f), CursorMode.Auto);
    }

    public void setDetail()
    {
        // Guards the list index; with an empty list the fields keep whatever they showed before.
        if (DataStore.Instance.VacationList.Count > _selected)
        {
            _vacationName.GetComponent<Text>().text = DataStore.Instance.VacationList[_selected].name;
            // A cost of 250 shows as "$250", and a time of 7 shows as "Time:7 Days".
            _vacationPrice.GetComponent<Text>().text = "$" + DataStore.Instance.VacationList[_selected].cost;
            _vacationDesc.GetComponent<Text>().text = DataStore.Instance.VacationList[_selected].description;
            _vacationTime.GetComponent<Text>().text = "Time:" + DataStore.Instance.VacationList[_selected].time + " Days";
            _vacationImage.GetComponent<Image>().sprite = DataStore.Instance.VacationList[_selected].sprite;
        }
    }

    public void SendVacation()
    {
        // Affordability is checked against GameManager.Instance.cashtemp, while the charge itself
        // goes through Addcash below.
        if (DataStore.Instance.VacationList[_selected].cost <= GameManager.Instance.cashtemp)
        {
            if (DataStore.Instance.VacationList.Count > _selected)
            {
                Employee employee = GameManager.Instance.getemployeebyname(SelectedEmployee);
                GameManager.Instance.playsongs(soundtype.cashout);
                employee.Available = false;
                employee.Activity = "On Vacation";
                GameManager.Instance.getemployeebehavior(SelectedEmployee).sendvacation2();
                GameManager.Instance.senddata("BeginVacation", DataStore.Instance.VacationList[_selected].name);
                GameManager.Instance.Addcash(-DataStore.Instance.VacationList[_selected].cost);
                GameManager.GameInstance.VacationOnProgress.Add(new VacationProggress(DataStore.Instance.VacationList[_selected], SelectedEmployee));
                GameManager.Instance.UpdateProggress();
                // The next time the window is used, it starts from the first vacation.
                _selected = 0;

                // Non-CEO employees roll separately for each of the two events. Random.Range(0,
                // 100) yields 0 to 99, so a probability of 30 passes 30 times in 100. If both
                // rolls pass, one of the two is picked at random, so at most one event is added
                // per trip.
                eventpool = new System.Collections.Generic.List<eventtemp>();
                if (employee.Title != EmployeeTitle.CEO)
                {
                    if (Random.Range(0, 100) < GameManager.Instance.geteventprobability(eventname.takenhostage))
                        eventpool.Add(new eventtemp(eventname.takenhostage, SelectedEmployee, string.Empty, string.Empty));

                    if (Random.Range(0, 100) < GameManager.Instance.geteventprobability(eventname.vacation2))
                        eventpool.Add(new eventtemp(eventname.vacation2, SelectedEmployee, string.Empty, string.Empty));

                    if (eventpool.Count > 0)
                    {
                        GameManager.Instance.addevent(eventpool[Random.Range(0, eventpool.Count)]);
                    }
                }



                // Closes the windows once the purchase is done.
                GameManager.Instance.deactiveallwindow();
            }
        }
        else
        {
            GameManager.Instance.ShowWarning("Whoops. It looks like you don't have enough money. Try to do some contract work.");
        }
    }

    /// <summary>
    /// Replaced with a fresh list at each purchase, so events from an earlier trip never carry
    /// over.
    /// </summary>
    System.Collections.Generic.List<eventtemp> eventpool = new System.Collections.Generic.List<eventtemp>();
    void Update()
    {

    }
}
