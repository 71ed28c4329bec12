/*
 * Sets GameInstance.EventDate to the current game date moved forward by days, weeks, months and
 * years, each plus a random extra. The action succeeds at once and does not wait itself.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using gmstate = GameManager.gamestate;

public class WaitInDays : ActionTask
{
    [RangeAttribute(0, 30)]
    public int randomdayoffset=0;
    [RangeAttribute(0, 4)]
    public int weektowait=0;
    [RangeAttribute(0, 4)]
    public int randomweekoffset = 0;
    [RangeAttribute(0, 12)]
    public int monthtowait =0;
    [RangeAttribute(0, 12)]
    public int randommonthoffset = 0;
    [RangeAttribute(0, 10)]
    public int yeartowait = 0;
    [RangeAttribute(0, 10)]
    public int randomyearoffset = 0;
    [RangeAttribute(0, 30)]
    public int daytowait = 1;
    protected override void OnExecute()
    {
        // EventDate is reset to the current date first, so each run measures from now and not from
        // an earlier event date.
        GameManager.GameInstance.EventDate = GameManager.GameInstance.Date;
        GameManager.GameInstance.EventDate = GameManager.GameInstance.EventDate.AddDays(daytowait + Random.Range(0, randomdayoffset));
        // A week is 7 days, so 2 weeks adds 14 days.
        GameManager.GameInstance.EventDate = GameManager.GameInstance.EventDate.AddDays((weektowait+Random.Range(0,randomweekoffset))*7);
        // Months and years are added to the already shifted date: 30 January plus 1 month becomes
        // the last day of February.
        GameManager.GameInstance.EventDate = GameManager.GameInstance.EventDate.AddMonths(monthtowait + Random.Range(0, randommonthoffset));
        GameManager.GameInstance.EventDate = GameManager.GameInstance.EventDate.AddYears(yeartowait + Random.Range(0, randomyearoffset));
        base.OnExecute();
        EndAction(true);
    }
}
