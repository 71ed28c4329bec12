/*
 * Holds the start and end dates of a timed activity and reports how far a given date lies into
 * that span, as a percentage of whole days.
 */
using System;
using UnityEngine;

[Serializable]
public class ActivityProgress
{
    DateTime _begin, _end;

    public ActivityProgress(DateTime begin=new DateTime(),DateTime end=new DateTime())
    {
        this._begin = begin;
        this._end = end;
    }

    public ActivityProgress(DateTime begin, int time)
    {
        this._begin = begin;
        // time is a number of days added to begin, so 5 gives an end five days after begin.
        this._end = begin.AddDays(time);
    }

    public DateTime Begin
    {
        get
        {
            return _begin;
        }

        set
        {
            _begin = value;
        }
    }

    public DateTime End
    {
        get
        {
            return _end;
        }

        set
        {
            _end = value;
        }
    }

    /// <summary>
    /// Both spans are whole-day counts, so partial days are dropped: on a 10-day span, a date 3.9
    /// days in gives 3 / 10 * 100 = 30. If the span is under one day the divisor is 0, and float
    /// division then gives Infinity or NaN rather than throwing.
    /// </summary>
    public float getProgress(DateTime dateTime)
    {

        TimeSpan x = dateTime - Begin;

        return (float)x.Days / (End - Begin).Days * 100;
    }

    /// <summary>
    /// Same calculation, but the denominator is measured to datetime2 rather than to End.
    /// </summary>
    public float getProgress2(DateTime dateTime, DateTime datetime2)
    {
        TimeSpan x = dateTime - Begin;

        return ((float)x.Days / (datetime2 - Begin).Days) * 100;
    }

}
