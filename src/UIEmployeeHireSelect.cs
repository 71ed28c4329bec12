/*
 * Runs a hiring panel for the candidates in EmployeeGenerate, with two views. The first is a list
 * of generated card nodes under buttonParent whose buttons hire directly. The second is a carousel
 * of fixed slots under cPanel with a detail panel for the selected candidate; it keeps page as the
 * candidate shown in the first slot and selectedtemp as the selected one, both wrapping around the
 * list. Hiring charges a tenth of the salary, hands the candidate to GameManager, removes it from
 * the list and redraws. Enabling pops the panel in with a scale and fade tween, and disabling
 * resets scale and alpha for the next time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class UIEmployeeHireSelect : MonoBehaviour {

    [SerializeField]
    private Transform employeeNode;
    [SerializeField]
    private Transform buttonParent;
    [SerializeField]
    private Transform skillspanel;
    [SerializeField]
    private Transform leftarrow;
    [SerializeField]
    private Transform rightarrow;
    [SerializeField]
    private Transform empty;

    /// <summary>
    /// Fixed carousel slots; each child needs Image, Name and BG children, with BG marking the
    /// selected slot.
    /// </summary>
    public Transform cPanel;

    /// <summary>
    /// Index of the candidate shown in the first carousel slot, kept within 0 to Count - 1 by
    /// changepage.
    /// </summary>
    private int page;

    /// <summary>
    /// Candidates available to hire; hiring removes an entry, so the indices of the later ones
    /// shift down by one.
    /// </summary>
    public List<Employee> EmployeeGenerate = new List<Employee>();
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        
    }

    private void OnEnable() {
        foreach (Image im in GetComponentsInChildren<Image>()) {
            im.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        foreach (Text im in GetComponentsInChildren<Text>()) {
            im.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        // Scales past full size to 1.1, then settle brings it back to 1; SetUpdate(true) keeps the
        // tweens running even with time scaled to 0.
        transform.DOScale(1.1f, 0.3f).SetUpdate(true).OnComplete(settle);
    }
    private void settle() {
        transform.DOScale(1, 0.1f).SetUpdate(true);
    }
    private void OnDisable() {
        // Scale 0 and alpha 1 are what the next OnEnable tween expects, since From() fades from 0
        // up to the current alpha.
        transform.localScale = new Vector3(0, 0, 0);
        foreach (Image im in GetComponentsInChildren<Image>()) {
            im.color = new Color(im.color.r, im.color.g, im.color.b, 1);
        }
        foreach (Text im in GetComponentsInChildren<Text>()) {
            im.color = new Color(im.color.r, im.color.g, im.color.b, 1);
        }
    }

    public void UpdateEmployeeList() {
        // Clears the earlier nodes, so each call rebuilds the list from scratch.
        RemoveAllEmployee();

        for (int i = 0; i < EmployeeGenerate.Count; i++) {
            Transform button = Instantiate(employeeNode);
            setprop(button, EmployeeGenerate[i]);
            button.SetParent(buttonParent);
            // Copy of i for the lambda; capturing i itself would give every button the loop's
            // final value.
            int index = i;
            button.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            button.FindChild("HireButton").GetComponent<Button>().onClick.AddListener(() => {
                setDetail(button, index);
            });
        }
        // Pads the list to four nodes with blank entries scaled to zero on y and z so they do not
        // show; with 1 candidate, 3 blanks are added.
        for (int i = EmployeeGenerate.Count; i < 4; i++) {
            Transform button = Instantiate(employeeNode);
            button.SetParent(buttonParent);
            button.GetComponent<RectTransform>().localScale = new Vector3(1, 0, 0);
        }
    }

    private void setprop(Transform button, Employee employ) {
        button.FindChild("Name").GetComponent<Text>().text = employ.Employeename;
        button.FindChild("Image").GetComponent<Image>().sprite = employ.Avatar;
        button.FindChild("Tech").FindChild("Ammount").GetComponent<Text>().text = employ.Stats["tech"].Value + " / " + employ.Stats["tech"].Max;
        button.FindChild("Aesthetic").FindChild("Ammount").GetComponent<Text>().text = employ.Stats["aesthetic"].Value + " / " + employ.Stats["aesthetic"].Max;
        button.FindChild("Usability").FindChild("Ammount").GetComponent<Text>().text = employ.Stats["usability"].Value + " / " + employ.Stats["usability"].Max;
        button.FindChild("Marketing").FindChild("Ammount").GetComponent<Text>().text = employ.Stats["marketing"].Value + " / " + employ.Stats["marketing"].Max;
        // The fill is stat / max; a stat of 3 with max 10 fills 0.3. A max of 0
        // gives infinity or NaN.
        button.FindChild("Tech").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Stats["tech"].Value / employ.Stats["tech"].Max;
        button.FindChild("Aesthetic").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Stats["aesthetic"].Value / employ.Stats["aesthetic"].Max;
        button.FindChild("Usability").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Stats["usability"].Value / employ.Stats["usability"].Max;
        button.FindChild("Marketing").FindChild("Bar").GetComponent<Image>().fillAmount = employ.Stats["marketing"].Value / employ.Stats["marketing"].Max;
        button.FindChild("Salary").GetComponent<Text>().text = "$ " + employ.Salary + " / Month";
    }

    private void setDetail(Transform button, int employeeindex) {
        // Hiring costs a tenth of the monthly salary, e.g. a salary of 500 charges 50. Rebuilding
        // the list after the removal re-indexes the remaining buttons.
        GameManager.Instance.Addcash(-EmployeeGenerate[employeeindex].Salary / 10);
        GameManager.Instance.AddEmployee(EmployeeGenerate[employeeindex]);
        EmployeeGenerate.RemoveAt(employeeindex);
        UpdateEmployeeList();
    }

    public void RemoveAllEmployee() {
        int count = buttonParent.childCount;

        // DestroyImmediate removes the child at once, so index 0 always holds the next one; the
        // count is read before the loop because childCount shrinks.
        for (int i = 0; i < count; i++) {
            DestroyImmediate(buttonParent.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Index of the candidate shown in the detail panel, set by changeselectedrev as slot plus
    /// page.
    /// </summary>
    private int selectedtemp;



    /// <summary>
    /// Resets the carousel: first page, first slot selected without a click sound, slots redrawn
    /// and the empty notice updated.
    /// </summary>
    public void UpdateList() {
        page = 0;
        changeselectedinit(0, false);
        setpage();
        Check();
    }

    public void hire() {
        // Does nothing with no candidates; otherwise, after the removal, UpdateList reselects the
        // first candidate and the panel closes.
        if (EmployeeGenerate.Count > 0) {
            GameManager.Instance.senddata("AddEmployee", EmployeeGenerate[selectedtemp].Employeename);
            GameManager.Instance.playsongs(soundtype.cashout);
            GameManager.Instance.Addcash(-EmployeeGenerate[selectedtemp].Salary / 10);
            GameManager.Instance.AddEmployee(EmployeeGenerate[selectedtemp]);
            EmployeeGenerate.RemoveAt(selectedtemp);
            UpdateList();
            transform.gameObject.SetActive(false);
        }
    }

    public Employee getselectedemployee() {
        // Precondition: the list must not be empty, since the List indexer throws on an
        // out-of-range index.
        return EmployeeGenerate[selectedtemp];
    }

    public void Check() {
        // Shows the empty notice only when no candidates are left.
        if (EmployeeGenerate.Count > 0) {
            empty.gameObject.SetActive(false);
        } else {
            empty.gameObject.SetActive(true);
        }
    }

    public void changeselected(int a) {
        changeselectedrev(a);
    }

    /// <summary>
    /// Selection that can skip the click sound, as in the reset done by UpdateList.
    /// </summary>
    public void changeselectedinit(int a, bool b) {
        changeselectedrev(a, b);
    }

    private void changeselectedrev(int a, bool b = true) {
        if (b) {
            
            GameManager.Instance.playsongs(soundtype.click);
        }
        for (int i = 0; i < cPanel.childCount; i++) {
            cPanel.GetChild(i).FindChild("BG").gameObject.SetActive(false);
        }
        cPanel.GetChild(a).FindChild("BG").gameObject.SetActive(true);
        // Maps the slot to a candidate by adding page and wrapping once: with 5 candidates, page 3
        // and slot 3, the sum 6 becomes 1.
        selectedtemp = a + page;
        if (selectedtemp >= EmployeeGenerate.Count) {
            selectedtemp -= EmployeeGenerate.Count;
        }
        setData(selectedtemp);
    }

    public void changepage(int a) {
        // A step of 0 redraws the page without a sound.
        if (a != 0) {
            
            GameManager.Instance.playsongs(soundtype.click);
        }
        for (int i = 0; i < cPanel.childCount; i++) {
            cPanel.GetChild(i).FindChild("BG").gameObject.SetActive(false);
        }

        page += a;
        // Wraps both ways: with 5 candidates, going back from page 0 lands on 4 and going forward
        // from 4 lands on 0.
        if (page < 0) {
            page = EmployeeGenerate.Count - 1;
        }

        if (page > EmployeeGenerate.Count - 1) {
            page = 0;
        }
        // Clears the EventSystem's current selection before the slots are redrawn.
        EventSystem.current.SetSelectedGameObject(null);
        setpage();
    }
    private void setpage() {
        // When every candidate fits in a slot, the arrows are hidden, slot i shows candidate i and
        // the surplus slots are hidden; page is not used in this branch.
        if (EmployeeGenerate.Count <= cPanel.childCount) {
            leftarrow.gameObject.SetActive(false);
            rightarrow.gameObject.SetActive(false);
            for (int i = 0; i < cPanel.childCount; i++) {
                if (i >= EmployeeGenerate.Count) {
                    cPanel.GetChild(i).gameObject.SetActive(false);
                    continue;
                }
                cPanel.GetChild(i).gameObject.SetActive(true);
                cPanel.GetChild(i).FindChild("Image").GetComponent<Image>().sprite = EmployeeGenerate[i].Avatar;
                cPanel.GetChild(i).FindChild("Name").GetComponent<Text>().text = EmployeeGenerate[i].Employeename;
            }
        } else {
            leftarrow.gameObject.SetActive(true);
            rightarrow.gameObject.SetActive(true);
            // Otherwise every slot is filled, slot i showing candidate page + i wrapped once. For
            // example, with 6 candidates, 4 slots and page 4, the slots show 4, 5, 0 and 1. The
            // slot holding selectedtemp gets its BG back.
            int a = 0;
            for (int i = 0; i < cPanel.childCount; i++) {
                
                a = page + i;
                if (a >= EmployeeGenerate.Count) {
                    a -= EmployeeGenerate.Count;
                }
                cPanel.GetChild(i).gameObject.SetActive(true);
                cPanel.GetChild(i).FindChild("Image").GetComponent<Image>().sprite = EmployeeGenerate[a].Avatar;
                cPanel.GetChild(i).FindChild("Name").GetComponent<Text>().text = EmployeeGenerate[a].Employeename;
                if (selectedtemp == a) {
                    cPanel.GetChild(i).FindChild("BG").gameObject.SetActive(true);
                }
            }
        }
    }

    private void setData(int a) {
        // An out-of-range index leaves the detail panel as it was.
        if (a < EmployeeGenerate.Count && a >= 0) {
            transform.FindChild("Content").FindChild("StatPanel").FindChild("Image").FindChild("Name").GetComponent<Text>().text = EmployeeGenerate[a].Employeename;
            transform.FindChild("Content").FindChild("StatPanel").FindChild("Image").FindChild("CharaImage").GetComponent<Image>().sprite = EmployeeGenerate[a].Avatar;
            transform.FindChild("Content").FindChild("StatPanel").FindChild("Stats").FindChild("Tech").FindChild("Ammount").GetComponent<Text>().text = EmployeeGenerate[a].Stats["tech"].Value + "/" + EmployeeGenerate[a].Stats["tech"].Max;
            transform.FindChild("Content").FindChild("StatPanel").FindChild("Stats").FindChild("Aesthetic").FindChild("Ammount").GetComponent<Text>().text = EmployeeGenerate[a].Stats["aesthetic"].Value + "/" + EmployeeGenerate[a].Stats["aesthetic"].Max;
            transform.FindChild("Content").FindChild("StatPanel").FindChild("Stats").FindChild("Usability").FindChild("Ammount").GetComponent<Text>().text = EmployeeGenerate[a].Stats["usability"].Value + "/" + EmployeeGenerate[a].Stats["usability"].Max;
            transform.FindChild("Content").FindChild("StatPanel").FindChild("Stats").FindChild("Marketing").FindChild("Ammount").GetComponent<Text>().text = EmployeeGenerate[a].Stats["marketing"].Value + "/" + EmployeeGenerate[a].Stats["marketing"].Max;
            // Bar fill is the stat divided by its max, as in setprop.
            transform.FindChild("Content").FindChild("StatPanel").FindChild("Stats").FindChild("Tech").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = EmployeeGenerate[a].Stats["tech"].Value / EmployeeGenerate[a].Stats["tech"].Max;
            transform.FindChild("Content").FindChild("StatPanel").FindChild("Stats").FindChild("Aesthetic").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = EmployeeGenerate[a].Stats["aesthetic"].Value / EmployeeGenerate[a].Stats["aesthetic"].Max;
            transform.FindChild("Content").FindChild("StatPanel").FindChild("Stats").FindChild("Usability").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = EmployeeGenerate[a].Stats["usability"].Value / EmployeeGenerate[a].Stats["usability"].Max;
            transform.FindChild("Content").FindChild("StatPanel").FindChild("Stats").FindChild("Marketing").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = EmployeeGenerate[a].Stats["marketing"].Value / EmployeeGenerate[a].Stats["marketing"].Max;
            transform.FindChild("Content").FindChild("StatPanel").FindChild("Image").FindChild("Salary").GetComponent<Text>().text = "$ " + EmployeeGenerate[a].Salary + " / Month";
            updateskills(a);
        }
    }

    private void updateskills(int a) {
        // Child 0 of skillspanel is left alone; child i shows skill i - 1 by its FeatureTool name,
        // and skills beyond the last child are not shown.
        for (int i = 1; i < skillspanel.childCount; i++) {
            skillspanel.GetChild(i).gameObject.SetActive(false);


            if (EmployeeGenerate[a].Skillslist.Count > i - 1) {

                skillspanel.GetChild(i).gameObject.SetActive(true);
                skillspanel.GetChild(i).GetComponent<Text>().text = "- " + DataStore.Instance.FeatureTool[EmployeeGenerate[a].Skillslist[i - 1]].FeatureToolName;

            }
        }
        // With no skills, child 1 shows "- None" instead of staying hidden.
        if (EmployeeGenerate[a].Skillslist.Count < 1) {
            skillspanel.GetChild(1).gameObject.SetActive(true);
            skillspanel.GetChild(1).GetComponent<Text>().text = "- None";
        }
    }


}
