/*
 * Finds event state machines by name in three arrays (conditional, non-conditional and unlock) and
 * starts, moves, stops or queries them for GameManager. It also checks each non-conditional
 * event's trigger parameters against the current company state and offers a random eligible event.
 * A machine that is not running is started before a state is triggered on it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class EventList : MonoBehaviour {
    public unlockevent[] unlocklist;
    public eventnode[] conditionalelist;
    public eventnode[] nonconditionalelist;

    /// <summary>
    /// Every matching entry in all three arrays is affected, not only the first match.
    /// </summary>
    public void runfsm(eventname n, string state = "Init")
    {
        foreach (eventnode e in conditionalelist.Where(x => x.name == n)) {
            if (e.eventfsm.isRunning == false) e.eventfsm.StartBehaviour();
            e.eventfsm.TriggerState(state);
        }
        foreach (eventnode e in nonconditionalelist.Where(x => x.name == n))
        {
            if (e.eventfsm.isRunning == false) e.eventfsm.StartBehaviour();
            e.eventfsm.TriggerState(state);
        }
        // Unlock entries are matched on eventname, because their name field holds a UIName.
        foreach (unlockevent u in unlocklist.Where(x => x.eventname == n))
        {
            if (u.unlockdialog.isRunning == false) u.unlockdialog.StartBehaviour();
            u.unlockdialog.TriggerState(state);
        }
    }

    /// <summary>
    /// The unlock is recorded with GameManager whether or not any entry matches. addevent and the
    /// dialog start happen once for each entry whose name equals un, and an entry with a null
    /// dialog is only recorded.
    /// </summary>
    public void unlockevent(UIName un, string state = "Init")
    {
        GameManager.Instance.addunlockevent(un);
        for (int i = 0; i < unlocklist.Length; i++)
        {
            if (un == unlocklist[i].name)
            {
                GameManager.Instance.addevent(un);
                if (unlocklist[i].unlockdialog != null && unlocklist[i].unlockdialog.isRunning == false ) unlocklist[i].unlockdialog.StartBehaviour();
            }
        }
    }

    /// <summary>
    /// Returns the state of the first match, searching conditional, then non-conditional, then
    /// unlock entries, since each loop returns on its first element. If nothing matches, it reports
    /// "Init".
    /// </summary>
    public string getactivestate(eventname n)
    {
        foreach (eventnode e in conditionalelist.Where(x => x.name == n))
        {
            return e.eventfsm.currentStateName;
        }
        foreach (eventnode e in nonconditionalelist.Where(x => x.name == n))
        {
            return e.eventfsm.currentStateName;
        }
        foreach (unlockevent u in unlocklist.Where(x => x.eventname == n))
        {
            return u.unlockdialog.currentStateName;
        }
        return "Init";
    }

    /// <summary>
    /// Only conditional entries that have parameters are searched. The first parameter of trigger
    /// type m is returned, or -1 if none is found. Example: an entry whose parameters include
    /// employeeminimum 5 gives 5.
    /// </summary>
    public int getparam(eventname n, unlocktrigger m)
    {
        foreach (eventnode e in conditionalelist.Where(x => x.name == n && x.par.Length > 0))
        {
            foreach (unlocktriggerparameter d in e.par.Where(d => d.triggertype == m))
            {
                return d.parameter;
            }
        }

        return -1;

    }

    /// <summary>
    /// Only machines that are running are stopped.
    /// </summary>
    public void stopallevent()
    {
        foreach (eventnode e in conditionalelist)
        {
            if (e.eventfsm.isRunning == true) e.eventfsm.StopBehaviour();
        }
        foreach (eventnode e in nonconditionalelist)
        {
            if (e.eventfsm.isRunning == true) e.eventfsm.StopBehaviour();
        }
        foreach (unlockevent u in unlocklist)
        {
            if (u.unlockdialog.isRunning == true) u.unlockdialog.StopBehaviour();
        }
    }

    public eventnode getavailablegenericevent()
    {
        List<eventnode> temp = new List<eventnode>();
        bool[] check;
        int tempint = 0;
        // eventlisttemp is rebuilt on each call as a newline-separated list of every event whose
        // checks all pass, including events that are excluded below as recent.
        GameManager.Instance.eventlisttemp = string.Empty;
        foreach (eventnode e in nonconditionalelist){
            // There is one flag per parameter, each starting true, and a failed requirement clears
            // its flag. An event with no parameters gets an empty array and always passes.
            check = new bool[e.par.Length];
            for (int i = 0; i < check.Length; i++){
                check[i] = true;
            }
            tempint = 0;
            foreach (unlocktriggerparameter d in e.par)
            {
                switch (d.triggertype)
                {
                    case unlocktrigger.numberoffeatureminimum:
                        // Minimum triggers fail only when the count is below the parameter, so a
                        // parameter of 3 with 3 features passes.
                        if (GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count < d.parameter) check[tempint] = false;
                        break;
                    case unlocktrigger.employeeminimum:
                        if (GameManager.GameInstance.CompanyProperties.Employees.Count < d.parameter) check[tempint] = false;
                        break;
                    case unlocktrigger.roomminimum:
                        if (GameManager.GameInstance.CompanyProperties.companylevel < d.parameter) check[tempint] = false;
                        break;
                    case unlocktrigger.numberoffurnitureminimum:
                        if (GameManager.GameInstance.CompanyProperties.FurnitureList.Count < d.parameter) check[tempint] = false;
                        break;
                    case unlocktrigger.EmployeeMinimumMonth:
                        // A month is taken as 30 days and the comparison is strict. With parameter
                        // 2, some non-CEO employee must have joined more than 60 days before the
                        // current date.
                        if (!GameManager.GameInstance.CompanyProperties.Employees.Any(x => (GameManager.Instance.Date - x.DateJoined).Days > (d.parameter*30) && x.Title != EmployeeTitle.CEO)) check[tempint] = false;
                        break;
                        case unlocktrigger.FurnitureMinimumMonth:
                        if (!GameManager.GameInstance.CompanyProperties.FurnitureList.Any(x => (GameManager.Instance.Date - x.datejoined).Days > (d.parameter * 30))) check[tempint] = false;
                        break;
                    case unlocktrigger.numberofcompetitor:
                        if (GameManager.GameInstance.CompetitorList.Count < d.parameter) check[tempint] = false;
                        break;
                    case unlocktrigger.numberofinvestor:
                        if (GameManager.GameInstance.CompanyProperties.Companyinvestor.Count < d.parameter) check[tempint] = false;
                        break;
                    case unlocktrigger.motivationmaximum:
                        // This passes when at least one non-CEO employee's motivation is below the
                        // parameter.
                        if (!GameManager.GameInstance.CompanyProperties.Employees.Any(x => x.Motivation.Value < d.parameter && x.Title != EmployeeTitle.CEO)) check[tempint] = false;
                        break;
                    case unlocktrigger.employeefull:
                        // Parameter 0 requires employeefull() to return false and parameter 1
                        // requires it to return true. Any other value never fails.
                        if (d.parameter == 0 && GameManager.Instance.employeefull() == true) check[tempint] = false;
                        else if (d.parameter == 1 && GameManager.Instance.employeefull() == false) check[tempint] = false;
                        break;
                    case unlocktrigger.featureproggressminimum:
                        if (GameManager.GameInstance.FeatureOnProgress.Count < d.parameter) check[tempint] = false;
                        break;
                }
                // tempint follows the position in e.par, so each result lands in its own slot. A
                // trigger type without a case leaves its slot true.
                tempint++;
            }
            
            
            
            if (!check.Any(x => x == false)){
                GameManager.Instance.eventlisttemp += e.name + "\n";
            }
            // Events listed in Lastgenericevent are skipped, so a recent generic event is not
            // offered again. If every eligible event is excluded, the method returns null.
            if (!check.Any(x => x == false) && !GameManager.GameInstance.Lastgenericevent.Contains(e.name)){
                temp.Add(e);
            }
        }

        if (temp.Count > 0)
        {
            // The upper bound is excluded, so each index from 0 to Count-1 is equally likely.
            return temp[Random.Range(0, temp.Count)];
        }
        return null;
    }
}
