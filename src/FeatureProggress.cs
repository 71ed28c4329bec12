/*
 * Tracks one feature in development. It holds the assigned staff, the dates the work spans, the
 * current tool-category stage, and tool modifiers and running point totals for tech, usability and
 * aesthetic. The constructor can start fresh from the game date or resume from a saved activity,
 * helper date, modifiers and points. dofeature adds staff points in the same way as contract work,
 * taking the recommended staff count from DataStore. featureDone frees the staff, stores or
 * updates the company's result for the feature, and logs how the marketing details changed across
 * that update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class FeatureProggress
{
    int _feature;
    float _basetime;
    ActivityProgress _activity;
    /// <summary>
    /// A second date: on a fresh start it lies six base times ahead, and otherwise it is whatever
    /// the caller passes.
    /// </summary>
    DateTime _activityhelper;
    List<string> _employee = new List<string>();
    List<string> sortedemployeebyt=new List<string>(), 
        sortedemployeebyu=new List<string>(), sortedemployeebya=new List<string>();
    FeatureToolCategory _proggress;
    float _score;
    float[] _answer;
    /// <summary>
    /// Tool bonuses per stat: saved totals plus the values of the tools passed to the constructor.
    /// </summary>
    float _toolsmodifiert, _toolsmodifieru, _toolsmodifiera;
    float _featurepoint, _featurepoinu, _featurepoina;
    int[] skillsavailable;
    public FeatureProggress(int feature, List<string> employee, float[] answer, ActivityProgress act = null, float[] sum = null, List<FeatureTool> toolsfeature = null, FeatureToolCategory cat = FeatureToolCategory.GatheringRequirement, DateTime helper = new DateTime(), float t=0, float u=0, float a=0)
    {
        this._feature = feature;
        // This keeps the caller's list rather than a copy, and the EmployeeID property exposes
        // that same list.
        this._employee = employee;
        this._answer = answer;
        // Base time always comes from GameManager for this feature and staff, even when a saved
        // activity is passed in.
        this._basetime = GameManager.Instance.GetFeatureTime(feature, employee);
        // The rankings are fixed here; dofeature later reads each employee's current stats in this
        // fixed order.
        this.sortedemployeebyt = employee.OrderByDescending(x => GameManager.Instance.getemployeebyname(x).Stats["tech"].Value * GameManager.Instance.getemployeebyname(x).geteffeiciency()).ToList<string>();
        this.sortedemployeebyu = employee.OrderByDescending(x => GameManager.Instance.getemployeebyname(x).Stats["usability"].Value * GameManager.Instance.getemployeebyname(x).geteffeiciency()).ToList<string>();
        this.sortedemployeebya = employee.OrderByDescending(x => GameManager.Instance.getemployeebyname(x).Stats["aesthetic"].Value * GameManager.Instance.getemployeebyname(x).geteffeiciency()).ToList<string>();
        this._featurepoina = a;
        this._featurepoint = t;
        this._featurepoinu = u;
        // A null act starts fresh: the activity spans base time days from today and the helper
        // date lies six times as far ahead, so a base time of 3 puts the end 3 days out and the
        // helper 18 days out. When act is given, helper is used as passed, or the default DateTime
        // if it was omitted.
        if (act == null)
        {
            this._activity = new ActivityProgress(GameManager.GameInstance.Date, GameManager.GameInstance.Date.AddDays(_basetime));
            this.Activityhelper = GameManager.GameInstance.Date.AddDays(_basetime * 6);
        }
        else
        {
            this._activity = act;
            this.Activityhelper = helper;
        }
        this.Proggress = cat;
        // When given, sum must hold at least three values in tech, usability, aesthetic order;
        // without it the modifiers start at 0.
        if (sum == null)
        {
            this._toolsmodifiert = 0;
            this._toolsmodifieru = 0;
            this._toolsmodifiera = 0;
        }
        else
        {
            this._toolsmodifiert = sum[0];
            this._toolsmodifieru = sum[1];
            this._toolsmodifiera = sum[2];
        }
        // Tool values are added on top of sum, so a saved tech total of 2 plus tools with tech 1
        // and 3 gives 6.
        if (toolsfeature != null)
        {
            this._toolsmodifiert += toolsfeature.Sum(x => x.Tech);
            this._toolsmodifieru += toolsfeature.Sum(x => x.Usability);
            this._toolsmodifiera += toolsfeature.Sum(x => x.Aesthetic);
        }
    }
    /// <summary>
    /// The feature points gathered so far carry over to the copy.
    /// </summary>
    public FeatureProggress(FeatureProggress copy)
    {
        this._feature = copy._feature;
        this._employee=new List<string>();
        foreach(string x in copy._employee)
        {
            this._employee.Add(x);
        }
        this._toolsmodifiert = copy._toolsmodifiert;
        this._toolsmodifieru = copy._toolsmodifieru;
        this._toolsmodifiera = copy._toolsmodifiera;
        this.sortedemployeebyt=copy.sortedemployeebyt;
        this.sortedemployeebyu=copy.sortedemployeebyu;
        this.sortedemployeebya=copy.sortedemployeebya;
        // The copy gets its own ActivityProgress, but shares the rankings and the Answer array
        // with the source.
        this._activity = new ActivityProgress(copy.Activity.Begin, copy.Activity.End);
        this.Score = copy._score;
        this._answer = copy._answer;
        this.Proggress = copy.Proggress;
        this._basetime = copy.Basetime;
        this.Activityhelper = copy.Activityhelper;
        this._featurepoint = copy._featurepoint;
        this._featurepoinu = copy._featurepoinu;
        this._featurepoina = copy._featurepoina;
    }

    public int FeatureID
    {
        get
        {
            return _feature;
        }

        set
        {
            _feature = value;
        }
    }

    public List<string> EmployeeID
    {
        get
        {
            return _employee;
        }

        set
        {
            _employee = value;
        }
    }

    public ActivityProgress Activity
    {
        get
        {
            return _activity;
        }

        set
        {
            _activity = value;
        }
    }

    public float Score
    {
        get
        {
            return _score;
        }

        set
        {
            _score = value;
        }
    }

    public float[] Answer
    {
        get
        {
            return _answer;
        }

        set
        {
            _answer = value;
        }
    }

    public FeatureToolCategory Proggress
    {
        get
        {
            return _proggress;
        }

        set
        {
            _proggress = value;
        }
    }

    public float Basetime
    {
        get
        {
            return _basetime;
        }

        set
        {
            _basetime = value;
        }
    }

    public float Toolsmodifiert
    {
        get
        {
            return _toolsmodifiert;
        }

        set
        {
            _toolsmodifiert = value;
        }
    }

    public float Toolsmodifieru
    {
        get
        {
            return _toolsmodifieru;
        }

        set
        {
            _toolsmodifieru = value;
        }
    }

    public float Toolsmodifiera
    {
        get
        {
            return _toolsmodifiera;
        }

        set
        {
            _toolsmodifiera = value;
        }
    }

    public int[] Skillsavailable
    {
        get
        {
            return skillsavailable;
        }

        set
        {
            skillsavailable = value;
        }
    }

    public DateTime Activityhelper
    {
        get
        {
            return _activityhelper;
        }

        set
        {
            _activityhelper = value;
        }
    }

    public float Featurepoint
    {
        get
        {
            return _featurepoint;
        }

        set
        {
            _featurepoint = value;
        }
    }

    public float Featurepoinu
    {
        get
        {
            return _featurepoinu;
        }

        set
        {
            _featurepoinu = value;
        }
    }

    public float Featurepoina
    {
        get
        {
            return _featurepoina;
        }

        set
        {
            _featurepoina = value;
        }
    }

    public float getduration()
    {
        // TotalDays keeps fractional days, so a span of 36 hours gives 1.5.
        return (float)(this._activity.End-this._activity.Begin).TotalDays;
    }
    public void featurecancel()
    {
        // Only frees the staff; nothing is reported, and the points stay on this object.
        foreach (string x in EmployeeID)
        {
            GameManager.Instance.getemployeebyname(x).Available = true;
            GameManager.Instance.getemployeebyname(x).Activity = "Free";
        }
    }
    /// <summary>
    /// Uses the same scheme as contract work, with the recommended count taken from DataStore.
    /// Example: RecommendedEmployee 3 and five staff gives ranks 1 to 3 in full and ranks 4 and 5
    /// each at a third, since 5 - 3 + 1 = 3. The totals build up across calls.
    /// </summary>
    public void dofeature()
    {
        Feature a= DataStore.Instance.getFeaturebyID(this.FeatureID);
        for (int i=0; i < a.RecommendedEmployee;i++)
        {
            if (i<_employee.Count)
            {
                // Each stat uses its own ranking, so index i can name a different employee for
                // tech, usability and aesthetic.
                Featurepoint += GameManager.Instance.getemployeebyname(sortedemployeebyt[i]).Stats["tech"].Value * GameManager.Instance.getemployeebyname(sortedemployeebyt[i]).geteffeiciency();
                Featurepoinu += GameManager.Instance.getemployeebyname(sortedemployeebyu[i]).Stats["usability"].Value * GameManager.Instance.getemployeebyname(sortedemployeebyu[i]).geteffeiciency();
                Featurepoina += GameManager.Instance.getemployeebyname(sortedemployeebya[i]).Stats["aesthetic"].Value * GameManager.Instance.getemployeebyname(sortedemployeebya[i]).geteffeiciency();
            }else
            {
                break;
            }
        }
        for (int i= a.RecommendedEmployee; i<_employee.Count; i++)
        {
            Featurepoint += GameManager.Instance.getemployeebyname(sortedemployeebyt[i]).Stats["tech"].Value * GameManager.Instance.getemployeebyname(sortedemployeebyt[i]).geteffeiciency() / (sortedemployeebyt.Count - a.RecommendedEmployee + 1);
            Featurepoinu += GameManager.Instance.getemployeebyname(sortedemployeebyu[i]).Stats["usability"].Value * GameManager.Instance.getemployeebyname(sortedemployeebyu[i]).geteffeiciency() / (sortedemployeebyu.Count - a.RecommendedEmployee + 1);
            Featurepoina += GameManager.Instance.getemployeebyname(sortedemployeebya[i]).Stats["aesthetic"].Value * GameManager.Instance.getemployeebyname(sortedemployeebya[i]).geteffeiciency() / (sortedemployeebya.Count - a.RecommendedEmployee + 1);
        }
    }

    /// <summary>
    /// Builds the union of all the staff's skill IDs in first-seen order. The Where filter runs
    /// lazily, so an ID added earlier in the loop is skipped even when it repeats within one
    /// employee's list: staff with skills [1,2] and [2,3] give [1,2,3].
    /// </summary>
    public int[] getskillslist()
    {
        List<int> availableskills = new List<int>();
        foreach (string x in EmployeeID)
        {
            foreach (int i in GameManager.Instance.getemployeebyname(x).Skillslist.Where(skill => !availableskills.Contains(skill)))
            {
                availableskills.Add(i);
            }
        }
        return availableskills.ToArray();
    }

    public int getfeaturetoolcount(FeatureToolCategory ft)
    {
        // Adds up each employee's tool count for the category; an empty staff list gives 0.
        return EmployeeID.Sum(x => GameManager.Instance.getemployeebyname(x).getfeaturetoolcount(ft));
    }

    public void featureDone(FeatureResult result)
    {
        // The marketing details are read before the result is stored, so that the pair added at
        // the end compares before and after.
        marketincrement[] a = GameManager.Instance.getallmarketingdetail();
        foreach (string x in EmployeeID)
        {
            GameManager.Instance.getemployeebyname(x).Available = true;
            GameManager.Instance.getemployeebyname(x).Activity = "Free";
        }
        // A first completion adds the result and runs the advancement, next-step check, percentage
        // and debugger updates, then reports the feature name and score. A repeat completion only
        // updates the stored result and reports nothing.
        if (!GameManager.GameInstance.CompanyProperties.containFeature(FeatureID))
        {
            // The stored result is built from result's scores together with this object's staff
            // list and answers.
            GameManager.GameInstance.CompanyProperties.CompanyFeatures.Add(new FeatureResult(result.featureID, EmployeeID, this._answer, result.scoret, result.scoreu, result.scorea, result.score));
            GameManager.GameInstance.CompanyProperties.UpdateAdvancement();
            GameManager.Instance.checknext(FeatureID);
            GameManager.Instance.updatefeaturepercentage();
            GameManager.Instance.UpdateDebugger();
            GameManager.Instance.senddata("FeatureDone", DataStore.Instance.getFeaturebyID(this.FeatureID).Name+"#"+result.score);
        }
        else
        {
            GameManager.GameInstance.CompanyProperties.UpdateFeature(new FeatureResult(result.featureID, EmployeeID, this._answer, result.scoret, result.scoreu, result.scorea, result.score));
        }
        // The before/after marketing pair is logged whichever branch ran, and company stats are
        // refreshed last.
        GameManager.GameInstance.MarketIncrement.Add(new MarketIncrementProggress(a, GameManager.Instance.getallmarketingdetail()));
        GameManager.Instance.UpdateCompanyStats();
    }
}
