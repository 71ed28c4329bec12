/*
 * Runs a feature-research window. showdetail fills a detail panel from a Feature, and
 * selectEmployee opens an employee picker for the feature on the selected node. Three sliders set
 * tech, usability and aesthetic weights, which updateGraph turns into shares for a stacked chart
 * and Low to Very High labels. goDevelopFeature marks the picked employees as working, subtracts
 * the feature cost from company cash and resets each weight to 5. Enabling the window halves
 * Time.timeScale and pauses the game through GameManager; disabling it resumes the game and clears
 * the selected buttons.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UiFeature2 : MonoBehaviour
{
    /// <summary>
    /// selected must carry a FeatureNode2, because selectEmployee, goDevelopFeature, removefeature
    /// and resetposition all read it. answer and detail are searched by child name.
    /// </summary>
    public Transform Backlog, Doing, Done, Folder, selected, detail, answer, selectemployee, Notif, Confirm;
    public Sprite revisionbg, notrevisionbg;
    /// <summary>
    /// Relative weights, not percentages: only their ratio matters, and 5/5/5 gives the neutral
    /// split of one third each.
    /// </summary>
    private float _tech = 5f;
    private float _usability = 5f;
    private float _aesthetic = 5f;
    bool flag = true;
    // Use this for initialization
    void Start()
    {

    }

    public void showdetail(Feature feature)
    {
        detail.gameObject.SetActive(true);
        detail.FindChild("FeatureName").GetComponent<Text>().text = feature.Name;
        detail.FindChild("FeaturePrice").FindChild("Ammount").GetComponent<Text>().text = "$" + feature.Cost;
        // Concatenating with string.Empty turns Difficulty into text.
        detail.FindChild("FeatureDifficulty").FindChild("Ammount").GetComponent<Text>().text = string.Empty + feature.Difficulty;
        detail.FindChild("FeatureScope").FindChild("Ammount").GetComponent<Text>().text = feature.RecommendedEmployee + " Person";
        detail.FindChild("MaintenanceCost").FindChild("Ammount").GetComponent<Text>().text = feature.MaintenenceCostPerUserPerMonth + " / User";
        detail.FindChild("Income").FindChild("Ammount").GetComponent<Text>().text = feature.IncomePerUserPerMonth + " / User";
        detail.FindChild("FeatureDesc").GetComponent<Text>().text = feature.description;

        // The ActualIncome row is shown only for features the company already has.
        if(GameManager.GameInstance.CompanyProperties.containFeature(feature))
        {
            detail.FindChild("ActualIncome").gameObject.SetActive(true);
            Debug.LogWarning("Currently error, fix later");
        }
        else
        {
            detail.FindChild("ActualIncome").gameObject.SetActive(false);
        }

        // Each id in nextFeature goes on its own line as "- id", so ids 4 and 7 give "- 4\n- 7\n".
        // With no ids, the Unlock row is hidden.
        if (feature.nextFeature.Length > 0)
        {
            detail.FindChild("Unlock").gameObject.SetActive(true);
            string temp = string.Empty;
            foreach (int id in feature.nextFeature)
            {
                temp += "- " + id + "\n";
            }
            detail.FindChild("Unlock").FindChild("Ammount").GetComponent<Text>().text = temp;
        }
        else
        {
            detail.FindChild("Unlock").gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Refreshes the picker's list and description before it is used, and copies the feature name
    /// onto the answer panel.
    /// </summary>
    public void selectEmployee()
    {
        selectemployee.gameObject.SetActive(true);
        selectemployee.GetComponent<UIEmployeeResearchSelect>().UpdateEmployeeList();
        selectemployee.GetComponent<UIEmployeeResearchSelect>().setDesc(selected.GetComponent<FeatureNode2>().feature);
        answer.FindChild("Content").FindChild("FeatureName").GetComponent<Text>().text = selected.GetComponent<FeatureNode2>().feature.Name;
    }

    /// <summary>
    /// Each of the three setters takes a slider value and redraws the chart at once.
    /// </summary>
    public void setTech(float a)
    {
        _tech = a;
        updateGraph();
    }

    public void setUsability(float a)
    {
        _usability = a;
        updateGraph();
    }

    public void setAesthetic(float a)
    {
        _aesthetic = a;
        updateGraph();
    }

    /// <summary>
    /// Normalizes the three weights into shares that sum to 1. TechChart fills to the tech share
    /// and UsabilityChart to tech plus usability, so the layered fills show three bands with
    /// aesthetic as the remainder. For example, tech 8, usability 4 and aesthetic 4 give a total of
    /// 16, shares of 0.5/0.25/0.25 and fills of 0.5 and 0.75.
    /// </summary>
    private void updateGraph()
    {
        float[] temp = new float[3];
        float total = _tech + _usability + _aesthetic;
        temp[0] = _tech / total;
        temp[1] = _usability / total;
        temp[2] = _aesthetic / total;
        answer.FindChild("Content").FindChild("TechChart").GetComponent<Image>().fillAmount = temp[0];
        answer.FindChild("Content").FindChild("UsabilityChart").GetComponent<Image>().fillAmount = temp[0] + temp[1];

        // Labels for each share: below 0.25 is Low, below 0.45 is Medium, below 0.65 is High, and
        // anything higher is Very High. The neutral 1/3 reads Medium, and 0.5 reads High.
        if (temp[0] < 0.25)
        {
            answer.FindChild("Content").FindChild("TechSlider").FindChild("SliderAmmount").GetComponent<Text>().text = "Low";
        }
        else if (temp[0] < 0.45)
        {
            answer.FindChild("Content").FindChild("TechSlider").FindChild("SliderAmmount").GetComponent<Text>().text = "Medium";
        }
        else if (temp[0] < 0.65)
        {
            answer.FindChild("Content").FindChild("TechSlider").FindChild("SliderAmmount").GetComponent<Text>().text = "High";
        }
        else
        {
            answer.FindChild("Content").FindChild("TechSlider").FindChild("SliderAmmount").GetComponent<Text>().text = "Very High";
        }

        if (temp[1] < 0.25)
        {
            answer.FindChild("Content").FindChild("UsabilitySlider").FindChild("SliderAmmount").GetComponent<Text>().text = "Low";
        }
        else if (temp[1] < 0.45)
        {
            answer.FindChild("Content").FindChild("UsabilitySlider").FindChild("SliderAmmount").GetComponent<Text>().text = "Medium";
        }
        else if (temp[1] < 0.65)
        {
            answer.FindChild("Content").FindChild("UsabilitySlider").FindChild("SliderAmmount").GetComponent<Text>().text = "High";
        }
        else
        {
            answer.FindChild("Content").FindChild("UsabilitySlider").FindChild("SliderAmmount").GetComponent<Text>().text = "Very High";
        }

        if (temp[2] < 0.25)
        {
            answer.FindChild("Content").FindChild("AestheticSlider").FindChild("SliderAmmount").GetComponent<Text>().text = "Low";
        }
        else if (temp[2] < 0.45)
        {
            answer.FindChild("Content").FindChild("AestheticSlider").FindChild("SliderAmmount").GetComponent<Text>().text = "Medium";
        }
        else if (temp[2] < 0.65)
        {
            answer.FindChild("Content").FindChild("AestheticSlider").FindChild("SliderAmmount").GetComponent<Text>().text = "High";
        }
        else
        {
            answer.FindChild("Content").FindChild("AestheticSlider").FindChild("SliderAmmount").GetComponent<Text>().text = "Very High";
        }
    }

    /// <summary>
    /// The work is done only if the picker has at least one employee selected; refreshcontent and
    /// the node reset run either way.
    /// </summary>
    public void goDevelopFeature()
    {
        if (selectemployee.GetComponent<UIEmployeeResearchSelect>().GetSelectedEmployeeindex().Count > 0)
        {
            Debug.LogWarning("error, fix it first");
            foreach (int index in selectemployee.GetComponent<UIEmployeeResearchSelect>().GetSelectedEmployeeindex())
            {
                // Indices from the picker are used directly as positions in
                // CompanyProperties.Employees.
                GameManager.GameInstance.CompanyProperties.Employees[index].Available = false;
                GameManager.GameInstance.CompanyProperties.Employees[index].Activity = "Working On Development";
            }
            // Shares scaled to a 0 to 10 range, so 5/5/5 gives about 3.33 each.
            float[] temp = new float[3];
            float total = _tech + _usability + _aesthetic;
            temp[0] = _tech / total * 10f;
            temp[1] = _usability / total * 10f;
            temp[2] = _aesthetic / total * 10f;


            // The cost is subtracted directly from CompanyProperties.Cash.
            GameManager.GameInstance.CompanyProperties.Cash -= selected.GetComponent<FeatureNode2>().feature.Cost;
            Debug.LogWarning("Error, fix later");
            GameManager.Instance.UpdateProggress();
            // Setting the sliders to 5 brings the UI back in step with the fields that are reset
            // below.
            answer.FindChild("Content").FindChild("TechSlider").GetComponent<Slider>().value = 5f;
            answer.FindChild("Content").FindChild("UsabilitySlider").GetComponent<Slider>().value = 5f;
            answer.FindChild("Content").FindChild("AestheticSlider").GetComponent<Slider>().value = 5f;
            _tech = 5f;
            _usability = 5f;
            _aesthetic = 5f;
            updateGraph();
        }

        refreshcontent();
        selected.GetComponent<FeatureNode2>().resetposition();

    }

    public void featureDone()
    {
        Debug.LogWarning("error, fix it first");
        refreshcontent();

    }

    public void featureCancel()
    {
        Debug.LogWarning("error, fox it first");
    }

    /// <summary>
    /// Both branches remove the selected node's feature from GameManager's progress and refresh the
    /// view.
    /// </summary>
    public void removefeature()
    {
        if (flag)
        {
            GameManager.Instance.removefeatureproggress(selected.GetComponent<FeatureNode2>().feature);
            refreshcontent();
        }
        else
        {
            Debug.LogWarning("Error, fix it first");
            GameManager.Instance.removefeatureproggress(selected.GetComponent<FeatureNode2>().feature);
            refreshcontent();
        }

    }

    public void featureCancel2()
    {
        Debug.LogWarning("error, fix it first");
    }

    public void resetposition()
    {
        selected.GetComponent<FeatureNode2>().resetposition();
    }


    /// <summary>
    /// While the window is open, time runs at half speed and PauseGame is in effect; OnDisable
    /// calls ResumeGame.
    /// </summary>
    void OnEnable()
    {
        Time.timeScale = 0.5f;
        GameManager.Instance.PauseGame();

        refreshcontent();

    }
    void OnDisable()
    {
        GameManager.Instance.ResumeGame();
        GameManager.Instance.deactiveallselectedbutton();
        refreshcontent();
    }

    public void refreshcontent()
    {
        Debug.LogWarning("error, fix it first");
    }

    public void showfolder(int d)
    {
        Debug.LogWarning("error, fix it first");
    }

    /// <summary>
    /// Hides every direct child of Done; deeper descendants keep their own active flag but are
    /// hidden along with their parent.
    /// </summary>
    public void hidefolder()
    {
        for (int i = 0; i < Done.childCount; i++)
        {
            Done.GetChild(i).gameObject.SetActive(false);
        }
    }

    void Update()
    {

    }
}
