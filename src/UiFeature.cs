/*
 * Shows the details of one chosen feature and starts its development with employees picked in the
 * SelectEmployee child panel. SetSelected stores the feature and refreshes the texts. begin opens
 * the selection panel only when the feature is neither in progress nor unavailable. goDevelop then
 * marks the picked employees busy, turns the three weights into a scope split, charges the cost
 * and queues a FeatureProggress. With nothing selected, the texts show the values of a freshly
 * built Feature.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIFeature : MonoBehaviour
{
    #region Variables

    private Transform _detail;
    /// <summary>
    /// Stays null until SetSelected is called; SetDetail and begin both test for null.
    /// </summary>
    private Feature _selectedFeature;
    private Transform _employeelist;
    /// <summary>
    /// Weights set by setTech, setUsability and setAesthetic; goDevelop raises each to at least 1
    /// and splits a total of 10 between them.
    /// </summary>
    private float _tech = 0.5f;
    private float _usability = 0.5f;
    private float _aesthetic = 0.5f;

    #endregion

    private void Awake()
    {
        init();
    }

    private void Start()
    {
        // Fills the texts before any feature is chosen, using fresh-Feature values.
        SetDetail();
    }

    public void SetSelected(Feature a)
    {
        _selectedFeature = a;
        SetDetail();
    }

    private void init()
    {
        _detail = transform.FindChild("FeatureDetail");
        _employeelist = transform.FindChild("SelectEmployee");
    }

    public void UpdateAllDetail()
    {
        // Asks every FeatureNode below this object to refresh, so the nodes reflect progress that
        // goDevelop has just queued.
        foreach (var node in GetComponentsInChildren<FeatureNode>())
        {
            node.UpdateNodeData();
        }
    }

    public void SetDetail()
    {
        // SetSelected can reach here before Awake has run, for example on an object that was never
        // active, so the lookups are done on demand.
        if (_detail == null)
        {
            init();
        }

        if (_selectedFeature != null)
        {
            _detail.FindChild("FeatureName").GetComponent<Text>().text = _selectedFeature.Name;
            _detail.FindChild("FeaturePrice").FindChild("Ammount").GetComponent<Text>().text = ": $" + _selectedFeature.Cost;
            _detail.FindChild("MaintenanceCost").FindChild("Ammount").GetComponent<Text>().text = ": $" + _selectedFeature.MaintenenceCostPerUserPerMonth;
            _detail.FindChild("Income").FindChild("Ammount").GetComponent<Text>().text = ": $" + _selectedFeature.IncomePerUserPerMonth;
            _detail.FindChild("FeatureDesc").GetComponent<Text>().text = _selectedFeature.description;
            _detail.FindChild("FeatureScope").GetComponent<Text>().text = "Scope : " + _selectedFeature.RecommendedEmployee;
        }
        else
        {
            // A new Feature is built for each line, so every text shows that type's default
            // values.
            _detail.FindChild("FeatureName").GetComponent<Text>().text = new Feature().Name;
            _detail.FindChild("FeaturePrice").FindChild("Ammount").GetComponent<Text>().text = ": $" + new Feature().Cost;
            _detail.FindChild("MaintenanceCost").FindChild("Ammount").GetComponent<Text>().text = ": $" + new Feature().MaintenenceCostPerUserPerMonth;
            _detail.FindChild("Income").FindChild("Ammount").GetComponent<Text>().text = ": $" + new Feature().IncomePerUserPerMonth;
            _detail.FindChild("FeatureDesc").GetComponent<Text>().text = new Feature().description;
            _detail.FindChild("FeatureScope").GetComponent<Text>().text = "Scope : " + new Feature().RecommendedEmployee;
        }
    }

    public void goDevelop()
    {
        // Nothing happens unless at least one employee is picked.
        if (_employeelist.GetComponent<UIEmployeeResearchSelect>().GetSelectedEmployeeindex().Count > 0)
        {
            foreach (var index in _employeelist.GetComponent<UIEmployeeResearchSelect>().GetSelectedEmployeeindex())
            {
                GameManager.GameInstance.CompanyProperties.Employees[index].Available = false;
                // This activity text is what UIEmployeeSelect shows in place of the action row,
                // since it is not "Free".
                GameManager.GameInstance.CompanyProperties.Employees[index].Activity = "Working On Development";
            }

            float[] scopeId = new float[3];
            // Clamp with a minimum of 1 and a maximum of the value itself raises anything below 1
            // to 1 and leaves the rest alone. The result is written back, so the weights stay
            // raised afterwards.
            _tech = Mathf.Clamp(_tech, 1f, _tech);
            _usability = Mathf.Clamp(_usability, 1f, _usability);
            _aesthetic = Mathf.Clamp(_aesthetic, 1f, _aesthetic);
            float a = _tech + _usability + _aesthetic;
            // Each weight's share of 10; with the defaults of 0.5 all three become 1 and each gets
            // 3.33, while tech 2, usability 1 and aesthetic 1 give 5, 2.5 and 2.5.
            scopeId[0] = (_tech / a) * 10;
            scopeId[1] = (_usability / a) * 10;
            scopeId[2] = (_aesthetic / a) * 10;
            // The full feature cost is charged up front when development starts.
            GameManager.Instance.Addcash(-_selectedFeature.Cost);
            GameManager.GameInstance.FeatureOnProgress.Add(new FeatureProggress(_selectedFeature.FeatureID, _employeelist.GetComponent<UIEmployeeResearchSelect>().GetSelectedEmployee(), scopeId));
            GameManager.Instance.UpdateProggress();
            UpdateAllDetail();
        }
    }

    public void setTech(float a)
    {
        _tech = a;
    }

    public void setUsability(float a)
    {
        _usability = a;
    }

    public void setAesthetic(float a)
    {
        _aesthetic = a;
    }

    public void begin()
    {
        // The selection list is rebuilt and described each time it opens, so it shows the current
        // employees and the chosen feature.
        if (_selectedFeature != null && !GameManager.Instance.isFeatureinProggress(_selectedFeature) && GameManager.Instance.isFeatureAvailable(_selectedFeature))
        {
            _employeelist.gameObject.SetActive(true);
            _employeelist.GetComponent<UIEmployeeResearchSelect>().UpdateEmployeeList();
            _employeelist.GetComponent<UIEmployeeResearchSelect>().setDesc(_selectedFeature);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
