/*
 * Shows the company's employees as a clickable list beside a detail panel with the selected
 * employee's stats, skills and salary, and routes firing, vacation, training and salary edits for
 * that employee. Opening the panel pauses the game, shows only the unlocked action buttons,
 * rebuilds the list from GameManager.GameInstance.CompanyProperties.Employees and fades and scales
 * the panel in. Closing resumes play and restores the zero scale and full alpha that the next
 * opening animates from. The shared Selected index ties this together: list buttons set it through
 * setdetailrev, and the action methods read it to pick the employee they act on.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class UIEmployeeSelect : MonoBehaviour
{
    /// <summary>
    /// setdetailrev hides salarybutton1, salarybutton2 and firebutton for employees with a title
    /// and shows them otherwise; firebutton's parent doubles as the row of action buttons.
    /// </summary>
    public Transform salarybutton1;
    public Transform salarybutton2;
    public Transform firebutton;
    /// <summary>
    /// Template that is cloned once per skill line under SkillPanel, and once for the "- None" line
    /// when there are no skills.
    /// </summary>
    public Transform skillsnode;
    /// <summary>
    /// Template cloned once per employee under buttonParent; it needs Name, Activity,
    /// Image/CharacterImage, Stats/&lt;stat&gt;/Value, SelectedBG and BG children plus a Button
    /// component.
    /// </summary>
    [SerializeField] private Transform employeenode;
    [SerializeField] private Transform vacation;
    [SerializeField] private Transform training;
    [SerializeField] private Transform training2;
    [SerializeField] private Transform confirm;
    /// <summary>
    /// Shared message popup whose text lives at Panel/Text/BG/Text; the action methods set it when
    /// they refuse a request.
    /// </summary>
    [SerializeField] private Transform notif;
    [SerializeField] private Transform StatsPanel;
    [SerializeField] private Transform SkillPanel;
    /// <summary>
    /// Shows the selected employee's current activity in place of the action buttons whenever that
    /// activity is not "Free".
    /// </summary>
    [SerializeField] private Transform notif2;
    private Transform _detailTransform;
    private Transform _inputSalary;
    private Transform _buttonlayout;
    [SerializeField] private Transform buttonParent;
    /// <summary>
    /// Index into the Employees list and is never clamped; Fire, the go methods and setdetailrev
    /// compare it with the list count before using it.
    /// </summary>
    private int _selected;

    public int Selected
    {
        get { return _selected; }
        set { _selected = value; }
    }

    private void Awake()
    {
        // The path is fixed, so FindChild returns null and the chained call throws if the panel
        // lacks Panel/Content/EmployeeDetail.
        _detailTransform = transform.FindChild("Panel").FindChild("Content").FindChild("EmployeeDetail");
        _inputSalary = _detailTransform.FindChild("InputSalary");
        // The action row is found through firebutton, and checkunlock looks up TrainButton,
        // VacationButton and Train2Button as its children.
        _buttonlayout = firebutton.transform.parent;
    }

    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnEnable()
    {
        // With timeScale at zero, scaled-time tweens would not advance, which is why every tween
        // on this panel calls SetUpdate(true).
        Time.timeScale = 0f;
        GameManager.Instance.PauseGame();
        GameManager.Instance.playsongs(soundtype.open);
        checkunlock();
        UpdateEmployeeList();

        // From() animates from transparent to each element's current alpha; OnDisable sets alpha
        // back to 1, so each opening ends fully opaque even if an earlier fade was cut short.
        foreach (var img in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            img.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        foreach (var txt in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            txt.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        // Overshoot to 1.1 then settle brings it back to 1, giving a small pop; it starts from the zero
        // scale that OnDisable leaves behind.
        transform.FindChild("Panel").DOScale(1.1f, 0.3f).OnComplete(settle).SetUpdate(true);
    }

    private void checkunlock()
    {
        // Each button is shown only when Eventsave holds an entry with its name whose stat is
        // true; no match hides it.
        if (GameManager.GameInstance.Eventsave.Any(x => x.name == UIName.Training && x.stat))
        {
            _buttonlayout.FindChild("TrainButton").gameObject.SetActive(true);
        }
        else
        {
            _buttonlayout.FindChild("TrainButton").gameObject.SetActive(false);
        }
        if (GameManager.GameInstance.Eventsave.Any(x => x.name == UIName.Vacation && x.stat))
        {
            _buttonlayout.FindChild("VacationButton").gameObject.SetActive(true);
        }
        else
        {
            _buttonlayout.FindChild("VacationButton").gameObject.SetActive(false);
        }
        if (GameManager.GameInstance.Eventsave.Any(x => x.name == UIName.featuretooltraining && x.stat))
        {
            _buttonlayout.FindChild("Train2Button").gameObject.SetActive(true);
        }
        else
        {
            _buttonlayout.FindChild("Train2Button").gameObject.SetActive(false);
        }
    }

    void settle()
    {
        // Second half of the opening pop, easing the 1.1 overshoot back to normal size.
        transform.FindChild("Panel").DOScale(1f, 0.1f).SetUpdate(true);
    }

    private void OnDisable()
    {
        GameManager.Instance.ResumeGame();
        // Resetting here makes the next opening highlight the first employee.
        Selected = 0;
        transform.FindChild("Panel").localScale = new Vector3(0f, 0f, 0f);
        // Alpha is forced back to 1 because the fade-in tweens use From() and take the current
        // alpha as their end value.
        foreach (var img in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, 1);
        }
        foreach (var txt in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, 1);
        }
        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto);
        GameManager.Instance.ResumeGame();
    }

    public void UpdateEmployeeList()
    {
        // The old nodes are destroyed before the new ones are made, so buttonParent's child order
        // matches list indices, which setdetailrev relies on for highlighting.
        RemoveAllEmployee();
        for (int i = 0; i < GameManager.GameInstance.CompanyProperties.Employees.Count; i++)
        {
            var temp = Instantiate(employeenode);
            setprop(temp, GameManager.GameInstance.CompanyProperties.Employees[i]);
            temp.SetParent(buttonParent);
            // SetParent keeps world scale by default, so the local scale is reset to 1 to undo the
            // canvas scaling.
            temp.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // A per-iteration copy is needed because a for-loop variable is shared, and the
            // lambdas would otherwise all see its final value.
            int index = i;
            temp.GetComponent<Button>().onClick.AddListener(() =>
            {
                setDetail(index);
            });
        }
        // Passing false refreshes the detail for the current Selected without the click sound used
        // for real clicks.
        setdetailinit(Selected, false);
    }

    private void setprop(Transform button, Employee employ)
    {
        button.FindChild("Name").GetComponent<Text>().text = employ.Employeename;
        button.FindChild("Activity").GetComponent<Text>().text = employ.Activity;
        button.FindChild("Image").FindChild("CharacterImage").GetComponent<Image>().sprite = employ.Avatar;
        // Stats is looked up by the string keys tech, aesthetic, usability and marketing; a
        // missing key throws.
        button.FindChild("Stats").FindChild("Tech").FindChild("Value").GetComponent<Text>().text = employ.Stats["tech"].Value + string.Empty;
        button.FindChild("Stats").FindChild("Aesthetic").FindChild("Value").GetComponent<Text>().text = employ.Stats["aesthetic"].Value + string.Empty;
        button.FindChild("Stats").FindChild("Usability").FindChild("Value").GetComponent<Text>().text = employ.Stats["usability"].Value + string.Empty;
        button.FindChild("Stats").FindChild("Marketing").FindChild("Value").GetComponent<Text>().text = employ.Stats["marketing"].Value + string.Empty;
        button.FindChild("Stats").FindChild("Motivation").FindChild("Value").GetComponent<Text>().text = Mathf.RoundToInt(employ.Motivation.Value) + string.Empty;
    }

    /// <summary>
    /// Fills the detail texts and bars straight from an Employee, showing the title in place of the
    /// salary whenever the employee has one.
    /// </summary>
    private void setDetail(Employee employ)
    {
        _detailTransform.FindChild("Name").GetComponent<Text>().text = employ.Employeename;
        if (employ.Title != EmployeeTitle.None)
        {
            _detailTransform.FindChild("Salary").GetComponent<Text>().text = employ.Title.ToString();
        }
        else
        {
            _detailTransform.FindChild("Salary").GetComponent<Text>().text = "$ " + employ.Salary + " / Month";
        }
        _detailTransform.FindChild("TechPoint").GetComponent<Text>().text = employ.Stats["tech"].Value + "/" + employ.Stats["tech"].Max;
        _detailTransform.FindChild("AestheticPoint").GetComponent<Text>().text = employ.Stats["aesthetic"].Value + "/" + employ.Stats["aesthetic"].Max;
        _detailTransform.FindChild("UsabilityPoint").GetComponent<Text>().text = employ.Stats["usability"].Value + "/" + employ.Stats["usability"].Max;
        _detailTransform.FindChild("MarketingPoint").GetComponent<Text>().text = employ.Stats["marketing"].Value + "/" + employ.Stats["marketing"].Max;
        _detailTransform.FindChild("MotivationPoint").GetComponent<Text>().text = Mathf.RoundToInt(employ.Motivation.Value) + "/" + employ.Motivation.Max;
        _detailTransform.FindChild("TechBar").GetComponent<Image>().fillAmount = employ.Stats["tech"].Value / employ.Stats["tech"].Max;
        _detailTransform.FindChild("AestheticBar").GetComponent<Image>().fillAmount = employ.Stats["aesthetic"].Value / employ.Stats["aesthetic"].Max;
        _detailTransform.FindChild("UsabilityBar").GetComponent<Image>().fillAmount = employ.Stats["usability"].Value / employ.Stats["usability"].Max;
        _detailTransform.FindChild("MarketingBar").GetComponent<Image>().fillAmount = employ.Stats["marketing"].Value / employ.Stats["marketing"].Max;
        _detailTransform.FindChild("MotivationBar").GetComponent<Image>().fillAmount = employ.Motivation.Value / employ.Motivation.Max;
    }

    /// <summary>
    /// Target of the list buttons; it goes through setdetailrev with its default true, so a click
    /// sound plays.
    /// </summary>
    private void setDetail(int index)
    {
        setdetailrev(index);
    }

    private void setdetailinit(int index, bool b)
    {
        setdetailrev(index, b);
    }

    private void setdetailrev(int index, bool b = true)
    {
        if (b)
        {
            GameManager.Instance.playsongs(soundtype.click);
        }

        // Placeholder used when index is past the end of the list, for example index 0 with no
        // employees, so the panel still has something to show.
        Employee employ = new Employee(" ", " ", default(DateTime), EmployeeTitle.None);
        Selected = index;
        if (GameManager.GameInstance.CompanyProperties.Employees.Count > index)
        {
            employ = GameManager.GameInstance.CompanyProperties.Employees[index];
            // Every row is first returned to its plain look so that only one row stays
            // highlighted.
            int count = buttonParent.childCount;
            for (int i = 0; i < count; i++)
            {
                buttonParent.GetChild(i).FindChild("SelectedBG").gameObject.SetActive(false);
                buttonParent.GetChild(i).FindChild("BG").GetComponent<Image>().color = Color.white;
            }
            // The child count is checked separately because the rows may not match the employee
            // list one for one.
            if (index < count)
            {
                buttonParent.GetChild(index).FindChild("SelectedBG").gameObject.SetActive(true);
                buttonParent.GetChild(index).FindChild("BG").GetComponent<Image>().color = new Color(0.471f, 0.773f, 0.898f, 1f);
            }
        }

        _detailTransform.FindChild("Name").GetComponent<Text>().text = employ.Employeename;
        // An employee with a title shows the title instead of a salary and cannot have salary
        // changed or be fired from here, so those buttons are hidden.
        if (employ.Title != EmployeeTitle.None)
        {
            _detailTransform.FindChild("Salary").GetComponent<Text>().text = employ.Title.ToString();
            salarybutton1.gameObject.SetActive(false);
            salarybutton2.gameObject.SetActive(false);
            firebutton.gameObject.SetActive(false);
        }
        else
        {
            _detailTransform.FindChild("Salary").GetComponent<Text>().text = "$ " + employ.Salary + "/Month";
            salarybutton1.gameObject.SetActive(true);
            salarybutton2.gameObject.SetActive(true);
            firebutton.gameObject.SetActive(true);
        }

        // Any activity other than "Free" hides the whole action row and shows the activity text
        // through notif2.
        if (employ.Activity != "Free")
        {
            _buttonlayout.gameObject.SetActive(false);
            notif2.gameObject.SetActive(true);
            notif2.GetComponent<Text>().text = employ.Activity;
        }
        else
        {
            _buttonlayout.gameObject.SetActive(true);
            notif2.gameObject.SetActive(false);
        }

        StatsPanel.FindChild("Tech").FindChild("Value").GetComponent<Text>().text = employ.Stats["tech"].Value + "/" + employ.Stats["tech"].Max;
        StatsPanel.FindChild("Aesthetic").FindChild("Value").GetComponent<Text>().text = employ.Stats["aesthetic"].Value + "/" + employ.Stats["aesthetic"].Max;
        StatsPanel.FindChild("Usability").FindChild("Value").GetComponent<Text>().text = employ.Stats["usability"].Value + "/" + employ.Stats["usability"].Max;
        StatsPanel.FindChild("Marketing").FindChild("Value").GetComponent<Text>().text = employ.Stats["marketing"].Value + "/" + employ.Stats["marketing"].Max;
        // Motivation is rounded only for the text, while the bar uses the raw value; for example,
        // 72.6 of 100 reads "73/100" and fills 0.726 of the bar.
        StatsPanel.FindChild("Motivation").FindChild("Value").GetComponent<Text>().text = Mathf.RoundToInt(employ.Motivation.Value) + "/" + employ.Motivation.Max;
        StatsPanel.FindChild("Tech").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Stats["tech"].Value / employ.Stats["tech"].Max;
        StatsPanel.FindChild("Aesthetic").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Stats["aesthetic"].Value / employ.Stats["aesthetic"].Max;
        StatsPanel.FindChild("Usability").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Stats["usability"].Value / employ.Stats["usability"].Max;
        StatsPanel.FindChild("Marketing").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Stats["marketing"].Value / employ.Stats["marketing"].Max;
        StatsPanel.FindChild("Motivation").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Motivation.Value / employ.Motivation.Max;

        _detailTransform.Find("Image").FindChild("CharacterImage").GetComponent<Image>().sprite = employ.Avatar;

        // Changing the selection closes any open salary input.
        _inputSalary.gameObject.SetActive(false);
        setemployeeskills(employ);
    }

    private void setemployeeskills(Employee employ)
    {
        RemoveAllSKills();
        // An empty skill list still gets one "- None" line so the panel is never blank.
        if (employ.Skillslist.Count < 1)
        {
            var temp = Instantiate(skillsnode);
            temp.GetComponent<Text>().text = "- None";
            temp.SetParent(SkillPanel);
            temp.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }
        else
        {
            foreach (int featureId in employ.Skillslist)
            {
                var temp = Instantiate(skillsnode);
                // Each skill entry is an id into DataStore.Instance.FeatureTool, and the line
                // shows that tool's name.
                temp.GetComponent<Text>().text = "- " + DataStore.Instance.FeatureTool[featureId].FeatureToolName;
                temp.SetParent(SkillPanel);
                temp.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }

        }
    }

    private void RemoveAllEmployee()
    {
        // The count is taken first and child 0 is removed each time, because DestroyImmediate
        // detaches the child at once and shifts the others down.
        int count = buttonParent.childCount;
        for (int i = 0; i < count; i++)
        {
            DestroyImmediate(buttonParent.GetChild(0).gameObject);
        }
    }

    public void RemoveAllSKills()
    {
        int count = SkillPanel.childCount;
        for (int i = 0; i < count; i++)
        {
            DestroyImmediate(SkillPanel.GetChild(0).gameObject);
        }
    }

    public void refreshCurrentDetail()
    {

    }

    public void Fire()
    {
        GameManager.Instance.playsongs(soundtype.buttonclick);
        // Confirmation is offered only for a valid index, an Available employee and one without a
        // title; anything else shows the refusal message.
        if (GameManager.GameInstance.CompanyProperties.Employees.Count > Selected && GameManager.GameInstance.CompanyProperties.Employees[Selected].Available && GameManager.GameInstance.CompanyProperties.Employees[Selected].Title == EmployeeTitle.None)
        {
            confirm.gameObject.SetActive(true);
        }
        else
        {
            notif.gameObject.SetActive(true);
            notif
                .FindChild("Panel")
                .FindChild("Text")
                .FindChild("BG")
                .FindChild("Text")
                .GetComponent<Text>()
                .text = "Can't Fire Active Employee";
        }
    }

    public void fireEMployee()
    {
        // Nothing here checks Selected, so it depends on it still pointing at the employee chosen
        // in Fire. The name and salary are read before FireEmployee is called, so they belong to
        // the employee being fired.
        GameManager.Instance.senddata("RemoveEmployee",
                GameManager.GameInstance.CompanyProperties.Employees[Selected].Employeename);
        GameManager.Instance.playsongs(soundtype.cashout);
        // Firing costs half a month's salary; with a salary of 1000, cash drops by 500.
        GameManager.Instance.Addcash(-GameManager.GameInstance.CompanyProperties.Employees[Selected].Salary / 2);
        GameManager.Instance.FireEmployee(GameManager.GameInstance.CompanyProperties.Employees[Selected]);
        // The fired employee's index may now hold someone else or be out of range, so selection
        // returns to the first row before the list is rebuilt.
        Selected = 0;
        UpdateEmployeeList();
    }

    public void EditSalary()
    {
        // This only reveals the input; setdetailrev hides it again on the next selection and after
        // SetSalary refreshes.
        _inputSalary.gameObject.SetActive(true);
    }

    public void goVacation()
    {
        GameManager.Instance.playsongs(soundtype.buttonclick);
        // Only a valid index and Available are needed here; unlike Fire, employees with a title
        // may go. The vacation panel receives the name, while the two training panels receive the
        // Employee itself.
        if (GameManager.GameInstance.CompanyProperties.Employees.Count > Selected && GameManager.GameInstance.CompanyProperties.Employees[Selected].Available)
        {
            vacation.GetComponent<UIVacation2>().SelectedEmployee = GameManager.GameInstance.CompanyProperties.Employees[Selected].Employeename;
            vacation.gameObject.SetActive(true);
        }
        else
        {
            notif.gameObject.SetActive(true);
            notif
                .FindChild("Panel")
                .FindChild("Text")
                .FindChild("BG")
                .FindChild("Text")
                .GetComponent<Text>()
                .text = "Can't Send Active Employee";
        }
    }

    public void goTraining()
    {
        GameManager.Instance.playsongs(soundtype.buttonclick);
        if (GameManager.GameInstance.CompanyProperties.Employees.Count > Selected && GameManager.GameInstance.CompanyProperties.Employees[Selected].Available)
        {
            training.GetComponent<UITraining2>().SetSelectedEmployee(GameManager.GameInstance.CompanyProperties.Employees[Selected]);
            training.gameObject.SetActive(true);
        }
        else
        {
            notif.gameObject.SetActive(true);
            notif
                .FindChild("Panel")
                .FindChild("Text")
                .FindChild("BG")
                .FindChild("Text")
                .GetComponent<Text>()
                .text = "Can't Send Active Employee";
        }
    }
    public void goTraining2()
    {
        GameManager.Instance.playsongs(soundtype.buttonclick);
        if (GameManager.GameInstance.CompanyProperties.Employees.Count > Selected && GameManager.GameInstance.CompanyProperties.Employees[Selected].Available)
        {
            training2.GetComponent<UIFeatureToolTraining>().setselectedemployee(GameManager.GameInstance.CompanyProperties.Employees[Selected]);
            training2.gameObject.SetActive(true);
        }
        else
        {
            notif.gameObject.SetActive(true);
            notif
                .FindChild("Panel")
                .FindChild("Text")
                .FindChild("BG")
                .FindChild("Text")
                .GetComponent<Text>()
                .text = "Can't Send Active Employee";
        }
    }

    public void SetSalary(string salary)
    {
        // Empty or non-numeric input, or a value outside the int range, leaves the salary as it was.
        int value;
        if (int.TryParse(salary, out value))
            GameManager.GameInstance.CompanyProperties.Employees[Selected].Salary = value;
        // Refreshes through the click path, which plays a sound and hides the salary input even
        // when parsing failed.
        setDetail(Selected);
    }
}
