/*
 * Builds a Unity panel that lists the company's employees as clickable cards and lets the player
 * pick up to a cap, then shows what the picked group offers. UpdateEmployeeList rebuilds the cards
 * from GameManager's employee list and wires each card to setDetail with that employee's list
 * index. setDetail toggles the index in selectedEmployee, then refreshes the count text, the
 * merged skill list and, in research mode, the success estimate from calcprobability. One setDesc
 * overload should run first: it sets the target count and, for research, the stat name and points.
 * answer and developresearch only move on once a selection exists, and other code reads the picks
 * back as indices or names.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class UIEmployeeResearchSelect : MonoBehaviour
{

    /// <summary>
    /// Prefab cloned once per employee card.
    /// </summary>
    [SerializeField]
    private Transform employeeNode;
    /// <summary>
    /// Container for the cards; RemoveAllEmployee destroys every child under it.
    /// </summary>
    [SerializeField]
    private Transform buttonParent;
    /// <summary>
    /// Optional; answer falls through to the answer panel when this is left unset.
    /// </summary>
    [SerializeField]
    private Transform _warning;
    /// <summary>
    /// These four are found in Awake by fixed child names under Panel/Content, so renaming those
    /// objects breaks the lookups.
    /// </summary>
    private Transform _available;
    private Transform _selected;
    private Transform _scope;
    private Transform _notif;
    public Transform _answer;
    /// <summary>
    /// Leaving this null turns off the skill list entirely; emptyskills keeps its first child and
    /// clears the rest.
    /// </summary>
    public Transform _skillspanel;
    public Transform _skillsnode;

    public Transform _featureproperties;
    public Transform _probability;
    public Transform _estimated;
    /// <summary>
    /// Distinct skill ids of the selected employees, in first-seen order; rebuilt by updateskills
    /// and copied out by getskills.
    /// </summary>
    private List<int> availableskills = new List<int>();



    /// <summary>
    /// Positions in CompanyProperties.Employees, not ids, so they stay meaningful only while that
    /// list keeps the order it had when the cards were built.
    /// </summary>
    private List<int> selectedEmployee = new List<int>();

    /// <summary>
    /// Target count shown after the slash in the selection text; set by each setDesc overload.
    /// </summary>
    private int selected;

    /// <summary>
    /// Cap enforced in setDetail; clicks beyond it add nothing.
    /// </summary>
    public int selectedmaximum=3;

    public Sprite great;
    public Sprite good;
    public Sprite bad;
    public Sprite worst;

    /// <summary>
    /// Text colours for below, at and above the target count; calcprobability reuses them for low,
    /// middle and high chances.
    /// </summary>
    public Color less;
    public Color exact;
    public Color more;

    /// <summary>
    /// Research-mode state, filled only by setDesc(Research) and read when an employee is selected.
    /// </summary>
    private bool isresearch;
    private string type;
    private float researchpoint;

    void Awake()
    {
        _available = this.transform.FindChild("Panel").FindChild("Content").FindChild("Available");
        _selected = this.transform.FindChild("Panel").FindChild("Content").FindChild("Button").FindChild("Text");
        _scope = this.transform.FindChild("Panel").FindChild("Content").FindChild("Scope");
        _notif = this.transform.FindChild("Panel").FindChild("Content").FindChild("Notif");
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateEmployeeList()
    {
        // Old selection indices are dropped because the cards they referred to are gone; the
        // selection text is not refreshed here.
        RemoveAllEmployee();
        selectedEmployee = new List<int>();


        for (int i = 0; i < GameManager.GameInstance.CompanyProperties.Employees.Count; i++)
        {
            Transform button = Instantiate(employeeNode);

            setprop(button, GameManager.GameInstance.CompanyProperties.Employees[i]);

            


            button.SetParent(buttonParent);

            button.FindChild("SelectedBG").gameObject.SetActive(false);


            

            // Motivation picks the face: at most 40 is worst, at most 60 bad, at most 90 good,
            // above that great; for example 75 gives good.
            if (GameManager.GameInstance.CompanyProperties.Employees[i].Motivation.Value <= 40f)
            {
                button.FindChild("Emoticon").FindChild("Emoticon").GetComponent<Image>().sprite = worst;
            }
            else if (GameManager.GameInstance.CompanyProperties.Employees[i].Motivation.Value <= 60f)
            {
                button.FindChild("Emoticon").FindChild("Emoticon").GetComponent<Image>().sprite = bad;
            }
            else if (GameManager.GameInstance.CompanyProperties.Employees[i].Motivation.Value <= 90f)
            {
                button.FindChild("Emoticon").FindChild("Emoticon").GetComponent<Image>().sprite = good;
            }
            else
            {
                button.FindChild("Emoticon").FindChild("Emoticon").GetComponent<Image>().sprite = great;
            }

            button.FindChild("Emoticon").gameObject.SetActive(true);


            // Busy employees keep a card but cannot be clicked, and every image and text on it is
            // faded to 40% alpha with its colour kept.
            if (!GameManager.GameInstance.CompanyProperties.Employees[i].Available)
            {
                button.FindChild("SelectedBG").gameObject.SetActive(false);
                button.GetComponent<Button>().interactable = false;
                button.FindChild("Image").FindChild("Text").GetComponent<Text>().text = "Busy";


                foreach (Image a in button.GetComponentsInChildren<Image>())
                {
                    a.color = new Color(a.color.r, a.color.g, a.color.b, 0.4f);
                }

                foreach (Text a in button.GetComponentsInChildren<Text>())
                {
                    a.color = new Color(a.color.r, a.color.g, a.color.b, 0.4f);
                }
            }


            // A fresh copy per pass is needed because a for-loop variable is shared across
            // iterations, so lambdas capturing i would all see its final value.
            int index = i;

            // SetParent keeps world scale by default, so the scale is reset to 1 after
            // reparenting.
            button.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            button.GetComponent<Button>().onClick.AddListener(() =>
            {
                setDetail(button, index);
            });
        }


        _available.GetComponent<Text>().text = "Available Employee : " + GameManager.Instance.GetAvailableEmployeeCount(GameManager.GameInstance.CompanyProperties.Employees);

        if (_notif.gameObject.activeSelf)
        {
            _notif.gameObject.SetActive(false);
        }

        if (_skillspanel != null)
        {
            updateskills();
        }

    }

    /// <summary>
    /// Shows a as the picked count over the target; for example 2 of 3 gets the below colour and 3
    /// of 3 the exact colour.
    /// </summary>
    public void setselectedtext(int a = 0)
    {
        _scope.GetComponent<Text>().text = "Selected Employee : " + a + "/" + selected;
        if (a < selected)
        {
            _scope.GetComponent<Text>().color = less;
        }
        else if (a == selected)
        {
            _scope.GetComponent<Text>().color = exact;
        }
        else
        {
            _scope.GetComponent<Text>().color = more;
        }
    }

    //set employee desc on the button
    private void setprop(Transform button, Employee employ)
    {
        // Fills the card from the employee: name, avatar, four named stats and motivation, each as
        // a value/max label plus a bar filled to value divided by max.
        button.FindChild("Name").GetComponent<Text>().text = employ.Employeename;
        button.FindChild("Image (1)").FindChild("Image").GetComponent<Image>().sprite = employ.Avatar;

        button.FindChild("Tech").FindChild("Ammount").GetComponent<Text>().text = employ.Stats["tech"].Value + "/" + employ.Stats["tech"].Max;
        button.FindChild("Tech").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Stats["tech"].Value / employ.Stats["tech"].Max;

        // Default label; UpdateEmployeeList replaces it with Busy for unavailable employees and
        // setDetail swaps it with Selected.
        button.FindChild("Image").FindChild("Text").GetComponent<Text>().text = "Free";

        button.FindChild("Usability").FindChild("Ammount").GetComponent<Text>().text = employ.Stats["usability"].Value + "/" + employ.Stats["usability"].Max;
        button.FindChild("Usability").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Stats["usability"].Value / employ.Stats["usability"].Max;

        button.FindChild("Aesthetic").FindChild("Ammount").GetComponent<Text>().text = employ.Stats["aesthetic"].Value + "/" + employ.Stats["aesthetic"].Max;
        button.FindChild("Aesthetic").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Stats["aesthetic"].Value / employ.Stats["aesthetic"].Max;

        button.FindChild("Marketing").FindChild("Ammount").GetComponent<Text>().text = employ.Stats["marketing"].Value + "/" + employ.Stats["marketing"].Max;
        button.FindChild("Marketing").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Stats["marketing"].Value / employ.Stats["marketing"].Max;

        button.FindChild("Motivation").FindChild("Ammount").GetComponent<Text>().text = Mathf.CeilToInt(employ.Motivation.Value) + "/" + employ.Motivation.Max;
        button.FindChild("Motivation").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Motivation.Value / employ.Motivation.Max;

    }


    /// <summary>
    /// Estimates the chance and days for one employee to reach the research points on one stat,
    /// then writes both to the UI and activates the probability text.
    /// </summary>
    public void calcprobability(int employindex, string stats, float point)
    {

        //salary multiplier [0-1]
        float sal = GameManager.GameInstance.CompanyProperties.Employees[employindex].getsalarymultiplier();

        //office comfort
        float com = GameManager.GameInstance.CompanyProperties.FurnitureList.Sum(x => DataStore.Instance.FurnitureList[x.furnitureindex].Comfort) / 100f;

        // com1 and com2 are the office comfort minus the salary multiplier, shifted down and up by
        // one; they bound the curves below.
        float com1, com2;

        com1 = com - sal -1f;
        com2 = com - sal +1f;



        //other
        float prob = 1f;//fiinall probaility
        float top = 0f;//employee upper bound
        float bellow = 0f;//employee lower bound
        float emp, time1, time2,motiv;
        int timei;

        //skill part

        emp = GameManager.GameInstance.CompanyProperties.Employees[employindex].Stats[stats].Value;//employee skill value



        //bellow = m * (m / com1 * -1f + 1) / 2

        motiv = GameManager.GameInstance.CompanyProperties.Employees[employindex].Motivation.Value;
        // bellow and top are motiv times (1 minus motiv over com1 or com2), halved; with com 0.5,
        // sal 0.5 and motiv 50, com1 is -1 and bellow is 1275, while com2 is 1 and top is -1225.
        bellow = motiv * ( motiv / com1 * -1f + 1) / 2f;
        top = motiv * (motiv / com2 * -1f + 1) / 2f;


        // Points are scaled by 100 over the skill value, so a skill of 50 doubles them; for
        // example 100 points become 200.
        point *= 100f / emp;


        // With bellow 1275 and point 200 the first branch gives certainty; otherwise the chance is
        // how far top exceeds point as a share of top minus bellow, floored at zero.
        if (bellow >= point)//if always success
        {
            prob = 1f;
        }
        else
        {
            prob = Mathf.Max(top - point, 0f) / (top - bellow);
        }



        if (prob == 1f)//if employee can always success
        {
            // Both time terms are the larger root of a quadratic; with com1 -1, motiv 50 and point
            // 200 the first solves t² + 101t - 400 = 0, giving about 3.82.
            time1 = gettime(-com1,            2f * motiv - com1, -2f * point);
            time2 = gettime(-com2, 2f * motiv - com2, -2f * point);


            timei = Mathf.RoundToInt((time1 + time2) / 2);
        }
        else if (prob == 0f)
        {
            // Zero chance reports -1 days; the estimate text is still written below but is not
            // activated here.
            timei = -1;
        }
        else
        {
            //a - employee motivation
            //t - time needed to complete

            time1 = gettime(motiv, point);//employee counter
            // With a partial chance the employee term is 2 × point / motiv, for example 200 points
            // at motivation 50 give 8.
            time2 = gettime(-com2, 2f * motiv - com2, -2f * point);//office counter

            timei = Mathf.RoundToInt((time1 + time2) / 2);

        }





        _probability.gameObject.SetActive(true);
        if (prob != 0f)
        {
            _estimated.gameObject.SetActive(true);
        }
        // The rounded percentage picks the colour: under 40 the low colour, over 80 the high
        // colour, otherwise the middle one.
        if (Mathf.RoundToInt(prob * 100) < 40)
        {
            _probability.GetComponent<Text>().color = less;
        }
        else if (Mathf.RoundToInt(prob * 100) > 80)
        {
            _probability.GetComponent<Text>().color = more;
        }
        else
        {
            _probability.GetComponent<Text>().color = exact;
        }

        _probability.GetComponent<Text>().text = "Success Probability : " + Mathf.RoundToInt(prob * 100) + "%";
        _estimated.GetComponent<Text>().text = "Estimated Time : " + timei + " Days";
    }

    /// <summary>
    /// Returns the larger root of a t² + b t + c = 0; a negative b² - 4ac makes Mathf.Sqrt return
    /// NaN, and the result is then NaN too.
    /// </summary>
    public float gettime(float a, float b, float c)
    {

        float root1 = (-b + Mathf.Sqrt(b * b - 4f * a * c)) / (2f * a);
        float root2 = (-b - Mathf.Sqrt(b * b - 4f * a * c)) / (2f * a);

        return Mathf.Max(root1, root2);
    }

    public float gettime(float a, float b)
    {

        return (2 * b) / (a);
    }



    /// <summary>
    /// Toggles one employee in or out of the selection; unavailable employees only get the locked
    /// sound.
    /// </summary>
    private void setDetail(Transform button, int employeeIndex)
    {

        if (GameManager.GameInstance.CompanyProperties.Employees[employeeIndex].Available)
        {
            if (selectedEmployee.Contains(employeeIndex))
            {
                // Deselecting restores the card's background, badge and Free label; estimates are
                // hidden only when the last research pick is removed, so otherwise the last shown
                // figures stay.
                GameManager.Instance.playsongs(soundtype.locked);
                button.FindChild("SelectedBG").gameObject.SetActive(false);
                button.FindChild("BG").GetComponent<Image>().color =Color.white;
                button.FindChild("Image").FindChild("Text").GetComponent<Text>().text = "Free";
                selectedEmployee.Remove(employeeIndex);

                if (selectedEmployee.Count < 1 && isresearch)
                {
                    _probability.gameObject.SetActive(false);
                    _estimated.gameObject.SetActive(false);
                }
            }
            else
            {

                // At the cap a click on an unselected card changes nothing, though the skills and
                // count text below are still refreshed.
                if (selectedEmployee.Count < selectedmaximum)
                {
                    GameManager.Instance.playsongs(soundtype.click);
                    button.FindChild("SelectedBG").gameObject.SetActive(true);
                    button.FindChild("BG").GetComponent<Image>().color =new Color(120f/255f,197f/255f,229f/255f,1f);
                    button.FindChild("Image").FindChild("Text").GetComponent<Text>().text = "Selected";

                    selectedEmployee.Add(employeeIndex);



                    if (isresearch)
                    {
                        // The estimate is computed for the employee just added, not for the group
                        // as a whole.
                        calcprobability(employeeIndex, type, researchpoint);
                    }
                }
            }


            if (_skillspanel != null)
            {
                updateskills();
            }

            setselectedtext(selectedEmployee.Count);
            
            if (_notif.gameObject.activeSelf)
            {
                _notif.gameObject.SetActive(false);
            }
        }
        else
        {
            GameManager.Instance.playsongs(soundtype.locked);
        }
    }

    //to show the feature properties
    public void setDesc(Feature feature)
    {
        // Feature mode switches research off so selecting employees no longer recomputes
        // estimates.
        isresearch = false;

        selected = feature.RecommendedEmployee;

        setselectedtext(selectedEmployee.Count);

        _featureproperties.FindChild("FeatureName").FindChild("BG").FindChild("Text").GetComponent<Text>().text = feature.Name;
        _featureproperties.FindChild("Desc").FindChild("Text").GetComponent<Text>().text = feature.description;
        _featureproperties.FindChild("Detail").FindChild("Development Cost").FindChild("Value").GetComponent<Text>().text = "$" + feature.Cost;
        // Income is shown as a range from 10% of the per-user monthly income up to the full
        // amount, each rounded to two decimals.
        _featureproperties.FindChild("Detail").FindChild("Income").FindChild("Value").GetComponent<Text>().text = "$" + Math.Round((double)(feature.IncomePerUserPerMonth * 0.1f),2) + " ~ $" + Math.Round((double)feature.IncomePerUserPerMonth,2);
        _featureproperties.FindChild("Detail").FindChild("Maintenance Cost").FindChild("Value").GetComponent<Text>().text = "$" + feature.MaintenenceCostPerUserPerMonth;
        _featureproperties.FindChild("Detail").FindChild("Development Time").FindChild("Value").GetComponent<Text>().text = string.Empty + feature.developmentTime * 4;
        _featureproperties.FindChild("Detail").FindChild("Reccomended Employee").FindChild("Value").GetComponent<Text>().text = string.Empty + feature.RecommendedEmployee;
    }

    //to show the contract properties
    public void setDesc(Contract con)
    {
        // Contract mode also switches research off and takes its target count from the contract.
        isresearch = false;

        selected = con.Recommended;

        setselectedtext(selectedEmployee.Count);

        _featureproperties.FindChild("FeatureName").FindChild("Text").GetComponent<Text>().text = con.ContractName;
        _featureproperties.FindChild("Desc").FindChild("Text").GetComponent<Text>().text = con.ContractDescription;
        _featureproperties.FindChild("Detail").FindChild("Difficulty").FindChild("Value").GetComponent<Text>().text = GameManager.Instance.getdifficulty(con.ContractDifficulty);
        _featureproperties.FindChild("Detail").FindChild("Reward").FindChild("Value").GetComponent<Text>().text = "$" + con.ContractReward;
        _featureproperties.FindChild("Detail").FindChild("Score").FindChild("Value").GetComponent<Text>().text = string.Empty + con.Minscore;
        // Contract time is turned into weeks rounded up, for example 10 gives 2 Weeks.
        _featureproperties.FindChild("Detail").FindChild("Estimated").FindChild("Value").GetComponent<Text>().text = Mathf.Ceil(con.ContractTime / 7f) + " Weeks";
        _featureproperties.FindChild("Detail").FindChild("Reccomended Employee").FindChild("Value").GetComponent<Text>().text = string.Empty + con.Recommended;
    }

    //to show the research properties
    public void setDesc(Research research = null)
    {

        // A null argument still resets the target to one but leaves research mode off and keeps
        // the previous stat and points.
        isresearch = research != null;

        _scope.GetComponent<Text>().text = "Scope : ";
        selected = 1;

        setselectedtext(selectedEmployee.Count);

        if (research != null)
        {

            type = research.statType;
            researchpoint = research.statValue;

            // Estimates stay hidden until an employee is picked, since calcprobability only runs
            // on selection.
            _probability.gameObject.SetActive(false);
            _estimated.gameObject.SetActive(false);
        }
    }

    private void emptyskills()
    {
        // Counts once and destroys the child at position 1 that many times; DestroyImmediate makes
        // the next child shift into that slot at once, so only the first child survives.
        for (int i = _skillspanel.childCount-1, j = 0; j < i; j++)
        {
            DestroyImmediate(_skillspanel.GetChild(1).gameObject);
        }
    }


    public int[] getskills()
    {
        // Returns a copy, so callers cannot change the stored list.
        return availableskills.ToArray();
    }

    private void updateskills()
    {
        // The list is rebuilt from scratch on every change rather than patched.
        emptyskills();

        availableskills = new List<int>();

        foreach (int i in selectedEmployee)
        {
            // Merges each selected employee's skills in selection order, skipping ids already
            // present.
            foreach (int j in GameManager.GameInstance.CompanyProperties.Employees[i].Skillslist)
            {
                if (!availableskills.Contains(j))
                {
                    availableskills.Add(j);
                }
            }
        }


        // An empty selection, or one whose employees have no skills, shows a single None row.
        if (availableskills.Count < 1)
        {
            Transform none = Instantiate(_skillsnode);
            none.GetComponent<Text>().text = "- None";
            none.SetParent(_skillspanel);
            none.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }
        else
        {
            foreach (int i in availableskills)
            {
                Transform skill = Instantiate(_skillsnode);
                // Skill ids index DataStore's FeatureTool table for the displayed name.
                skill.GetComponent<Text>().text = "- " + DataStore.Instance.FeatureTool[i].FeatureToolName;
                skill.SetParent(_skillspanel);
                skill.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);


            }

        }
    }

    public void answer()
    {
        if (_answer != null)
        {
            // With nothing picked, the notice is switched off and on again, so it is shown afresh
            // each time.
            if (selectedEmployee.Count == 0)
            {
                GameManager.Instance.playsongs(soundtype.locked);
                if (_notif.gameObject.activeSelf)
                {
                    _notif.gameObject.SetActive(false);
                }
                _notif.gameObject.SetActive(true);
            }
            else if (selectedEmployee.Count < selected && _warning != null)
            {
                _warning.gameObject.SetActive(true);
                GameManager.Instance.playsongs(soundtype.locked);
            }
            else
            {
                GameManager.Instance.playsongs(soundtype.buttonclick);
                _answer.gameObject.SetActive(true);
            }
        }
    }



    public void showwarning()
    {
        // Re-shows the notice the same way, turning it off before turning it on again.
        GameManager.Instance.playsongs(soundtype.open);
        if (_notif.gameObject.activeSelf)
        {
            _notif.gameObject.SetActive(false);
        }
        _notif.gameObject.SetActive(true);
    }

    public void hidewarning()
    {
        if (_notif.gameObject.activeSelf)
        {
            _notif.gameObject.SetActive(false);
        }
    }

    //to show the reseach panel
    public void developresearch()
    {
        // Needs at least one pick; the next research step is handed to a UIResearch2 found among
        // this panel's parents, and this panel hides itself.
        if (selectedEmployee.Count > 0)
        {
            GameManager.Instance.playsongs(soundtype.buttonclick);
            GetComponentInParent<UIResearch2>().goresearch2();
            gameObject.SetActive(false);

        }
        else
        {
            GameManager.Instance.playsongs(soundtype.locked);
            if (_notif.gameObject.activeSelf)
            {
                _notif.gameObject.SetActive(false);
            }
            _notif.gameObject.SetActive(true);
        }
    }

    //remove employee from panel
    public void RemoveAllEmployee()
    {
        // Takes the child count once and destroys the first child each pass; DestroyImmediate is
        // what lets the next child move into position 0.
        for (int i = buttonParent.childCount, j = 0; j < i; j++)
        {
            DestroyImmediate(buttonParent.GetChild(0).gameObject);
        }
    }

    public List<int> GetSelectedEmployeeindex()
    {
        // Copies the indices so callers cannot alter the selection.
        List<int> temp = new List<int>();

        foreach (int i in selectedEmployee)
        {
            temp.Add(i);
        }
        return temp;
    }

    public List<string> GetSelectedEmployee()
    {
        List<string> temp = new List<string>();

        foreach (int i in selectedEmployee)
        {
            // Names are looked up at call time and come back in selection order.
            temp.Add( GameManager.GameInstance.CompanyProperties.Employees[i].Employeename);
        }
        return temp;
    }


}
