/*
 * Shows a pop-up result screen for finished jobs: hires, contracts, features, training, vacations,
 * marketing, tool training and research, with one child panel per kind. Enabling the object pauses
 * the game, and on first use init looks up every label, bar and panel by a fixed child path;
 * disabling it resumes the game. The training, vacation, marketing, tool-training and research
 * overloads of setDetail apply the job's effect, save, and drop the job from its GameManager
 * in-progress list right away. Feature and contract results are only stored by setDetail;
 * applyresult, featureCancel or contractdone later settle them, pop the head of their
 * GameProggress queue and call checkqueue. The changenumber coroutine animates stat labels before
 * they settle on their new values.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One component serves every result kind; disableall hides its seven panels, and no code in this
/// class shows a panel again.
/// </summary>
public class UIResult : MonoBehaviour
{
    Transform featurepanel;
    Transform researchpanel;
    Transform trainingpanel;
    Transform vacationpanel;
    Transform hirepanel;
    Transform featuretool;
    Transform contractpanel;
    Transform featureabandon;
    /// <summary>
    /// Candidate random events gathered by applyresult; it is rebuilt on each call, so it only
    /// holds candidates from the latest feature result.
    /// </summary>
    public List<eventtemp> eventpool = new List<eventtemp>();

    Transform contractName;
    Transform contractScore;
    Transform contracttech;
    Transform contractusability;
    Transform contractaesthetic;
    Transform contracttechbar;
    Transform contractusabilitybar;
    Transform contractaestheticbar;
    Transform contractdesc;
    Transform contractpaymentdetail;
    Transform contractbonus;
    Transform contractpinalty;
    Transform contracttotal;
    Transform contractscoredetail;
    Transform contractrating;
    Transform contractpayment;
    Transform ratingincrement;
    Transform contractdialogue;
    /// <summary>
    /// Feature whose result is on screen; setDetail(FeatureProggress) sets it, and applyresult or
    /// featureCancel read it, so one of those must follow that setDetail.
    /// </summary>
    FeatureProggress result;
    /// <summary>
    /// Score computed once in setDetail(FeatureProggress) and later passed to featureDone by
    /// applyresult.
    /// </summary>
    FeatureResult featureresult;
    /// <summary>
    /// Final colors for animated numbers: neutral or neutral2 when unchanged (which one depends on
    /// where the label sits), decrease or increase by the direction of the change.
    /// </summary>
    public Color neutral;
    public Color neutral2;
    public Color decrease;
    public Color increase;

    Transform researchName;
    Transform researchdesc;
    Transform unlockfeature;
    Transform unlockresearch;
    Transform unlocktool;

    Transform trainingName;
    Transform trainingDesc;
    Transform trainingcharaimage;
    Transform trainingcharaname;
    Transform trainingtech;
    Transform trainingusability;
    Transform trainingaesthetic;
    Transform trainingmarketing;
    Transform prevtrainingtech;
    Transform prevtrainingusability;
    Transform prevtrainingaesthetic;
    Transform prevtrainingmarketing;
    Transform trainingimage;

    Transform vacationName;
    Transform vacationDesc;
    Transform vacationcharaimage;
    Transform vacationcharaname;
    Transform vacationmotivation;
    Transform vacationmaxmotivation;
    Transform prevvacationmotivation;
    Transform prevvacationmaxmotivation;
    Transform vacationimage;

    /// <summary>
    /// Score of the shown contract from contractscore; contracttemp2 below holds the contract
    /// itself. setDetail(ContractProggress) sets both, and contractdone uses them.
    /// </summary>
    contractresult contracttemp;
    ContractProggress contracttemp2;
    float total;
    float penalty;
    float rate;

    public FeatureResult Featureresult
    {
        get
        {
            return featureresult;
        }

        set
        {
            featureresult = value;
        }
    }

    public Transform Featuretool
    {
        get
        {
            return featuretool;
        }

        set
        {
            featuretool = value;
        }
    }
    public Transform Featurepanel
    {
        get
        {
            return featurepanel;
        }
    }

    public Transform Researchpanel
    {
        get
        {
            return researchpanel;
        }

        set
        {
            researchpanel = value;
        }
    }

    public Transform Vacationpanel
    {
        get
        {
            return vacationpanel;
        }

        set
        {
            vacationpanel = value;
        }
    }

    public Transform Hirepanel
    {
        get
        {
            return hirepanel;
        }

        set
        {
            hirepanel = value;
        }
    }

    public Transform Trainingpanel
    {
        get
        {
            return trainingpanel;
        }

        set
        {
            trainingpanel = value;
        }
    }

    public Transform Contractpanel
    {
        get
        {
            return contractpanel;
        }

        set
        {
            contractpanel = value;
        }
    }

    #region UnityCallback
    void Start()
    {
    }

    void OnEnable()
    {
        // With timeScale at 0, changenumber has to wait with WaitForSecondsRealtime; scaled-time
        // waits would not advance while this screen is open.
        Time.timeScale = 0;
        GameManager.Instance.PauseGame();
        // contractName is only assigned inside init, so null here means init has not run yet.
        if (contractName == null)
            init();
    }

    void OnDisable()
    {
        GameManager.Instance.ResumeGame();
        // Restores the normal cursor with its hotspot at (21, 10) pixels.
        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto);

    }
    #endregion

    #region Initialization

    /// <summary>
    /// Resolves every panel, label, image and bar through fixed child-name paths under this object.
    /// FindChild returns null for a missing name, so renaming a child in the hierarchy makes the
    /// next FindChild in the chain, or a later GetComponent, throw. The panel fields are assigned
    /// through their property setters.
    /// </summary>
    public void init()
    {
        featurepanel = transform.FindChild("FeaturePanel2");
        Transform temp = featurepanel.FindChild("FeaturePanelLayout");
        featureabandon = temp.FindChild("Content").FindChild("Button").FindChild("CancelButton");
        Researchpanel = transform.FindChild("ResearchPanel");
        researchName = Researchpanel.FindChild("Content").FindChild("ResearchName").FindChild("Text");
        temp = Researchpanel.FindChild("Content").FindChild("Detail");
        researchdesc = temp.FindChild("Desc");
        unlockfeature = temp.FindChild("Unlockable").FindChild("Feature");
        unlockresearch = temp.FindChild("Unlockable").FindChild("Research");
        unlocktool = temp.FindChild("Unlockable").FindChild("Tools");
        Trainingpanel = transform.FindChild("TrainingPanel");
        temp = Trainingpanel.FindChild("TrainingPanelLayout").FindChild("Content");
        trainingName = temp.FindChild("Training").FindChild("TrainingName");
        trainingimage = temp.FindChild("Image");
        trainingDesc = temp.FindChild("Training").FindChild("TrainingDesc");
        temp = temp.FindChild("Result").FindChild("ResultDetail");
        trainingcharaimage = temp.FindChild("Ava").FindChild("Image");
        trainingcharaname = temp.FindChild("Ava").FindChild("Text");
        temp = temp.FindChild("StatDetail");
        trainingtech = temp.FindChild("Current").FindChild("Tech");
        trainingusability = temp.FindChild("Current").FindChild("Usability");
        trainingaesthetic = temp.FindChild("Current").FindChild("Aesthetic");
        trainingmarketing = temp.FindChild("Current").FindChild("Marketing");
        prevtrainingtech = temp.FindChild("Prev").FindChild("Tech");
        prevtrainingusability = temp.FindChild("Prev").FindChild("Usability");
        prevtrainingaesthetic = temp.FindChild("Prev").FindChild("Aesthetic");
        prevtrainingmarketing = temp.FindChild("Prev").FindChild("Marketing");
        Vacationpanel = transform.FindChild("VacationPanel");
        temp = Vacationpanel.FindChild("VacationPanelLayout").FindChild("Content");
        vacationName = temp.FindChild("Vacation").FindChild("VacationName");
        vacationimage = temp.FindChild("Image");
        vacationDesc = temp.FindChild("Vacation").FindChild("VacationDesc");
        temp = temp.FindChild("Result").FindChild("ResultDetail");
        vacationcharaimage = temp.FindChild("Ava").FindChild("Image");
        vacationcharaname = temp.FindChild("Ava").FindChild("Text");
        temp = temp.FindChild("StatDetail");
        vacationmotivation = temp.FindChild("Current").FindChild("Motivation");
        vacationmaxmotivation = temp.FindChild("Current").FindChild("MaxMotivation");
        prevvacationmotivation = temp.FindChild("Prev").FindChild("Motivation");
        prevvacationmaxmotivation = temp.FindChild("Prev").FindChild("MaxMotivation");
        Hirepanel = transform.FindChild("HirePanel");
        Featuretool = transform.FindChild("FeatureStepPanel");
        Contractpanel = transform.FindChild("ContractPanel2");
        temp = Contractpanel.FindChild("ContractPanelLayout");
        contractName = temp.FindChild("Content").FindChild("ContractDetail").FindChild("LeftPanel").FindChild("ContractProp").FindChild("ContractName");
        contractdesc = temp.FindChild("Content").FindChild("ContractDetail").FindChild("LeftPanel").FindChild("ContractProp").FindChild("ContractDesc");
        temp = temp.FindChild("Content").FindChild("ContractDetail").FindChild("RightPanel");
        contractScore = temp.FindChild("Result").FindChild("Score").FindChild("Value");
        contractrating = temp.FindChild("Result").FindChild("Rating").FindChild("Value");
        ratingincrement = temp.FindChild("Result").FindChild("Rating").FindChild("Prev");
        contractpaymentdetail = temp.FindChild("Result").FindChild("Payment").FindChild("Value");
        contractscoredetail = temp.FindChild("Result").FindChild("Score").FindChild("Prev");
        temp = temp.FindChild("Stats").FindChild("Detail").FindChild("PaymentDetail");
        contractpayment = temp.FindChild("Payment").FindChild("Ammount");
        contractpinalty = temp.FindChild("Penalty").FindChild("Ammount");
        contractbonus = temp.FindChild("Bonus").FindChild("Ammount");
        contracttotal = temp.FindChild("Total").FindChild("Ammount");
        // Starts again from the layout root because temp was narrowed to the payment detail above.
        temp = Contractpanel.FindChild("ContractPanelLayout").FindChild("Content").FindChild("ContractDetail").FindChild("LeftPanel").FindChild("ScoreDetailLayout");
        contracttech = temp.FindChild("Tech").FindChild("ValueText");
        contractusability = temp.FindChild("Usability").FindChild("ValueText");
        contractaesthetic = temp.FindChild("Aesthetic").FindChild("ValueText");
        contracttechbar = temp.FindChild("Tech").FindChild("Image").FindChild("Value");
        contractusabilitybar = temp.FindChild("Usability").FindChild("Image").FindChild("Value");
        contractaestheticbar = temp.FindChild("Aesthetic").FindChild("Image").FindChild("Value");
        contractdialogue = Contractpanel.FindChild("ContractPanelLayout").FindChild("Content").FindChild("ContractDetail").FindChild("RightPanel").FindChild("Review").FindChild("Content");
    }
    #endregion

    public void disableall()
    {
        // Uses featurepanel as the marker that init has run, as the setDetail overloads do.
        if (featurepanel == null)
            init();
        Featurepanel.gameObject.SetActive(false);
        Researchpanel.gameObject.SetActive(false);
        Trainingpanel.gameObject.SetActive(false);
        Vacationpanel.gameObject.SetActive(false);
        Hirepanel.gameObject.SetActive(false);
        Featuretool.gameObject.SetActive(false);
        Contractpanel.gameObject.SetActive(false);
    }

    public void setDetail(HireProggress hireProggress)
    {
        // Sends a HireDone notice with the hire's name, hands the generated employee to the hire
        // panel and refreshes its list, then drops the job. There is no init guard here, so
        // OnEnable must already have run init.
        GameManager.Instance.senddata("HireDone", hireProggress.HireID.Name);
        Hirepanel.GetComponent<UIEmployeeHireSelect>().EmployeeGenerate = hireProggress.EmployeeID;
        Hirepanel.GetComponent<UIEmployeeHireSelect>().UpdateList();
        GameManager.GameInstance.HireOnProggress.Remove(hireProggress);
    }
    public void setDetail(ContractProggress contractproggress)
    {
        // Only scores and fills the panel; payment and removal wait for contractdone.
        contracttemp = GameManager.Instance.contractscore(contractproggress);
        contracttemp2 = contractproggress;
        contractpanel.GetComponent<UIFeatureContractResult>().setdetail(contractproggress);
    }

    void setcontractreview()
    {
        // Hides the whole review block by deactivating the parent of the dialogue content.
        contractdialogue.parent.gameObject.SetActive(false);
    }

    public void contractdone()
    {
        // Assumes the shown contract is the head of contractresultqueue; the head is removed
        // before any payment.
        GameProggress.Instance.contractresultqueue.RemoveAt(0);
        GameManager.Instance.playsongs(soundtype.affirmative);
        // Meeting or beating Min pays the full Reward.
        if (contracttemp.ContractScore >= contracttemp2.Min)
        {
            GameManager.Instance.Addcash(contracttemp2.Reward);
        }
        else
        {
            // Below Min the pay scales with the square of score/Min: Reward 1000, Min 10 and score
            // 5 give 1000/10/10*5*5 = 250, and a score of 0 pays nothing.
            GameManager.Instance.Addcash(contracttemp2.Reward / contracttemp2.Min / contracttemp2.Min * contracttemp.ContractScore * contracttemp.ContractScore);
            // Motivation loss grows with the shortfall: about 5 just below Min, rising to 5 + 25 =
            // 30 at a score of 0.
            contracttemp2.reducemotivation(5 + ((contracttemp2.Min - contracttemp.ContractScore) / contracttemp2.Min) * 25);
        }
        // Once paid, the contract is finished, removed from the in-progress list and saved, and
        // then checkqueue moves on to the next result.
        contracttemp2.contractdone(contracttemp);
        GameManager.GameInstance.ContractOnProggress.Remove(contracttemp2);
        GameManager.Instance.UpdateProggress();
        GameManager.Instance.savegame();
        checkqueue();
    }

    /// <summary>
    /// Animates a label toward targetnumber over loop steps. Every step but the last shows a random
    /// value near the target; the last shows the target itself and colors it by comparison with
    /// prevnumber. The waits use real time, so the animation runs while timeScale is 0.
    /// </summary>
    IEnumerator changenumber(float delay, int loop, Text text, float targetnumber, float maxnumber, int offset, float prevnumber = 0)
    {
        while (loop > 0)
        {
            // The last four waits are doubled: loop 10 with delay 0.1 waits six times 0.1 s and
            // then four times 0.2 s, 1.4 s in all.
            if (loop < 5)
                yield return new WaitForSecondsRealtime(delay * 2);
            else
                yield return new WaitForSecondsRealtime(delay);

            loop--;
            if (loop == 0)
            {
                // Truncates to one decimal: 72.38 becomes Floor(723.8) / 10 = 72.3.
                text.text = System.Math.Floor((targetnumber * 10f)) / 10d + string.Empty;
                // Exact comparison; both callers pass int-cast target and previous values, so
                // fractional parts play no part in the color.
                if (prevnumber == targetnumber)
                {
                    if (featurepanel.gameObject.activeSelf)
                    {
                        // On the feature panel, labels whose great-grandparent is named Content or
                        // whose grandparent is named Result get neutral, and all others get
                        // neutral2. This reads featurepanel, so init must have run.
                        if (text.transform.parent.parent.parent.name == "Content" || text.transform.parent.parent.name == "Result")
                        {
                            text.color = neutral;
                        }
                        else
                        {
                            text.color = neutral2;
                        }
                    }
                    else
                    {
                        text.color = neutral2;
                    }
                }
                else if (prevnumber > targetnumber)
                {
                    text.color = decrease;
                }
                else
                {
                    text.color = increase;
                }
            }
            else
            {
                // Intermediate frames always use the unchanged color; only the last frame shows
                // increase or decrease.
                if (featurepanel.gameObject.activeSelf)
                {
                    if (text.transform.parent.parent.parent.name == "Content" || text.transform.parent.parent.name == "Result")
                    {
                        text.color = neutral;
                    }
                    else
                    {
                        text.color = neutral2;
                    }
                }
                else
                {
                    text.color = neutral2;

                }
                // In the final four frames the spread is halved. offset / 2 is integer division,
                // so offset 3 gives ±1 there and ±3 earlier. Values are clamped to 0..maxnumber
                // and rounded to one decimal.
                if (loop < 5)
                    text.text = System.Math.Round(Mathf.Clamp(Random.Range(targetnumber - (offset / 2), targetnumber + (offset / 2)), 0f, maxnumber), 1) + string.Empty;
                else
                    text.text = System.Math.Round(Mathf.Clamp(Random.Range(targetnumber - offset, targetnumber + offset), 0f, maxnumber), 1) + string.Empty;
            }
        }
    }

    public void setDetail(FeatureProggress feat)
    {
        if (featurepanel == null)
            init();
        var x = Random.Range(0, 100);
        result = feat;
        // The shared result panel component fills the display; this class keeps the feature for
        // the later button call.
        featurepanel.GetComponent<UIFeatureContractResult>().setdetail(feat);
        // The score is fixed here, before the player chooses to apply or abandon.
        Featureresult = GameManager.Instance.GetFeatureScore2(feat);
        // The abandon button is shown only when an Eventsave entry named revision has stat set.
        if (GameManager.GameInstance.Eventsave.Any(_ => _.name == UIName.revision && _.stat))
        {
            featureabandon.gameObject.SetActive(true);
        }
        else
        {
            featureabandon.gameObject.SetActive(false);
        }
    }

    //<<<<<<TRAINING>>>>>>

    public void setDetail(TrainingProggress train)
    {
        if (featurepanel == null)
            init();
        // Labels the panel with the training and the employee taking it.
        trainingName.GetComponent<Text>().text = train.TrainingID.name;
        trainingimage.GetComponent<Image>().sprite = train.TrainingID.spriteimage;
        trainingDesc.GetComponent<Text>().text = train.TrainingID.description;
        trainingcharaimage.GetComponent<Image>().sprite = train.EmployeeID.Avatar;
        trainingcharaname.GetComponent<Text>().text = train.EmployeeID.Employeename;
        // Previous stats are shown and captured as ints before applyeffect changes them; moving
        // applyeffect above this point would make before and after equal.
        prevtrainingtech.GetComponent<Text>().text = train.EmployeeID.Stats["tech"].Value + string.Empty;
        prevtrainingusability.GetComponent<Text>().text = train.EmployeeID.Stats["usability"].Value + string.Empty;
        prevtrainingaesthetic.GetComponent<Text>().text = train.EmployeeID.Stats["aesthetic"].Value + string.Empty;
        prevtrainingmarketing.GetComponent<Text>().text = train.EmployeeID.Stats["marketing"].Value + string.Empty;
        int tech = (int)train.EmployeeID.Stats["tech"].Value;
        int usability = (int)train.EmployeeID.Stats["usability"].Value;
        int aesthetic = (int)train.EmployeeID.Stats["aesthetic"].Value;
        int marketing = (int)train.EmployeeID.Stats["marketing"].Value;
        train.applyeffect();
        // Set directly to the new values, then overwritten frame by frame by the animations below.
        trainingtech.GetComponent<Text>().text = train.EmployeeID.Stats["tech"].Value + string.Empty;
        trainingusability.GetComponent<Text>().text = train.EmployeeID.Stats["usability"].Value + string.Empty;
        trainingaesthetic.GetComponent<Text>().text = train.EmployeeID.Stats["aesthetic"].Value + string.Empty;
        trainingmarketing.GetComponent<Text>().text = train.EmployeeID.Stats["marketing"].Value + string.Empty;
        // 10 steps with a ±3 spread, clamped to 100; the int-cast previous value decides the final
        // color.
        StartCoroutine(changenumber(0.1f, 10, trainingtech.GetComponent<Text>(), (int)train.EmployeeID.Stats["tech"].Value, 100, 3, tech));
        StartCoroutine(changenumber(0.1f, 10, trainingusability.GetComponent<Text>(), (int)train.EmployeeID.Stats["usability"].Value, 100, 3, usability));
        StartCoroutine(changenumber(0.1f, 10, trainingaesthetic.GetComponent<Text>(), (int)train.EmployeeID.Stats["aesthetic"].Value, 100, 3, aesthetic));
        StartCoroutine(changenumber(0.1f, 10, trainingmarketing.GetComponent<Text>(), (int)train.EmployeeID.Stats["marketing"].Value, 100, 3, marketing));
        // Saves, then drops the training from the in-progress list and refreshes the progress
        // display.
        GameManager.Instance.savegame();
        GameManager.GameInstance.TrainingOnProggress.Remove(train);
        GameManager.Instance.UpdateProggress();
    }

    //<<<<<<VACATION>>>>>>

    public void setDetail(VacationProggress vaca)
    {
        if (featurepanel == null)
            init();
        // The vacation stores the employee by name, so the Employee is looked up to read and show
        // its motivation.
        Employee employee = GameManager.Instance.getemployeebyname(vaca.EmployeeID);
        vacationName.GetComponent<Text>().text = vaca.VacationID.name;
        vacationimage.GetComponent<Image>().sprite = vaca.VacationID.sprite;
        vacationDesc.GetComponent<Text>().text = vaca.VacationID.description;
        vacationcharaimage.GetComponent<Image>().sprite = employee.Avatar;
        vacationcharaname.GetComponent<Text>().text = employee.Employeename;
        // Previous values are rounded to whole numbers for display and captured as ints before
        // applyeffect changes them.
        prevvacationmotivation.GetComponent<Text>().text = System.Math.Round(employee.Motivation.Value, 0) + string.Empty;
        prevvacationmaxmotivation.GetComponent<Text>().text = System.Math.Round(employee.Motivation.Max, 0) + string.Empty;
        int motivation = (int)employee.Motivation.Value;
        int maxmotivation = (int)employee.Motivation.Max;
        vaca.applyeffect();
        vacationmotivation.GetComponent<Text>().text = employee.Motivation.Value + string.Empty;
        vacationmaxmotivation.GetComponent<Text>().text = employee.Motivation.Max + string.Empty;
        // 20 steps with a ±20 spread, both clamped to the new maximum motivation, so the max
        // label's random values never rise above its final value.
        StartCoroutine(changenumber(0.1f, 20, vacationmotivation.GetComponent<Text>(), (int)employee.Motivation.Value, employee.Motivation.Max, 20, motivation));
        StartCoroutine(changenumber(0.1f, 20, vacationmaxmotivation.GetComponent<Text>(), (int)employee.Motivation.Max, employee.Motivation.Max, 20, maxmotivation));
        GameManager.Instance.savegame();
        GameManager.GameInstance.VacationOnProgress.Remove(vaca);
        GameManager.Instance.UpdateProggress();
    }

    public void setDetail(MarketingProggress mark)
    {
        if (featurepanel == null)
            init();
        // No panel is filled for marketing; the effect applies, the job is saved and removed, and
        // checkqueue moves straight on to the next queued result.
        mark.marketingDone();
        GameManager.Instance.savegame();
        GameManager.GameInstance.MarketingOnProggress.Remove(mark);
        GameManager.Instance.UpdateProggress();
        checkqueue();
    }

    public void setDetail(FeatureToolTrainingProggress tooltraining)
    {
        if (featurepanel == null)
            init();
        Debug.Log("Result");

        // Like marketing, tool training shows nothing here: it applies, saves, removes the job and
        // moves on.
        tooltraining.applyeffect();
        GameManager.Instance.savegame();
        GameManager.GameInstance.FeaturetoolTrainingOnProggress.Remove(tooltraining);
        GameManager.Instance.UpdateProggress();
        checkqueue();
    }
    public void setDetail(ResearchProggress research)
    {
        if (featurepanel == null)
            init();
        researchName.GetComponent<Text>().text = research.ResearchID.Name;
        researchdesc.GetComponent<Text>().text = research.ResearchID.Description;
        researchName.GetComponent<Text>().text = research.ResearchID.Name;
        // ResearchDone runs before the unlock scan, so needresearch is checked against the state
        // after this research.
        research.ResearchDone();
        List<string> unlockedf = new List<string>();
        List<string> unlockedr = new List<string>();
        List<string> unlockedt = new List<string>();
        Feature f;
        // Collects available features that list this research among their requirements and for
        // which needresearch now returns false.
        foreach (var i in GameManager.GameInstance.CompanyProperties.AvailableFeatures)
        {
            f = DataStore.Instance.getFeaturebyID(i);
            if (f.researchRequirement.Contains(research.ResearchID.name))
            {
                if (!GameManager.Instance.needresearch(f))
                    unlockedf.Add(f.Name);
            }
        }
        // The tool list always gets one entry, the research's unlockable as text, so the tool
        // section is always shown.
        unlockedt.Add(research.ResearchID.unlockable + string.Empty);
        // Row i under the first child shows entry i with a "- " prefix, and rows past the list are
        // hidden; entries beyond the row count are not shown. With 3 rows and 2 features, rows 0
        // and 1 show and row 2 is hidden.
        if (unlockedf.Count > 0)
        {
            unlockfeature.gameObject.SetActive(true);
            for (int i = 0; i < unlockfeature.GetChild(0).childCount; i++)
            {
                if (i < (unlockedf.Count))
                {
                    unlockfeature.GetChild(0).GetChild(i).gameObject.SetActive(true);
                    unlockfeature.GetChild(0).GetChild(i).GetComponent<Text>().text = "- " + unlockedf[i];
                }
                else
                    unlockfeature.GetChild(0).GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            unlockfeature.gameObject.SetActive(false);
        }

        if (unlockedr.Count > 0)
        {
            unlockresearch.gameObject.SetActive(true);
            for (int i = 0; i < unlockresearch.GetChild(0).childCount; i++)
            {
                if (i < (unlockedr.Count))
                {
                    unlockresearch.GetChild(i).GetChild(0).gameObject.SetActive(true);
                    unlockresearch.GetChild(i).GetChild(0).GetComponent<Text>().text = "- " + unlockedr[i];
                }
                else
                    unlockresearch.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            unlockresearch.gameObject.SetActive(false);
        }

        if (unlockedt.Count > 0)
        {
            unlocktool.gameObject.SetActive(true);
            for (int i = 0; i < unlocktool.GetChild(0).childCount; i++)
            {
                if (i < (unlockedt.Count))
                {
                    unlocktool.GetChild(0).GetChild(i).gameObject.SetActive(true);
                    unlocktool.GetChild(0).GetChild(i).GetComponent<Text>().text = "- " + unlockedt[i];
                }
                else
                    unlocktool.GetChild(0).GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            unlocktool.gameObject.SetActive(false);
        }
        // Research is saved and removed like training, with no checkqueue call.
        GameManager.Instance.savegame();
        GameManager.GameInstance.ResearchOnProgress.Remove(research);
        GameManager.Instance.UpdateProggress();
    }

    /// <summary>
    /// Fills one dialogue entry: the sprite goes on its Image child and the text on TextBG/Text,
    /// empty by default.
    /// </summary>
    void setdialoguenode(Transform bt, Sprite im, string te = "")
    {
        bt.FindChild("Image").GetComponent<Image>().sprite = im;
        bt.FindChild("TextBG").FindChild("Text").GetComponent<Text>().text = te;
    }

    public void applyresult()
    {
        // Assumes the shown feature is the head of featureresultqueue.
        GameProggress.Instance.featureresultqueue.RemoveAt(0);
        GameManager.Instance.playsongs(soundtype.affirmative);

        // Applies the score stored by setDetail(FeatureProggress), not a fresh one.
        result.featureDone(Featureresult);

        GameManager.GameInstance.FeatureOnProgress.Remove(result);
        GameManager.Instance.UpdateProggress();

        // Random events are only considered when messagecount is zero, and at most one is raised.
        eventpool = new List<eventtemp>();
        if (GameProggress.Instance.messagecount() == 0)
        {
            // Each roll passes when Random.Range(0, 100) is below the event's probability, so a
            // probability of 25 passes for 25 of the 100 values. Hacked is only a candidate for a
            // scoret below 7 at a company level above 0.
            if (Featureresult.scoret < 7 && Random.Range(0, 100) < GameManager.Instance.geteventprobability(eventname.hacked) && GameManager.GameInstance.CompanyProperties.companylevel > 0)
            {
                eventpool.Add(new eventtemp(eventname.hacked));
            }
            // Celebrate needs more than one employee; applicant needs the roster not to be full.
            if (Random.Range(0, 100) < GameManager.Instance.geteventprobability(eventname.celebrate) && GameManager.GameInstance.CompanyProperties.Employees.Count > 1)
            {
                eventpool.Add(new eventtemp(eventname.celebrate));
            }
            if (Random.Range(0, 100) < GameManager.Instance.geteventprobability(eventname.applicant) && !GameManager.Instance.employeefull())
            {
                eventpool.Add(new eventtemp(eventname.applicant));
            }
            // Each employee on the feature with motivation at or below 30, other than the CEO,
            // gets its own resign roll; the same employee can also qualify for vacation below.
            foreach (var employee in Featureresult.employeeindex.Where(x => GameManager.Instance.getemployeebyname(x).Motivation.Value <= 30 && GameManager.Instance.getemployeebyname(x).Title != EmployeeTitle.CEO && Random.Range(0, 100) < GameManager.Instance.geteventprobability(eventname.resign)))
            {
                eventpool.Add(new eventtemp(eventname.resign, employee));
            }
            foreach (var employee in Featureresult.employeeindex.Where(x => GameManager.Instance.getemployeebyname(x).Motivation.Value <= 60 && Random.Range(0, 100) < GameManager.Instance.geteventprobability(eventname.vacation)))
            {
                // Random.Range(0, 2) picks index 0 or 1 of VacationList; the event carries the
                // vacation name and that index as text.
                int random = Random.Range(0, 2);
                eventpool.Add(new eventtemp(eventname.vacation, employee, DataStore.Instance.VacationList[random].name, string.Empty + random));
            }
            if (eventpool.Count > 0)
            {
                // Picks one candidate uniformly, so the more candidates there are, the lower each
                // one's chance of being raised.
                int random = Random.Range(0, eventpool.Count);
                GameManager.Instance.addevent(eventpool[random]);
            }

        }
        // Moves to the next queued result before saving.
        checkqueue();
        GameManager.Instance.savegame();

    }

    /// <summary>
    /// Forwards to GameProggress.checkqueue; the contract, feature, marketing and tool-training
    /// paths call it once their job is settled.
    /// </summary>
    public void checkqueue()
    {
        GameProggress.Instance.checkqueue();
    }


    public void featureCancel()
    {
        // Mirrors applyresult without scoring: it pops the queue head, plays the locked sound and
        // calls featurecancel instead of featureDone.
        GameProggress.Instance.featureresultqueue.RemoveAt(0);
        GameManager.Instance.playsongs(soundtype.locked);
        GameManager.GameInstance.FeatureOnProgress.Remove(result);
        result.featurecancel();
        GameManager.Instance.UpdateProggress();
        // A cancelled feature goes back into AvailableFeatures so it can be chosen again, unless it
        // is released or still listed there.
        if (!GameManager.GameInstance.CompanyProperties.containFeature(result.FeatureID) && !GameManager.GameInstance.CompanyProperties.AvailableFeatures.Contains(result.FeatureID))
            GameManager.GameInstance.CompanyProperties.AvailableFeatures.Add(result.FeatureID);
        checkqueue();
        GameManager.Instance.savegame();
    }

    public void close()
    {
        // Deactivating runs OnDisable, which resumes the game and restores the cursor.
        this.gameObject.SetActive(false);
    }


    void Update()
    {
    }
}

/// <summary>
/// One random event with up to three text arguments, empty by default. applyresult puts the
/// employee name in var1, and for vacations the vacation name in var2 and its VacationList index in
/// var3.
/// </summary>
public class eventtemp
{
    public eventname ename;
    public string var1, var2, var3;
    public eventtemp(eventname Ename, string Var1 = "", string Var2 = "", string Var3 = "")
    {
        ename = Ename;
        var1 = Var1;
        var2 = Var2;
        var3 = Var3;
    }
}
