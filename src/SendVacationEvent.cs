/*
 * Sends an employee on a vacation read from EventName's stored variables. It marks the employee
 * unavailable, charges the vacation cost, adds a VacationProggress for that employee and reports
 * the start, then may queue one follow-up event for a non-CEO employee. An index at or beyond the
 * end of VacationList skips all of this, including the charge.
 */
using NodeCanvas.Framework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SendVacationEvent : ActionTask
{
    public eventname EventName;
    public int vacationindex;
    public int employeeindex;
    List<eventtemp> eventpool;
    protected override void OnExecute()
    {
        int vindex;
        string emplname;
        Employee tempempl;
        // The vacation index and the employee name are both read as strings from the event's
        // variables, and the index must parse as an integer.
        vindex = int.Parse(GameManager.Instance.getvar(EventName, vacationindex));
        emplname = GameManager.Instance.getvar(EventName, employeeindex);
        tempempl = GameManager.Instance.getemployeebyname(emplname);
        if (DataStore.Instance.VacationList.Count > vindex)
        {
            GameManager.Instance.playsongs(soundtype.cashout);
            tempempl.Available = false;
            tempempl.Activity = "On Vacation";
            GameManager.Instance.getemployeebehavior(emplname).sendvacation2();

            GameManager.Instance.Addcash(-DataStore.Instance.VacationList[vindex].cost);
            GameManager.GameInstance.VacationOnProgress.Add(new VacationProggress(DataStore.Instance.VacationList[vindex], emplname));
            GameManager.Instance.UpdateProggress();
            GameManager.Instance.senddata("BeginVacation", DataStore.Instance.VacationList[vindex].name);
            eventpool = new List<eventtemp>();
            if (tempempl.Title != EmployeeTitle.CEO)
            {
                // Each follow-up rolls on its own, 0 to 99 against its probability, so 30 gives a
                // 30% chance; if both pass, one is picked at random.
                if (Random.Range(0, 100) < GameManager.Instance.geteventprobability(eventname.takenhostage))
                {
                    eventpool.Add(new eventtemp(eventname.takenhostage, emplname, string.Empty, string.Empty));
                }
                if (Random.Range(0, 100) < GameManager.Instance.geteventprobability(eventname.vacation2))
                {
                    eventpool.Add(new eventtemp(eventname.vacation2, emplname, string.Empty, string.Empty));
                }
                if (eventpool.Count > 0)
                    GameManager.Instance.addevent(eventpool[Random.Range(0, eventpool.Count)]);                
            }
        }
        base.OnExecute();
        EndAction(true);
    }
}
