/*
 * Computes a future date from the game's current date by adding days, weeks, months and years,
 * each with its own random extra, and passes it to seteventdate under EventName. The action then
 * succeeds at once without waiting.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System;
using UnityEngine;

public class EventWaitInDays : ActionTask
{
    [RangeAttribute(0, 30)]
    public int randomdayoffset = 0;
    [RangeAttribute(0, 4)]
    public int weektowait = 0;
    [RangeAttribute(0, 4)]
    public int randomweekoffset = 0;
    [RangeAttribute(0, 12)]
    public int monthtowait = 0;
    [RangeAttribute(0, 12)]
    public int randommonthoffset = 0;
    [RangeAttribute(0, 10)]
    public int yeartowait = 0;
    [RangeAttribute(0, 10)]
    public int randomyearoffset = 0;
    public eventname EventName;
    private DateTime _beginday;
    [RangeAttribute(0, 30)]
    public int daytowait = 1;
    protected override void OnExecute()
    {
        _beginday = GameManager.GameInstance.Date;
        // With daytowait 1 and randomdayoffset 3 this adds 1, 2 or 3 days; an offset of 0 adds no
        // extra.
        _beginday = _beginday.AddDays(daytowait + UnityEngine.Random.Range(0, randomdayoffset));
        // As in WaitInDays, a week is 7 days and random offsets exclude their upper bound.
        _beginday = _beginday.AddDays((weektowait + UnityEngine.Random.Range(0, randomweekoffset)) * 7);
        // Months are added after days and weeks, so any clamping to a shorter month's last day
        // works on the already shifted date.
        _beginday = _beginday.AddMonths(monthtowait + UnityEngine.Random.Range(0, randommonthoffset));
        _beginday = _beginday.AddYears(yeartowait + UnityEngine.Random.Range(0, randomyearoffset));
        GameManager.Instance.seteventdate(EventName,_beginday);
        base.OnExecute();
        EndAction(true);
    }
}
