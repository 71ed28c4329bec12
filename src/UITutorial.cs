/*
 * Shows one tutorial page at a time and pauses the game while any page is up. starttutorial hides
 * every child after the first, then turns on the page that matches the given tutorialtype; an
 * unmatched type turns off the whole object instead. Enabling sets Time.timeScale to 0 and pauses
 * the game manager, and disabling resumes the game and restores the normal cursor.
 */
using UnityEngine;

public class UITutorial : MonoBehaviour
{
    public Transform newfeature;
    public Transform selectfeature;
    public Transform selectemployee;
    public Transform choosepriority;
    public Transform newcontract;
    public Transform contractlist;
    public Transform newvacation;
    public Transform selectvacation;
    public Transform newtraining;
    public Transform selecttraining;
    // Use this for initialization
    void Start()
    {
        
    }


    void disableall()
    {
        // Starts at index 1, so the first child stays active while pages are switched.
        for (int i =1; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        // Stops scaled time as well as calling PauseGame. The ResumeGame call in OnDisable is the
        // matching step.
        Time.timeScale = 0;
        GameManager.Instance.PauseGame();
    }

    void OnDisable()
    {
        GameManager.Instance.ResumeGame();
        // Puts the normal cursor back whenever the tutorial closes, whatever page was showing.
        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21.0f, 10.0f), CursorMode.Auto);
    }

    public void starttutorial(tutorialtype type)
    {
        // Clears any page left on from an earlier call, so only the requested page is visible.
        disableall();
        switch (type)
        {
            case tutorialtype.newfeature:
                newfeature.gameObject.SetActive(true);
                break;
            case tutorialtype.selectemployee:
                selectemployee.gameObject.SetActive(true);
                break;
            case tutorialtype.selectfeature:
                selectfeature.gameObject.SetActive(true);
                break;
            case tutorialtype.choosepriority:
                choosepriority.gameObject.SetActive(true);
                break;
            case tutorialtype.newcontract:
                newcontract.gameObject.SetActive(true);
                break;
            case tutorialtype.newvacation:
                newvacation.gameObject.SetActive(true);
                break;
            case tutorialtype.selectvacation:
                selectvacation.gameObject.SetActive(true);
                break;
            case tutorialtype.newtraining:
                newtraining.gameObject.SetActive(true);
                break;
            case tutorialtype.selectraining:
                selecttraining.gameObject.SetActive(true);
                break;
            case tutorialtype.contractlist:
                contractlist.gameObject.SetActive(true);
                break;
            // Turning the object off here fires OnDisable, so the game resumes instead of staying
            // paused with no page shown.
            default:
                gameObject.SetActive(false);
                break;
            
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
