/*
 * Runs one marketing campaign: employees by name, a variant, a region, a time window and
 * accumulated points. The employees are ranked once, at construction, by marketing stat times
 * efficiency. domarketing adds to Points from that ranking. marketingDone or marketingcancel frees
 * the staff, and marketingDone also adds the score from GetMarketingScore2 to the company's
 * marketing list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
[Serializable]
public class MarketingProggress
{
    int _marketingindex;
    float _points;
    int _variant;
    int _region;
    ActivityProgress _activity;
    List<string> _employee;
    List<string> _employeesort;
    public MarketingProggress(int marketingindex = 0, List<string> em = null, int variant = 0, int region = 0)
    {
        Marketingindex = marketingindex;
        _employee = new List<string>();
        _employeesort = new List<string>();
        // Names are copied into a new list, so later edits to the caller's list do not reach this
        // campaign. A null list leaves no employees.
        if (em != null)
        {
            foreach (var emp in em)
            {
                _employee.Add(emp);
            }
        }
        Variant = variant;
        Region = region;
        // The end date comes from GetMarketingtime with the caller's list, which may be null.
        Activity = new ActivityProgress(GameManager.Instance.Date, GameManager.Instance.GetMarketingtime(marketingindex, em));
        _employeesort = _employee.OrderByDescending(x => GameManager.Instance.getemployeebyname(x).Stats["marketing"].Value * GameManager.Instance.getemployeebyname(x).geteffeiciency()).ToList();

    }
    /// <summary>
    /// Keeps the original's timing and the points gathered so far.
    /// </summary>
    public MarketingProggress(MarketingProggress copy)
    {
        Marketingindex = copy.Marketingindex;
        _employee = new List<string>();
        _employeesort = new List<string>();
        if (copy._employee != null)
        {
            foreach (var emp in copy._employee)
            {
                _employee.Add(emp);
            }
        }
        Variant = copy.Variant;
        Region = copy.Region;
        Activity = new ActivityProgress(copy.Activity.Begin, copy.Activity.End);
        Points = copy.Points;
        _employeesort = _employee.OrderByDescending(x => GameManager.Instance.getemployeebyname(x).Stats["marketing"].Value * GameManager.Instance.getemployeebyname(x).geteffeiciency()).ToList();
    }
    public float Points { get { return _points; } set { _points = value; } }
    public int Marketingindex { get { return _marketingindex; } set { _marketingindex = value; } }
    public int Variant { get { return _variant; } set { _variant = value; } }
    public int Region { get { return _region; } set { _region = value; } }
    public ActivityProgress Activity { get { return _activity; } set { _activity = value; } }

    public void domarketing()
    {
        Marketing marketing = DataStore.Instance.MarketingList[Marketingindex];
        // The top recommendedemployee ranked staff add their full score. With fewer staff than
        // that, this loop stops early and the second loop does nothing.
        for (int i = 0; i < marketing.recommendedemployee; i++)
        {
            if (i < _employee.Count)
            {
                Points += GameManager.Instance.getemployeebyname(_employeesort[i]).Stats["marketing"].Value * GameManager.Instance.getemployeebyname(_employeesort[i]).geteffeiciency();
            }
            else
            {
                break;
            }
        }
        // Each extra employee's score is divided by the number of extras plus one. With
        // recommendedemployee 2 and scores 10, 8, 6 and 4, one call adds 10 + 8 + (6 + 4) / 3,
        // about 21.33.
        for (int i = marketing.recommendedemployee; i < _employee.Count; i++)
        {
            // Points use the marketing stat, the one the sorting used.
            Points += GameManager.Instance.getemployeebyname(_employeesort[i]).Stats["marketing"].Value * GameManager.Instance.getemployeebyname(_employeesort[i]).geteffeiciency() / (_employeesort.Count - marketing.recommendedemployee + 1);
        }
    }
    public float getduration()
    {
        // Gives the window's length in days with fractions, so a 36-hour window gives 1.5.
        return (float)(Activity.End - Activity.Begin).TotalDays;
    }
    public void marketingcancel()
    {
        foreach (var emp in _employee)
        {
            GameManager.Instance.getemployeebyname(emp).Available = true;
            GameManager.Instance.getemployeebyname(emp).Activity = "Free";

        }
    }
    public void marketingDone()
    {
        foreach (var emp in _employeesort)
        {
            GameManager.Instance.getemployeebyname(emp).Available = true;
            GameManager.Instance.getemployeebyname(emp).Activity = "Free";

        }
        GameManager.GameInstance.CompanyProperties.Companymarketing.Add(GameManager.Instance.GetMarketingScore2(this));
    }
}
