/*
 * Lets the player pick tools for the current development stage of one in-progress feature, then
 * commits the choice. setdetail must run first: it records the feature's position in
 * GameManager.GameInstance.FeatureOnProgress, copies its state into fields and builds one button
 * per matching tool. Each button's toggle updates the selection, the running cost, the extra days
 * and the stat preview bars. apply charges the cost, moves the end date, advances the stage, adds
 * the chosen tools' stats to the feature's modifiers and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;

public class UIFeatureTool:MonoBehaviour{

    /// <summary>
    /// Looked up by hierarchy path in init, so the child names there must match the prefab.
    /// </summary>
    Transform featurename, desc, tpriority,  tprioritybar,tprioritybarafter,  uprirority, uprioritybarafter, uprioritybar, apriority, aprioritybarafter, aprioritybar, time, cost, title, subtitle;
    public Transform parent, toolsnode;
    List<FeatureTool> selectedtool = new List<FeatureTool>();

    float initialcost, initialtime, totaltime;
    int _feature;
    float _basetime;
    ActivityProgress _activity;
    DateTime activityhelper;
    FeatureToolCategory _proggress;
    List<string> _employee = new List<string>();
    /// <summary>
    /// Indices into DataStore.Instance.FeatureTool that this feature may use; setchoice keeps only
    /// those in the current stage's category.
    /// </summary>
    int[] skillslist = new int[0];
    float _featurepoint, _featurepoinu, _featurepoina;
    float _score;
    float[] _answer;
    /// <summary>
    /// The feature's already applied tech, usability and aesthetic modifiers, in that order; every
    /// bar fill starts from these.
    /// </summary>
    float[] _sum;

    public float timemultiplier = 2;
    /// <summary>
    /// Position of the feature in FeatureOnProgress, captured by setdetail; apply2 writes its
    /// results back to whatever entry holds this position.
    /// </summary>
    int index;

    void Awake(){
        init();
    }
	void Start () {
		
	}

    void init()
    {
        featurename = transform.FindChild("Content").FindChild("Content1").FindChild("FeatureName");
        desc = transform.FindChild("Content").FindChild("Content1").FindChild("Priority").FindChild("FeatureDesc");

        tpriority = transform.FindChild("Content").FindChild("Content1").FindChild("Priority").FindChild("Status").FindChild("Tech").FindChild("Ammount");
        uprirority = transform.FindChild("Content").FindChild("Content1").FindChild("Priority").FindChild("Status").FindChild("Usability").FindChild("Ammount");
        apriority = transform.FindChild("Content").FindChild("Content1").FindChild("Priority").FindChild("Status").FindChild("Aesthetic").FindChild("Ammount");

        tprioritybarafter = transform.FindChild("Content").FindChild("Content1").FindChild("Priority").FindChild("Status").FindChild("Tech").FindChild("BG").FindChild("FillAfter");
        uprioritybarafter = transform.FindChild("Content").FindChild("Content1").FindChild("Priority").FindChild("Status").FindChild("Usability").FindChild("BG").FindChild("FillAfter");
        aprioritybarafter = transform.FindChild("Content").FindChild("Content1").FindChild("Priority").FindChild("Status").FindChild("Aesthetic").FindChild("BG").FindChild("FillAfter");

        tprioritybar = tprioritybarafter.FindChild("FillBefore");
        uprioritybar = uprioritybarafter.FindChild("FillBefore");
        aprioritybar = aprioritybarafter.FindChild("FillBefore");

        time = transform.FindChild("Content").FindChild("TotalTime");
        cost = transform.FindChild("Content").FindChild("Cost");

        title = transform.FindChild("Title");
        subtitle = transform.FindChild("Content").FindChild("Content2").FindChild("SubTitle");
    }


    /*FEATURE ITEM*/
    void emptychoice()
    {
        // The count is read once and child 0 is destroyed each pass, because DestroyImmediate
        // removes it at once and the remaining children shift down.
        for (int i = parent.childCount, j = 0; j < i; j++)
        {
            DestroyImmediate(parent.GetChild(0).gameObject);
        }

        cost.GetComponent<Text>().text = "Development Cost Addition: 0 $";
    }

    void setchoice(FeatureToolCategory cat)
    {
        emptychoice();
        // Counts only the buttons actually created, so it equals each button's child position
        // under the emptied parent.
        int j = 0;
        foreach (int i in skillslist)
        {
            if (DataStore.Instance.FeatureTool[i].Category == cat)
            {
                var go = GameObject.Instantiate(toolsnode);
                setprop(go, DataStore.Instance.FeatureTool[i]);
                go.SetParent( parent);
                go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                // Per-iteration copies for the listener; j keeps changing, so without jj every
                // button would relabel the last child position.
                int ii = i;
                int jj = j;
                go.FindChild("ToggleButton").GetComponent<Button>().onClick.AddListener(() => toggle(ii, jj));
                j++;
            }
        }
    }

    void setprop(Transform button, FeatureTool tool)
    {
        button.FindChild("ToolName").FindChild("BG").FindChild("Text").GetComponent<Text>().text = tool.FeatureToolName;
        button.FindChild("Desc").GetComponent<Text>().text = tool.desc;
        button.FindChild("Time").GetComponent<Text>().text = "Estimated Time Increment : " + tool.Time + "%";
        button.FindChild("ToggleButton").FindChild("Text").GetComponent<Text>().text = "$" + tool.Cost;
        button.FindChild("Image").GetComponent<Image>().sprite = tool.ToolImage;
    }

    void toggle(int index,int index2)
    {
        if (selectedtool.Contains(DataStore.Instance.FeatureTool[index]))
        {
            selectedtool.Remove(DataStore.Instance.FeatureTool[index]);
            initialcost -= DataStore.Instance.FeatureTool[index].Cost;
            parent.GetChild(index2).FindChild("ToggleButton").FindChild("Text").GetComponent<Text>().text = "$" + DataStore.Instance.FeatureTool[index].Cost;
        }
        else
        {
            selectedtool.Add(DataStore.Instance.FeatureTool[index]);
            initialcost += DataStore.Instance.FeatureTool[index].Cost;
            parent.GetChild(index2).FindChild("ToggleButton").FindChild("Text").GetComponent<Text>().text = "Cancel";

        }

        // Each selected tool's Time percentage, scaled by timemultiplier, is applied to the base
        // time and rounded up. Example: Time 10 and 5, multiplier 2, base time 20 gives
        // (20+10)*20/100 = 6 days.
        totaltime = Mathf.CeilToInt(selectedtool.Sum(x => x.Time * timemultiplier) * _basetime/100);

        cost.GetComponent<Text>().text = "Development Cost Addition : " + initialcost + "$";
        time.GetComponent<Text>().text = "Additional Estimated Time : " + totaltime + " Days";
		
		// Passes only the selected tools' sums; setstatincrement adds the already applied
		// modifiers itself.
		setstatincrement(new float[]{selectedtool.Sum(x => x.Tech),selectedtool.Sum(x => x.Usability), selectedtool.Sum(x => x.Aesthetic)});

    }
	
	public void setdetail(FeatureProggress feat)
    {
        // Awake has not run if the panel was never active, so node references are looked up on
        // first use here.
        if (featurename == null)
        {
            init();
        }

        Debug.Log("set detail for " + DataStore.Instance.getFeaturebyID(feat.FeatureID).Name);
		Debug.LogWarning("remove " + DataStore.Instance.getFeaturebyID(feat.FeatureID).Name);
		index = GameManager.GameInstance.FeatureOnProgress.IndexOf(feat);

        initialtime = feat.Basetime;
        initialcost = 0;
        totaltime = 0;
        skillslist = feat.getskillslist();
        time.GetComponent<Text>().text = "Additional Estimated Time : " + totaltime + " Days";


        switch (feat.Proggress)
        {
            case FeatureToolCategory.GatheringRequirement:
                title.GetComponent<Text>().text = "Gathering Requirement";
                subtitle.GetComponent<Text>().text = "Choose one or more method for gathering requirement below";
                break;
            case FeatureToolCategory.DesigningFeature:
                title.GetComponent<Text>().text = "Designing";
                subtitle.GetComponent<Text>().text = "Choose one or more method for designing feature below";
                break;

            case FeatureToolCategory.Implementation:
                title.GetComponent<Text>().text = "Implementation";
                subtitle.GetComponent<Text>().text = "Choose one or more method for implementation below";
                break;

            case FeatureToolCategory.Testing:
                title.GetComponent<Text>().text = "Testing";
                subtitle.GetComponent<Text>().text = "Choose one or more method for testing below";
                break;
        }

        // A fresh list, so picks from a previously shown feature do not carry into toggle's sums.
        selectedtool = new List<FeatureTool>();

        setchoice(feat.Proggress);

        _feature = feat.FeatureID;
        _basetime = feat.Basetime;
        _employee = feat.EmployeeID;
        _activity = feat.Activity;
        _proggress = feat.Proggress;
        _score = feat.Score;
        _answer = feat.Answer;
        activityhelper = feat.Activityhelper;
        _featurepoina = feat.Featurepoina;
        _featurepoint = feat.Featurepoint;
        _featurepoinu = feat.Featurepoinu;
		// Must be filled before setfeaturedetail, whose setstatincrement call reads _sum for the
		// bar fills.
		_sum = new float[]{feat.Toolsmodifiert,feat.Toolsmodifieru,feat.Toolsmodifiera};

        setfeaturedetail(feat.FeatureID,new float[]{feat.Toolsmodifiert,feat.Toolsmodifieru,feat.Toolsmodifiera});
    }
	
	void setfeaturedetail(int feat, float[] answer)
    {
        
        var tempfeature = DataStore.Instance.getFeaturebyID(feat);
		
        featurename.GetComponent<Text>().text = tempfeature.Name;//name of the feature
        desc.GetComponent<Text>().text = tempfeature.description;

        setstatincrement();
	}
	
	/// <summary>
	/// answer holds the selected tools' tech, usability and aesthetic sums; null means nothing is
	/// selected. Labels show ten times each sum as a percent, and after-bars show applied plus
	/// previewed on a 0 to 30 scale: _sum[0] 6 and answer[0] 3 give "+30%", an after-bar at 0.3 and
	/// a before-bar at 0.2.
	/// </summary>
	void setstatincrement(float[] answer = null){
		if(answer!=null){
			tpriority.GetComponent<Text>().text = "+" + Mathf.RoundToInt(answer[0]*10) + "%";
			uprirority.GetComponent<Text>().text = "+" + Mathf.RoundToInt(answer[1]*10) + "%";
			apriority.GetComponent<Text>().text = "+" + Mathf.RoundToInt(answer[2]*10) + "%";
			
			tprioritybarafter.GetComponent<Image>().fillAmount = ((_sum[0]) + answer[0])/30;
			uprioritybarafter.GetComponent<Image>().fillAmount = ((_sum[1]) + answer[1])/30;
			aprioritybarafter.GetComponent<Image>().fillAmount = ((_sum[2]) + answer[2])/30;
		}else{
			tpriority.GetComponent<Text>().text = "+0%";
			uprirority.GetComponent<Text>().text = "+0%";
			apriority.GetComponent<Text>().text = "+0%" ;
			
			tprioritybarafter.GetComponent<Image>().fillAmount = (_sum[0])/30;
			uprioritybarafter.GetComponent<Image>().fillAmount = (_sum[1])/30;
			aprioritybarafter.GetComponent<Image>().fillAmount = (_sum[2])/30;
		}
		
		// The before-bar, a child of the after-bar, shows only applied modifiers, so the gap
		// between them is the preview.
		tprioritybar.GetComponent<Image>().fillAmount =  (_sum[0])/30;
        uprioritybar.GetComponent<Image>().fillAmount = (_sum[1])/30;
        aprioritybar.GetComponent<Image>().fillAmount = (_sum[2])/30;
	}
	
	
	/*APPLY BUTTON*/
	
	public void apply(){
        Debug.Log("apppp");
        apply2();
	}
	
	void apply2(){
        Debug.Log("aaaappppllllyyy "); 
		if(initialcost != 0){
			GameManager.Instance.playsongs(soundtype.cashout);
			GameManager.Instance.Addcash(-initialcost);
		}else{
			GameManager.Instance.playsongs(soundtype.buttonclick);
		}

        Debug.Log("Add " + (totaltime + _basetime));

        // The stage now ends at today's game date plus base time plus extra tool days;
        // activityhelper moves by the extra days only.
        _activity.End = GameManager.GameInstance.Date.AddDays(totaltime + _basetime);
        activityhelper = activityhelper.AddDays(totaltime);

        // Advances one stage: gathering requirements, designing, implementation, testing, release;
        // any other stage is left unchanged.
        switch (_proggress)
        {
            case FeatureToolCategory.GatheringRequirement:
                _proggress = FeatureToolCategory.DesigningFeature;
                break;
            case FeatureToolCategory.DesigningFeature:
                _proggress = FeatureToolCategory.Implementation;
                break;
            case FeatureToolCategory.Implementation:
                _proggress = FeatureToolCategory.Testing;
                break;
            case FeatureToolCategory.Testing:
                _proggress = FeatureToolCategory.Release;
                break;
        }
        Debug.Log("aaaaaa");
        // The modifiers grow by the chosen tools' stats, and setdetail shows the new totals as
        // _sum next time.
        GameManager.GameInstance.FeatureOnProgress[index].Activity.End = _activity.End;
        GameManager.GameInstance.FeatureOnProgress[index].Activityhelper = activityhelper;
        GameManager.GameInstance.FeatureOnProgress[index].Proggress = _proggress;
        GameManager.GameInstance.FeatureOnProgress[index].Toolsmodifiert += selectedtool.Sum(x => x.Tech);
        GameManager.GameInstance.FeatureOnProgress[index].Toolsmodifieru += selectedtool.Sum(x => x.Usability);
        GameManager.GameInstance.FeatureOnProgress[index].Toolsmodifiera += selectedtool.Sum(x => x.Aesthetic);

        Debug.Log("bbb"); 
		// Refresh and save come only after the stored feature is updated, so the save holds the
		// new stage and dates.
		GameManager.Instance.UpdateProggress();


        GameManager.Instance.savegame();
        GameProggress.Instance.checkqueue();
	}

    void Update()
    {

    }
}
