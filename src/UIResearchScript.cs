/*
 * Shows details of one research from DataStore.Instance.ResearchList and starts it with employees
 * picked in the SelectEmployee child. SetSelected changes the shown entry. goResearch marks the
 * picked employees busy, adds a progress entry for the selected research and resets the selection
 * to the first item.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIResearchScript : MonoBehaviour
{
    private Transform _detail;
    private int _selected;
    private Transform _employeelist;

    void Awake()
    {
        // Both panels are looked up once by child name; the later methods use them.
        _detail = transform.FindChild("ResearchDetail");
        _employeelist = transform.FindChild("SelectEmployee");
    }
    // Use this for initialization
    void Start()
    {
        _selected = 0;
        SetDetail();
    }

    public void SetSelected(int a)
    {
        // An index past the list keeps the research the panel still shows.
        if (DataStore.Instance.ResearchList.Count > a)
            _selected = a;
        SetDetail();
    }

    public void SetDetail()
    {
        // An empty research list leaves the detail texts as they were.
        if (DataStore.Instance.ResearchList.Count > _selected)
        {
            _detail.FindChild("ResearchName").GetComponent<Text>().text = DataStore.Instance.ResearchList[_selected].Name;
            // Price shows as "$ " plus cost, so a cost of 200 reads "$ 200".
            _detail.FindChild("ResearchPrice").GetComponent<Text>().text = "$ " + DataStore.Instance.ResearchList[_selected]._cost;
            _detail.FindChild("ResearchDesc").GetComponent<Text>().text = DataStore.Instance.ResearchList[_selected].Description;
            _detail.FindChild("ResearchScope").GetComponent<Text>().text = "Scope : " + DataStore.Instance.ResearchList[_selected].RecommendedEmployee;
        }
    }

    public void goResearch()
    {
        // Without at least one picked employee, nothing starts.
        if (_employeelist.GetComponent<UIEmployeeResearchSelect>().GetSelectedEmployeeindex().Count > 0)
        {
            foreach (int a in _employeelist.GetComponent<UIEmployeeResearchSelect>().GetSelectedEmployeeindex())
            {
                GameManager.GameInstance.CompanyProperties.Employees[a].Available = false;
                GameManager.GameInstance.CompanyProperties.Employees[a].Activity = "Working On Research";
            }
            // The entry comes from the full research list, indexed by _selected.
            GameManager.GameInstance.ResearchOnProgress.Add(new ResearchProggress(DataStore.Instance.ResearchList[_selected], _employeelist.GetComponent<UIEmployeeResearchSelect>().GetSelectedEmployee()));
            GameManager.Instance.UpdateProggress();

            // Selection returns to the first entry, and the detail panel shows it.
            _selected = 0;
            SetDetail();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
