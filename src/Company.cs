/*
 * Holds one company's whole game state as a serializable record: people, money, stats, owned
 * furniture, features, research, contracts, marketing, investors and market share. Catalog data is
 * not stored here. Features, furniture and offices are kept as IDs or indices and resolved through
 * DataStore.Instance on each lookup, so those catalogs must be loaded before most helpers run.
 * Market share is held as a five-region by four-demographic grid. The getmarketshare overloads
 * fold it first by each region's demography weights, then by region population from
 * GameManager.GameInstance.Country. The stat dictionaries are created lazily, and the copy
 * constructor rebuilds most nested lists instead of sharing them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using BayatGames.SaveGameFree;
using BayatGames.SaveGameFree.Serializers;
using BayatGames.SaveGameFree.Examples;

[System.Serializable]
public class Company
{
    #region variable
    public string _playerName;
    public string _companyName;
    [TextArea]
    public string _companyProfile;
    /// <summary>
    /// Weighted average of finished contract ratings, recomputed by updaterating; it stays at 3
    /// until a contract is added.
    /// </summary>
    float _companyrating = 3;
    /// <summary>
    /// Highest Difficulty among owned features, set by UpdateAdvancement; it keeps the default 3
    /// while the company has no features.
    /// </summary>
    float _companyAdvancement = 3;
    float _playtime;
    double _companyValue;
    //Finance
    double _cash;
    //Board
    List<Board> _board = new List<Board>();
    List<Employee> _employees = new List<Employee>();
    //Statistic
    Dictionary<string, FloatWithMax> _stats;
    /// <summary>
    /// Both stat dictionaries start null and are created together by initStats on first access
    /// through Stats or StatsBoost.
    /// </summary>
    Dictionary<string, float> _statsBoost;

    /// <summary>
    /// Each entry stores an index into DataStore.Instance.FurnitureList plus the date it was added,
    /// not the furniture object itself.
    /// </summary>
    List<furnituredatehelper> _furniturelist = new List<furnituredatehelper>();
    /// <summary>
    /// Starts at 0 with bounds 0 and 50, in the same value, min, max order the copy constructor
    /// uses.
    /// </summary>
    FloatWithMax _comfort = new FloatWithMax(0, 0, 50);

    /// <summary>
    /// Also serves as the office key: companylevel and getrentcost look up the DataStore office
    /// whose officeID equals this value.
    /// </summary>
    public int companyID;

    List<FeatureResult> _companyFeatures = new List<FeatureResult>();

    //Contract
    List<contractresult> _companycontract = new List<contractresult>();
    /// <summary>
    /// Feature IDs the company may build next, as opposed to _companyFeatures, which holds built
    /// features with their scores.
    /// </summary>
    List<int> _availableFeatures = new List<int>();

    //Research 
    List<Research> _availableResearch = new List<Research>();
    List<Research> _companyResearch = new List<Research>();

    //type first picked by the user
    featurecategory _companytype;

    //marketing
    List<investorshare> _companyinvestor = new List<investorshare>();
    List<MarketingResult> _companymarketing = new List<MarketingResult>();

    //marketshare
    float[] _marketshareregion = new float[] { 0, 0, 0, 0, 0 };
    /// <summary>
    /// Five regions with four demography slots each, built in the constructor; region order matches
    /// _marketshareregion and GameManager.GameInstance.Country.
    /// </summary>
    regionmarketshare[] _marketshareregiondemography;
    /// <summary>
    /// Population-weighted total, written only by the parameterless updatemarketshare.
    /// </summary>
    float _marketshare;
    #endregion
    #region Encapsulation
    public List<Board> Board
    {
        get { return _board; }
        set { _board = value; }
    }

    public string PlayerName
    {
        get
        {
            return _playerName;
        }
        set
        {
            _playerName = value;
        }
    }

    public string CompanyName
    {
        get
        {
            return _companyName;
        }
        set
        {
            _companyName = value;
        }
    }





    public float Playtime
    {
        get
        {
            return _playtime;
        }
        set
        {
            _playtime = value;
        }
    }

    public double CompanyValue
    {
        get
        {
            return _companyValue;
        }
        set
        {
            _companyValue = value;
        }
    }


    public List<Employee> Employees
    {
        get
        {
            return _employees;
        }
        set
        {
            _employees = value;
        }
    }

    public Dictionary<string, FloatWithMax> Stats
    {
        get
        {
            // initStats also replaces _statsBoost, so reaching this branch resets any boosts
            // already set.
            if (_stats == null)
            {
                initStats();
            }
            return _stats;
        }
        set
        {
            _stats = value;
        }
    }
    public Dictionary<string, float> StatsBoost
    {
        get
        {
            // This also rebuilds _stats, which puts every stat back to 1 when only the boost table
            // was missing.
            if (_statsBoost == null)
            {
                initStats();
            }
            return _statsBoost;
        }
        set
        {
            _statsBoost = value;
        }
    }


    public double Cash
    {
        get
        {
            return _cash;
        }
        set
        {
            _cash = value;
        }
    }

    public List<FeatureResult> CompanyFeatures
    {
        get
        {
            return _companyFeatures;
        }
        set
        {
            _companyFeatures = value;
        }
    }

    public List<int> AvailableFeatures
    {
        get
        {
            return _availableFeatures;
        }
        set
        {
            _availableFeatures = value;
        }
    }

    public List<Research> AvailableResearch
    {
        get
        {
            return _availableResearch;
        }
        set
        {
            _availableResearch = value;
        }
    }
    public List<Research> CompanyResearch
    {
        get
        {
            return _companyResearch;
        }
        set
        {
            _companyResearch = value;
        }
    }
    public List<furnituredatehelper> FurnitureList
    {
        get
        {
            return _furniturelist;
        }
        set { _furniturelist = value; }
    }

    public FloatWithMax Comfort
    {
        get
        {
            return _comfort;
        }
        set
        {
            _comfort = value;
        }
    }

    public int companylevel
    {
        get {
            // Level of the first office whose officeID matches companyID, or 0 when none matches.
            List<OfficeData> tempoffice = DataStore.Instance.office.Where(x => x.officeID == companyID).ToList();
            if (tempoffice.Count < 1) { return 0; }
            return tempoffice[0].officelevel;
        }
    }

    public featurecategory Companytype
    {
        get { return _companytype; }
        set { _companytype = value; }
    }

    public List<MarketingResult> Companymarketing
    {
        get
        {
            return _companymarketing;
        }
        set
        {
            _companymarketing = value;
        }
    }


    public float Marketshare
    {
        get
        {
            return _marketshare;
        }
        set
        {
            _marketshare = value;
        }
    }

    public List<investorshare> Companyinvestor
    {
        get
        {
            return _companyinvestor;
        }
        set
        {
            _companyinvestor = value;
        }
    }

    public string CompanyProfile
    {
        get
        {
            return _companyProfile;
        }
        set { _companyProfile = value; }
    }

    public int Companyrating
    {
        get
        {
            // Rounds the weighted contract average to the nearest whole number, e.g. a stored 3.4
            // reports 3.
            return Mathf.RoundToInt(_companyrating);
        }
        
    }

    public int CompanyAdvancement
    {
        get {
            // Only an exact 0 is reported as 1; any other value is rounded, so a small value such
            // as 0.3 still reports 0.
            return _companyAdvancement == 0? 1: Mathf.RoundToInt(_companyAdvancement);
        }
    }

    public List<contractresult> Companycontract
    {
        get
        {
            return _companycontract;
        }
        set
        {
            _companycontract = value;
        }
    }
    #endregion

    /// <summary>
    /// Runs this() first, so the market share grid is built fresh with zeros rather than copied.
    /// Board, Employee, FeatureResult, Research and contract entries are cloned one by one.
    /// Furniture, marketing and investor lists become new lists that hold the same elements.
    /// </summary>
    public Company(Company copy) : this()
    {
        PlayerName = copy.PlayerName;
        CompanyName = copy.CompanyName;
        CompanyProfile = copy.CompanyProfile;
        Playtime = copy.Playtime;
        CompanyValue = copy.CompanyValue;
        Board = new List<Board>();
        foreach (Board temp in copy.Board) { Board.Add(new Board(temp)); }
        Employees = new List<Employee>();
        foreach (Employee temp in copy.Employees) { Employees.Add(new Employee(temp)); }

        _furniturelist = new List<furnituredatehelper>(copy._furniturelist);

        // Each FloatWithMax is rebuilt, so changing a stat on the copy leaves the source alone;
        // reading copy.Stats may first create the source's dictionaries if they were still null.
        Stats = copy.Stats.ToDictionary(x => x.Key, x => new FloatWithMax(x.Value.Value, x.Value.Min, x.Value.Max));
        StatsBoost = new Dictionary<string, float>(copy.StatsBoost);

        Comfort = new FloatWithMax(copy.Comfort.Value, copy.Comfort.Min, copy.Comfort.Max);

        Cash = copy.Cash;

        companyID = copy.companyID;

        Companytype = copy.Companytype;

        CompanyResearch = new List<Research>();
        AvailableResearch = new List<Research>();

        CompanyFeatures = new List<FeatureResult>();
        AvailableFeatures = new List<int>();

        foreach (FeatureResult temp in copy.CompanyFeatures) { CompanyFeatures.Add(new FeatureResult(temp));  }
        // Must run after the feature loop, because advancement is the highest difficulty among the
        // features just copied; with none, the default 3 remains.
        UpdateAdvancement();

        foreach (int temp in copy.AvailableFeatures) { AvailableFeatures.Add(temp); }
        foreach (Research temp in copy.CompanyResearch) { CompanyResearch.Add(new Research(temp)); }
        foreach (Research temp in copy.AvailableResearch) { AvailableResearch.Add(new Research(temp)); }

        // Companycontract is not reassigned, so the clones go into the empty list created by the
        // field initializer.
        foreach (contractresult temp in copy.Companycontract) { Companycontract.Add(new contractresult(temp)); }
        Companymarketing = new List<MarketingResult>(copy.Companymarketing);
        Companyinvestor = new List<investorshare>(copy.Companyinvestor);
        // The rating is taken directly from the source instead of being recomputed from the copied
        // contracts.
        _companyrating = copy._companyrating;
    }

    public void UpdateAdvancement() {
        // Max throws on an empty sequence, so a company with no features keeps its previous
        // advancement.
        if (CompanyFeatures.Count == 0) { return; }
        _companyAdvancement = CompanyFeatures.Max(x => DataStore.Instance.getFeaturebyID(x.featureID).Difficulty);
    }

    public float getrentcost() {
        List<OfficeData> tempoffice = DataStore.Instance.office.Where(x => x.officeID == companyID).ToList();
        // Rent is waived until the company owns at least three features; with two features the
        // result is 0 even when a matching office exists.
        if (CompanyFeatures.Count<3) { return 0; }
        if (tempoffice != null && tempoffice.Count > 0) {
            // Monthly rent of the first office whose officeID equals companyID.
            return tempoffice[0].officemonthly;
        }
        return 0;
    }

    public Company()
    {
        // Five regions of four demography slots, all at 0%. getmarketshare and updatemarketshare
        // index Country and its demography arrays with the same positions, so those lengths must
        // match.
        _marketshareregiondemography = new regionmarketshare[]{
        new regionmarketshare(),
        new regionmarketshare(),
        new regionmarketshare(),
        new regionmarketshare(),
        new regionmarketshare()
        };
    }

    void Start()
    {

    }

    void Update()
    {

    }




    public void initStats()
    {

        // Replaces both dictionaries wholesale, so calling this again discards current values.
        // Each stat starts at 1 within 1..50. The boost table adds a marketing key that has no
        // matching stat.
        _stats = new Dictionary<string, FloatWithMax>();
        _stats.Add("tech", new FloatWithMax(1, 1, 50));
        _stats.Add("aesthetic", new FloatWithMax(1, 1, 50));
        _stats.Add("usability", new FloatWithMax(1, 1, 50));

        _statsBoost = new Dictionary<string, float>();
        _statsBoost.Add("tech", 0);
        _statsBoost.Add("aesthetic", 0);
        _statsBoost.Add("usability", 0);
        _statsBoost.Add("marketing", 0);


    }
    /// <summary>
    /// returning marketshare. if region = -1 or dm = -1, then return 0;
    /// </summary>
    /// <param name="region"></param>
    /// <param name="dm"></param>
    /// <returns></returns>
    public float getmarketshare(int region = -1, int dm = -1) {
        // Both indices must be given; passing only one still returns 0, and an out-of-range index
        // throws from the array access.
        if (region != -1 && dm != -1) {
            // Raw stored percentage for one cell, not weighted by demography or population.
            return _marketshareregiondemography[region].marketshare[dm].precentage;
        }
    
        return 0;
    }

    public int getemployeeindexbyname(string a) {
        // Returns the first employee whose name matches exactly.
        for (int j = 0; j < Employees.Count; j++)
        {
            if (Employees[j].Employeename == a)
            {
                return j;
            }
        }
        // A missing name also yields 0, the same value as a match on the first employee.
        return 0;
    }

    public int GetAverageEmployeeMotivation() {
        if (_employees.Count == 0) { return 0; }
        // Average motivation truncated toward zero by the cast, so 3.9 becomes 3.
        return (int)_employees.Average(x=>x.Motivation.Value);
    }

    public string GetHighestEmployeeMotivation()
    {
        string currentBest = "Employee Not Available";
        float motivation = float.MinValue;
        // The strict comparison keeps the earliest employee on ties; with no employees the
        // placeholder text is returned.
        foreach (Employee temp in _employees) {
            if (motivation < temp.Motivation.Value) {
                motivation = temp.Motivation.Value; currentBest = temp.Employeename;
            }
        }
        return currentBest;
        
    }

    public float getmarketshare(int region) {
        float output = 0;
        // Weights each demography's share by that demography's percentage of the region's
        // population, then divides by 100. Example: shares 10 and 20 in two demographies of 50%
        // each give (10*50 + 20*50)/100 = 15.
        for (int i = 0; i < _marketshareregiondemography[region].marketshare.Length; i++) {
            output += _marketshareregiondemography[region].marketshare[i].precentage * GameManager.GameInstance.Country[region].demography[i].precentage;
        }
        output = output / 100f;
        return output;
    }

    public float getmarketshare()
    {
        float output = 0;
        // Population-weighted mean of the per-region shares. For example, regions at 10 and 30
        // with populations 1 and 3, and the rest at zero population, give (10 + 90)/4 = 25. This
        // is float division, so a total population of 0 yields NaN instead of throwing.
        float totalpopcountry = GameManager.GameInstance.Country.Sum(x=> x.population);
        for (int i = 0; i < _marketshareregiondemography.Length; i++)
        {
            output += getmarketshare(i) * GameManager.GameInstance.Country[i].population;
        }
        output = output / totalpopcountry;
        return output;
    }

    public void updatemarketshare(int regionindex, int dm, float value) {
        // Overwrites one grid cell; _marketshareregion and Marketshare stay stale until the
        // parameterless overload runs.
        _marketshareregiondemography[regionindex].marketshare[dm].precentage = value;
    }
    public void updatemarketshare() {
        // Same computation as getmarketshare(), but it also caches each region's result in
        // _marketshareregion and stores the total in Marketshare.
        float output = 0;
        float totalpopcountry = GameManager.GameInstance.Country.Sum(x => x.population);
        for (int i = 0; i < _marketshareregion.Length; i++) {
            _marketshareregion[i] = getmarketshare(i);
            output += _marketshareregion[i] * GameManager.GameInstance.Country[i].population;
        }
        Marketshare = output/ totalpopcountry;
    }

    public string GetLowestEmployeeMotivation()
    {
        string currentBest = "Employee Not Available";
        float motivation = float.MaxValue;
        // Mirror of GetHighestEmployeeMotivation: the earliest employee wins ties, and the
        // placeholder text is returned when the list is empty.
        foreach (Employee temp in _employees)
        {
            if (motivation > temp.Motivation.Value)
            {
                motivation = temp.Motivation.Value; currentBest = temp.Employeename;
            }
        }
        return currentBest;
    }



    #region helper
    public bool containfurniture(furnituretype type) {
        // Matches on the catalog entry's type, so any owned item of that type counts.
        return FurnitureList.Any(x=>DataStore.Instance.FurnitureList[x.furnitureindex].FunitureType == type);
    }

    public bool containFeature(Feature temp)
    {
        if(CompanyFeatures.Any(x=>x.featureID == temp.FeatureID))
        {
            return true;
        }
        return false;
    }

    public bool containFeature(string temp)
    {
        // Resolves each owned ID through DataStore and compares names exactly.
        if (CompanyFeatures.Any(x => DataStore.Instance.getFeaturebyID(x.featureID).Name == temp))
        {
            return true;
        }
        return false;
    }

    public bool containFeature(int temp)
    {
        if (CompanyFeatures.Any(x => x.featureID == temp))
        {
            return true;
        }
        return false;
    }

    public bool containAvailableFeature(string temp)
    {
        if (AvailableFeatures.Any(x => DataStore.Instance.getFeaturebyID(x).Name == temp))
        {
            return true;
        }
        return false;
    }

    public bool containResearch(string temp)
    {
        // Compares Research names, not object identity.
        if (CompanyResearch.Any(x => x.Name == temp))
        {
            return true;
        }
        return false;
    }

    public bool containAvailableResearch(string temp)
    {
        if (AvailableResearch.Any(x => x.Name == temp))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// return score of the feature
    /// </summary>
    /// <param name="temp"></param>
    /// <returns></returns>
    public float getFeatureScore(Feature temp)
    {
        // Overall score of the first matching entry; a feature that is not owned scores 0.
        foreach (FeatureResult fs in CompanyFeatures)
        {
            if (fs.featureID == temp.FeatureID)
                return fs.score;
        }
        return 0;
    }
    /// <summary>
    /// return the feature object with name "temp"
    /// </summary>
    /// <param name="temp"></param>
    /// <returns></returns>
    public Feature getFeature(string temp)
    {
        for (int i = 0; i < CompanyFeatures.Count; i++)
        {
            Feature featurethis = DataStore.Instance.getFeaturebyID(CompanyFeatures[i].featureID);
            if (featurethis.Name == temp)
            {
                return featurethis;
            }
        }
        // Returns a new default Feature, not null, when no owned feature has that name.
        return new Feature();
    }

    public FeatureResult getresult(int id) {
        foreach (FeatureResult fs in CompanyFeatures)
        {
            if (fs.featureID == id)
                return fs;
        }
        // The fallback is a fresh FeatureResult that is not in CompanyFeatures, so edits to it are
        // not kept.
        return new FeatureResult();
    }

    public void UpdateFeature(FeatureResult res)
    {
        foreach (FeatureResult fs in CompanyFeatures)
        {
            // Copies the fields into the existing entry in place; if no entry has the ID, nothing
            // is added.
            if (fs.featureID == res.featureID)
            {
                fs.copy(res.employeeindex, res.answer, res.scoret, res.scoreu, res.scorea, res.score);
                break;
            }

        }
    }

    public Furniture getfurniturewithtype(furnituretype a) {
        Furniture temp = new Furniture();
        foreach (furnituredatehelper temp2 in FurnitureList) {
            // Returns the catalog object for the first owned item of this type, or a new Furniture
            // when none matches.
            if (DataStore.Instance.FurnitureList[temp2.furnitureindex].FunitureType == a) {
                return DataStore.Instance.FurnitureList[temp2.furnitureindex];
            }
        }
        return temp;
    }

    public void addfurniture(Furniture a) {
        // Stores the index that IndexOf finds, so the argument must be an element of
        // DataStore.Instance.FurnitureList. Otherwise -1 is stored, and later lookups with that
        // index throw.
        FurnitureList.Add(new furnituredatehelper(DataStore.Instance.FurnitureList.IndexOf(a), GameManager.Instance.Date));
    }

    public void addcontractdone(contractresult con) {
        // Stores a copy of the contract, then recomputes the rating from the whole list.
        Companycontract.Add(new contractresult(con));
        updaterating();
    }

    private void updaterating() {
        // Average of Contractrating weighted by difficulty times customer rating. Example: (rating
        // 4, difficulty 2, customer 1) and (rating 2, difficulty 1, customer 2) give (8 + 4) / (2
        // + 2) = 3.
        _companyrating = Companycontract.Sum(x => x.Contractrating * x.ContractDifficulty * x.CustomerRating ) / Companycontract.Sum(x => x.ContractDifficulty * x.CustomerRating );
    }
    public float getdummyrating(contractresult cn) {
        // Same weighted average with cn included as if it were finished, but without storing it,
        // so the resulting rating can be previewed.
        return (Companycontract.Sum(x => x.Contractrating * x.ContractDifficulty * x.CustomerRating) + (cn.ContractDifficulty * cn.Contractrating * cn.CustomerRating))/ (Companycontract.Sum(x=>x.ContractDifficulty * x.CustomerRating)+ (cn.ContractDifficulty * cn.CustomerRating));
    }

    /// <summary>
    /// remove furniture without refund!
    /// </summary>
    /// <param name="a"></param>
    public void removefurniture(Furniture a) {
        int indexrem = -1;
        // Matches by FurnitureName and removes only the first matching entry; no match leaves the
        // list unchanged.
        for (int i = 0; i < FurnitureList.Count; i++) {
            if (DataStore.Instance.FurnitureList[FurnitureList[i].furnitureindex].FurnitureName == a.FurnitureName) {
                indexrem = i;
                break;
            }
        }

        if (indexrem != -1) {
            FurnitureList.RemoveAt(indexrem);
        }
    }
    #endregion
}

/// <summary>
/// Owned furniture entry: an index into DataStore.Instance.FurnitureList plus the game date it was
/// added.
/// </summary>
[System.Serializable]
public class furnituredatehelper {
    public int furnitureindex;
    public DateTime datejoined;

    public furnituredatehelper(int furnitureindex, DateTime datejoined) {
        this.furnitureindex = furnitureindex;
        this.datejoined = datejoined;
    }
}
/// <summary>
/// One region's share for each demographic a to d, each starting at 0; Company builds five of
/// these.
/// </summary>
[System.Serializable]
public class regionmarketshare
{
    public demographypercentage[] marketshare;
    public regionmarketshare(int index = 0) {
        marketshare = new demographypercentage[]{
            new demographypercentage(demographic.a, 0),
            new demographypercentage(demographic.b, 0),
            new demographypercentage(demographic.c, 0),
            new demographypercentage(demographic.d, 0)
        };
    }
}

/// <summary>
/// Pairs an investor index with that investor's share.
/// </summary>
[System.Serializable]
public class investorshare
{
    public int investorindex;
    public float share;
    public investorshare(int index = 0, float s = 0)
    {
        investorindex = index;
        share = s;
    }
}
