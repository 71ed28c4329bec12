/*
 * Shows a training picker for one employee. SetSelectedEmployee stores the employee and calls
 * SetTrainingList, which picks at most one training per stat (tech, usability, aesthetic,
 * marketing) from DataStore into four fixed slots. UpdateTrainingList then destroys the old cards
 * and creates one card per filled slot. Each card's button passes its slot index to SendTraining,
 * which charges the scaled cost, marks the employee busy, queues a TrainingProggress and closes
 * the windows. OnEnable fades the panel in on unscaled time, and OnDisable restores full alpha and
 * the normal cursor.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class UITraining2 : MonoBehaviour
{
    public Transform trainingvacationnode;
    public Transform buttonParent;
    /// <summary>
    /// Indexed by stat: 0 tech, 1 usability, 2 aesthetic, 3 marketing. A null slot means no
    /// training exists for that stat.
    /// </summary>
    Training[] _trainingList = new Training[4];
    /// <summary>
    /// Must be set through SetSelectedEmployee before SetTrainingList or SendTraining run, since
    /// both read this employee's stats and fields.
    /// </summary>
    private Employee _selectedEmployee;
    /// <summary>
    /// Scratch buffer that setprop reuses to build the effect text; it is reset to empty for each
    /// card.
    /// </summary>
    string texttemp;
    int resulttemp;

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        foreach (Image im in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            // From() tweens each alpha from 0 up to its current value. SetUpdate(true) lets the
            // fade run even while Time.timeScale is 0.
            im.DOFade(0f, 0.6f).From().SetUpdate(true);
        }
        foreach (Text te in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            te.DOFade(0f, 0.6f).From().SetUpdate(true);
        }
    }

    void tes()
    {
        // Tweens the panel back to unit scale over 0.1 seconds on unscaled time.
        transform.FindChild("Panel").DOScale(new Vector3(1f,1f,1f), 0.1f).SetUpdate(true);
    }

    void OnDisable()
    {
        foreach (Image im in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            // Forces alpha back to 1. Without this, a fade cut short by disabling would leave a
            // partial alpha, and the next From() fade would treat that partial alpha as its end
            // value.
            im.color = new Color(im.color.r, im.color.g, im.color.b, 1f);
        }
        foreach (Text te in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            te.color = new Color(te.color.r, te.color.g, te.color.b, 1f);
        }
        // Puts the normal cursor image back when the window closes.
        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21.0f, 10.0f), CursorMode.Auto);
    }

    public void SetSelectedEmployee(Employee employee)
    {
        _selectedEmployee = employee;
        SetTrainingList();
    }

    public void SetTrainingList()
    {
        Training[] temptraining = new Training[4];
        // Each flag locks its stat's slot once the loop finds a training whose max value is above
        // the employee's current stat.
        bool techbool = false, usabilittybool = false, aestheticbool = false, marketingbool = false;
        // Until a slot is locked, every later training for that stat overwrites it. The slot ends
        // up with the first training the employee can still gain from or, if none qualifies, the
        // last one listed for that stat. Example: tech trainings with max 20, 40 and 60, and an
        // employee at tech 30. The 20 fills the slot but does not lock it, the 40 replaces it and
        // locks it, and the 60 is skipped.
        for (int i = 0; i < DataStore.Instance.TrainingList.Count; i++)
        {
            if (DataStore.Instance.TrainingList[i].maxvalue.stat == stattype.tech && !techbool)
            {
                temptraining[0] = DataStore.Instance.TrainingList[i];
                if (_selectedEmployee.Stats["tech"].Value < DataStore.Instance.TrainingList[i].maxvalue.value)
                {
                    techbool = true;
                }
            }
            else if (DataStore.Instance.TrainingList[i].maxvalue.stat == stattype.usability && !usabilittybool)
            {
                temptraining[1] = DataStore.Instance.TrainingList[i];
                if (_selectedEmployee.Stats["usability"].Value < DataStore.Instance.TrainingList[i].maxvalue.value)
                {
                    usabilittybool = true;
                }
            }
            else if (DataStore.Instance.TrainingList[i].maxvalue.stat == stattype.aesthetic && !aestheticbool)
            {
                temptraining[2] = DataStore.Instance.TrainingList[i];
                if (_selectedEmployee.Stats["aesthetic"].Value < DataStore.Instance.TrainingList[i].maxvalue.value)
                {
                    aestheticbool = true;
                }
            }
            else if (DataStore.Instance.TrainingList[i].maxvalue.stat == stattype.marketing && !marketingbool)
            {
                temptraining[3] = DataStore.Instance.TrainingList[i];
                if (_selectedEmployee.Stats["marketing"].Value < DataStore.Instance.TrainingList[i].maxvalue.value)
                {
                    marketingbool = true;
                }
            }
        }

        // The whole array is swapped in, so slots for stats with no training at all stay null.
        _trainingList = temptraining;
        UpdateTrainingList();
    }

    /// <summary>
    /// Rebuilds a card for each filled slot from scratch, so buttons from a previous employee never
    /// stay around.
    /// </summary>
    void UpdateTrainingList()
    {
        RemoveAllTraining();
        for (int i = 0; i < _trainingList.Length; i++)
        {
            // A stat with no training leaves its slot null, and gets no card.
            if (_trainingList[i] == null)
                continue;
            Transform but = Instantiate(trainingvacationnode);
            setprop(but, _trainingList[i]);
            // SetParent keeps world scale by default, so the scale is reset after parenting to
            // keep the card at its own size.
            but.SetParent(buttonParent);
            but.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            // Copied on each pass so every listener keeps its own slot index instead of sharing
            // the loop variable.
            int i2 = i;
            but.FindChild("Detail").FindChild("Image").FindChild("Button").GetComponent<Button>().onClick.AddListener(() => SendTraining(i2));
        }
    }

    void SendTraining(int _selected)
    {
        // The cost is the base cost times the training cost multiplier. The training starts only
        // if current cash covers that amount; otherwise a warning is shown and nothing else
        // changes.
        if(_trainingList[_selected].cost * GameManager.GameInstance.Multi.Trainingcostmultiplier <= GameManager.Instance.cashtemp)
        {
            GameManager.Instance.playsongs(soundtype.cashout);
            _selectedEmployee.Available = false;
            _selectedEmployee.Activity = "On Training";
            GameManager.Instance.senddata("BeginTraining", _trainingList[_selected].name);
            GameManager.Instance.getemployeebehavior(_selectedEmployee).sendvacation2();
            GameManager.Instance.Addcash(-_trainingList[_selected].cost * GameManager.GameInstance.Multi.Trainingcostmultiplier);
            // The progress record pairs the chosen training with this employee.
            GameManager.GameInstance.TrainingOnProggress.Add(new TrainingProggress(_trainingList[_selected], _selectedEmployee));
            GameManager.Instance.UpdateProggress();
            GameManager.Instance.deactiveallwindow();
        }
        else
        {
            GameManager.Instance.ShowWarning("Whoops. It looks like you don't have enough money. Try to do some contract work.");
        }
    }


void setprop(Transform button, Training training)
{
        button.FindChild("Detail").FindChild("Name").GetComponent<Text>().text = training.name;
        // The time is divided by 7 and shown as weeks, e.g. 14 gives "2 Weeks".
        button.FindChild("Detail").FindChild("Name").FindChild("Time").GetComponent<Text>().text = (training.time / 7) + " Weeks";
        texttemp = string.Empty;
        // Both branches set the visibility of the time, effect, buy button and lock overlay
        // explicitly. A demo-locked card and an open card therefore never depend on the node's
        // default state.
        if (training._excludeindemo)
        {
            button.FindChild("Detail").FindChild("Desc").GetComponent<Text>().text = "Not Available in Demo";
            button.FindChild("Detail").FindChild("Name").FindChild("Time").gameObject.SetActive(false);
            button.FindChild("Detail").FindChild("Effect").gameObject.SetActive(false);
            button.FindChild("Detail").FindChild("Image").FindChild("Button").gameObject.SetActive(false);
            button.FindChild("Lock").gameObject.SetActive(true);
        }
        else
        {
            button.FindChild("Detail").FindChild("Desc").GetComponent<Text>().text = training.description;
            button.FindChild("Detail").FindChild("Name").FindChild("Time").gameObject.SetActive(true);
            button.FindChild("Detail").FindChild("Effect").gameObject.SetActive(true);
            button.FindChild("Detail").FindChild("Image").FindChild("Button").gameObject.SetActive(true);
            button.FindChild("Lock").gameObject.SetActive(false);
        }

        foreach (statvalue st in training.statincrement)
        {
            // Each effect line shows a range from about half the increment up to the full
            // increment, with 1 as the lowest start. For example, a value of 8 gives "+ 4 ~ 8",
            // and a value of 1 gives "+ 1 ~ 1".
            resulttemp = Mathf.CeilToInt((float)(st.value / 2));
            if (resulttemp > 1)
            {
                texttemp += st.stat + " + " + resulttemp + " ~ " + st.value + "\n";
            }
            else
            {
                texttemp += st.stat + " + " + 1 + " ~ " + st.value + "\n";
            }
        }
        button.FindChild("Detail").FindChild("Effect").GetComponent<Text>().text = texttemp;
        // The price shown is the multiplied cost rounded to whole dollars. It is the same product
        // that SendTraining checks and deducts.
        button.FindChild("Detail").FindChild("Image").FindChild("Button").FindChild("Text").GetComponent<Text>().text = "$" + Math.Round(training.cost * GameManager.GameInstance.Multi.Trainingcostmultiplier, 0);
        button.FindChild("Image").FindChild("img").GetComponent<Image>().sprite = training.thumb;
    }


    void RemoveAllTraining()
    {
        // The count is taken before the loop because DestroyImmediate removes each child at once,
        // which moves the next child to index 0.
        int _childamount = buttonParent.childCount;
        for (int i = 0; i < _childamount; i++)
        {
            DestroyImmediate(buttonParent.GetChild(0).gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
