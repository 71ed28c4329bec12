/*
 * Shows the training window for one employee. It keeps at most one training per stat from
 * DataStore, lets the arrows step through them, and shows the current training's cost, name,
 * description, time, image and stat gains. SetSelectedEmployee must come first because the choice
 * depends on that employee's stats. SentTraining charges the cost, marks the employee busy,
 * records a TrainingProggress and closes all windows; without enough cash it only shows a warning.
 * OnEnable plays the panel's pop-in, and OnDisable resets the panel for the next opening.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class UITraining : MonoBehaviour
{
    Employee _selectedEmployee;
    Transform _price;
    Transform _name;
    Transform _desc;
    Transform _image;
    Transform _leftArrow;
    Transform _rightArrow;
    Transform _effect;
    Transform _time;
    int _selected;
    /// <summary>
    /// Fixed slots: 0 tech, 1 usability, 2 aesthetic, 3 marketing. A slot stays null when no
    /// training targets that stat.
    /// </summary>
    Training[] _trainingList = new Training[4];

    void Awake()
    {
        // Child lookups happen here. setSelected and setDetail2 call init again if _price is still
        // null, so they also work before Awake.
        init();
    }

    void Start()
    {

    }
    void OnEnable()
    {
        foreach (Image img in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
           // Each image fades in from alpha 0 to its current alpha. OnDisable restores alpha 1 so
           // the next opening fades to full.
           img.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        foreach (Text txt in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            txt.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        transform.FindChild("Panel").DOScale(1.1f, 0.3f).SetUpdate(true).OnComplete(settle);
    }

    void settle()
    {
        transform.FindChild("Panel").DOScale(1, 0.1f).SetUpdate(true);
    }

    void OnDisable()
    {
        // The panel's scale is zeroed on hide, so the next OnEnable pops it from 0 up to 1.1
        // before settle brings it to 1.
        transform.FindChild("Panel").localScale = new Vector3(0, 0, 0);
        foreach (Image img in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, 1);
        }
        foreach (Text txt in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, 1);
        }

        // Restores the normal cursor with its hotspot at (21, 10).
        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto);
    }

    public void SetSelectedEmployee(Employee employee)
    {
        _selectedEmployee = employee;
        SetTrainingList();
    }

    void init()
    {
        _image = transform.FindChild("Panel").FindChild("Content").transform.FindChild("TrainingImage");
        _name = transform.FindChild("Panel").FindChild("Content").transform.FindChild("TrainingName");
        _desc = transform.FindChild("Panel").FindChild("Content").transform.FindChild("TrainingDescription");
        _price = transform.FindChild("Panel").FindChild("Content").transform.FindChild("Button").FindChild("Text");
        _leftArrow = transform.FindChild("Panel").FindChild("Content").transform.FindChild("LeftArrowButton");
        _rightArrow = transform.FindChild("Panel").FindChild("Content").transform.FindChild("RightArrowButton");
        _effect = transform.FindChild("Panel").FindChild("Content").transform.FindChild("TrainingEffect");
        _time = transform.FindChild("Panel").FindChild("Content").transform.FindChild("TrainingTime");

    }

    public void SetTrainingList()
    {
        Training[] templist = new Training[4];
        bool tech = false;
        bool usability = false;
        bool aesthetic = false;
        bool marketing = false;
        // For each stat, the slot is overwritten by every matching training in list order until
        // one has a maxvalue above the employee's stat; the flag then locks that slot. Example:
        // tech trainings A (max 30) then B (max 60) with tech 40: A is stored but not locked, B
        // replaces it and locks, and later tech trainings are skipped. If none qualifies, the slot
        // keeps the last matching training.
        for (int i = 0; i < DataStore.Instance.TrainingList.Count; i++)
        {
            if (DataStore.Instance.TrainingList[i].maxvalue.stat == stattype.tech && !tech)
            {
                templist[0] = DataStore.Instance.TrainingList[i];
                // Employee stats are looked up by their string names.
                if(_selectedEmployee.Stats["tech"].Value < DataStore.Instance.TrainingList[i].maxvalue.value)
                {
                    tech = true;
                }
            }
            else if (DataStore.Instance.TrainingList[i].maxvalue.stat == stattype.usability && !usability)
            {
                templist[1] = DataStore.Instance.TrainingList[i];
                if (_selectedEmployee.Stats["usability"].Value < DataStore.Instance.TrainingList[i].maxvalue.value)
                {
                    usability = true;
                }
            }
            else if (DataStore.Instance.TrainingList[i].maxvalue.stat == stattype.aesthetic && !aesthetic)
            {
                templist[2] = DataStore.Instance.TrainingList[i];
                if (_selectedEmployee.Stats["aesthetic"].Value < DataStore.Instance.TrainingList[i].maxvalue.value)
                {
                    aesthetic = true;
                }
            }
            else if (DataStore.Instance.TrainingList[i].maxvalue.stat == stattype.marketing && !marketing)
            {
                templist[3] = DataStore.Instance.TrainingList[i];
                if (_selectedEmployee.Stats["marketing"].Value < DataStore.Instance.TrainingList[i].maxvalue.value)
                {
                    marketing = true;
                }
            }
        }

        _trainingList = templist;
        _selected = 0;
        setSelected(0);
    }

    public void setSelected(int a = 0)
    {
        // a is a step: -1 or +1 from the arrows, or 0 to refresh. Only a real step plays the click
        // sound.
        if(a!=0)
            GameManager.Instance.playsongs(soundtype.click);
        if(_price == null)
        {
            init();
        }
        // Wraps around the four slots: -1 from slot 0 goes to 3, and +1 from slot 3 goes to 0.
        _selected += a;
        if (_selected < 0)
        {
            _selected = _trainingList.Length - 1;
        }

        if (_selected>= _trainingList.Length)
        {
            _selected = 0;
        }
        // A skill with no training leaves its slot null; the step goes on past it.
        for (int i = 0; i < _trainingList.Length && _trainingList[_selected] == null; i++)
            _selected = (_selected + (a < 0 ? _trainingList.Length - 1 : 1)) % _trainingList.Length;

        // The arrows depend on how many trainings DataStore holds, not on how many slots are
        // filled.
        if (DataStore.Instance.TrainingList.Count <= 1)
        {
            _leftArrow.gameObject.SetActive(false);
            _rightArrow.gameObject.SetActive(false);
        }
        else
        {
            _leftArrow.gameObject.SetActive(true);
            _rightArrow.gameObject.SetActive(true);
        }
        // Clears the UI selection so the pressed arrow does not keep focus.
        EventSystem.current.SetSelectedGameObject(null);
        setDetail2();
    }

    public void setDetail2()
    {
        if (_price == null)
        {
            init();
        }
        _price.GetComponent<Text>().text = "$" + _trainingList[_selected].cost;
        _desc.GetComponent<Text>().text = _trainingList[_selected].description;
        _name.GetComponent<Text>().text = _trainingList[_selected].name;
        _time.GetComponent<Text>().text = "Time: "+_trainingList[_selected].time+" Weeks";
        _image.GetComponent<Image>().sprite = _trainingList[_selected].spriteimage;
        string texttemp=string.Empty;
        foreach(statvalue a in _trainingList[_selected].statincrement)
        {
            // Shows a range from half the increment, rounded up and at least 1, up to the full
            // value: 5 gives "+ 3 ~ 5", and 1 or 2 gives "+ 1 ~" that value.
            int resulttemp = Mathf.CeilToInt(a.value / 2f);
            if (resulttemp > 1)
                texttemp += a.stat + " + " + resulttemp + " ~ " + a.value + "\n";
            else
                texttemp += a.stat + " + " + 1 + " ~ " + a.value + "\n";

        }
        _effect.GetComponent<Text>().text = texttemp;
    }

    public void SentTraining()
    {
        // Cash equal to the cost is enough.
        if (_trainingList[_selected].cost <= GameManager.Instance.cashtemp)
        {
            GameManager.Instance.playsongs(soundtype.cashout);
            // The employee is marked unavailable and "On Training" before the training is recorded
            // and the cash deducted.
            _selectedEmployee.Available = false;
            _selectedEmployee.Activity = "On Training";
            GameManager.Instance.senddata("BeginTraining", _trainingList[_selected].name);
            GameManager.Instance.getemployeebehavior(_selectedEmployee).sendvacation2();
            GameManager.Instance.Addcash(-_trainingList[_selected].cost);
            GameManager.GameInstance.TrainingOnProggress.Add(new TrainingProggress(_trainingList[_selected], _selectedEmployee));
            GameManager.Instance.UpdateProggress();
            // Closes every window, including this one, which runs OnDisable.
            GameManager.Instance.deactiveallwindow();
        }
        else
        {
            GameManager.Instance.ShowWarning("Whoops. It looks like you don't have enough money. Try to do some contract work.");
        }
    }

    void Update()
    {

    }
}
