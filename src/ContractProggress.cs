/*
 * Runs one accepted contract. It copies the contract's settings and staff, ranks that staff once
 * for each of three stats, and records the dates the work spans. Each docontract call adds the
 * staff's current stat-times-efficiency values to three running point totals: the recommended
 * number of best-ranked employees count in full and the rest count at a reduced share.
 * contractcancel and contractdone both free the staff and report to GameManager, and contractdone
 * also records the result with the company. The copy constructor lets a snapshot carry on with the
 * dates and points already reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class ContractProggress
{
    string nm, desc;
    /// <summary>
    /// _basetime is the contract length in days and sets the activity's end date.
    /// </summary>
    float min, rat, diff, _basetime;
    int rec;
    float reward;
    ActivityProgress _activity;
    List<string> _employee = new List<string>();
    /// <summary>
    /// Each list holds the same names as _employee, ordered by one stat times efficiency, highest
    /// first. They are built only in the constructor, so later stat changes do not reorder them.
    /// </summary>
    List<string> sortedemployeebyt = new List<string>(),
        sortedemployeebyu = new List<string>(), sortedemployeebya = new List<string>();
    float[] _answer;
    /// <summary>
    /// Running tech, usability and aesthetic totals that docontract adds to.
    /// </summary>
    float _featurepoint, _featurepoinu, _featurepoina;
    float t, u, a;
    int imgIndex;
    public ContractProggress(Contract con, List<string> employee, float[] answer, int img)
    {
        ContractName = con.ContractName;
        Min = con.Minscore;
        Desc = con.ContractDescription;
        Rat = con.ContractRating;
        Diff = con.ContractDifficulty;
        Rec = con.Recommended;
        this.t = con.T;
        this.u = con.U;
        this.a = con.A;
        Reward = con.ContractReward;
        // This keeps the caller's list object, so later changes to that list change the contract's
        // staff.
        _employee = employee;
        Answer = answer;
        _basetime = con.ContractTime;
        imgIndex = img;
        // OrderByDescending is a stable sort, so employees with equal values keep the order of the
        // staff list.
        sortedemployeebyt = employee.OrderByDescending(x => GameManager.Instance.getemployeebyname(x).Stats["tech"].Value*GameManager.Instance.getemployeebyname(x).geteffeiciency()).ToList<string>();
        sortedemployeebyu = employee.OrderByDescending(x => GameManager.Instance.getemployeebyname(x).Stats["usability"].Value * GameManager.Instance.getemployeebyname(x).geteffeiciency()).ToList<string>();
        sortedemployeebya = employee.OrderByDescending(x => GameManager.Instance.getemployeebyname(x).Stats["aesthetic"].Value * GameManager.Instance.getemployeebyname(x).geteffeiciency()).ToList<string>();
        // The contract runs from the current game date for _basetime days; a base time of 5 puts
        // the end five days later.
        Activity = new ActivityProgress(GameManager.GameInstance.Date, GameManager.GameInstance.Date.AddDays(_basetime));
    }

    /// <summary>
    /// The staff list is copied element by element. The sorted lists and Answer are shared with the
    /// source by reference; the image and the points gathered so far carry over.
    /// </summary>
    public ContractProggress(ContractProggress copy)
    {
        ContractName = copy.ContractName;
        Min = copy.Min;
        Desc = copy.Desc;
        Rat = copy.Rat;
        Diff = copy.Diff;
        Rec = copy.Rec;
        this.t = copy.t;
        this.u = copy.u;
        this.a = copy.a;
        Reward = copy.Reward;
        this._employee=new List<string>();
        foreach (string x in copy._employee)
        {
            this._employee.Add(x);
        }
        this.sortedemployeebyt=copy.sortedemployeebyt;
        this.sortedemployeebyu=copy.sortedemployeebyu;
        this.sortedemployeebya=copy.sortedemployeebya;
        // A new ActivityProgress is built, so changing the copy's dates leaves the source's dates
        // untouched.
        Activity = new ActivityProgress(copy.Activity.Begin, copy.Activity.End);
        Answer = copy.Answer;
        _basetime = copy._basetime;
        imgIndex = copy.imgIndex;
        Featurepoint = copy.Featurepoint;
        Featurepoinu = copy.Featurepoinu;
        Featurepoina = copy.Featurepoina;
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

    public string ContractName
    {
        get
        {
            return nm;
        }

        set
        {
            nm = value;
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

    public float T
    {
        get
        {
            return t;
        }

        set
        {
            t = value;
        }
    }

    public float U
    {
        get
        {
            return u;
        }

        set
        {
            u = value;
        }
    }

    public float A
    {
        get
        {
            return a;
        }

        set
        {
            a = value;
        }
    }

    public int Rec
    {
        get
        {
            return rec;
        }

        set
        {
            rec = value;
        }
    }

    public float Diff
    {
        get
        {
            return diff;
        }

        set
        {
            diff = value;
        }
    }

    public float Rat
    {
        get
        {
            return rat;
        }

        set
        {
            rat = value;
        }
    }

    public string Desc
    {
        get
        {
            return desc;
        }

        set
        {
            desc = value;
        }
    }

    public float Reward
    {
        get
        {
            return reward;
        }

        set
        {
            reward = value;
        }
    }

    public float Min
    {
        get
        {
            return min;
        }

        set
        {
            min = value;
        }
    }

    public int ImgIndex
    {
        get
        {
            return imgIndex;
        }

        set
        {
            imgIndex = value;
        }
    }

    public float getduration()
    {
        // TotalDays keeps fractional days, whereas ActivityProgress.getProgress counts only whole
        // days.
        return (float)(this._activity.End - this._activity.Begin).TotalDays;
    }

    public void contractcancel()
    {
        // Every assigned employee becomes available with activity Free before the cancellation is
        // reported by contract name.
        foreach (string x in _employee)
        {
            GameManager.Instance.getemployeebyname(x).Available = true;
            GameManager.Instance.getemployeebyname(x).Activity = "Free";
        }
        GameManager.Instance.senddata("ContractCancel",ContractName);
    }
    public void reducemotivation(float amount)
    {
        foreach (string x in _employee)
        {
            // Subtracts the same amount from each assigned employee.
            GameManager.Instance.getemployeebyname(x).Motivation.Value-=amount;
        }
    }

    public void contractdone(contractresult result)
    {
        // Frees the staff the same way as contractcancel, records the result with the company,
        // then reports the name and score joined by '#'.
        foreach (string x in _employee)
        {
            GameManager.Instance.getemployeebyname(x).Available = true;
            GameManager.Instance.getemployeebyname(x).Activity = "Free";
        }
        GameManager.GameInstance.CompanyProperties.addcontractdone(result);
        GameManager.Instance.senddata("ContractDone", this.ContractName+"#"+result.ContractScore);
    }

    /// <summary>
    /// The totals only grow, so each call adds one more round of points. The first loop takes the
    /// top Rec names of each ranking at full value, stopping early if there are fewer staff than
    /// Rec. The second loop adds every remaining employee's value divided by (staff count - Rec +
    /// 1). Example: Rec 2 and four staff gives ranks 1 and 2 in full and ranks 3 and 4 each at a
    /// third. When Rec is at or above the staff count, the second loop does not run.
    /// </summary>
    public void docontract()
    {
        for (int i = 0; i < this.Rec; i++)
        {
            if (i < _employee.Count)
            {
                // The three lists are ranked separately, so the same index can name a different
                // employee for each stat.
                Featurepoint += GameManager.Instance.getemployeebyname(sortedemployeebyt[i]).Stats["tech"].Value * GameManager.Instance.getemployeebyname(sortedemployeebyt[i]).geteffeiciency();
                Featurepoinu += GameManager.Instance.getemployeebyname(sortedemployeebyu[i]).Stats["usability"].Value * GameManager.Instance.getemployeebyname(sortedemployeebyu[i]).geteffeiciency();
                Featurepoina += GameManager.Instance.getemployeebyname(sortedemployeebya[i]).Stats["aesthetic"].Value * GameManager.Instance.getemployeebyname(sortedemployeebya[i]).geteffeiciency();
            }else
            {
                break;
            }
        }
        for (int i = this.Rec; i < _employee.Count; i++)
        {
            Featurepoint += GameManager.Instance.getemployeebyname(sortedemployeebyt[i]).Stats["tech"].Value * GameManager.Instance.getemployeebyname(sortedemployeebyt[i]).geteffeiciency()/(sortedemployeebyt.Count-this.Rec+1);
            Featurepoinu += GameManager.Instance.getemployeebyname(sortedemployeebyu[i]).Stats["usability"].Value * GameManager.Instance.getemployeebyname(sortedemployeebyu[i]).geteffeiciency() / (sortedemployeebyu.Count - this.Rec + 1);
            Featurepoina += GameManager.Instance.getemployeebyname(sortedemployeebya[i]).Stats["aesthetic"].Value * GameManager.Instance.getemployeebyname(sortedemployeebya[i]).geteffeiciency() / (sortedemployeebya.Count - this.Rec + 1);
        }
    }
}
