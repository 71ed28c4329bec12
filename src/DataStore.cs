/*
 * Holds the game's static data in one scene-wide MonoBehaviour and serves it through lookup
 * methods. Awake registers the first instance as DataStore.Instance and turns the tweetdata array
 * into TweetList. It also sorts the contract templates into five buckets by difficulty, which
 * getcontract draws from. Most lookups return the first match and fall back to a fresh object,
 * FeatureList[0], emptysprite or -1 when nothing matches. The Contract random constructor reads
 * DataStore.Instance.charadata, so it only works once Awake has set the instance. Review helpers
 * turn feature scores or a contractresult into a reviewdata with one randomly chosen line.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Linq;

/// <summary>
/// Keeps its own List holding the same Contract objects as the list it was built from. Later
/// changes to either list don't affect the other, but edits to a Contract show through both.
/// </summary>
public class contractsorthelper{
	public List<Contract> con;

	public contractsorthelper(List<Contract> huba){
		con = new List<Contract>();
		foreach(Contract d in huba){
			con.Add(d);
		}
	}
}


[System.Serializable]
public class Contract
{

    private int imgindex;

    [TextArea]
    public string nm;

    /// <summary>
    /// Awake files a template into a difficulty bucket only when dif equals a whole number from 1
    /// to 5. Any other value is never returned by getcontract.
    /// </summary>
    [Range(1, 10)]
    public float dif;

    [TextArea]
    public string desc;


    private int rat;

    private float minscore;

    private float reward;

    private int time;

    private int rec;



    /// <summary>
    /// The t, u and a weights are copied unchanged into every contract generated from this
    /// template.
    /// </summary>
    [Range(1, 8)]
    public float t = 1;


    [Range(1, 8)]
    public float u = 1;


    [Range(1, 8)]
    public float a = 1;



    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="copy"></param>
    public Contract(Contract copy)
    {
        // Copies every value, including rec through its field, so the copy matches the source
        // field for field.
        this.Imgindex = copy.Imgindex;
        this.ContractName = copy.ContractName;
        this.ContractDifficulty = copy.ContractDifficulty;
        this.ContractDescription = copy.ContractDescription;
        this.ContractRating = copy.ContractRating;
        this.Minscore = copy.Minscore;
        this.ContractReward = copy.ContractReward;
        this.ContractTime = copy.ContractTime;
        this.rec = copy.rec;
        this.T = copy.T;
        this.U = copy.U;
        this.A = copy.A;
    }

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="rating"></param>
    /// <param name="con"></param>
    public Contract(int rating, Contract con, int _rec)
    {
        // Random.Range with int arguments excludes the maximum, so the index runs from 2 to
        // charadata.Count - 1. This needs DataStore.Instance to be set already.
        this.Imgindex = UnityEngine.Random.Range(2, DataStore.Instance.charadata.Count);
        this.ContractName = con.ContractName;
        this.ContractDifficulty = con.ContractDifficulty;
        this.ContractDescription = con.ContractDescription;
        this.ContractRating = rating;
        // Minscore is a whole number from 4 to 8 and ContractTime is from 7 to 20, because both
        // upper bounds are exclusive.
        this.Minscore = UnityEngine.Random.Range(4, 9);
        this.ContractTime = UnityEngine.Random.Range(7, 21);
        // ContractDifficulty is a float, so everything after the first multiply is float maths
        // with no integer truncation. Difficulty 5, time 15, minscore 8 and rating 5 leave the
        // base unchanged. Base 42000 with difficulty 2, time 10, minscore 4 and rating 3 gives
        // 42000*4/25=6720, *10/15=4480, *4/8=2240, *3/5=1344.
        this.ContractReward = UnityEngine.Random.Range(40000, 45000) * ContractDifficulty * ContractDifficulty / 25 * ContractTime / 15 * minscore / 8 * rating / 5;
        this.ContractReward = Mathf.Round(this.ContractReward);
        this.rec = _rec;
        this.T = con.T;
        this.U = con.U;
        this.A = con.A;
    }

    public int Imgindex
    {
        get
        {
            return imgindex;
        }

        set
        {
            imgindex = value;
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

    public float ContractDifficulty
    {
        get
        {
            return dif;
        }

        set
        {
            dif = value;
        }
    }

    public string ContractDescription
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

    public int ContractRating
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

    public float Minscore
    {
        get
        {
            return minscore;
        }

        set
        {
            minscore = value;
        }
    }

    public float ContractReward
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

    public int ContractTime
    {
        get
        {
            return time;
        }

        set
        {
            time = value;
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

    public int Recommended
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
}

/// <summary>
/// Snapshot of one finished contract's scores, built from a ContractProggress. getcontractreview
/// compares Min with ContractScore to grade it.
/// </summary>
[System.Serializable]
public class contractresult
{

    string nm;
    float score;
    float scoret;
    float scoreu;
    float scorea;
    float customerrating;
    float contractrating;
    float dif;
    int imgindex;

    float min;

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="cp"></param>
    /// <param name="score"></param>
    /// <param name="t"></param>
    /// <param name="u"></param>
    /// <param name="a"></param>
    /// <param name="crating"></param>
    public contractresult(ContractProggress cp, float score, float t, float u, float a, float crating)
    {
        // CustomerRating is taken from cp.Rat, while the crating argument is stored as
        // Contractrating.
        this.Contractname = cp.ContractName;
        this.ContractScore = score;
        this.CustomerRating = cp.Rat;
        this.ContractDifficulty = cp.Diff;
        this.Imgindex = cp.ImgIndex;
        this.contractrating = crating;
        // Min is the threshold that getcontractreview compares ContractScore against.
        this.min = cp.Min;

        this.scoret = t;
        this.Scoreu = u;
        this.Scorea = a;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="cp"></param>
    public contractresult(contractresult cp)
    {
        // Copies all ten values, so the copy can be changed without touching the source.
        this.Contractname = cp.Contractname;
        this.ContractScore = cp.ContractScore;
        this.CustomerRating = cp.CustomerRating;
        this.ContractDifficulty = cp.ContractDifficulty;
        this.Imgindex = cp.Imgindex;

        this.contractrating = cp.contractrating;

        this.scoret = cp.scoret;
        this.Scoreu = cp.Scoreu;
        this.Scorea = cp.Scorea;

        this.min = cp.min;
    }

    public string Contractname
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

    public float ContractScore
    {
        get
        {
            return score;
        }

        set
        {
            score = value;
        }
    }

    public float CustomerRating
    {
        get
        {
            return customerrating;
        }

        set
        {
            customerrating = value;
        }
    }

    public float ContractDifficulty
    {
        get
        {
            return dif;
        }

        set
        {
            dif = value;
        }
    }

    public float Scoret
    {
        get
        {
            return scoret;
        }

        set
        {
            scoret = value;
        }
    }

    public float Scoreu
    {
        get
        {
            return scoreu;
        }

        set
        {
            scoreu = value;
        }
    }

    public float Scorea
    {
        get
        {
            return scorea;
        }

        set
        {
            scorea = value;
        }
    }

    public float Contractrating
    {
        get
        {
            return contractrating;
        }

        set
        {
            contractrating = value;
        }
    }

    public int Imgindex
    {
        get
        {
            return imgindex;
        }

        set
        {
            imgindex = value;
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
}

/// <summary>
/// One category and its tweet lines, editable as an array element. Awake copies each one into the
/// TweetList dictionary.
/// </summary>
[System.Serializable]public class tweeteditorhelper
{
	public twitkategoty category;
	public string[] kontent;
}

[System.Serializable]public class reviewdata
{
	public Sprite ava;
	public string avaname;
	public string review;
	public reviewdata(FeatureReview rev)
	{
		// A null source gives a review with a null sprite and empty strings instead of throwing.
		if(rev == null)
		{
			ava = null;
			avaname = string.Empty;
			review = string.Empty;
		}else{
		ava = rev.ava;
		avaname = rev.avaname;
		// Random.Range(0, Length) picks an index from 0 to Length - 1, so one line is chosen at
		// random. An empty array gives an empty review.
		if(rev.review.Length >0){
		review = rev.review[Random.Range(0,rev.review.Length)];
		}else{
			review = string.Empty;}
		}
	}
}

public class DataStore : MonoBehaviour
{
	public FeatureReview featurereviewneutral;
	public FeatureReview featurereviewgoodtech;
	public FeatureReview featurereviewbadtech;
	public FeatureReview featurereviewgoodusab;
	public FeatureReview featurereviewbadusab;
	public FeatureReview featurereviewgoodaes;
	public FeatureReview featurereviewbadaes;

	public FeatureReview contractreviewgood;
	public FeatureReview contractreviewmeh;
	public FeatureReview contractreviewbad;

	public string[] bestcompanylist;

	public List<Furniture> FurnitureList = new List<Furniture>();

	public List<Story> StoryList = new List<Story>();
	public List<Research> ResearchList = new List<Research>();
	public List<Feature> FeatureList = new List<Feature>();
	public List<Marketing> MarketingList = new List<Marketing>();
	public List<Vacation> VacationList = new List<Vacation>();
	public List<Training> TrainingList = new List<Training>();
	public List<HireAds> HireMethod = new List<HireAds>();
	public List<FeatureTool> FeatureTool = new List<FeatureTool>();
	public List<Contract> contractdata = new List<Contract>();
	public List<CharacterData> charadata = new List<CharacterData>();
	public List<NPCData> npcdata = new List<NPCData>();
	public List<Competitor> competitordata = new List<Competitor>();
	public List<Investor> investordata = new List<Investor>();
	public List<OfficeData> office = new List<OfficeData>();
	public List<NodeCanvas.StateMachines.FSM> fsmlist = new List<NodeCanvas.StateMachines.FSM>();
	public Dictionary<twitkategoty,string[]> TweetList = new Dictionary<twitkategoty, string[]>();
	/// <summary>
	/// Bucket i holds the templates whose dif equals i + 1; Awake fills it and getcontract reads
	/// it.
	/// </summary>
	List<contractsorthelper> Con = new List<contractsorthelper>();

	public tweeteditorhelper[] tweetdata;

	private static DataStore _dataStore;
	/// <summary>
	/// Stays null until the first DataStore's Awake runs.
	/// </summary>
	public static DataStore Instance {
		get
		{
			return _dataStore;
		}
	}

	public void init()
	{
	}

	public Sprite emptysprite;

	/// <summary>
	/// Static, so it counts every DataStore that wakes in the process. Only the first one gets past
	/// the check and becomes Instance.
	/// </summary>
	static int m_referenceCount = 0;
	void Awake()
	{
		m_referenceCount++;
		if (m_referenceCount > 1)
		{
			// Every later copy destroys its own GameObject right away and returns, so it never
			// touches the shared data.
			DestroyImmediate(gameObject);
			return;
		}
		_dataStore = this;
		// Dictionary.Add throws on a duplicate key, so each category may appear only once in
		// tweetdata.
		foreach(tweeteditorhelper c in tweetdata)
		{
			TweetList.Add(c.category,c.kontent);
		}
		// Builds exactly five buckets for difficulties 1 to 5. x.dif is a float, so a template
		// with dif 2.5 lands in no bucket.
		for(int d = 1; d < 6;d++){
		Con.Add(new contractsorthelper((from x in contractdata
			where x.dif == d
				select x).ToList()));
		}
	}


	/// <summary>
	/// Gets the contract by difficulty
	/// </summary>
	/// <param name="diff">Difficulty of the contract</param>
	/// <returns></returns>
	public Contract getcontract(int diff)
	{
		// diff 3 reads Con[2]. A diff outside 1 to 5 is out of range, and an empty bucket has no
		// element to return.
		return Con[diff-1].con[Random.Range(0,Con[diff-1].con.Count)];
	}

	void Start()
	{
	}

	/// <summary>
	/// Gets the NPC
	/// </summary>
	/// <returns>The NPC</returns>
	/// <param name="name">Name of the npc</param>
	public NPCData getnpc(string name)
	{
		// Returns the first NPC with that exact name, or a newly built NPCData when none matches.
		NPCData dat = new NPCData();
		if (npcdata.Any(x => x.NPCName == name)) {
			return (from x in npcdata
					where x.NPCName == name
					select x).ToList () [0];
		} else {
			return dat;
		}
	}

	public Sprite getrandomchara()
	{
		System.Array values = System.Enum.GetValues(typeof(Gender));
		System.Random random = new System.Random();
		// random.Next(n) returns 0 to n - 1, with n set to the number of Gender values minus one.
		// The chosen value is passed to the gender overload.
		return getrandomchara ((Gender) values.GetValue(random.Next(values.Length-1)));
	}


	public void savefeature(string path)
	{
		// FileMode.Create replaces any existing file at the path with the XML of the whole
		// FeatureList.
		XmlSerializer serializer = new XmlSerializer(typeof(List<Feature>));
		using(FileStream stream = new FileStream(path, FileMode.Create))
		{
			serializer.Serialize(stream, this.FeatureList);
		}
	}

	public List<Feature> loadfeature(string path)
	{
		// FileMode.Open throws when the file doesn't exist. The as cast yields null if the XML
		// doesn't hold a List<Feature>.
		XmlSerializer serializer = new XmlSerializer(typeof(List<Feature>));
		List<Feature> dat;
		using (FileStream stream = new FileStream(path, FileMode.Open))
		{
			dat = serializer.Deserialize(stream) as List<Feature>;
		}
		return dat;
	}

	/// <summary>
	/// Scratch start index used only by getrandomchara(Gender).
	/// </summary>
	int temp;

	public Sprite getrandomchara(Gender gender)
	{
		List<CharacterData> charadata0 = (from x in charadata
			where
				x.gender == gender
			select x).ToList ();
		// For male the first two matching entries are skipped. With five male entries the pick
		// comes from indexes 2 to 4; other genders draw from index 0.
		if(gender == Gender.male)
		{
			temp = 2;
		}else{
			temp = 0;
		}
			return charadata0 [Random.Range (temp, charadata0.Count)].spriteimage;
		
	}
	/// <summary>
	/// Gets the feature by using its name
	/// </summary>
	/// <returns>The feature</returns>
	/// <param name="Name">Name of the feature</param>
	public Feature getFeature(string Name)
	{
		// Falls back to the first feature when no name matches, so an empty FeatureList throws
		// here.
		Feature fdat = FeatureList[0];
		foreach(Feature fd in FeatureList.Where(x=>x.Name.Equals(Name)))
		{
			fdat = fd;
			break;
		}

		return fdat;
	}

	/// <summary>
	/// Gets the feature by using its ID
	/// </summary>
	/// <returns>The featurrebyID.</returns>
	/// <param name="ID">ID of the feature</param>
	public Feature getFeaturebyID(int ID)
	{
		// Same fallback as getFeature. An unknown ID yields FeatureList[0], which the advancement
		// walk below then treats as a real node.
		Feature fdat = FeatureList[0];
		foreach(Feature fd in FeatureList.Where(x=>x.FeatureID == ID))
		{
			fdat = fd;
			break;
		}

		return fdat;
	}


	public int getmaxadvancement()
	{
		// Max over every feature; Enumerable.Max throws on an empty list.
		return FeatureList.Max (x => x.FeatureAdvancement);
	}

	/// <summary>
	/// A score of 6 or less counts as bad and 9 or more as good, so 7 to 8.99 adds nothing. Each
	/// category is added only if its review set has lines.
	/// </summary>
	public reviewdata getfeaturereview(float scoret, float scorea, float scoreu)
	{
		goodfeaturereviewresult = new List<reviewdata> ();
		badfeaturereviewresult = new List<reviewdata> ();

		if(scoret <= 6 && featurereviewbadtech.review.Length > 0){
			badfeaturereviewresult.Add(new reviewdata(featurereviewbadtech));
		}

		if(scoret >= 9 && featurereviewgoodtech.review.Length > 0){
			goodfeaturereviewresult.Add (new reviewdata(featurereviewgoodtech));
		}

		if(scoreu <= 6 && featurereviewbadusab.review.Length > 0){
			badfeaturereviewresult.Add(new reviewdata(featurereviewbadusab));
		}

		if(scoreu >= 9 && featurereviewgoodusab.review.Length > 0){
			goodfeaturereviewresult.Add (new reviewdata(featurereviewgoodusab));
		}

		if(scorea <= 6 && featurereviewbadaes.review.Length > 0){
			badfeaturereviewresult.Add(new reviewdata(featurereviewbadaes));
		}

		if(scorea >= 9 && featurereviewgoodaes.review.Length > 0){
			goodfeaturereviewresult.Add (new reviewdata(featurereviewgoodaes));
		}

		// Bad reviews take priority. scoret 5 with scoreu 10 always returns the bad tech review.
		// Null is returned only when no list has entries and the neutral set is empty.
		if(badfeaturereviewresult.Count > 0){
			return badfeaturereviewresult [Random.Range (0, badfeaturereviewresult.Count)];
		}else if(goodfeaturereviewresult.Count > 0){
			return goodfeaturereviewresult [Random.Range (0, goodfeaturereviewresult.Count)];
		}else if(featurereviewneutral.review.Length > 0){
			return new reviewdata(featurereviewneutral);
		}
		return null;
	}
	/// <summary>
	/// With Min 6, a score of 7 is good and a score of 4 is meh (3 &lt; 4). A score of 3 is bad,
	/// and a score of exactly 6 is meh.
	/// </summary>
	public reviewdata getcontractreview(contractresult cp)
	{
		if(cp.Min < cp.ContractScore)
		{
			return new reviewdata(contractreviewgood);
		}else if(cp.Min / 2 < cp.ContractScore)
		{
			return new reviewdata(contractreviewmeh);
		}else{
			return new reviewdata(contractreviewbad);
		}
	}


	/// <summary>
	/// Finds the highest FeatureAdvancement among this feature and every feature reachable through
	/// nextFeature links.
	/// </summary>
	public int getmaxadvancement(int featureid)
	{
		int max = 0;

		Feature feat = getFeaturebyID (featureid);

		max = Mathf.Max (max, feat.FeatureAdvancement);

		List<int> featurelist = new List<int> ()
;
		foreach(int pt in feat.nextFeature)
		{	
			featurelist.Add (pt);
		}
		return getmaxadvancement (featurelist, max);
	}

	/// <summary>
	/// Works as a queue held in the list. It reads the head, appends its successors, drops the head
	/// and recurses. No visited set is kept, so a feature reachable along two paths is read twice,
	/// and recursion depth grows with every visit.
	/// </summary>
	int getmaxadvancement(List<int> featurelist,int max)
	{
		if (featurelist.Count > 0) {
			Feature feat = getFeaturebyID (featurelist [0]);
			max = Mathf.Max (max, feat.FeatureAdvancement);

			foreach (int fd in feat.nextFeature) {
				featurelist.Add (fd);
			}

			featurelist.RemoveAt (0);

			return getmaxadvancement (featurelist, max);
		} else {
			return max;
		}
	}

	/// <summary>
	/// Gets the index of the feature to be placed in the featurelist variable.
	/// </summary>
	/// <returns>The featureindex</returns>
	/// <param name="ID">Feature's ID.</param>
	public int getFeatureIndexbyID(int ID)
	{
		// Linear scan returning the first position whose FeatureID matches, or -1 when absent.
		for(int a =0;a< FeatureList.Count;a++)
		{
			if(FeatureList[a].FeatureID == ID)
			{
				return a;
			}
		}
		return -1;
	}
	/// <summary>
	/// Gets the research by its name.
	/// </summary>
	/// <returns>The research</returns>
	/// <param name="Name">Name of the research</param>
	public Research getResearch(string Name)
	{
		// A name with no match yields a freshly constructed Research.
		Research rdat = new Research();
		foreach(Research cd in ResearchList.Where(x=>x.Name.Equals(Name)))
		{
			rdat = cd;
			break;
		}

		return rdat;
	}

	public Furniture getFurniture(int level, furnituretype type)
	{
		Furniture db = new Furniture();
		// Returns the first furniture with both the requested type and level, otherwise a default
		// Furniture.
		foreach(Furniture cp in FurnitureList.Where(x=>x.FunitureType == type && x._level == level))
		{
			return cp;
		}
		return db;
	}


	/// <summary>
	/// Gets the training by its name
	/// </summary>
	/// <returns>The training</returns>
	/// <param name="name">Name.</param>
	public Training getTraining(string name)
	{
		// getTraining, getVacation and gethire all return the first exact name match or a
		// default-constructed object.
		List<Training> trainits = (from x in TrainingList
			where
				x.name == name
			select x).ToList ();
		if (trainits.Count > 0) {
			return trainits [0];
		} else {
			return new Training ();
		}
	}
	/// <summary>
	/// Gets the vacation by its name
	/// </summary>
	/// <returns>The vacation.</returns>
	/// <param name="name">Name.</param>
	public Vacation getVacation(string name)
	{
		List<Vacation> vacations = (from x in VacationList
			where
			x.name == name
			select x).ToList ();
		if (vacations.Count > 0) {
			return vacations [0];
		} else {
			return new Vacation ();
		}
	}
	/// <summary>
	/// Gets the recruitment method by its name
	/// </summary>
	/// <returns>The hire.</returns>
	/// <param name="name">Name.</param>
	public HireAds gethire(string name)
	{
		List<HireAds> hires = (from x in HireMethod
			where
				x.Name == name
			select x).ToList ();
		if (hires.Count > 0) {
			return hires [0];
		} else {
			return new HireAds ();
		}
	}

	/// <summary>
	/// Gets the CHARACTER image using sprite name
	/// </summary>
	/// <returns>The charaimage.</returns>
	/// <param name="charaname">Sprite name.</param>
	public Sprite getcharaimage(string charaname)
	{
		// An unknown sprite name gives emptysprite; otherwise the image of the first matching
		// entry is returned.
		if (!charadata.Exists (x => x.spritename == charaname)) {
			return emptysprite;
		} else {
			List<CharacterData> chara = (from x in charadata
				where
					x.spritename == charaname
				select x).ToList ();
			return chara [0].spriteimage;
		}
	}

	/// <summary>
	/// Gets the CHARACTER avatar
	/// </summary>
	/// <returns>The charaavatar.</returns>
	/// <param name="charaname">Charaname.</param>
	public Sprite getcharaavatar(string charaname)
	{
		// Same lookup as getcharaimage but returns the avatar sprite.
		if (!charadata.Exists (x => x.spritename == charaname)) {
			return emptysprite;
		} else {
			List<CharacterData> chara = (from x in charadata
				where
					x.spritename == charaname
				select x).ToList ();
			return chara [0].spriteavatar;
		}
	}

	void Update()
	{
	}


	/// <summary>
	/// Each getfeaturereview call replaces both lists, so they hold only the latest call's
	/// candidates.
	/// </summary>
	public List<reviewdata> goodfeaturereviewresult;
	public List<reviewdata> badfeaturereviewresult;
}
