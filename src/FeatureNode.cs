/*
 * Shows one feature as a UI node: its name, its cost, an icon for its strongest category, and a
 * status line holding the company's score, "Locked" or an in-progress note. UpdateNodeData is the
 * entry point; on first use it calls UpdateNode, which finds the child objects once and loads the
 * Feature for FeatureID from DataStore. That cached feature is then reused for later status
 * refreshes and by setSelected.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeatureNode : MonoBehaviour {

    public string FeatureID;

    /// <summary>
    /// Child transforms are looked up lazily, and _image doubles as the flag that the lookup has
    /// already run.
    /// </summary>
    private Transform _image;
    private Transform _name;
    private Transform _price;
    private Transform _icon;
    private Transform _score;

    /// <summary>
    /// Cached feature; once it is set, UpdateNodeData no longer reloads it, so a changed FeatureID
    /// needs an explicit UpdateNode call.
    /// </summary>
    private Feature temp;

    public Sprite techsprite, aestheticsprite, usabilitysprite;

    public UIFeature _uifeature;

    private void Start()
    {
        UpdateNodeData();
    }

    private void setVariable()
    {
        _image = transform.FindChild("DifficultyImage");
        _name = transform.FindChild("FeatureName");
        _price = transform.FindChild("FeaturePrice");
        _icon = transform.FindChild("FeatureIcon");
        _score = transform.FindChild("FeatureScore");
    }

    private void setStatus(string temp)
    {
        _score.GetComponent<Text>().text = temp;
    }

    private void setStatus(float temp)
    {
        // Rounds to one decimal, e.g. 7.46 becomes 74.6, then 75, then 7.5; concatenating the
        // empty string turns the number into text.
        setStatus((Mathf.Round(temp * 10)/10) + string.Empty);
    }

    public void UpdateNode()
    {
        if(_image == null)
        {
            setVariable();
        }
        temp = DataStore.Instance.getFeature(FeatureID);
        _name.GetComponent<Text>().text = temp.Name;
        _price.GetComponent<Text>().text = "$" + temp.Cost;
        // The icon goes to the strictly largest bar answer; a tie such as T = U = 3 with A = 1
        // falls through to the aesthetic sprite.
        if ( temp.BarAnswerT > temp.BarAnswerU && temp.BarAnswerT > temp.BarAnswerA)
        {
            _icon.GetComponent<Image>().sprite = techsprite;
        }
        else if ( temp.BarAnswerU > temp.BarAnswerT && temp.BarAnswerU > temp.BarAnswerA)
        {
            _icon.GetComponent<Image>().sprite = usabilitysprite;
        }
        else
        {
            _icon.GetComponent<Image>().sprite = aestheticsprite;
        }
    }

    public void UpdateNodeData()
    {
        if(temp == null)
        {
            UpdateNode();
        }
        // Order matters: a locked feature shows "Locked" even if owned or in progress, and an
        // owned feature shows its score before the in-progress check.
        if(!GameManager.Instance.isFeatureAvailable(temp))
        {
            setStatus("Locked");
        }
        else if (GameManager.GameInstance.CompanyProperties.containFeature(temp))
        {
            setStatus(GameManager.GameInstance.CompanyProperties.getFeatureScore(temp));
        }
        else if (GameManager.Instance.isFeatureinProggress(temp))
        {
            setStatus("In Proggress");
        }
        else
        {
            // Available, but neither owned nor in progress, so the status is blank.
            setStatus(string.Empty);
        }
    }

    public void setSelected()
    {
        _uifeature.SetSelected(temp);
    }

    private void Update()
    {
    }
}
