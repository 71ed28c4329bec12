/*
 * Runs a Unity panel where the player picks employees for a feature, contract or research job.
 * Each company employee gets a button, and selections toggle on click up to selectedmaximum while
 * running totals of motivation and the four stats are kept and shown. One of the setDesc overloads
 * fills the detail area and sets the recommended count and research mode. In research mode, each
 * newly added employee gets a success probability and time estimate built from salary, furniture
 * comfort, motivation and the researched stat. OnEnable rebuilds the list and animates the panel
 * in, and OnDisable resets it so the next opening animates the same way.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIEmployeeResearchSelect2 : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned once per employee; it needs a Button component and the child objects that
    /// setprop and setSelected look up by name.
    /// </summary>
    public Transform node;
    /// <summary>
    /// Container for the cloned buttons; RemoveAllEmployee empties it before each rebuild.
    /// </summary>
    public Transform parentnode;

    public int selectedmaximum = 3;

    public Transform detail;
    public Transform _answer;
    public Transform _warning;
    public Transform notif;
    public Transform stats;
    public Transform selectedcount;

    /// <summary>
    /// Recommended employee count from the last setDesc call (always 1 for research); it is the
    /// denominator in the count text and the threshold for the warning in answer.
    /// </summary>
    int selected = 0;

    /// <summary>
    /// Indexes into CompanyProperties.Employees as it stood when the list was last built.
    /// </summary>
    List<int> selectedEmployee = new List<int>();

    /// <summary>
    /// Running totals over the selected employees, changed by setSelected on each toggle and zeroed
    /// on rebuild.
    /// </summary>
    float motivation = 0;
    float tech = 0;
    float usability = 0;
    float aesthetic = 0;
    float marketing = 0;

    /// <summary>
    /// Stat key taken from the research and used by calcprobability to read the employee's skill.
    /// </summary>
    string type;

    float researchpoint = 0;

    string skillstemp;

    /// <summary>
    /// True only after setDesc(Research); only then does a selection change update the probability
    /// and time.
    /// </summary>
    bool isresearch = false;

	// Use this for initialization
	void Start () {

    }

    void OnEnable()
    {
        foreach (Image img in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            // From() tweens from transparent up to the current alpha, and SetUpdate(true) runs the
            // tween on unscaled time so it still plays when timeScale is 0.
            img.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        foreach (Text txt in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            txt.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        
        // Overshoots to 1.1 and then settle shrinks the panel to 1; OnDisable sets the scale to 0,
        // so the panel grows from nothing each time it opens.
        transform.FindChild("Panel").DOScale(1.1f, 0.3f).OnComplete(settle).SetUpdate(true) ;

        UpdateEmployeeList();
    }

    void UpdateEmployeeList()
    {
        // Clearing the selection here matters because the old indexes would otherwise point at
        // buttons that are destroyed.
        RemoveAllEmployee();
        selectedEmployee = new List<int>();

        for (var i = 0; i < GameManager.GameInstance.CompanyProperties.Employees.Count; i++)
        {
            Transform button = Instantiate(node);

            setprop(button, GameManager.GameInstance.CompanyProperties.Employees[i]);

            button.SetParent(parentnode);
            button.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // A fresh copy per iteration is needed because a for loop variable is shared, so
            // capturing i would give every listener the final count.
            int index = i;
            button.GetComponent<Button>().onClick.AddListener(() => { setSelected(button, index); });

        }

        if (notif.gameObject.activeSelf)
        {
            notif.gameObject.SetActive(false);
        }

        motivation = 0;
        tech = 0;
        usability = 0;
        aesthetic = 0;
        marketing = 0;
    }

    void setstats()
    {
        // Only motivation is rounded; the four stat totals print as raw floats.
        stats.FindChild("Motivation").GetComponent<Text>().text = Mathf.RoundToInt(motivation)+"";
        stats.FindChild("Technology").GetComponent<Text>().text = tech+"";
        stats.FindChild("Usability").GetComponent<Text>().text = usability + "";
        stats.FindChild("Aesthetic").GetComponent<Text>().text = aesthetic + "";
        stats.FindChild("Marketing").GetComponent<Text>().text = marketing + "";
        selectedcount.GetComponent<Text>().text = "Selected Employee = " + selectedEmployee.Count + " / "+selected;
    }

    /// <summary>
    /// With index -1, the display shows 0% and "-". Example trace: a salary multiplier of 1 gives
    /// sala 2, and comfort 0.5 gives mindiff -2.5 and maxdiff -0.5. Motivation 50 then gives
    /// recommendation_a 525 and recommendation_b 2525. A point of 500 with skill 50 scales to 1000,
    /// so the probability is 1525/2000, shown as 76%.
    /// </summary>
    void calcprobability(int index,float point)
    {
        if (index > -1)
        {
            float sala = GameManager.GameInstance.CompanyProperties.Employees[index].getsalarymultiplier();
            // 2/multiplier is clamped to 1..5; for example, a multiplier of 0.25 would give 8 and
            // clamps to 5, and a multiplier of 4 gives 0.5 and clamps to 1.
            sala = Mathf.Clamp(2/sala,1,5);
            float comfort = GameManager.GameInstance.CompanyProperties.FurnitureList.Sum(x => DataStore.Instance.FurnitureList[x.furnitureindex].Comfort)/100f;

            float mindiff = (comfort - sala)-1;
            float maxdiff = (comfort - sala) + 1;

            // The cap keeps maxdiff at or below -0.1, so -maxdiff passed to gettime is always at
            // least 0.1.
            maxdiff = Math.Min(maxdiff, -0.1f);
            int time = 0;

            float skill = 1;
            float probability = 0;
            skill = GameManager.GameInstance.CompanyProperties.Employees[index].Stats[type].Value;

            float recommendation_a = GameManager.GameInstance.CompanyProperties.Employees[index].Motivation.Value * ((GameManager.GameInstance.CompanyProperties.Employees[index].Motivation.Value / mindiff ) * -1 + 1) / 2f;
            float recommendation_b = GameManager.GameInstance.CompanyProperties.Employees[index].Motivation.Value * ((GameManager.GameInstance.CompanyProperties.Employees[index].Motivation.Value / maxdiff )* -1 + 1) / 2f;

            // A higher skill shrinks the required points; skill 100 leaves the point unchanged.
            point *= (100f/ skill);
            if (recommendation_a >= point)
            {
                probability = 1;
            }
            else
            {
                // This scales linearly between the two recommendations and becomes 0 once point
                // reaches recommendation_b; 0 produces a time of -1 below.
                probability = Mathf.Max(recommendation_b - point, 0) / (recommendation_b - recommendation_a);
            }

            if (probability == 1)
            {
                float t1 = gettime(-mindiff, 2f * GameManager.GameInstance.CompanyProperties.Employees[index].Motivation.Value - mindiff, -2f * point);
                float t2 = gettime(-maxdiff, 2f * GameManager.GameInstance.CompanyProperties.Employees[index].Motivation.Value - maxdiff, -2f * point);

                time = Mathf.RoundToInt(((t1) + t2) / 2f);
            }
            else if (probability == 0)
            {
                time = -1;
            }
            else
            {
                // Continuing the trace, t1 is 2*1000/50 = 40, and t2 solves 0.5t²+100.5t-2000=0,
                // giving about 18.2, so time rounds (40+18.2)/2 to 29.
                float t1 = gettime(GameManager.GameInstance.CompanyProperties.Employees[index].Motivation.Value, point);
                float t2 = gettime(-maxdiff, 2f * GameManager.GameInstance.CompanyProperties.Employees[index].Motivation.Value - maxdiff, -2f * point);

                time = Mathf.RoundToInt((t1 + t2) / 2f);
            }

            detail.FindChild("Parameter").FindChild("Probability").FindChild("Value").GetComponent<Text>().text = Mathf.RoundToInt(probability * 100f) + "%";
            detail.FindChild("Parameter").FindChild("Time").FindChild("Value").GetComponent<Text>().text = time + "";
        }
        else
        {
            detail.FindChild("Parameter").FindChild("Probability").FindChild("Value").GetComponent<Text>().text = "0%";
            detail.FindChild("Parameter").FindChild("Time").FindChild("Value").GetComponent<Text>().text = "-";
        }
    }

    /// <summary>
    /// Returns the larger root of a·t²+b·t+c; when a is positive and c negative, the roots have
    /// opposite signs, so this is the positive one.
    /// </summary>
    float gettime(float a,float b, float c)
    {
        float t1, t2;
        t1 = (-b + Mathf.Sqrt((b * b - 4 * a * c))) / (2 * a);
        t2 = (-b - Mathf.Sqrt((b * b - 4 * a * c))) / (2 * a);

        return Mathf.Max(t1, t2);
    }

    float gettime(float a, float b)
    {
         // Example: a=50 and b=1000 give 40.
         return 2f*b / a;
    }

    void setSelected(Transform bt, int index)
    {
        // Clicks on unavailable employees, or on indexes past the current list end, are ignored.
        if (index < GameManager.GameInstance.CompanyProperties.Employees.Count && GameManager.GameInstance.CompanyProperties.Employees[index].Available)
        {
            if (selectedEmployee.Contains(index))
            {
                bt.FindChild("Selected").gameObject.SetActive(false);
                selectedEmployee.Remove(index);
                motivation -= GameManager.GameInstance.CompanyProperties.Employees[index].Motivation.Value;
                tech -= GameManager.GameInstance.CompanyProperties.Employees[index].Stats["tech"].Value;
                usability -= GameManager.GameInstance.CompanyProperties.Employees[index].Stats["usability"].Value;
                aesthetic -= GameManager.GameInstance.CompanyProperties.Employees[index].Stats["aesthetic"].Value;
                marketing -= GameManager.GameInstance.CompanyProperties.Employees[index].Stats["marketing"].Value;

                if (isresearch)
                {
                    // Removing any employee resets the display to 0% and "-", even if others stay
                    // selected; the display reflects only the most recently added employee.
                    calcprobability(-1,researchpoint);
                }
            }
            else if (selectedEmployee.Count < selectedmaximum)
            {
                bt.FindChild("Selected").gameObject.SetActive(true);
                selectedEmployee.Add(index);
                motivation += GameManager.GameInstance.CompanyProperties.Employees[index].Motivation.Value;
                tech += GameManager.GameInstance.CompanyProperties.Employees[index].Stats["tech"].Value;
                usability += GameManager.GameInstance.CompanyProperties.Employees[index].Stats["usability"].Value;
                aesthetic += GameManager.GameInstance.CompanyProperties.Employees[index].Stats["aesthetic"].Value;
                marketing += GameManager.GameInstance.CompanyProperties.Employees[index].Stats["marketing"].Value;

                notif.gameObject.SetActive(false);

                if (isresearch)
                {
                    calcprobability(index,researchpoint);
                }
            }

            setstats();
        }
    }

    void setprop(Transform button, Employee employee)
    {
        button.FindChild("Selected").gameObject.SetActive(false);

        button.FindChild("Ava").GetComponent<Image>().sprite = employee.Avatar;
        button.FindChild("Name").GetComponent<Text>().text = employee.Employeename;
        button.FindChild("Motivation").GetComponent<Text>().text = Mathf.RoundToInt(employee.Motivation.Value) + "";
        button.FindChild("Tech").GetComponent<Text>().text = employee.Stats["tech"].Value + "";
        button.FindChild("Usability").GetComponent<Text>().text = employee.Stats["usability"].Value + "";
        button.FindChild("Aesthetic").GetComponent<Text>().text = employee.Stats["aesthetic"].Value + "";
        button.FindChild("Marketing").GetComponent<Text>().text = employee.Stats["marketing"].Value + "";

        skillstemp = string.Empty;
        foreach(int ski in employee.Skillslist)
        {
            skillstemp += DataStore.Instance.FeatureTool[ski].FeatureToolName+",";
        }

        // This drops the trailing comma, so two skills render as "A,B", and an employee with no
        // skills shows "none".
        skillstemp = (skillstemp==string.Empty)?"none":skillstemp.Substring(0, skillstemp.Length - 1);

        button.FindChild("Skills").GetComponent<Text>().text = skillstemp;

        // Dimming to alpha 0.4 only changes the look; setSelected is what blocks these employees
        // from being picked.
        if (!employee.Available)
        {
            foreach(Image img in button.GetComponentsInChildren<Image>())
            {
                img.color = new Color(img.color.r, img.color.g, img.color.b, 0.4f);
            }

            foreach (Text txt in button.GetComponentsInChildren<Text>())
            {
                txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, 0.4f);
            }
        }
    }

    public void developresearch()
    {
        if (selectedEmployee.Count > 0)
        {
            GameManager.Instance.playsongs(soundtype.buttonclick);
            // Deactivating this panel afterwards runs OnDisable, which resets its scale, alpha and
            // cursor.
            GetComponentInParent<UIResearch2>().goresearch2();
            this.gameObject.SetActive(false);
        }
        else
        {
            GameManager.Instance.playsongs(soundtype.locked);
            // Switching the notice off first makes the following SetActive(true) fire its OnEnable
            // again when it is already showing.
            if (notif.gameObject.activeSelf)
            {
                notif.gameObject.SetActive(false);
            }
            notif.gameObject.SetActive(true);
        }

    }

    void RemoveAllEmployee()
    {
        int temp = parentnode.childCount;
        // The count is captured first, and DestroyImmediate removes each child at once, so
        // GetChild(0) is always the next remaining button.
        for (var i = 0; i < temp; i++)
        {

            DestroyImmediate(parentnode.GetChild(0).gameObject);
        }
    }

    public void answer()
    {
        if (_answer != null)
        {
            if (selectedEmployee.Count == 0)
            {
                GameManager.Instance.playsongs(soundtype.locked);
                if (notif.gameObject.activeSelf)
                {
                    notif.gameObject.SetActive(false);
                }
                notif.gameObject.SetActive(true);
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

    public List<int> GetSelectedEmployeeindex()
    {
        // Returns a copy, so callers cannot change the panel's selection through it.
        List<int> temp = new List<int>();
        foreach (int index in selectedEmployee)
        {
            temp.Add(index);
        }
        return temp;
    }

    public List<string> GetSelectedEmployee()
    {
        List<string> temp = new List<string>();
        foreach (int index in selectedEmployee)
        {
            // Names come out in selection order, matching GetSelectedEmployeeindex.
            temp.Add(GameManager.GameInstance.CompanyProperties.Employees[index].Employeename);
        }
        return temp;
    }

    /// <summary>
    /// OnComplete callback for the overshoot tween in OnEnable.
    /// </summary>
    void settle()
    {
        transform.FindChild("Panel").DOScale(1f, 0.1f).SetUpdate(true);

    }

    void OnDisable()
    {
        transform.FindChild("Panel").localScale = new Vector3(0, 0, 0);
        foreach (Image img in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            // Alpha is restored to 1 because the From() fades in OnEnable use the current alpha as
            // their end value; a panel closed mid-fade would otherwise reopen partly transparent.
            img.color = new Color(img.color.r, img.color.g, img.color.b, 1);
        }
        foreach (Text txt in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, 1);
        }

        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto);
    }

    public void setDesc(Feature feature)
    {
        isresearch = false;
        // For non-research jobs, selected is the recommended count that answer compares against.
        selected = feature.RecommendedEmployee;
        detail.FindChild("FeatureProp").FindChild("FeatureName").GetComponent<Text>().text = feature.Name;
        detail.FindChild("FeatureProp").FindChild("FeatureDesc").GetComponent<Text>().text = feature.description;
        detail.FindChild("Parameter").FindChild("Employee").FindChild("Value").GetComponent<Text>().text = feature.RecommendedEmployee + "";
        // The displayed time is developmentTime times 6; for example, 5 shows as 30.
        detail.FindChild("Parameter").FindChild("Time").FindChild("Value").GetComponent<Text>().text = (feature.developmentTime*6) + "";
        detail.FindChild("Parameter").FindChild("Cost").FindChild("Value").GetComponent<Text>().text = "$" + feature.Cost;

        setstats();
    }

    public void setDesc(Contract feature)
    {
        isresearch = false;
        selected = feature.Recommended;
        detail.FindChild("FeatureProp").FindChild("FeatureName").GetComponent<Text>().text = feature.ContractName;
        detail.FindChild("FeatureProp").FindChild("FeatureDesc").GetComponent<Text>().text = feature.ContractDescription;
        detail.FindChild("Parameter").FindChild("Employee").FindChild("Value").GetComponent<Text>().text = feature.Recommended + "";
        // The contract time is divided by 7 and rounded up; for example, 10 shows as 2.
        detail.FindChild("Parameter").FindChild("Time").FindChild("Value").GetComponent<Text>().text = Mathf.Ceil(feature.ContractTime/7f) + "";
        detail.FindChild("Parameter").FindChild("Cost").FindChild("Value").GetComponent<Text>().text = "$" + feature.ContractReward;

        setstats();
    }

    public void setDesc(Research feature)
    {
        isresearch = true;
        selected = 1;
        detail.FindChild("FeatureProp").FindChild("FeatureName").GetComponent<Text>().text = feature.Name;
        detail.FindChild("FeatureProp").FindChild("FeatureDesc").GetComponent<Text>().text = feature.description;
        // These placeholders remain until an employee is added, because calcprobability runs only
        // on selection changes.
        detail.FindChild("Parameter").FindChild("Probability").FindChild("Value").GetComponent<Text>().text = "0%";
        detail.FindChild("Parameter").FindChild("Time").FindChild("Value").GetComponent<Text>().text = "-";
        detail.FindChild("Parameter").FindChild("Cost").FindChild("Value").GetComponent<Text>().text = "$" + feature._cost;

        type = feature.statType;
        researchpoint = feature.statValue;

        setstats();
    }

	// Update is called once per frame
	void Update () {
	}
}
