/*
 * Models a computer-run rival as a Company subclass that builds features on its own schedule.
 * checkfeature is the per-tick entry point. Once the game date reaches nextfeaturedate, it either
 * releases a random available feature, with actionprobability percent chance, or pushes the date
 * back and posts a flavor log. A release draws tech, usability and aesthetic scores within
 * ±scoreoffest of a base, unlocks follow-on features, recomputes the stats as sums of feature
 * scores and asks GameManager to refresh market share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BayatGames.SaveGameFree;
using BayatGames.SaveGameFree.Serializers;
using BayatGames.SaveGameFree.Examples;
using System.Linq;

[System.Serializable]
public class Competitor: Company {
    //used to calculate new featurescore rate of competitor
    [Range(0,10)]
    public float techscorerate;
    [Range(0, 10)]
    public float usabilityscorerate;
    [Range(0, 10)]
    public float aestheticscorerate;
    /// <summary>
    /// Half-width of the random band around each sub-score: with rate 6 and offset 1, sub-scores
    /// fall between 5 and 7.
    /// </summary>
    [Range(0, 10)]
    public float scoreoffest;
    public float _marketingPoint;
    //used to calculate timer for next feature release
    [Range(0, 100)]
    public int _featuredelayrate;
    /// <summary>
    /// Percent chance, 0..100, that a due release actually happens in checkfeature.
    /// </summary>
    [Range(0, 100)]
    public int actionprobability;
    /// <summary>
    /// Random spread in days around _featuredelayrate when the next release is scheduled.
    /// </summary>
    [Range(0, 10)]
    public int _featuredelayoffest;
    /// <summary>
    /// Game date at or after which checkfeature may act; the default value means unset.
    /// </summary>
    DateTime nextfeaturedate;
    public int fsm;
    /// <summary>
    /// Candidate lines for each reaction category, read by getreactiontext.
    /// </summary>
    public competitorreaction[] CompetitorReaction;


    /// <summary>
    /// Runs Company() implicitly first, so the market share grid exists, and calls initStats last
    /// to give fresh stats. Every parameter has a default, so new Competitor() gives base rates of
    /// 6 and an 80% action chance.
    /// </summary>
    public Competitor(string _companyName = "Huba and Friends Company", string _ceoname = "Huba", float _techscorerate = 6, float _usabilityscorerate = 6, float _aestheticscorerate = 6, float _featurescoreoffest = 1, int _featuredelayrate = 10, int _featuredelayoffest = 2, float _marektingpoint =1, int act = 80) {
        this._companyName = _companyName;
        this._playerName = _ceoname;
        techscorerate = _techscorerate;
        usabilityscorerate = _usabilityscorerate;
        aestheticscorerate = _aestheticscorerate;
        scoreoffest = _featurescoreoffest;
        this._featuredelayrate = _featuredelayrate;
        this._featuredelayoffest = _featuredelayoffest;
        _marketingPoint = _marektingpoint;
        CompanyFeatures = new List<FeatureResult>();
        AvailableFeatures = new List<int>();
        actionprobability = act;
        initStats(); }

    /// <summary>
    /// Does not chain to Company(Company), so board, employees, cash, research and contracts start
    /// at their defaults; only the fields set here carry over.
    /// </summary>
    public Competitor(Competitor copy) {
        _companyName = copy._companyName;
        _playerName = copy._playerName;
        techscorerate = copy.techscorerate;
        usabilityscorerate = copy.usabilityscorerate;
        aestheticscorerate = copy.aestheticscorerate;
        scoreoffest = copy.scoreoffest;
        _featuredelayrate = copy._featuredelayrate;
        _featuredelayoffest = copy._featuredelayoffest;
        _marketingPoint = copy._marketingPoint;

        Stats = copy.Stats.ToDictionary(x => x.Key, x => new FloatWithMax(x.Value.Value, x.Value.Min, x.Value.Max));
        StatsBoost = new Dictionary<string, float>(copy.StatsBoost);
        actionprobability = copy.actionprobability;

        CompanyFeatures = new List<FeatureResult>();
        AvailableFeatures = new List<int>();

        if (copy.CompanyFeatures != null)
        {
            foreach (FeatureResult temp in copy.CompanyFeatures)
            {
                CompanyFeatures.Add(new FeatureResult(temp));
            }
        }
        if (copy.AvailableFeatures != null)
        {
            foreach (int temp in copy.AvailableFeatures)
            {
                AvailableFeatures.Add(temp);
            }
        }
        // An unset date becomes the current game date, so the copy's first checkfeature call is
        // already due.
        if (copy.nextfeaturedate != default(DateTime))
        {
            nextfeaturedate = copy.nextfeaturedate;
        }
        else
        {
            nextfeaturedate = GameManager.GameInstance.Date;
        }

        Companytype = copy.Companytype;
        _companyProfile = copy._companyProfile;
        fsm = copy.fsm;
        // The array reference is shared with the source, not cloned.
        CompetitorReaction = copy.CompetitorReaction;
    }

    public int Featuredelayrate
    {
        get
        {
            return _featuredelayrate;
        }
        set
        {
            _featuredelayrate = value;
        }
    }

    public int Featuredelayoffest
    {
        get
        {
            return _featuredelayoffest;
        }
        set
        {
            _featuredelayoffest = value;
        }
    }


    public float MarketingPoint
    {
        get
        {
            return _marketingPoint;
        }
        set
        {
            _marketingPoint = value;
        }
    }

    public float Techscorerate
    {
        get
        {
            return techscorerate;
        }
        set
        {
            techscorerate = value;
        }
    }

    public float Usabilityscorerate
    {
        get
        {
            return usabilityscorerate;
        }
        set
        {
            usabilityscorerate = value;
        }
    }

    public float Aestheticscorerate
    {
        get
        {
            return aestheticscorerate;
        }
        set
        {
            aestheticscorerate = value;
        }
    }

    public float Scoreoffest
    {
        get
        {
            return scoreoffest;
        }
        set
        {
            scoreoffest = value;
        }
    }

    public void addfeature(int feature, float score)
    {
        Feature featuredata = DataStore.Instance.getFeaturebyID(feature);
        // Each sub-score is drawn uniformly between score - Scoreoffest and score + Scoreoffest.
        float finalscoretech = UnityEngine.Random.Range(score - Scoreoffest, score + Scoreoffest);
        float usability = UnityEngine.Random.Range(score - scoreoffest, score + Scoreoffest);
        float finalscoreaesthetic = UnityEngine.Random.Range((score - Scoreoffest), (score + Scoreoffest));
        // Weighted by the feature's BarAnswer values: sub-scores 5, 6 and 7 with weights 2, 1 and
        // 1 give (10 + 6 + 7) / 4 = 5.75.
        float finalscore = (finalscoretech * featuredata.BarAnswerT + usability * featuredata.BarAnswerU + finalscoreaesthetic * featuredata.BarAnswerA) / (featuredata.BarAnswerT + featuredata.BarAnswerU + featuredata.BarAnswerA);
        CompanyFeatures.Add(new FeatureResult(feature, null, null, finalscoretech, usability, finalscoreaesthetic, finalscore));
        foreach (int n in featuredata.nextFeature)
        {
            // A follow-on feature is added only if it is neither available nor built yet, so no ID
            // is listed twice.
            if (!AvailableFeatures.Contains(n) && !CompanyFeatures.Any(x => x.featureID == n))
                AvailableFeatures.Add(n);
        }
        AvailableFeatures.Remove(feature);

        // Unlike addfeature(Feature, bool), this neither reschedules nextfeaturedate, records the
        // market change nor writes a log.
        updatestatus();
    }

    public void addfeature(int a) {
        // Releases up to a features in a row without logging; each call does nothing once
        // AvailableFeatures is empty.
        for (int i = 0; i < a; i++) {
            addfeature(false);
        }
    }

    public void addfeature(Feature a,bool log = true) {
        Debug.Log("fuzzaaa");
        // Sub-scores center on the rival's own per-axis rates instead of a given score.
        float finalscoretech = UnityEngine.Random.Range(techscorerate- Scoreoffest, techscorerate + Scoreoffest);
        float usability = UnityEngine.Random.Range(usabilityscorerate - scoreoffest, usabilityscorerate + Scoreoffest);
        float finalscoreaesthetic = UnityEngine.Random.Range((aestheticscorerate ) - Scoreoffest, (aestheticscorerate) + Scoreoffest);

        
        float finalscore = (finalscoretech * a.BarAnswerT + usability * a.BarAnswerU + finalscoreaesthetic* a.BarAnswerA)/ (a.BarAnswerT + a.BarAnswerU + a.BarAnswerA);
        CompanyFeatures.Add(new FeatureResult(a.FeatureID, null, null, finalscoretech, usability, finalscoreaesthetic, finalscore ));
        foreach (int n in a.nextFeature)
        {
            if (!AvailableFeatures.Contains(n) && !CompanyFeatures.Any(x=> x.featureID == n))
                AvailableFeatures.Add(n);
        }
        AvailableFeatures.Remove(a.FeatureID);

        // This snapshot must be taken before updatestatus, which triggers the market share
        // refresh; the before and after pair is then recorded as a MarketIncrementProggress.
        marketincrement[] temp = GameManager.Instance.getallmarketingdetail();
        updatestatus();
        GameManager.GameInstance.MarketIncrement.Add(new MarketIncrementProggress(temp, GameManager.Instance.getallmarketingdetail()));

        Debug.Log(nextfeaturedate);
        // The next release lands about developmentTime * 6 + Featuredelayrate days ahead, give or
        // take Featuredelayoffest: developmentTime 2, rate 10 and offset 2 give roughly 20 to 24
        // days.
        nextfeaturedate = GameManager.GameInstance.Date.AddDays(UnityEngine.Random.Range(a.developmentTime * 6 + Featuredelayrate - Featuredelayoffest, a.developmentTime * 6 + Featuredelayrate + Featuredelayoffest));
        Debug.Log(nextfeaturedate);
        if (log)
        {
            GameManager.Instance.addfeaturedonelog(CompanyName, a.Name);
        }
    }

    void updatestatus()
    {
        // Each stat is the sum of that axis over all built features plus 1, so a rival with no
        // features sits at 1, the stat minimum.
        Stats["tech"].Value = CompanyFeatures.Sum(x => x.Tech) + 1;
        Stats["usability"].Value = CompanyFeatures.Sum(x => x.Usability) + 1;
        Stats["aesthetic"].Value = CompanyFeatures.Sum(x => x.Aesthetic) + 1;
        GameManager.Instance.updateMarketShare();
    }

    public void addavailablefeature(int a) {
        Debug.Log("add "+ a);
        AvailableFeatures.Add(a);
    }

    public void addfeature( bool log = true)
    {
        // The count check keeps getfeature from passing -1 to getFeaturebyID.
        if(AvailableFeatures.Count >0)
            addfeature(DataStore.Instance.getFeaturebyID(getfeature()),log);
    }

    public void checkfeature() {
        if (GameManager.Instance.Date >= nextfeaturedate)
        {
            // Random.Range(0, 100) yields 0..99, so an actionprobability of 80 passes 80 times in
            // 100.
            if (UnityEngine.Random.Range(0, 100) < actionprobability)
            {
                // When nothing is available, the date is not moved, so the check repeats on every
                // later call.
                if(AvailableFeatures.Count >0)
                      addfeature(DataStore.Instance.getFeaturebyID(getfeature()));
                
            }
            else {
                // A skipped release is delayed only by Featuredelayrate ± Featuredelayoffest,
                // without the development time term.
                nextfeaturedate = GameManager.GameInstance.Date.AddDays(UnityEngine.Random.Range(Featuredelayrate - Featuredelayoffest, Featuredelayrate + Featuredelayoffest));
                // The integer Range excludes its upper bound, so only cases 0 to 3 occur.
                switch (UnityEngine.Random.Range(0, 4)) {
                    case 0:
                        GameManager.Instance.addlog("Seems like something went wrong at " + CompanyName + "'s new feature release.");
                        break;
                    case 1:
                        GameManager.Instance.addlog("People found major bug on " + CompanyName + "'s new feature, and they decided to put that feature on hold");
                        break;
                    case 2:
                        GameManager.Instance.addlog(CompanyName+ " releasing new feature, but turn out it just an old feature with different name");
                        break;
                    case 3:
                        GameManager.Instance.addlog("Seems like " + CompanyName + " put a lot of effort of their new feature that makes them forgot their own release date");
                        break;

                }
           }
        }
    }

    public int getfeature() {
        if (AvailableFeatures.Count > 0) {
           // Uniform pick among the available IDs; -1 means none are left.
           return AvailableFeatures[UnityEngine.Random.Range(0, AvailableFeatures.Count)];
        }
        return -1;
    }

    public bool[] getfeaturepatent(string featname) {
        bool[] output = new bool[] { false, false, false, false, false };
        foreach (FeatureResult fs in CompanyFeatures)
        {
            // Returns the stored patent array itself for the first feature with that name, so
            // edits to it change that feature result; a feature that is not built yields five
            // false flags.
            if (DataStore.Instance.getFeaturebyID(fs.featureID).Name.Equals(featname)) {
                return fs.patent;
            }
        }
        return output;
    }
    public string getreactiontext(reactioncategory cat) {
        // The first entry of the matching category wins; with no match, a warning is logged and an
        // empty string is returned.
        foreach (competitorreaction temp in CompetitorReaction) {
            if (temp.reactiontype == cat) {
                return temp.reactiontext[UnityEngine.Random.Range(0, temp.reactiontext.Length)];
            }
        }
        Debug.LogWarning(cat + " not Found");
        return string.Empty;
    }

    public void UpdateCompanyStats() {
        // Same recalculation as updatestatus, exposed publicly so it can be called from outside.
        Stats["tech"].Value = CompanyFeatures.Sum(x => x.Tech) + 1;
        Stats["usability"].Value = CompanyFeatures.Sum(x => x.Usability) + 1;
        Stats["aesthetic"].Value = CompanyFeatures.Sum(x => x.Aesthetic) + 1;
        GameManager.Instance.updateMarketShare();
    }
}


/// <summary>
/// One reaction category with its candidate lines.
/// </summary>
[System.Serializable]
public class competitorreaction {
    public reactioncategory reactiontype;
    public string[] reactiontext;
}
