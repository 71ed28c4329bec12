/*
 * Shows the score breakdown after a feature or a contract is finished, revealing it step by step
 * with coroutines and unscaled real-time waits. A setdetail overload looks up the result, starts
 * scrambling-number coroutines on the score texts, and starts the matching animation coroutine.
 * That coroutine fills the tech, usability and aesthetic bars one after another, stops each
 * scrambler and writes the exact value, then shows stats or money and types out a review. The
 * coroutine handles, the bardone flags and dialogdone are shared between these coroutines.
 * stopfeatureanimation and stopcontractanimation stop every running handle and write the same end
 * state at once, so each needs its setdetail to have run first. Every path ends by hiding the skip
 * panel and calling setCursor(0).
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using DG.Tweening;
using System;
using System.Collections.Generic;

/// <summary>
/// Every label, bar and row is reached by child name through chained FindChild calls from the
/// serialized roots below, so renaming a child object in the scene breaks that lookup.
/// </summary>
public class UIFeatureContractResult : MonoBehaviour {

  [SerializeField]private Transform scoredetail;
  [SerializeField]private Transform statusdetail;
  [SerializeField]private Transform resultdetail;
  [SerializeField]private Transform detail;
  [SerializeField]private Transform review;
  /// <summary>
  /// Result of the feature currently shown; set in setdetail(FeatureProggress) and read by
  /// featureanimation and stopfeatureanimation.
  /// </summary>
  private FeatureResult Featureresult;
  /// <summary>
  /// Result of the contract currently shown; set in setdetail(ContractProggress) and read by
  /// contractanimation, stopcontractanimation and setcontractreview.
  /// </summary>
  private contractresult Contractresult;
  /// <summary>
  /// Company stat values before the feature, as stat value plus boost, rounded to one decimal and
  /// capped at the stat's Max; they fill the Prev column and are the baseline for the up/down
  /// colours.
  /// </summary>
  private float techtemp;
  private float usabiltytemp;
  private float aesthetictemp;
  [SerializeField]private Transform skip;
  /// <summary>
  /// Handles for the three Current-stat scramblers; the animation stops each one before writing the
  /// exact value, so the handles must stay assigned while it runs.
  /// </summary>
  private Coroutine ctech, cusab, caesthe;
  /// <summary>
  /// Set to true once the review dialog has finished (or there is no review); the animations wait
  /// on it before hiding the skip panel.
  /// </summary>
  private bool dialogdone;
  private Coroutine cscore;
  /// <summary>
  /// Handles for the score-text scramblers; barincrement stops the matching one when its bar
  /// finishes.
  /// </summary>
  private Coroutine ctechstat, cusabstat, caesthestat;
  private Coroutine ctechbar, cusabbar, caesthebar;
  private Coroutine currentanim;
  private Coroutine textanimation;
  /// <summary>
  /// The company's earlier result for the same feature, or null when the feature is new; when
  /// present, the previous scores and the better/worse colours are shown.
  /// </summary>
  private FeatureResult searchresult;
  /// <summary>
  /// Review text, avatar and name copied in setdetail for the non-animated review path; reviewtext
  /// is also filled for contracts.
  /// </summary>
  private string reviewtext;
  private string reviewname;
  private Sprite reviewava;
  int sound;
  ContractProggress contracttemp2;
  /// <summary>
  /// Completion flags for the tech (0), usability (1) and aesthetic (2) bars, set by barincrement
  /// and polled by the animations to run the bars one at a time.
  /// </summary>
  private bool[] bardone = new bool[3];
  /// <summary>
  /// Holds either a feature review or a contract review, depending on which setdetail ran last; the
  /// two review setters both read it.
  /// </summary>
  reviewdata featurereview;
  /// <summary>
  /// Bar fill rate in fill units per real second; at 1 a full bar takes about one second.
  /// </summary>
  private float speed=1;
  /// <summary>
  /// rate first holds the new rating and then the change from the company rating; total is the
  /// contract payout, built up with += and so reset before each calculation.
  /// </summary>
  private float rate,total;

  private int textindex;
  void Start() {
  }

  // 인게임 UI에서 Feature를 점수 값을 출력할 때
  public void setdetail(FeatureProggress feat) {
    // The skip panel stays visible while the animation runs and is hidden at the end of every
    // path.
    skip.gameObject.SetActive(true);
    // The review dialog stays hidden until the review step of the animation opens it.
    review.parent.gameObject.SetActive(false);
    Featureresult = GameManager.Instance.GetFeatureScore2(feat);
    // Clears the previous feature's cached review and earlier result so that neither carries over
    // when the new feature has none.
    searchresult = null;
    reviewava = null;
    reviewtext = string.Empty;
    reviewname = string.Empty;
    Feature temp = DataStore.Instance.getFeaturebyID(feat.FeatureID);
    detail.FindChild("FeatureName").GetComponent<Text>().text = temp.Name;
    detail.FindChild("FeatureDesc").GetComponent<Text>().text = temp.description;
    // Income and maintenance start blank because featureanimation reveals them near the end.
    resultdetail.FindChild("Income").FindChild("Value").GetComponent<Text>().text = string.Empty;
    resultdetail.FindChild("Maintenance").FindChild("Value").GetComponent<Text>().text = string.Empty;
    //회사가 이미 가진 feature라면 이전 결과(FeatureResult)를 가져옴
    if (GameManager.GameInstance.CompanyProperties.containFeature(feat.FeatureID)) {
      // Takes the first company feature with the same ID as the earlier result used for
      // comparison.
      searchresult = GameManager.GameInstance.CompanyProperties.CompanyFeatures.Where(x => x.featureID == feat.FeatureID).ToList()[0];
      
    }
    // Each score label cycles random values near the final score (offset 3, capped at 10, suffix
    // "/10") until barincrement stops it. With 1000 loops at 0.1 s this would run far longer than
    // the bars take.
    ctechstat = StartCoroutine(
      changenumber(0.1f, 1000, scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>(),
                   Featureresult.scoret, 10, 3, GameProperties.Instance.neutralcolor2, "/10", -10));
    cusabstat = StartCoroutine(
      changenumber(0.1f, 1000, scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>(),
                   Featureresult.scoreu, 10, 3, GameProperties.Instance.neutralcolor2, "/10", -10));
    caesthestat = StartCoroutine(
      changenumber(0.1f, 1000, scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>(),
                   Featureresult.scorea, 10, 3, GameProperties.Instance.neutralcolor2, "/10", -10));
    // The total score scrambler runs 500 loops and is stopped by featureanimation before the exact
    // truncated score is written.
    cscore = StartCoroutine(changenumber(0.1f, 500, resultdetail.FindChild("Score").FindChild("Value").GetComponent<Text>(), Featureresult.score, 10, 3, new Color(255, 255, 255),
                                         string.Empty, -10));
    // StartCoroutine runs featureanimation until its first yield, which is the wait for the tech
    // bar. The review below is therefore assigned long before setfeaturereview reads it.
    currentanim= StartCoroutine(featureanimation());
    //reivew
    featurereview = DataStore.Instance.getfeaturereview(Featureresult.scoret, Featureresult.scoreu, Featureresult.scorea);


    if (featurereview != null) {
      reviewava = featurereview.ava;
      reviewtext = featurereview.review;
      reviewname = featurereview.avaname;
    }
  }
  // feature에 대한 재능의 평가 result를 보여줌
  //setdetail에서 실행
  IEnumerator featureanimation() {
    // The flags are shared across runs, so they must be cleared before any bar starts or the wait
    // loops would pass at once.
    bardone[0] = false;
    bardone[1] = false;
    bardone[2] = false;
  
  //resultdetail과 scoredetail의 이전 점수 표시를 숨김
    resultdetail.FindChild("Score").FindChild("Prev").gameObject.SetActive(false);
    scoredetail.FindChild("Tech").FindChild("Previous Score").gameObject.SetActive(false);
    scoredetail.FindChild("Usability").FindChild("Previous Score").gameObject.SetActive(false);
    scoredetail.FindChild("Aesthetic").FindChild("Previous Score").gameObject.SetActive(false);
    //이전 점수 fillamount를 0 으로 초기화
    scoredetail.FindChild("Tech").FindChild("Image").FindChild("Value").GetComponent<Image>().fillAmount = 0;
    scoredetail.FindChild("Usability").FindChild("Image").FindChild("Value").GetComponent<Image>().fillAmount = 0;
    scoredetail.FindChild("Aesthetic").FindChild("Image").FindChild("Value").GetComponent<Image>().fillAmount = 0;
    //라운드 시작 시점(featre를 개발하기 이전)의 stat을 출력
    techtemp       = (float)Math.Round(GameManager.GameInstance.CompanyProperties.Stats["tech"].Value        + GameManager.GameInstance.CompanyProperties.StatsBoost["tech"], 1);
    usabiltytemp   = (float)Math.Round(GameManager.GameInstance.CompanyProperties.Stats["usability"].Value   + GameManager.GameInstance.CompanyProperties.StatsBoost["usability"], 1);
    aesthetictemp  = (float)Math.Round(GameManager.GameInstance.CompanyProperties.Stats["aesthetic"].Value   + GameManager.GameInstance.CompanyProperties.StatsBoost["aesthetic"], 1);
    techtemp       = Mathf.Min(techtemp,        GameManager.GameInstance.CompanyProperties.Stats["tech"].Max);
    usabiltytemp   = Mathf.Min(usabiltytemp,    GameManager.GameInstance.CompanyProperties.Stats["usability"].Max);
    aesthetictemp  = Mathf.Min(aesthetictemp,   GameManager.GameInstance.CompanyProperties.Stats["aesthetic"].Max);
    // string.Empty + value converts the float to text; the same idiom is used for the other
    // labels.
    statusdetail.FindChild("Prev").FindChild("Tech").GetComponent<Text>().text = string.Empty + techtemp;
    statusdetail.FindChild("Prev").FindChild("Usability").GetComponent<Text>().text = string.Empty + usabiltytemp;
    statusdetail.FindChild("Prev").FindChild("Aesthetic").GetComponent<Text>().text = string.Empty + aesthetictemp;
    //변경된 stat은 getcompanystatswithout 함수를 이용해서 계산
    float[] targetnumber = GameManager.Instance.getcompanystatswithout(Featureresult.featureID);
    targetnumber[0] = Mathf.Max(targetnumber[0] + Featureresult.Tech, 1);
    targetnumber[1] = Mathf.Max(targetnumber[1] + Featureresult.Usability, 1);
    targetnumber[2] = Mathf.Max(targetnumber[2] + Featureresult.Aesthetic, 1);
    // The scrambler may show values up to 10 above the old stat. It runs 5000 loops, so it only
    // ends when it is stopped below, once all three bars are done.
    ctech = StartCoroutine(changenumber(0.1f, 5000, statusdetail.FindChild("Current").FindChild("Tech").GetComponent<Text>(), Mathf.Max(targetnumber[0], 1), techtemp + 10f, 3, GameProperties.Instance.neutralcolor2, string.Empty, techtemp));
    cusab = StartCoroutine(changenumber(0.1f, 5000, statusdetail.FindChild("Current").FindChild("Usability").GetComponent<Text>(), Mathf.Max(targetnumber[1], 1), usabiltytemp + 10f, 3, GameProperties.Instance.neutralcolor2, string.Empty, usabiltytemp));
    caesthe = StartCoroutine(changenumber(0.1f, 5000, statusdetail.FindChild("Current").FindChild("Aesthetic").GetComponent<Text>(), Mathf.Max(targetnumber[2], 1), aesthetictemp + 10f, 3, GameProperties.Instance.neutralcolor2, string.Empty, aesthetictemp));
    //scorebar를 애니메이션 하는 코드
    ctechbar = StartCoroutine(barincrement(1.5f, scoredetail.FindChild("Tech").FindChild("Image").FindChild("Value").GetComponent<Image>(), Featureresult.scoret / 10, 0));
    // Polling bardone makes the bars run in sequence; a zero score finishes barincrement without
    // yielding, so this loop passes at once.
    while (!bardone[0]) {
      yield return null;
    }
    // Runs after barincrement, so this colour replaces the neutral colour barincrement set when no
    // previous score is passed.
    if (searchresult != null) {
      scoredetail.FindChild("Tech").FindChild("Previous Score").gameObject.SetActive(true);
      scoredetail.FindChild("Tech").FindChild("Previous Score").GetComponent<Text>().text = "Previous Score : " + Math.Round(searchresult.scoret, 1);
     // 이전 점수보다 지금 점수가 높으면 Easy로 바뀜  
     if (Math.Round(Featureresult.scoret, 1) > Math.Round(searchresult.scoret, 1)) {
        scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.Easy;
      }
      else if (Math.Round(Featureresult.scoret, 1) < Math.Round(searchresult.scoret, 1)) {
        scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.negative;
      }
      else {
        scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
      }
    }
    //usability 점수 scorebar 애니메이션
    cusabbar = StartCoroutine(barincrement(1.5f, scoredetail.FindChild("Usability").FindChild("Image").FindChild("Value").GetComponent<Image>(), Featureresult.scoreu / 10, 1));
    while (!bardone[1]) {
      yield return null;
    }
    if (searchresult != null) {
      scoredetail.FindChild("Usability").FindChild("Previous Score").gameObject.SetActive(true);
      scoredetail.FindChild("Usability").FindChild("Previous Score").GetComponent<Text>().text = "Previous Score : " + Math.Round(searchresult.scoreu, 1);

      if (Math.Round(Featureresult.scoreu, 1) > Math.Round(searchresult.scoreu, 1)) {
        scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.Easy;
      }
      else if (Math.Round(Featureresult.scoreu, 1) < Math.Round(searchresult.scoreu, 1)) {
        scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.negative;
      }
      else {
        scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
      }
    }
    //Aesthetic 점수 scorebar 애니메이션
    caesthebar = StartCoroutine(barincrement(1.5f, scoredetail.FindChild("Aesthetic").FindChild("Image").FindChild("Value").GetComponent<Image>(), Featureresult.scorea / 10, 2));
    while (!bardone[2]) {
      yield return null;
    }
    if (searchresult != null) {
      scoredetail.FindChild("Aesthetic").FindChild("Previous Score").gameObject.SetActive(true);
      scoredetail.FindChild("Aesthetic").FindChild("Previous Score").GetComponent<Text>().text = "Previous Score : " + Math.Round(searchresult.scorea, 1);


      if (Math.Round(Featureresult.scorea, 1) > Math.Round(searchresult.scorea, 1)) {
        scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.Easy;
      }
      else if (Math.Round(Featureresult.scorea, 1) < Math.Round(searchresult.scorea, 1)) {
        scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.negative;
      }
      else {
        scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
      }
    }
    //일렬되었던 tech usability aesthetic 코루틴 중단하고 target number로 보냄
    StopCoroutine(ctech);
    statusdetail.FindChild("Current").FindChild("Tech").GetComponent<Text>().text = Math.Round(targetnumber[0], 1) + string.Empty;
    //회사의 tech stat이 도움이 되는지 혹은 방해가 되는지를 표시하기 위해서 올바른 색깔을 출력함
    if (Math.Round(techtemp, 1) == Math.Round(targetnumber[0], 1)) {
      statusdetail.FindChild("Current").FindChild("Tech").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
    }
    else if (Math.Round(techtemp, 1) > Math.Round(targetnumber[0], 1)) {
      statusdetail.FindChild("Current").FindChild("Tech").GetComponent<Text>().color = GameProperties.Instance.negative;
    }
    else {
      statusdetail.FindChild("Current").FindChild("Tech").GetComponent<Text>().color = GameProperties.Instance.Easy;
    }

    // Real-time waits space the three stat reveals 0.3 s apart and keep running when
    // Time.timeScale is 0.
    yield return new WaitForSecondsRealtime(0.3f);

    StopCoroutine(cusab);
    statusdetail.FindChild("Current").FindChild("Usability").GetComponent<Text>().text = Math.Round(targetnumber[1], 1) + string.Empty;
    if (Math.Round(usabiltytemp, 1) == Math.Round(targetnumber[1], 1)) {
      statusdetail.FindChild("Current").FindChild("Usability").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
    }
    else if (Math.Round(usabiltytemp, 1) > Math.Round(targetnumber[1], 1)) {
      statusdetail.FindChild("Current").FindChild("Usability").GetComponent<Text>().color = GameProperties.Instance.negative;
    }
    else {
      statusdetail.FindChild("Current").FindChild("Usability").GetComponent<Text>().color = GameProperties.Instance.Easy;
    }

    yield return new WaitForSecondsRealtime(0.3f);

    StopCoroutine(caesthe);
    statusdetail.FindChild("Current").FindChild("Aesthetic").GetComponent<Text>().text = Math.Round(targetnumber[2], 1) + string.Empty;
    if (Math.Round(aesthetictemp, 1) == Math.Round(targetnumber[2], 1)) {
      statusdetail.FindChild("Current").FindChild("Aesthetic").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
    }
    else if (Math.Round(aesthetictemp, 1) > Math.Round(targetnumber[2], 1)) {
      statusdetail.FindChild("Current").FindChild("Aesthetic").GetComponent<Text>().color = GameProperties.Instance.negative;
    }
    else {
      statusdetail.FindChild("Current").FindChild("Aesthetic").GetComponent<Text>().color = GameProperties.Instance.Easy;
    }

    yield return new WaitForSecondsRealtime(0.3f);

    StopCoroutine(cscore);
    // The total score is truncated, not rounded: 7.89 shows as 7.8, while the "Before" value below
    // is rounded.
    resultdetail.FindChild("Score").FindChild("Value").GetComponent<Text>().text = string.Empty + (System.Math.Floor(Featureresult.score * 10) / 10);

    if (searchresult != null) {
      yield return new WaitForSecondsRealtime(0.3f);
      resultdetail.FindChild("Score").FindChild("Prev").gameObject.SetActive(true);
      resultdetail.FindChild("Score").FindChild("Prev").GetComponent<Text>().text = "Before : " + Math.Round(searchresult.score, 1);
    }



    yield return new WaitForSecondsRealtime(0.3f);
    Feature feature = DataStore.Instance.getFeaturebyID(Featureresult.featureID);
    // Income is the feature's per-user monthly income scaled by score/10. For example, 2.5 × 7.8 /
    // 10 = 1.95 shows as "$1.95".
    resultdetail.FindChild("Income").FindChild("Value").GetComponent<Text>().text = "$" + Math.Round((feature.IncomePerUserPerMonth * Featureresult.score / 10), 2);
    yield return new WaitForSecondsRealtime(0.3f);
    resultdetail.FindChild("Maintenance").FindChild("Value").GetComponent<Text>().text = "$" + Math.Round(Featureresult.actualmaintenance, 2);
    yield return new WaitForSecondsRealtime(0.3f);
    // The animated review clears dialogdone and types the text; the wait below holds the skip
    // panel open until the typing ends.
    setfeaturereview(true);
    // dialogdone is cleared by setfeaturereview(true) and set again by textanim. When there is no
    // review setfeaturereview sets it at once.
    while (!dialogdone) {
      yield return null;
    }
    skip.gameObject.SetActive(false);
    GameManager.Instance.setCursor(0);
  }
  /// <summary>
  /// feature에 대한 재능의 평가 result를 애니메이션 해제함 즉, 바로 보여줌
  /// </summary>


  //SkipPanel ->skip에서 실행
  public void stopfeatureanimation() {

    // Each handle is checked because the field stays null until its coroutine has been started
    // once.
    if (ctech != null)
      StopCoroutine(ctech);
    if (cusab != null)
      StopCoroutine(cusab);
    if (caesthe != null)
      StopCoroutine(caesthe);
    if (cscore != null)
      StopCoroutine(cscore);
    // Stopping currentanim also ends its waits, so nothing else will hide the skip panel; this
    // method does that at its end.
    if (currentanim != null)
      StopCoroutine(currentanim);
    if (ctechstat != null)
      StopCoroutine(ctechstat);
    if (cusabstat != null)
      StopCoroutine(cusabstat);
    if (caesthestat != null)
      StopCoroutine(caesthestat);
    if (ctechbar != null)
      StopCoroutine(ctechbar);
    if (cusabbar != null)
      StopCoroutine(cusabbar);
    if (caesthebar != null)
      StopCoroutine(caesthebar);
    if (textanimation != null)
      StopCoroutine(textanimation);
    // Clearing the flags keeps an earlier completion from letting a later animation's wait loops
    // pass early.
    bardone[0] = false;
    bardone[1] = false;
    bardone[2] = false;
    // Repeats featureanimation's before-stat computation so the skipped panel shows the same
    // numbers as the animated ending.
    techtemp = (float)Math.Round(GameManager.GameInstance.CompanyProperties.Stats["tech"].Value        + GameManager.GameInstance.CompanyProperties.StatsBoost["tech"], 1);
    usabiltytemp = (float)Math.Round(GameManager.GameInstance.CompanyProperties.Stats["usability"].Value   + GameManager.GameInstance.CompanyProperties.StatsBoost["usability"], 1);
    aesthetictemp = (float)Math.Round(GameManager.GameInstance.CompanyProperties.Stats["aesthetic"].Value   + GameManager.GameInstance.CompanyProperties.StatsBoost["aesthetic"], 1);

    techtemp = Mathf.Min(techtemp, GameManager.GameInstance.CompanyProperties.Stats["tech"].Max);
    usabiltytemp = Mathf.Min(usabiltytemp, GameManager.GameInstance.CompanyProperties.Stats["usability"].Max);
    aesthetictemp = Mathf.Min(aesthetictemp, GameManager.GameInstance.CompanyProperties.Stats["aesthetic"].Max);

    statusdetail.FindChild("Prev").FindChild("Tech").GetComponent<Text>().text = string.Empty + techtemp;
    statusdetail.FindChild("Prev").FindChild("Usability").GetComponent<Text>().text = string.Empty + usabiltytemp;
    statusdetail.FindChild("Prev").FindChild("Aesthetic").GetComponent<Text>().text = string.Empty + aesthetictemp;

    // Same new-stat rule as the animation: stat without the feature plus its contribution, floored
    // at 1.
    float[] target = GameManager.Instance.getcompanystatswithout(Featureresult.featureID);
    target[0] = Mathf.Max(target[0] + Featureresult.Tech, 1);
    target[1] = Mathf.Max(target[1] + Featureresult.Usability, 1);
    target[2] = Mathf.Max(target[2] + Featureresult.Aesthetic, 1);
    // Bars and score texts are written directly at their final values, replacing whatever the
    // stopped coroutines left.
    scoredetail.FindChild("Tech").FindChild("Image").FindChild("Value").GetComponent<Image>().fillAmount = Featureresult.scoret / 10;
    scoredetail.FindChild("Usability").FindChild("Image").FindChild("Value").GetComponent<Image>().fillAmount = Featureresult.scoreu / 10;
    scoredetail.FindChild("Aesthetic").FindChild("Image").FindChild("Value").GetComponent<Image>().fillAmount = Featureresult.scorea / 10;
    scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().text = Math.Round(Featureresult.scoret, 1) + "/10";
    scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().text = Math.Round(Featureresult.scoreu, 1) + "/10";
    scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().text = Math.Round(Featureresult.scorea, 1) + "/10";
    // With an earlier result, every previous label is shown and each score is coloured higher,
    // lower or equal at one decimal.
    if (searchresult != null) {
      resultdetail.FindChild("Score").FindChild("Prev").gameObject.SetActive(true);
      scoredetail.FindChild("Tech").FindChild("Previous Score").gameObject.SetActive(true);
      scoredetail.FindChild("Usability").FindChild("Previous Score").gameObject.SetActive(true);
      scoredetail.FindChild("Aesthetic").FindChild("Previous Score").gameObject.SetActive(true);
      resultdetail.FindChild("Score").FindChild("Prev").GetComponent<Text>().text = "Before : " + Math.Round(searchresult.score, 1);
      scoredetail.FindChild("Tech").FindChild("Previous Score").GetComponent<Text>().text = "Previous Score : " + Math.Round(searchresult.scoret, 1);
      scoredetail.FindChild("Usability").FindChild("Previous Score").GetComponent<Text>().text = "Previous Score : " + Math.Round(searchresult.scoreu, 1);
      scoredetail.FindChild("Aesthetic").FindChild("Previous Score").GetComponent<Text>().text = "Previous Score : " + Math.Round(searchresult.scorea, 1);

      if (Math.Round(Featureresult.scoret, 1) > Math.Round(searchresult.scoret, 1)) {
        scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.Easy;
      }
      else if (Math.Round(Featureresult.scoret, 1) < Math.Round(searchresult.scoret, 1)) {
        scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.negative;
      }
      else {
        scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
      }

      if (Math.Round(Featureresult.scoreu, 1) > Math.Round(searchresult.scoreu, 1)) {
        scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.Easy;
      }
      else if (Math.Round(Featureresult.scoreu, 1) < Math.Round(searchresult.scoreu, 1)) {
        scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.negative;
      }
      else {
        scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
      }

      if (Math.Round(Featureresult.scorea, 1) > Math.Round(searchresult.scorea, 1)) {
        scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.Easy;
      }
      else if (Math.Round(Featureresult.scorea, 1) < Math.Round(searchresult.scorea, 1)) {
        scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.negative;
      }
      else {
        scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
      }
    }
    else {
      // With no earlier result, all three score texts are reset to neutral in case a scrambler or
      // an earlier display left another colour.
      scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
      scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
      scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
    }
    // Same colour rule as the animation: Easy when the stat rose, negative when it fell, neutral
    // when equal at one decimal.
    statusdetail.FindChild("Current").FindChild("Tech").GetComponent<Text>().text = Math.Round(target[0], 1) + string.Empty;
    if (Math.Round(techtemp, 1) == Math.Round(target[0], 1)) {
      statusdetail.FindChild("Current").FindChild("Tech").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
    }
    else if (Math.Round(techtemp, 1) > Math.Round(target[0], 1)) {
      statusdetail.FindChild("Current").FindChild("Tech").GetComponent<Text>().color = GameProperties.Instance.negative;
    }
    else {
      statusdetail.FindChild("Current").FindChild("Tech").GetComponent<Text>().color = GameProperties.Instance.Easy;
    }

    statusdetail.FindChild("Current").FindChild("Usability").GetComponent<Text>().text = Math.Round(target[1], 1) + string.Empty;
    if (Math.Round(usabiltytemp, 1) == Math.Round(target[1], 1)) {
      statusdetail.FindChild("Current").FindChild("Usability").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
    }
    else if (Math.Round(usabiltytemp, 1) > Math.Round(target[1], 1)) {
      statusdetail.FindChild("Current").FindChild("Usability").GetComponent<Text>().color = GameProperties.Instance.negative;
    }
    else {
      statusdetail.FindChild("Current").FindChild("Usability").GetComponent<Text>().color = GameProperties.Instance.Easy;
    }

    statusdetail.FindChild("Current").FindChild("Aesthetic").GetComponent<Text>().text = Math.Round(target[2], 1) + string.Empty;
    if (Math.Round(aesthetictemp, 1) == Math.Round(target[2], 1)) {
      statusdetail.FindChild("Current").FindChild("Aesthetic").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
    }
    else if (Math.Round(aesthetictemp, 1) > Math.Round(target[2], 1)) {
      statusdetail.FindChild("Current").FindChild("Aesthetic").GetComponent<Text>().color = GameProperties.Instance.negative;
    }
    else {
      statusdetail.FindChild("Current").FindChild("Aesthetic").GetComponent<Text>().color = GameProperties.Instance.Easy;
    }

    // The truncated total score, income and maintenance use the same formulas as featureanimation.
    resultdetail.FindChild("Score").FindChild("Value").GetComponent<Text>().text = string.Empty + (System.Math.Floor(Featureresult.score * 10) / 10);
    Feature feature = DataStore.Instance.getFeaturebyID(Featureresult.featureID);
    resultdetail.FindChild("Income").FindChild("Value").GetComponent<Text>().text = "$" + Math.Round((feature.IncomePerUserPerMonth * Featureresult.score / 10), 2);
    resultdetail.FindChild("Maintenance").FindChild("Value").GetComponent<Text>().text = "$" + Math.Round(Featureresult.actualmaintenance, 2);
    // The non-animated review writes the cached text, avatar and name and sets dialogdone at once.
    setfeaturereview(false);
    // The skip panel and cursor are reset here because the animation coroutine that normally does
    // this was stopped.
    skip.gameObject.SetActive(false);
    GameManager.Instance.setCursor(0);
  }






  /// <summary>
  ///  contract에 대한 재능의 평가 result를 보여줌
  /// </summary>
  /// <param name="cont"></param>
  public void setdetail(ContractProggress cont) {
    skip.gameObject.SetActive(true);
    review.parent.gameObject.SetActive(false);
    // The contract score and its three sub-scores come from GameManager; the contract itself is
    // kept below for its reward and minimum.
    Contractresult = GameManager.Instance.contractscore(cont);
    contracttemp2 = cont;
    detail.FindChild("ContractName").GetComponent<Text>().text = cont.ContractName;
    resultdetail.FindChild("Score").FindChild("Value").GetComponent<Text>().text = string.Empty + (System.Math.Floor(Contractresult.ContractScore * 10) / 10);
    detail.FindChild("ContractDesc").GetComponent<Text>().text = cont.Desc;


    // Same scrambling scheme as the feature path; barincrement stops each of these when its bar
    // finishes.
    ctechstat = StartCoroutine(
      changenumber(0.1f, 1000, scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>(),
                   Contractresult.Scoret, 10, 3, GameProperties.Instance.neutralcolor2, "/10", -10));
    cusabstat = StartCoroutine(
      changenumber(0.1f, 1000, scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>(),
                   Contractresult.Scoreu, 10, 3, GameProperties.Instance.neutralcolor2, "/10", -10));
    caesthestat = StartCoroutine(
      changenumber(0.1f, 1000, scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>(),
                   Contractresult.Scorea, 10, 3, GameProperties.Instance.neutralcolor2, "/10", -10));
    cscore = StartCoroutine(changenumber(0.1f, 500, resultdetail.FindChild("Score").FindChild("Value").GetComponent<Text>(), Contractresult.ContractScore, 10, 3, new Color(255, 255, 255),
                                         string.Empty, -10));
    // contractanimation runs until its first yield and blanks the score text written above; the
    // cscore scrambler then writes over it until it is stopped.
    currentanim = StartCoroutine(contractanimation());

    // The contract review is stored in the same field the feature path uses, and its text is
    // cached for the non-animated path.
    featurereview = DataStore.Instance.getcontractreview(Contractresult);
    reviewtext = featurereview.review;
  
  }

  // contract에 대한 재능의 평가 result를 보여줌 , setdetail(ContractProggress cont)에서 실행됨
  IEnumerator contractanimation() {
    // total accumulates with +=, so it must start at zero for each run.
    total = 0;
    bardone[0] = false;
    bardone[1] = false;
    bardone[2] = false;
    resultdetail.FindChild("Score").FindChild("Prev").gameObject.SetActive(false);
    scoredetail.FindChild("Tech").FindChild("Previous Score").gameObject.SetActive(false);
    scoredetail.FindChild("Usability").FindChild("Previous Score").gameObject.SetActive(false);
    scoredetail.FindChild("Aesthetic").FindChild("Previous Score").gameObject.SetActive(false);
    // The payment, total and penalty rows are hidden at the start and revealed step by step; Bonus
    // is hidden and never shown in this coroutine.
    statusdetail.FindChild("Bonus").gameObject.SetActive(false);
    statusdetail.FindChild("Payment").gameObject.SetActive(false);
    statusdetail.FindChild("Total").gameObject.SetActive(false);
    statusdetail.FindChild("Penalty").gameObject.SetActive(false);
    resultdetail.FindChild("Payment").FindChild("Value").GetComponent<Text>().text = string.Empty;
    resultdetail.FindChild("Score").FindChild("Value").GetComponent<Text>().text = string.Empty;
    resultdetail.FindChild("Rating").FindChild("Value").GetComponent<Text>().text = string.Empty;
    resultdetail.FindChild("Payment").FindChild("Prev").GetComponent<Text>().text = string.Empty;
    resultdetail.FindChild("Score").FindChild("Prev").GetComponent<Text>().text = string.Empty;
    resultdetail.FindChild("Rating").FindChild("Prev").GetComponent<Text>().text = string.Empty;
    resultdetail.FindChild("Score").FindChild("Prev").gameObject.SetActive(false);
    scoredetail.FindChild("Tech").FindChild("Previous Score").gameObject.SetActive(false);
    scoredetail.FindChild("Usability").FindChild("Previous Score").gameObject.SetActive(false);
    scoredetail.FindChild("Aesthetic").FindChild("Previous Score").gameObject.SetActive(false);
    scoredetail.FindChild("Tech").FindChild("Image").FindChild("Value").GetComponent<Image>().fillAmount = 0;
    scoredetail.FindChild("Usability").FindChild("Image").FindChild("Value").GetComponent<Image>().fillAmount = 0;
    scoredetail.FindChild("Aesthetic").FindChild("Image").FindChild("Value").GetComponent<Image>().fillAmount = 0;

    // The contract bars run in sequence without previous-score comparisons, so barincrement leaves
    // their labels neutral.
    ctechbar = StartCoroutine(barincrement(1.5f, scoredetail.FindChild("Tech").FindChild("Image").FindChild("Value").GetComponent<Image>(), Contractresult.Scoret / 10, 0));
    while (!bardone[0]) {
      yield return null;
    }
    cusabbar = StartCoroutine(barincrement(1.5f, scoredetail.FindChild("Usability").FindChild("Image").FindChild("Value").GetComponent<Image>(), Contractresult.Scoreu / 10, 1));
    while (!bardone[1]) {
      yield return null;
    }
    caesthebar = StartCoroutine(barincrement(1.5f, scoredetail.FindChild("Aesthetic").FindChild("Image").FindChild("Value").GetComponent<Image>(), Contractresult.Scorea / 10, 2));
    while (!bardone[2]) {
      yield return null;
    }
    // Stops the score scrambler only after all three bars are done, then writes the truncated
    // contract score.
    StopCoroutine(cscore);
    resultdetail.FindChild("Score").FindChild("Value").GetComponent<Text>().text = string.Empty + (System.Math.Floor(Contractresult.ContractScore * 10) / 10);
    statusdetail.FindChild("Payment").gameObject.SetActive(true);
    statusdetail.FindChild("Payment").FindChild("Ammount").GetComponent<Text>().text = "$" + contracttemp2.Reward;
    yield return new WaitForSecondsRealtime(0.3f);
    resultdetail.FindChild("Score").FindChild("Prev").gameObject.SetActive(true);
    resultdetail.FindChild("Score").FindChild("Prev").GetComponent<Text>().text = "Minimum Score : " + contracttemp2.Min;
    // A score below the contract minimum adds a penalty row with the payout minus the full reward,
    // so the amount shown is zero or negative.
    if (Contractresult.ContractScore < contracttemp2.Min) {
      statusdetail.FindChild("Penalty").gameObject.SetActive(true);
      // Example: a reward of 1000, a minimum of 5 and a score of 4 give 1000/5/5 × 4 × 4 = 640, so
      // the penalty shows "$-360".
      statusdetail.FindChild("Penalty").FindChild("Ammount").GetComponent<Text>().text = "$" + (Mathf.RoundToInt(contracttemp2.Reward / contracttemp2.Min / contracttemp2.Min * Contractresult.ContractScore * Contractresult.ContractScore) - contracttemp2.Reward);
    }
    yield return new WaitForSecondsRealtime(0.3f);
    // The new rating is shown first; rate is then turned into the change against the current
    // company rating.
    rate = GameManager.GameInstance.CompanyProperties.getdummyrating(Contractresult);
    resultdetail.FindChild("Rating").FindChild("Value").GetComponent<Text>().text = string.Empty + Math.Round(rate, 1);
    yield return new WaitForSecondsRealtime(0.3f);
    rate -= GameManager.GameInstance.CompanyProperties.Companyrating;
    // A positive change gets a "+" prefix. Zero or a negative change is shown as the number
    // itself, such as "0" or "-0.4".
    if (rate > 0) {
      resultdetail.FindChild("Rating").FindChild("Prev").GetComponent<Text>().text = "+" + Math.Round(rate, 1);
    }
    else {
      resultdetail.FindChild("Rating").FindChild("Prev").GetComponent<Text>().text = string.Empty + Math.Round(rate, 1);
    }
    yield return new WaitForSecondsRealtime(0.3f);
    // Meeting the minimum pays the full reward; otherwise the payout uses the same formula as the
    // penalty row, e.g. 640 in the example above.
    if (Contractresult.ContractScore >= contracttemp2.Min) {
      total += contracttemp2.Reward;
    }
    else {
      total += Mathf.RoundToInt(contracttemp2.Reward / contracttemp2.Min / contracttemp2.Min * Contractresult.ContractScore * Contractresult.ContractScore);
    }
      statusdetail.FindChild("Total").gameObject.SetActive(true);
    resultdetail.FindChild("Payment").gameObject.SetActive(true);
    resultdetail.FindChild("Payment").FindChild("Value").GetComponent<Text>().text = "$" + total;
    statusdetail.FindChild("Total").FindChild("Ammount").GetComponent<Text>().text = "$" + total;
    yield return new WaitForSecondsRealtime(0.3f);

    // The animated contract review types its text and sets the stars; the loop below waits for the
    // typing to finish.
    setcontractreview(true);
    while (!dialogdone) {
      yield return null;
    }
    skip.gameObject.SetActive(false);
    GameManager.Instance.setCursor(0);
  }


  //contract 결과 애니메이션을 중단하고 바로 보여줌
  public void stopcontractanimation() {
    Debug.Log("awfegews");
    // Resetting total first keeps the reward from being added twice when skip is pressed after the
    // animation has already added it.
    total = 0;
    // The three Current-stat scramblers are not stopped here because this contract path never
    // starts them.
    if (cscore != null)
      StopCoroutine(cscore);
    if (currentanim != null)
      StopCoroutine(currentanim);
    if (ctechstat != null)
      StopCoroutine(ctechstat);
    if (cusabstat != null)
      StopCoroutine(cusabstat);
    if (caesthestat != null)
      StopCoroutine(caesthestat);
    if (ctechbar != null)
      StopCoroutine(ctechbar);
    if (cusabbar != null)
      StopCoroutine(cusabbar);
    if (caesthebar != null)
      StopCoroutine(caesthebar);
    if (textanimation != null)
      StopCoroutine(textanimation);
    bardone[0] = false;
    bardone[1] = false;
    bardone[2] = false;
    // Bars and score labels jump to their final values in the neutral colour, since contracts have
    // no previous scores.
    scoredetail.FindChild("Tech").FindChild("Image").FindChild("Value").GetComponent<Image>().fillAmount = Contractresult.Scoret / 10;
    scoredetail.FindChild("Usability").FindChild("Image").FindChild("Value").GetComponent<Image>().fillAmount = Contractresult.Scoreu / 10;
    scoredetail.FindChild("Aesthetic").FindChild("Image").FindChild("Value").GetComponent<Image>().fillAmount = Contractresult.Scorea / 10;
    scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().text = Math.Round(Contractresult.Scoret, 1) + "/10";
    scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().text = Math.Round(Contractresult.Scoreu, 1) + "/10";
    scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().text = Math.Round(Contractresult.Scorea, 1) + "/10";
    scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
    scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
    scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
    resultdetail.FindChild("Score").FindChild("Value").GetComponent<Text>().text = string.Empty + (Math.Floor(Contractresult.ContractScore * 10) / 10);
    resultdetail.FindChild("Score").FindChild("Value").GetComponent<Text>().text = string.Empty + (Math.Floor(Contractresult.ContractScore * 10) / 10);
    statusdetail.FindChild("Payment").gameObject.SetActive(true);
    statusdetail.FindChild("Payment").FindChild("Ammount").GetComponent<Text>().text = "$" + contracttemp2.Reward;
    resultdetail.FindChild("Score").FindChild("Prev").gameObject.SetActive(true);
    resultdetail.FindChild("Score").FindChild("Prev").GetComponent<Text>().text = "Minimum Score : " + contracttemp2.Min;
    // Same penalty rule and formula as contractanimation.
    if (Contractresult.ContractScore < contracttemp2.Min) {
      statusdetail.FindChild("Penalty").gameObject.SetActive(true);
      statusdetail.FindChild("Penalty").FindChild("Ammount").GetComponent<Text>().text = "$" + (Mathf.RoundToInt(contracttemp2.Reward / contracttemp2.Min / contracttemp2.Min * Contractresult.ContractScore * Contractresult.ContractScore) - contracttemp2.Reward);
    }
    // Same rating and rating-change display as the animated path.
    rate = GameManager.GameInstance.CompanyProperties.getdummyrating(Contractresult);
    resultdetail.FindChild("Rating").FindChild("Value").GetComponent<Text>().text = string.Empty + Math.Round(rate, 1);
    rate -= GameManager.GameInstance.CompanyProperties.Companyrating;
    if (rate > 0) {
      resultdetail.FindChild("Rating").FindChild("Prev").GetComponent<Text>().text = "+" + Math.Round(rate, 1);
    }
    else {
      resultdetail.FindChild("Rating").FindChild("Prev").GetComponent<Text>().text = string.Empty + Math.Round(rate, 1);
    }
    // Same payout rule as contractanimation, added to the total that was zeroed at the top.
    if (Contractresult.ContractScore >= contracttemp2.Min) {
      total += contracttemp2.Reward;
    }
    else {
      total += Mathf.RoundToInt(contracttemp2.Reward / contracttemp2.Min / contracttemp2.Min * Contractresult.ContractScore * Contractresult.ContractScore);
    }
    statusdetail.FindChild("Total").gameObject.SetActive(true);
    resultdetail.FindChild("Payment").gameObject.SetActive(true);
    resultdetail.FindChild("Payment").FindChild("Value").GetComponent<Text>().text = "$" + total;
    statusdetail.FindChild("Total").FindChild("Ammount").GetComponent<Text>().text = "$" + total;
    
    // Without the animated flag, the review shows the cached text, the avatar and the stars at
    // once and sets dialogdone.
    setcontractreview();
    skip.gameObject.SetActive(false);
    GameManager.Instance.setCursor(0);
  }
  /// <summary>
  /// feature review
  /// </summary>
  void setfeaturereview(bool animated = false) {

    //reiview 가 없으면 dialog창을 닫음
    if (featurereview == null) {
      review.parent.gameObject.SetActive(false);
      dialogdone = true;
      return;
    }

    review.parent.gameObject.SetActive(true);

    //reivew dialog창을 animated 시킴 
    if (animated) {
      dialogdone = false;
      review.FindChild("Text").FindChild("BG").FindChild("Content").GetComponent<Text>().text = string.Empty;
      textanimation = StartCoroutine(textanim(review.FindChild("Text").FindChild("BG").FindChild("Content").GetComponent<Text>(), featurereview.review));
      review.FindChild("Avatar").FindChild("BG").FindChild("Image").GetComponent<Image>().sprite = featurereview.ava;
      review.FindChild("Avatar").FindChild("AvaName").GetComponent<Text>().text = featurereview.avaname;
      return;
    }
    // The non-animated path uses the copies made in setdetail rather than reading featurereview
    // again.
    review.FindChild("Text").FindChild("BG").FindChild("Content").GetComponent<Text>().text = reviewtext;
    review.FindChild("Avatar").FindChild("BG").FindChild("Image").GetComponent<Image>().sprite = reviewava;

    review.FindChild("Avatar").FindChild("AvaName").GetComponent<Text>().text = reviewname;
    dialogdone = true;
  }
  //contract review dialog창을 설정함, animated가 아니면 즉시 끝냄
  void setcontractreview(bool animated = false) {

    // Same null handling as setfeaturereview, so contractanimation's wait can pass when there is
    // no review.
    if (featurereview == null) {
      review.parent.gameObject.SetActive(false);
      dialogdone = true;
      return;
    }

    review.parent.gameObject.SetActive(true);

    if (animated) {
      dialogdone = false;
      review.FindChild("Text").FindChild("BG").FindChild("Content").GetComponent<Text>().text = string.Empty;
      textanimation = StartCoroutine(textanim(review.FindChild("Text").FindChild("BG").FindChild("Content").GetComponent<Text>(), featurereview.review));
      // The contract avatar comes from DataStore character data indexed by the result's Imgindex,
      // not from the review.
      review.FindChild("Avatar").FindChild("BG").FindChild("Image").GetComponent<Image>().sprite = DataStore.Instance.charadata[Contractresult.Imgindex].spriteavatar;
      review.FindChild("Avatar").FindChild("AvaName").GetComponent<Text>().text = featurereview.avaname;
      // Shows the first (int)CustomerRating star children and hides the rest; for example, 3.7
      // turns on children 0–2. The integer part must not exceed the child count, since GetChild is
      // indexed directly.
      for (int i = 0; i < (int)Contractresult.CustomerRating; i++) {
        review.FindChild("Avatar").FindChild("CustomerRating").GetChild(i).gameObject.SetActive(true);
      }
      for (int i = (int)Contractresult.CustomerRating; i < review.FindChild("Avatar").FindChild("CustomerRating").childCount; i++) {
        review.FindChild("Avatar").FindChild("CustomerRating").GetChild(i).gameObject.SetActive(false);
      }
      return;
    }
    // Same result as the animated branch, but the text appears at once and dialogdone is set right
    // away.
    review.FindChild("Text").FindChild("BG").FindChild("Content").GetComponent<Text>().text = reviewtext;
    review.FindChild("Avatar").FindChild("BG").FindChild("Image").GetComponent<Image>().sprite = DataStore.Instance.charadata[Contractresult.Imgindex].spriteavatar;
    review.FindChild("Avatar").FindChild("AvaName").GetComponent<Text>().text = featurereview.avaname;
    for (int i = 0; i < (int)Contractresult.CustomerRating; i++) {
      review.FindChild("Avatar").FindChild("CustomerRating").GetChild(i).gameObject.SetActive(true);
    }
    for (int i = (int)Contractresult.CustomerRating; i < review.FindChild("Avatar").FindChild("CustomerRating").childCount; i++) {
      review.FindChild("Avatar").FindChild("CustomerRating").GetChild(i).gameObject.SetActive(false);
    }

    dialogdone = true;
  }


  //setcontractreview,setfeaturereview에서실행됨, review dialog창 내 text를 animation 시킴
  IEnumerator textanim(Text uitext, string stringtext) {

    // textindex is a field, so a second textanim started while one is running would reset it.
    textindex = 0;
    // The loop ends when the full text is shown. The 10000 limit caps the number of steps. A
    // string that matches the label at once, such as an empty review after the clear, ends
    // immediately.
    while (uitext.text != stringtext && textindex <= 10000) {
      yield return new WaitForSecondsRealtime(0.01f);
      // One more character appears every 10 ms of real time, starting with an empty string. For
      // example, "Nice" shows "", "N", "Ni", "Nic" and "Nice" over about 0.05 s.
      uitext.text = stringtext.Substring(0,textindex);
      textindex++;
    }
    dialogdone = true;
  }


  //featureanimation, contractanimation에서실행됨, fillamount가 이전값보다 더 존재했으면 easy
  IEnumerator barincrement(float delay, Image targetimage, float targetscore,int a = 0,float prevscore = -10) { 
    // The bar always restarts from empty, whatever fill it had before.
    targetimage.fillAmount = 0;
    // Each frame adds the real frame time times speed, so a fill of 0.5 takes about half a second.
    // A target of 0 or less skips the loop and the coroutine finishes without yielding.
    while ( targetimage.fillAmount < targetscore) {
      yield return new WaitForSecondsRealtime(0);
      targetimage.fillAmount += Time.unscaledDeltaTime * speed;
    }
    // The last step can overshoot; for example, 0.70 + 0.016 passes a 0.71 target, so the fill is
    // set to the target exactly.
    targetimage.fillAmount = targetscore;

    // The flag is set before the label is written; the waiting animation only reads it on its next
    // frame, after this method has finished.
    bardone[a] = true;
    switch (a) {
      case 0:
        // Stops the matching scrambler so it cannot overwrite the exact score written next, e.g. a
        // target of 0.726 shows "7.3/10".
        StopCoroutine(ctechstat);
        scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().text = Math.Round(targetscore * 10, 1) + "/10";

        // A prevscore of -10 (the default used by every call here) means no comparison, so the
        // label is neutral; the animations recolour it afterwards when an earlier result exists.
        if (Math.Round(prevscore, 1) == Math.Round(targetscore * 10, 1) || prevscore == -10) {
          scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
        }
        else if (Math.Round(prevscore, 1) > Math.Round(targetscore * 10, 1)) {
          scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.negative;
        }
        else {
          scoredetail.FindChild("Tech").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.Easy;
        }
        break;
      case 1:
        StopCoroutine(cusabstat);
        scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().text = Math.Round(targetscore * 10, 1) + "/10";
        if (Math.Round(prevscore, 1) == Math.Round(targetscore * 10, 1) || prevscore == -10) {
          scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
        }
        else if (Math.Round(prevscore, 1) > Math.Round(targetscore * 10, 1)) {
          scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.negative;
        }
        else {
          scoredetail.FindChild("Usability").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.Easy;
        }
        break;
      case 2:
        StopCoroutine(caesthestat);
        scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().text = Math.Round(targetscore * 10, 1) + "/10";

        if (Math.Round(prevscore, 1) == Math.Round(targetscore * 10, 1) || prevscore == -10) {
          scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.neutralcolor2;
        }
        else if (Math.Round(prevscore, 1) > Math.Round(targetscore * 10, 1)) {
          scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.negative;
        }
        else {
          scoredetail.FindChild("Aesthetic").FindChild("ValueText").GetComponent<Text>().color = GameProperties.Instance.Easy;
        }
        break;
    }

  }
  //목표값 주변의 임의의 숫자를 text에 반복해서 출력함
  IEnumerator changenumber(float delay, int loop, Text text, float targetnumber, float maxnumber, int offset, Color neutralcolor, string a = "", float prevnumber = -10) {
    // Each pass waits, counts down, resets the colour and shows a new random value. Callers
    // usually stop the coroutine long before the count runs out.
    while (loop > 0) {
      // During the last five passes the wait doubles, so the numbers slow down if the coroutine is
      // left to finish.
      if (loop < 5) yield return new WaitForSecondsRealtime(delay * 2);
      else yield return new WaitForSecondsRealtime(delay);
      loop--;
      text.color = neutralcolor;
      // offset / 2 is integer division, so an offset of 3 narrows the range to ±1 near the end.
      if (loop < 5) {
        text.text = Math.Round((Mathf.Clamp((UnityEngine.Random.Range(targetnumber - offset / 2, targetnumber + offset / 2)), 0, maxnumber)), 1) + string.Empty + a;
      }
      else {
        // Example: a target of 7.2 with offset 3 picks from 4.2 to 10.2, is clamped to 0–10 and is
        // shown at one decimal with the suffix, such as "9.4/10".
        text.text = Math.Round((Mathf.Clamp((UnityEngine.Random.Range(targetnumber - offset, targetnumber + offset)), 0, maxnumber)), 1) + string.Empty + a;
      }
    }
  }
}
