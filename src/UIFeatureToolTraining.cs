/*
 * Builds a selectable list of feature tools from DataStore.Instance.FeatureTool, shows the chosen
 * tool's stats and training price in a detail panel, and enrolls the selected employee in training
 * when sendtraining runs. Each list child sits at the same position as its tool in the data list,
 * so a child index doubles as a tool index. The employee's Skillslist holds those indexes for
 * tools already trained. The caller sets the employee through setselectedemployee before the
 * window is enabled, because enabling reads that employee's skills.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;
using System.Collections.Generic;

public class UIFeatureToolTraining : MonoBehaviour {
    public Transform featuretoolnode;
    Transform parentlist;
    Transform detail;

    /// <summary>
    /// Name of the employee being trained. It is looked up through GameManager each time it is
    /// needed, and sendtraining does nothing while it is empty.
    /// </summary>
    string selectedemployee;
    /// <summary>
    /// Index of the highlighted tool in both the list and DataStore.Instance.FeatureTool;
    /// sendtraining reads it and then resets it to 0.
    /// </summary>
    int selected;

    string effecttemp;

    // Use this for initialization
    void Awake() {
        setcontent();
    }

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        // Each time the window is enabled it reopens on the first tool, then updates the opacity
        // of every entry for the current employee.
        setselected(0);
        checkavailability();
    }

    void Init() {
        parentlist = transform.FindChild("Panel").FindChild("Content").FindChild("List").FindChild("Scroll").FindChild("DynamicList").FindChild("Panel");
        detail = transform.FindChild("Panel").FindChild("Content").FindChild("Content");
    }
    void checkavailability()
    {
        // The loop index i is used as the tool index, which relies on setcontent having created
        // one child per tool in list order; each color keeps its RGB and only alpha changes.
        for (int i = 0; i < parentlist.childCount; i++)
        {
            //if already trained set 40% opacity
            if (GameManager.Instance.getemployeebyname(selectedemployee).Skillslist.Any(x => x == i))
            {
                foreach (Image g in parentlist.GetChild(i).GetComponentsInChildren<Image>())
                {
                    g.color = new Color(g.color.r, g.color.g, g.color.b, 0.4f);
                }
                foreach (Text g in parentlist.GetChild(i).GetComponentsInChildren<Text>())
                {
                    g.color = new Color(g.color.r, g.color.g, g.color.b, 0.4f);
                }
            }

            else
            {
                //otherwise set opacity to 100%
                foreach (Image g in parentlist.GetChild(i).GetComponentsInChildren<Image>())
                {
                    g.color = new Color(g.color.r, g.color.g, g.color.b, 1);
                }
                foreach (Text g in parentlist.GetChild(i).GetComponentsInChildren<Text>())
                {
                    g.color = new Color(g.color.r, g.color.g, g.color.b, 1);
                }
            }
        }
    }

    void setcontent()
    {
        // Init runs when the container has not been looked up yet; it finds the list container and
        // the detail panel by path.
        if (parentlist == null) {
            Init();
        }
        emptylist();
        //set content here
        for (int i = 0; i < DataStore.Instance.FeatureTool.Count; i++)
        {
            Transform temp = Instantiate(featuretoolnode);
            setnode(temp,i);
            temp.SetParent(parentlist);
            temp.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // Copy the loop counter so each button's listener keeps its own index; capturing i
            // directly would give every button the final value of the loop.
            int _i = i;
            temp.GetComponent<Button>().onClick.AddListener(delegate
            {
                setselected(_i);
            });
        }

    }
    void setcursor(int cur)
    {
        // Maps 0, 1 and 2 to the normal, hover and drag cursors, each with its own hotspot; any
        // other value leaves the cursor unchanged.
        switch (cur)
        {
            case 0:
                Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto);
                break;
            case 1:
                Cursor.SetCursor(GameProperties.Instance.customization.hovercursor, new Vector2(30, 0), CursorMode.Auto);
                break;
            case 2:
                Cursor.SetCursor(GameProperties.Instance.customization.dragcursor, Vector2.zero, CursorMode.Auto);
                break;
        }
    }

    void emptylist()
    {
        // The count is taken once because children vanish as they are destroyed. DestroyImmediate
        // removes each child at once, so index 0 always holds the next one; a deferred Destroy
        // would leave them in place until the end of the frame.
        int a = parentlist.childCount;
        for(int i=0;i<a;i++)
        {
            DestroyImmediate(parentlist.GetChild(0).gameObject);
        }
    }
    public void setselectedemployee(string a = "")
    {
        selectedemployee = a;
    }
    public void setselectedemployee(Employee em=null)
    {
        // A null employee stores an empty name, which makes sendtraining do nothing.
        selectedemployee = em != null ? em.Employeename : string.Empty;
    }
    public void setselected(int a = -1)
    {
        if (a == -1)
        {
            return;
        }
        // Indexes out of range of either the list or the data are ignored, so the previous
        // highlight and detail stay as they were.
        if (a < parentlist.childCount && a < DataStore.Instance.FeatureTool.Count) {
            clearselected();
            parentlist.GetChild(a).FindChild("SelectedBG").gameObject.SetActive(true);
            selected = a;
            setdetail(DataStore.Instance.FeatureTool[a]);
        }
    }
    public void clearselected()
    {
        for (int i = 0; i < parentlist.childCount; i++)
        {
            parentlist.GetChild(i).FindChild("SelectedBG").gameObject.SetActive(false);
        }
    }
    void setdetail(FeatureTool ft)
    {
        detail.FindChild("Name").GetComponent<Text>().text = ft.FeatureToolName;
        // Time is shown as days at 30 per 100: a Time of 50 gives 1500 / 100 = 15 Days.
        detail.FindChild("Time").GetComponent<Text>().text= ((ft.Time*30)/100)+" Days";
        detail.FindChild("Description").GetComponent<Text>().text = ft.desc;
        detail.FindChild("Image").GetComponent<Image>().sprite = ft.ToolImage;

        // Stats are shown times ten, with a plus sign only when positive: Tech 2 gives Tech +20%,
        // Tech -1 gives Tech -10% and Tech 0 gives Tech 0%.
        effecttemp = "Tech " + (ft.Tech>0?"+":string.Empty) + (ft.Tech*10) + "%, ";
        effecttemp += "Usability " + (ft.Usability > 0 ? "+" : string.Empty) + (ft.Usability * 10) + "%, ";
        effecttemp += "Aesthetic " + (ft.Aesthetic>0?"+":string.Empty) + (ft.Aesthetic*10) + "%" ;
        detail.FindChild("Effect").GetComponent<Text>().text = effecttemp;
        detail.FindChild("Cost").GetComponent<Text>().text = "Development Cost Increment : $"+(ft.Cost) + "\nDevelopment Time Increment : " + ft.Time + "%";

        //check if id already trained
        if (GameManager.Instance.getemployeebyname(selectedemployee).Skillslist.Any(x => x == DataStore.Instance.FeatureTool.IndexOf(ft)))
        {
            detail.FindChild("Button").gameObject.SetActive(false);
            detail.FindChild("Notif").gameObject.SetActive(true);
        }
        else
        {
            detail.FindChild("Button").gameObject.SetActive(true);
            detail.FindChild("Notif").gameObject.SetActive(false);
            // The training price is five times the tool's Cost, the same amount that sendtraining
            // checks and deducts: a Cost of 100 shows $500.
            detail.FindChild("Button").FindChild("Text").GetComponent<Text>().text="$" + (ft.Cost*5);
        }
    }

    /// <summary>
    /// Fills one list node from the tool at index ft, using the same times-ten percent format as
    /// setdetail.
    /// </summary>
    void setnode(Transform button, int ft)
    {
        FeatureTool featuretool = DataStore.Instance.FeatureTool[ft];
        button.FindChild("Content").FindChild("Name").GetComponent<Text>().text = featuretool.FeatureToolName;
        button.FindChild("Content").FindChild("Category").GetComponent<Text>().text = featuretool.Category.ToString();
        button.FindChild("Content").FindChild("Stats").FindChild("Tech").FindChild("Value").GetComponent<Text>().text = (featuretool.Tech >0?"+" : string.Empty) + (featuretool.Tech * 10) + "%";
        button.FindChild("Content").FindChild("Stats").FindChild("Usability").FindChild("Value").GetComponent<Text>().text = (featuretool.Usability >0? "+" : string.Empty) + (featuretool.Usability * 10) + "%";
        button.FindChild("Content").FindChild("Stats").FindChild("Aesthetic").FindChild("Value").GetComponent<Text>().text = (featuretool.Aesthetic >0? "+" : string.Empty) + (featuretool.Aesthetic * 10) + "%";
    }

    public void sendtraining()
    {
        // Cost * 5 is compared against GameManager.Instance.cashtemp; when that fails, only the
        // warning is shown and nothing else changes.
        if ((DataStore.Instance.FeatureTool[selected].Cost)*5 <= GameManager.Instance.cashtemp)
        {
            if (DataStore.Instance.FeatureTool.Count > selected && selectedemployee != string.Empty)
            {
                // The steps run in order: mark the employee unavailable and on training, call its
                // behavior's sendvacation2, charge the price, queue a progress record of tool
                // index, employee name and 0, refresh progress, then close every window.
                Employee em = GameManager.Instance.getemployeebyname(selectedemployee);
                GameManager.Instance.playsongs(soundtype.cashout);
                em.Available = false;
                em.Activity = "On Training";
                GameManager.Instance.getemployeebehavior(selectedemployee).sendvacation2();
                GameManager.Instance.Addcash(-DataStore.Instance.FeatureTool[selected].Cost*5);
                GameManager.GameInstance.FeaturetoolTrainingOnProggress.Add(new FeatureToolTrainingProggress(selected, selectedemployee, 0));
                GameManager.Instance.UpdateProggress();
                selected = 0;
                GameManager.Instance.deactiveallwindow();
            }
        }

        else {
            //flash warning
			GameManager.Instance.ShowWarning("Whoops. It looks like you don't have enough money. Try to do some contract work.");
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
