/*
 * Plain record of one game event, with player, company and economy figures, serialized with
 * Newtonsoft.Json.
 */
using System;
using Newtonsoft.Json;

public class ProggressData
{
    public int Id { get; set; }
    public string GUID { get; set; }
    public string PlayerName { get; set; }
    public string StartupName { get; set; }
    public string EventName { get; set; }
    /// <summary>
    /// A null EventInformation is left out of the JSON rather than written as null.
    /// </summary>
    [JsonProperty("EventInformation", NullValueHandling = NullValueHandling.Ignore)]
    public string EventInformation { get; set; }
    public DateTime RealDateTime { get; set; }
    public DateTime GameDateTime { get; set; }
    public double PlayerMoney { get; set; }
    public int NumberOfEmployee { get; set; }
    public int SumOfEmployeeMotivation { get; set; }
    public double CompanyValue { get; set; }
    public double MarketSharePlayer { get; set; }
    public double GameVersion { get; set; }
    public int NumOfActiveUser { get; set; }
    public double MonthlyBalance { get; set; }
    /// <summary>
    /// Returns RealDateTime's short clock time in the current culture; Json.NET also writes this
    /// read-only property, since it serializes public getters.
    /// </summary>
    public string playedTimeInMinutes
    {
        get
        {
            return RealDateTime.ToShortTimeString();
        }
    }
}
