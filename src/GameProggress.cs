/*
 * Gathers finished in-game activities into one result queue per kind and shows them one at a time
 * in the HUD's result panel or message box. Each checkproggress call advances running research,
 * feature, contract and marketing work, queues every activity whose end has passed, ticks and
 * prunes market and user increments, and then starts a display session through showresult. Each
 * checkqueue call hides every panel and shows the head of the highest-ranked non-empty queue,
 * message boxes first. When all queues are empty it marks the session done and resumes the game.
 * The queues and the queuedone flag are the state shared by ticking, adding and displaying.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameProggress : MonoBehaviour
{

  #region VARIABLES
  /// <summary>
  /// Result queues, one per activity kind. The addresult overloads append entries and display reads
  /// index 0, so each list is shown first in, first out.
  /// </summary>
  public List<FeatureProggress> featureresultqueue = new List<FeatureProggress>();
  public List<ContractProggress> contractresultqueue = new List<ContractProggress>();
  public List<ResearchProggress> researchresultqueue = new List<ResearchProggress>();
  public List<TrainingProggress> trainingresultqueue = new List<TrainingProggress>();
  public List<VacationProggress> vacationresultqueue = new List<VacationProggress>();
  public List<MarketingProggress> marketingresultqueue = new List<MarketingProggress>();
  public List<HireProggress> hireresultqueue = new List<HireProggress>();
  public List<FeatureToolTrainingProggress> featuretoolresultqueue = new List<FeatureToolTrainingProggress>();
  /// <summary>
  /// Pending message boxes, kept sorted by priority descending. They are checked before any
  /// activity result.
  /// </summary>
  public List<messageboxnode> messageboxlist = new List<messageboxnode>();
  /// <summary>
  /// True while no display session runs. showresult starts checkqueue only when this is true, and
  /// clears it. Only the all-empty branch sets it back, so results added during a session wait for
  /// that session.
  /// </summary>
  bool queuedone = true;

  Coroutine queue;

  /// <summary>
  /// Set in Awake. It is null until this component has awoken, and if several instances exist the
  /// last one to wake wins.
  /// </summary>
  public static GameProggress Instance
  {
    get { return _gameproggress; }
  }

  /// <summary>
  /// Looks up UIResult on the HUD at every access, so it follows a replaced UiHUD but needs UiHUD
  /// to be set.
  /// </summary>
  private UIResult Result
  {
    get { return GameManager.Instance.UiHUD.Result.GetComponent<UIResult>(); }
  }

  private UIMessageBox Messagebox
  {
    get { return GameManager.Instance.UiHUD.Messagebox.GetComponent<UIMessageBox>(); }
  }

  private static GameProggress _gameproggress;
  #endregion
  #region MONO BEHAVIOR
  void Awake()
  {
    _gameproggress = this;
  }

  // Use this for initialization
  void Start()
  {


  }

  #endregion
  #region Proggress
  /// <summary>
  /// Advances every running activity by one step and queues each one that has finished. Research
  /// counts as finished when getResearchProggress() reaches 1. Vacation and training finish on
  /// their end date (&gt;=), and the other kinds only once the date is strictly past Activity.End
  /// (&gt;).
  /// </summary>
  public void checkproggress()
  {
    // Counts the results queued during this call. The display session starts only if it is above
    // zero.
    int queuecount = 0;

    foreach (VacationProggress prog in GameManager.GameInstance.VacationOnProgress.Where(x => GameManager.GameInstance.Date >= x.Activity.End))
    {
      addresult(prog);
      queuecount++;
    }

    foreach (TrainingProggress prog in GameManager.GameInstance.TrainingOnProggress.Where(x => GameManager.Instance.Date >= x.Activity.End))
    {
      addresult(prog);
      queuecount++;
    }

    // doResearch runs on every entry on each call, and completion is read right after that step.
    for (int i = 0; i < GameManager.GameInstance.ResearchOnProgress.Count; i++)
    {

      GameManager.GameInstance.ResearchOnProgress[i].doResearch();
      if (GameManager.GameInstance.ResearchOnProgress[i].getResearchProggress() >= 1)
      {
        addresult(GameManager.GameInstance.ResearchOnProgress[i]);
        queuecount++;
      }
    }

    // dofeature runs on every call, including the call that finds the feature past its end date.
    foreach (FeatureProggress prog in GameManager.GameInstance.FeatureOnProgress)
    {
      prog.dofeature();

      if (GameManager.Instance.Date > prog.Activity.End)
      {
        addresult(prog);
        queuecount++;
      }


    }

    foreach (ContractProggress prog in GameManager.GameInstance.ContractOnProggress)
    {
      prog.docontract();
      if (GameManager.Instance.Date > prog.Activity.End)
      {
        addresult(prog);
        queuecount++;
      }
    }


    foreach (HireProggress prog in GameManager.GameInstance.HireOnProggress.Where(x => GameManager.GameInstance.Date > x.Activity.End))
    {
      addresult(prog);
      queuecount++;
    }

    foreach (FeatureToolTrainingProggress prog in GameManager.GameInstance.FeaturetoolTrainingOnProggress.Where(x => GameManager.GameInstance.Date > x.Act.End))
    {
      Debug.Log("add result");
      addresult(prog);
      queuecount++;
    }


    foreach (MarketingProggress prog in GameManager.GameInstance.MarketingOnProggress)
    {
      prog.domarketing();
      if (GameManager.Instance.Date > prog.Activity.End)
      {
        addresult(prog);
        queuecount++;
      }


    }

    // Finished increments are collected first and removed after both loops, because removing from
    // a List while a foreach walks it throws InvalidOperationException.
    List<MarketIncrementProggress> markclearqueue = new List<MarketIncrementProggress>();
    foreach (MarketIncrementProggress prog in GameManager.GameInstance.MarketIncrement)
    {
      prog.incrementproggress();
      if (prog.isdone())
      {
        markclearqueue.Add(prog);
      }
    }
    List<UserIncrementProggress> userclearqueue = new List<UserIncrementProggress>();

    foreach (UserIncrementProggress prog in GameManager.GameInstance.Userproggress)
    {
      prog.incrementproggress();
      if (prog.isdone())
      {
        userclearqueue.Add(prog);
      }
    }

    foreach (MarketIncrementProggress item in markclearqueue)
    {
      GameManager.GameInstance.MarketIncrement.Remove(item);
    }


    foreach (UserIncrementProggress item in userclearqueue)
    {
      GameManager.GameInstance.Userproggress.Remove(item);
    }
    // Runs on every call, before any display session is started.
    GameManager.Instance.UpdateProggress();
    if (queuecount > 0)
      showresult();
  }
  #endregion
  #region ResultandQueue

  /// <summary>
  /// Number of items waiting to be shown: the message boxes plus all eight result queues.
  /// </summary>
  public int gettotalresult()
  {
    return messageboxlist.Count + featureresultqueue.Count + researchresultqueue.Count + trainingresultqueue.Count + vacationresultqueue.Count + hireresultqueue.Count + featuretoolresultqueue.Count + marketingresultqueue.Count + contractresultqueue.Count;
  }

  /// <summary>
  /// Shows the next item of a display session, using only the first non-empty source in this order:
  /// message boxes, features, contracts, research, marketing, training, feature-tool training,
  /// vacation, hire. While the HUD can't be found or GameManager.Instance.dialog is true, nothing
  /// happens and queuedone stays false.
  /// </summary>
  public void checkqueue()
  {
    // Rebinds the HUD through its "HUD" tag when the reference is null and a tagged object exists.
    if (GameManager.Instance.UiHUD == null && GameObject.FindGameObjectWithTag("HUD") != null)
    {
      GameManager.Instance.UiHUD = GameObject.FindGameObjectWithTag("HUD").GetComponent<UIHUD>();
    }


    if (GameManager.Instance.UiHUD != null && !GameManager.Instance.dialog)
    {
      // Hides the message box and every result panel, so only the item chosen below is visible.
      Disableall();
      if (messageboxlist.Count > 0)
      {

        // OrderByDescending is a stable sort, so messages of equal priority keep their insertion
        // order.
        messageboxlist = messageboxlist.OrderByDescending(x => x.priority).ToList();

        Result.gameObject.SetActive(false);
        // This branch leaves the message at the head of messageboxlist.
        setdetail(messageboxlist[0]);
        Messagebox.gameObject.SetActive(true);
      }
      else if (featureresultqueue.Count > 0)
      {
        // Proggress names the stage whose time has run out. If the feature owns tools for that
        // stage, the tool panel is shown and the entry is dequeued. Otherwise the feature moves
        // straight to the next stage: its End becomes today plus Basetime, the next stage is set,
        // the entry is dequeued and checkqueue runs again. Example: DesigningFeature with no
        // design tools, date day 10, Basetime 5 gives End day 15 and stage Implementation.
        // checkproggress queues it again once the date passes day 15.
        switch (featureresultqueue[0].Proggress)
        {
          case FeatureToolCategory.GatheringRequirement:
            if (featureresultqueue[0].getfeaturetoolcount(FeatureToolCategory.GatheringRequirement) > 0)
            {
              Debug.Log(featureresultqueue[0].Proggress);
              Result.gameObject.SetActive(true);
              Result.Featuretool.GetComponent<UIFeatureTool>().setdetail(featureresultqueue[0]);
              Result.Featuretool.gameObject.SetActive(true);
              featureresultqueue.RemoveAt(0);
            }
            else
            {
              featureresultqueue[0].Activity.End = GameManager.GameInstance.Date.AddDays(featureresultqueue[0].Basetime);
              featureresultqueue[0].Proggress = FeatureToolCategory.DesigningFeature;
              featureresultqueue.RemoveAt(0);
              // The recursive call hides all panels again and picks the new head. Each level
              // removes one entry, so the recursion ends.
              checkqueue();
            }

            break;
          case FeatureToolCategory.DesigningFeature:
            if (featureresultqueue[0].getfeaturetoolcount(FeatureToolCategory.DesigningFeature) > 0)
            {
              Result.gameObject.SetActive(true);
              Result.Featuretool.GetComponent<UIFeatureTool>().setdetail(featureresultqueue[0]);
              Result.Featuretool.gameObject.SetActive(true);
              featureresultqueue.RemoveAt(0);
            }
            else
            {
              featureresultqueue[0].Activity.End = GameManager.GameInstance.Date.AddDays(featureresultqueue[0].Basetime);
              featureresultqueue[0].Proggress = FeatureToolCategory.Implementation;
              featureresultqueue.RemoveAt(0);
              checkqueue();
            }

            break;
          case FeatureToolCategory.Implementation:

            if (featureresultqueue[0].getfeaturetoolcount(FeatureToolCategory.Implementation) > 0)
            {
              Debug.Log(featureresultqueue[0].Proggress);
              Result.gameObject.SetActive(true);
              Result.Featuretool.GetComponent<UIFeatureTool>().setdetail(featureresultqueue[0]);
              Result.Featuretool.gameObject.SetActive(true);
              featureresultqueue.RemoveAt(0);
            }
            else
            {
              featureresultqueue[0].Activity.End = GameManager.GameInstance.Date.AddDays(featureresultqueue[0].Basetime);
              featureresultqueue[0].Proggress = FeatureToolCategory.Testing;
              featureresultqueue.RemoveAt(0);
              checkqueue();
            }


            break;
          case FeatureToolCategory.Testing:
            if (featureresultqueue[0].getfeaturetoolcount(FeatureToolCategory.Testing) > 0)
            {
              Result.gameObject.SetActive(true);
              Result.Featuretool.GetComponent<UIFeatureTool>().setdetail(featureresultqueue[0]);
              Result.Featuretool.gameObject.SetActive(true);
              featureresultqueue.RemoveAt(0);
            }
            else
            {
              featureresultqueue[0].Activity.End = GameManager.GameInstance.Date.AddDays(featureresultqueue[0].Basetime);
              featureresultqueue[0].Proggress = FeatureToolCategory.Release;
              featureresultqueue.RemoveAt(0);
              checkqueue();
            }

            break;
          // Release shows the feature panel, and this branch leaves the entry at the head of
          // featureresultqueue.
          case FeatureToolCategory.Release:

            Result.gameObject.SetActive(true);
            Result.Featurepanel.gameObject.SetActive(true);
            setdetail(featureresultqueue[0]);

            break;
        }
      }
      else if (contractresultqueue.Count > 0)
      {
        Result.gameObject.SetActive(true);
        Result.Contractpanel.gameObject.SetActive(true);
        // This branch leaves the contract at the head of contractresultqueue.
        setdetail(contractresultqueue[0]);

      }

      else if (researchresultqueue.Count > 0)
      {
        Result.gameObject.SetActive(true);
        setdetail(researchresultqueue[0]);
        // Dequeued after setdetail has read it. The panel is enabled afterwards.
        researchresultqueue.RemoveAt(0);

        Result.Researchpanel.gameObject.SetActive(true);
      }
      else if (marketingresultqueue.Count > 0)
      {
        Result.gameObject.SetActive(true);
        // The head is copied out and dequeued before setdetail. This branch enables no panel
        // itself.
        MarketingProggress markproggress = marketingresultqueue[0];
        marketingresultqueue.RemoveAt(0);
        setdetail(markproggress);

      }
      else if (trainingresultqueue.Count > 0)
      {
        Result.gameObject.SetActive(true);
        setdetail(trainingresultqueue[0]);
        trainingresultqueue.RemoveAt(0);
        Result.Trainingpanel.gameObject.SetActive(true);
      }
      else if (featuretoolresultqueue.Count > 0)
      {

        Result.gameObject.SetActive(true);
        FeatureToolTrainingProggress ft = featuretoolresultqueue[0];
        featuretoolresultqueue.RemoveAt(0);
        setdetail(ft);
      }
      else if (vacationresultqueue.Count > 0)
      {
        Result.gameObject.SetActive(true);
        setdetail(vacationresultqueue[0]);
        vacationresultqueue.RemoveAt(0);
        Result.Vacationpanel.gameObject.SetActive(true);
      }
      else if (hireresultqueue.Count > 0)
      {
        Result.gameObject.SetActive(true);
        setdetail(hireresultqueue[0]);
        hireresultqueue.RemoveAt(0);
        Result.Hirepanel.gameObject.SetActive(true);
      }
      else
      {
        // All queues are empty. The session ends, so the next showresult can start a new one, and
        // the game resumes.
        queuedone = true;
        Result.gameObject.SetActive(false);
        GameManager.Instance.ResumeGame();

      }

    }
  }
  /// <summary>
  /// Waits one second of real time, which Time.timeScale does not affect, then runs queueproggress.
  /// </summary>
  IEnumerator queueproggress2()
  {
    yield return new WaitForSecondsRealtime(1f);
    queueproggress();
  }
  /// <summary>
  /// Uses the same selection order and branches as checkqueue, but its feature-stage branches
  /// continue through checkqueue rather than through itself.
  /// </summary>
  private void queueproggress()
  {

    if (GameManager.Instance.UiHUD == null && GameObject.FindGameObjectWithTag("HUD") != null)
    {
      GameManager.Instance.UiHUD = GameObject.FindGameObjectWithTag("HUD").GetComponent<UIHUD>();
    }


    if (GameManager.Instance.UiHUD != null && !GameManager.Instance.dialog)
    {
      Disableall();
      if (messageboxlist.Count > 0)
      {

        messageboxlist = messageboxlist.OrderByDescending(x => x.priority).ToList();

        Result.gameObject.SetActive(false);
        setdetail(messageboxlist[0]);
        Messagebox.gameObject.SetActive(true);
      }
      else if (featureresultqueue.Count > 0)
      {
        switch (featureresultqueue[0].Proggress)
        {
          case FeatureToolCategory.GatheringRequirement:
            if (featureresultqueue[0].getfeaturetoolcount(FeatureToolCategory.GatheringRequirement) > 0)
            {
              Debug.Log(featureresultqueue[0].Proggress);
              Result.gameObject.SetActive(true);
              Result.Featuretool.GetComponent<UIFeatureTool>().setdetail(featureresultqueue[0]);
              Result.Featuretool.gameObject.SetActive(true);
              featureresultqueue.RemoveAt(0);
            }
            else
            {
              featureresultqueue[0].Activity.End = GameManager.GameInstance.Date.AddDays(featureresultqueue[0].Basetime);
              featureresultqueue[0].Proggress = FeatureToolCategory.DesigningFeature;
              featureresultqueue.RemoveAt(0);
              checkqueue();
            }

            break;
          case FeatureToolCategory.DesigningFeature:
            if (featureresultqueue[0].getfeaturetoolcount(FeatureToolCategory.DesigningFeature) > 0)
            {
              Result.gameObject.SetActive(true);
              Result.Featuretool.GetComponent<UIFeatureTool>().setdetail(featureresultqueue[0]);
              Result.Featuretool.gameObject.SetActive(true);
              featureresultqueue.RemoveAt(0);
            }
            else
            {
              featureresultqueue[0].Activity.End = GameManager.GameInstance.Date.AddDays(featureresultqueue[0].Basetime);
              featureresultqueue[0].Proggress = FeatureToolCategory.Implementation;
              featureresultqueue.RemoveAt(0);
              checkqueue();
            }

            break;
          case FeatureToolCategory.Implementation:

            if (featureresultqueue[0].getfeaturetoolcount(FeatureToolCategory.Implementation) > 0)
            {
              Debug.Log(featureresultqueue[0].Proggress);
              Result.gameObject.SetActive(true);
              Result.Featuretool.GetComponent<UIFeatureTool>().setdetail(featureresultqueue[0]);
              Result.Featuretool.gameObject.SetActive(true);
              featureresultqueue.RemoveAt(0);
            }
            else
            {
              featureresultqueue[0].Activity.End = GameManager.GameInstance.Date.AddDays(featureresultqueue[0].Basetime);
              featureresultqueue[0].Proggress = FeatureToolCategory.Testing;
              featureresultqueue.RemoveAt(0);
              checkqueue();
            }


            break;
          case FeatureToolCategory.Testing:
            if (featureresultqueue[0].getfeaturetoolcount(FeatureToolCategory.Testing) > 0)
            {
              Result.gameObject.SetActive(true);
              Result.Featuretool.GetComponent<UIFeatureTool>().setdetail(featureresultqueue[0]);
              Result.Featuretool.gameObject.SetActive(true);
              featureresultqueue.RemoveAt(0);
            }
            else
            {
              featureresultqueue[0].Activity.End = GameManager.GameInstance.Date.AddDays(featureresultqueue[0].Basetime);
              featureresultqueue[0].Proggress = FeatureToolCategory.Release;
              featureresultqueue.RemoveAt(0);
              checkqueue();
            }

            break;
          case FeatureToolCategory.Release:

            Result.gameObject.SetActive(true);
            Result.Featurepanel.gameObject.SetActive(true);
            setdetail(featureresultqueue[0]);

            break;
        }
      }
      else if (contractresultqueue.Count > 0)
      {
        Result.gameObject.SetActive(true);
        Result.Contractpanel.gameObject.SetActive(true);
        setdetail(contractresultqueue[0]);

      }

      else if (researchresultqueue.Count > 0)
      {
        Result.gameObject.SetActive(true);
        setdetail(researchresultqueue[0]);
        researchresultqueue.RemoveAt(0);

        Result.Researchpanel.gameObject.SetActive(true);
      }
      else if (marketingresultqueue.Count > 0)
      {
        Result.gameObject.SetActive(true);
        MarketingProggress markproggress = marketingresultqueue[0];
        marketingresultqueue.RemoveAt(0);
        setdetail(markproggress);

      }
      else if (trainingresultqueue.Count > 0)
      {
        Result.gameObject.SetActive(true);
        setdetail(trainingresultqueue[0]);
        trainingresultqueue.RemoveAt(0);
        Result.Trainingpanel.gameObject.SetActive(true);
      }
      else if (featuretoolresultqueue.Count > 0)
      {

        Result.gameObject.SetActive(true);
        FeatureToolTrainingProggress ft = featuretoolresultqueue[0];
        featuretoolresultqueue.RemoveAt(0);
        setdetail(ft);
      }
      else if (vacationresultqueue.Count > 0)
      {
        Result.gameObject.SetActive(true);
        setdetail(vacationresultqueue[0]);
        vacationresultqueue.RemoveAt(0);
        Result.Vacationpanel.gameObject.SetActive(true);
      }
      else if (hireresultqueue.Count > 0)
      {
        Result.gameObject.SetActive(true);
        setdetail(hireresultqueue[0]);
        hireresultqueue.RemoveAt(0);
        Result.Hirepanel.gameObject.SetActive(true);
      }
      else
      {
        queuedone = true;
        Result.gameObject.SetActive(false);
        GameManager.Instance.ResumeGame();

      }

    }
  }
  /// <summary>
  /// Queues a message box and starts a display session if none is running. With priority 0 the node
  /// is appended without sorting. A non-zero priority re-sorts the list, so priorities [3, 0] plus
  /// a new 5 become [5, 3, 0].
  /// </summary>
  public void addmessagebox(string content = "", string title = "Notification", int priority = 0, Sprite image = null, string[] choice = null, Employee gen = null, eventname ev = eventname.none, int sound = 0)
  {
    Debug.Log("add " + sound);
    messageboxlist.Add(new messageboxnode(content, priority, image, choice, title, gen, ev, sound));
    if (priority != 0)
      messageboxlist = messageboxlist.OrderByDescending(x => x.priority).ToList();
    showresult();

  }



  /// <summary>
  /// Starts a session only when none is running. While one runs, new results wait in their queues
  /// until a later checkqueue call reaches them.
  /// </summary>
  public void showresult()
  {
    if (queuedone)
    {
      queuedone = false;


      checkqueue();
    }
  }
  #endregion

  #region ADD RESULT

  /// <summary>
  /// The addresult overloads only append to the matching queue and show nothing themselves. Display
  /// starts when checkproggress calls showresult.
  /// </summary>
  public void addresult(FeatureProggress feat)
  {
    featureresultqueue.Add(feat);
  }
  public void addresult(ContractProggress prog)
  {
    contractresultqueue.Add(prog);
  }

  public void addresult(FeatureToolTrainingProggress prog)
  {
    featuretoolresultqueue.Add(prog);
  }

  public void addresult(MarketingProggress prog)
  {
    marketingresultqueue.Add(prog);
  }

  public void addresult(ResearchProggress prog)
  {
    researchresultqueue.Add(prog);
  }

  public void addresult(VacationProggress prog)
  {
    vacationresultqueue.Add(prog);
  }

  public void addresult(TrainingProggress prog)
  {
    trainingresultqueue.Add(prog);
  }

  public void addresult(HireProggress prog)
  {
    hireresultqueue.Add(prog);
  }
  #endregion
  #region SET RESULT DETAIL
  /// <summary>
  /// Clears everything on screen before checkqueue picks the next item.
  /// </summary>
  private void Disableall()
  {
    Messagebox.gameObject.SetActive(false);
    Result.disableall();

  }
  private void setdetail(VacationProggress prog)
  {
    Result.setDetail(prog);
  }

  private void setdetail(ContractProggress prog)
  {
    Result.setDetail(prog);
  }

  private void setdetail(FeatureToolTrainingProggress prog)
  {
    Result.setDetail(prog);
  }

  private void setdetail(TrainingProggress prog)
  {
    Result.setDetail(prog);
  }

  private void setdetail(HireProggress prog)
  {
    Result.setDetail(prog);
  }

  private void setdetail(MarketingProggress prog)
  {
    Result.setDetail(prog);
  }

  private void setdetail(messageboxnode prog)
  {
    Messagebox.setContent(prog);
  }
  /// <summary>
  /// Does the same UIResult lookup as the Result property, written inline.
  /// </summary>
  private void setdetail(FeatureProggress prog)
  {
    GameManager.Instance.UiHUD.Result.GetComponent<UIResult>().setDetail(prog);
  }
  private void setdetail(ResearchProggress prog)
  {
    GameManager.Instance.UiHUD.Result.GetComponent<UIResult>().setDetail(prog);
  }

  /// <summary>
  /// Counts only message boxes, whereas gettotalresult also counts the result queues.
  /// </summary>
  public int messagecount()
  {
    return messageboxlist.Count;
  }
  #endregion
}
