/*
 * Holds game-wide tuning values set in the Inspector and exposes them through a static Instance
 * assigned in Awake. Its methods turn those values into random data: a year of event dates, a list
 * of hottest companies with roughly ascending values, and five regions whose four demography
 * shares add up to 100.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;


public class GameProperties : MonoBehaviour
{


  public float daypersecond = 1;
  public bool isdebugger;

  /// <summary>
  /// The limit applies only to the Inspector slider. Values set from code are not clamped.
  /// </summary>
  [Range(0.1f, 5f)]
  public float fadedelay = 1f;
  public int gameoverdelay;
  public int chirupdelay;


  public int zoomspeed = 1;
  public int zoommax = 1;
  public int zoommin = 1;

  public float camspeed = 1f;


  public float patentcost;
  public int totalcountry = 100;
  public float marketingoffset = 10f;
  public int userincrement = 20;




  public int hiredelay;
  public int hottestcompanygenerate = 50;





  public int defaultsongfindex = -1;
  public customcursor customization;


  public int totaleventinayear;
  public int eventdateoffset;

  public float useroffsetpercentage;


  /// <summary>
  /// getrandomizecountrypropertis lowers populationoffset to 20 minus this value whenever their sum
  /// passes 20.
  /// </summary>
  [Range(1, 20)]
  public int populationminumvalue = 10;
  public int populationoffset = 5;
  public regionrandomhelper[] regionname;

  public List<DateTime> getrandomgenericevent(DateTime initdate = new DateTime())
  {
    List<DateTime> dts = new List<DateTime>();
    // Integer division: 4 events give a 91-day gap, and a totaleventinayear of 0 throws
    // DivideByZeroException.
    int daygap = 365 / totaleventinayear;
    int lastdistance = 0, distance;
    DateTime lastdate = initdate;
    for (int i = 1; i <= totaleventinayear; i++)
    {
      // The int overload excludes its maximum, so the jitter lies in [-eventdateoffset,
      // eventdateoffset - 1].
      distance = UnityEngine.Random.Range(-eventdateoffset, eventdateoffset);
      // Subtracting the previous jitter keeps jitter from piling up, so date i is initdate +
      // i*daygap + its own jitter. With gap 91 and jitters 3 then -2, the dates are 94 and then
      // 94+91-2-3 = 180, which is 182-2.
      lastdate = lastdate.AddDays(daygap + distance - lastdistance);
      dts.Add(lastdate);
      lastdistance = distance;
    }
    return dts;
  }

  public List<hottestcompanydata> getcompanylist(int companycount)
  {

    List<hottestcompanydata> value = new List<hottestcompanydata>();
    List<int> indexes = GameManager.Instance.getrandomnumber(0, DataStore.Instance.bestcompanylist.Length, companycount);
    // The mean step between values. With min 100, max 500 and 4 companies it is 100.
    float companyoffset = (float)((maxcompanyvalue - mincompanyvalue) / companycount);
    double offsetlastvalue = 0, tempoffsetvalue;
    double cval = mincompanyvalue;
    for (int i = 0; i < indexes.Count; i++)
    {
      tempoffsetvalue = UnityEngine.Random.Range(-companyoffset, companyoffset);
      // Uses the same telescoping as the event dates: value i is mincompanyvalue + i*companyoffset
      // + its own jitter. With the numbers above, values land near 200, 300, 400 and 500, each
      // within ±100, so neighbours may swap order.
      cval += (companyoffset + tempoffsetvalue) - offsetlastvalue;
      value.Add(new hottestcompanydata(DataStore.Instance.bestcompanylist[indexes[i]], cval));
      offsetlastvalue = tempoffsetvalue;

    }
    return value;
  }

  void Awake()
  {
    _gameproperties = this;
  }

  int rand;

  public countryproperties[] getrandomizecountrypropertis()
  {
    countryproperties[] ac = { new countryproperties(), new countryproperties(), new countryproperties(), new countryproperties(), new countryproperties() };
    float val = 0;
    // Keeps the largest base share, populationminumvalue + populationoffset - 1, below 20. The
    // field stays changed after this call.
    if (20 - populationminumvalue < populationoffset)
    {
      populationoffset = 20 - populationminumvalue;
      Debug.Log("offest changed to " + populationoffset);
    }

    for (int i = 0; i < ac.Length; i++)
    {
      // Falls back to built-in names and a random population of 21000 to 34000 when regionname has
      // fewer than five entries.
      if (regionname == null || regionname.Length <= i)
      {

        switch (i)
        {

          case 0:
            ac[i].name = "Asia";
            break;
          case 1:
            ac[i].name = "Australia";
            break;
          case 2:
            ac[i].name = "Europa";
            break;
          case 3:
            ac[i].name = "Africa";
            break;
          case 4:
            ac[i].name = "America";
            break;
        }
        ac[i].population = UnityEngine.Random.Range(21, 35) * 1000;
      }
      else
      {
        ac[i].name = regionname[i].name;
        ac[i].population = regionname[i].population;
      }
    }

    // Each share starts at a base, then takes a random part of what is left of the base total.
    // Example: bases 12, 10, 14, 11 (sum 47) with draws 20, 15, 8, 2 give 32, 25, 22, 13, which
    // sum to 92. The last step adds 8 to the fourth share, making it 21.
    foreach (countryproperties an in ac)
    {
      val = 0;
      foreach (demographypercentage a in an.demography)
      {
        a.precentage = populationminumvalue + UnityEngine.Random.Range(0, populationoffset);
        val = val + a.precentage;
      }
      foreach (demographypercentage a in an.demography)
      {
        float val2 = UnityEngine.Random.Range(0, val);
        a.precentage = a.precentage + val2;
        val = val - val2;
      }
      // demography[3] absorbs the difference, so the four shares total 100.
      an.demography[3].precentage += 100 - an.demography.Sum(x => x.precentage);
    }

    return ac;
  }

  private static GameProperties _gameproperties;
  #region HOTTEST COMPANY DATA
  public double mincompanyvalue;
  public double maxcompanyvalue;
  #endregion

  #region COLOR
  public Color companycolor;
  public Color neutralcolor;
  public Color neutralcolor2;
  public Color[] competitorcolor;
  public Color VeryHard, Hard, Normal, Easy, positive, negative;
  #endregion

  public Sprite ceosprite;

  public static GameProperties Instance
  {
    get { return _gameproperties; }
  }



}

/// <summary>
/// A region with its population and four demography shares in the order a, b, c, d. The constructor
/// creates all four, so demography[3] exists for every instance.
/// </summary>
[Serializable]
public class countryproperties
{
  public string name;
  public int population;
  public demographypercentage[] demography;
  public countryproperties()
  {
    demography = new demographypercentage[]{ new demographypercentage(demographic.a),
                                            new demographypercentage(demographic.b),
                                            new demographypercentage(demographic.c),
                                            new demographypercentage(demographic.d)};
  }
}

/// <summary>
/// One region of the regionname array set in the Inspector: its name and population.
/// </summary>
[Serializable]
public class regionrandomhelper
{
  public string name;
  public int population;
}
/// <summary>
/// One demography group and its share in percent.
/// </summary>
[Serializable]
public class demographypercentage
{
  public demographic demo;
  public float precentage;

  public demographypercentage(demographic dm = demographic.a, float a = 0)
  {
    demo = dm;
    precentage = a;
  }

}

/// <summary>
/// A company name paired with the value getcompanylist assigned to it.
/// </summary>
[Serializable]
public class hottestcompanydata
{
  public string companyname;
  public double companyvalue;
  public hottestcompanydata(string cname, double cvalue)
  {
    companyname = cname;
    companyvalue = cvalue;
  }
}
