/*
 * Plays the game-over sequence. setgameover hides the result panels, shows the black screen,
 * stores which ending to use and fires the animator's Init trigger. set0 runs a five-second
 * unscaled tween on blackscreenalpha and then calls set. set hides the black screen and shows the
 * panel for the stored ending; for ending 0 it also fills in the company's final stats and calls
 * resetsave.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UiGameOver : MonoBehaviour
{
    /// <summary>
    /// Text and list nodes under gameover1, cached in Awake and written by setcontent.
    /// </summary>
    Transform user, value, market, companydate, em;

    public Transform blackscreen;
    public Transform gameover1;
    public Transform gameover2; 
    public Transform gameover3;

    /// <summary>
    /// Public field; setgameover resets it to 0 and set0 tweens it.
    /// </summary>
    public float blackscreenalpha;
    float gameover2fill;

    int gameovertype;
    Animator anim;

    void Awake()
    {
        Transform temp = gameover1.FindChild("Properties");
        user = temp.FindChild("User");
        value = temp.FindChild("Value");
        market = temp.FindChild("Share");
        companydate = temp.FindChild("Date");
        em = gameover1.FindChild("Employee");
        anim = GetComponent<Animator>();
    }

    // Use this for initialization
    void Start()
    {
 
    }

    private void OnEnable()
    {
        GameManager.Instance.addlog("GameOver");
    }

    /// <summary>
    /// Ending type: 0 shows gameover1, while 1 and 2 both show gameover2 with different animator
    /// triggers. Any other value makes set only hide the black screen.
    /// </summary>
    public void setgameover(int a=0)
    {
        gameover1.gameObject.SetActive(false);
        gameover2.gameObject.SetActive(false);
        gameover2.gameObject.SetActive(false);
        blackscreen.gameObject.SetActive(true);
        blackscreenalpha = 0f;
        gameovertype = a;
        anim.SetTrigger("Init");
    }

    public void set0()
    {
        // SetUpdate(true) keeps this tween running even if scaled time is stopped; set runs when
        // it completes.
        DOTween.To(() => blackscreenalpha, x => blackscreenalpha = x, 0f, 5f).SetUpdate(true).OnComplete(set);
    }

    void set()
    {
        blackscreen.gameObject.SetActive(false);
        switch (gameovertype)
        {
            case 0:
                gameover1.gameObject.SetActive(true);
                setcontent();
                GameManager.Instance.addlog("GameOver");
                anim.SetTrigger("GameOver1");
                break;

            case 1:
                gameover2.gameObject.SetActive(true);
                GameManager.Instance.addlog("GameOver");
                anim.SetTrigger("GameOver2");
                break;
            case 2:
                gameover2.gameObject.SetActive(true);
                GameManager.Instance.addlog("GameOver");
                anim.SetTrigger("GameOver3");
                break;
        }
    }

    void setcontent()
    {
        // The week of the month is the day divided by 7, rounded up and clamped to 0..4. So day 29
        // gives 5 but shows W4.
        companydate.GetComponent<Text>().text = "Bankruptcy Date : Y" + GameManager.GameInstance.Date.Year + " M" + GameManager.GameInstance.Date.Month + " W" + Mathf.Clamp(Mathf.CeilToInt(GameManager.GameInstance.Date.Day / 7f),0,4);
        value.GetComponent<Text>().text = "Companye Value : $" + GameManager.Instance.shortenNumber(GameManager.Instance.valuetemp);
        // Shows the first market-share entry as a percent, rounded up: 0.123 shows 13%.
        market.GetComponent<Text>().text = "Market Share : " + Mathf.CeilToInt(GameManager.Instance.currentmarketshare[0] * 100f) + "%"; ;
        user.GetComponent<Text>().text = "Number Of Active User : " + GameManager.Instance.shortenNumber(GameManager.Instance.usertemp);
        for (int i = 0; i < em.childCount; i++)
        {
            // Child i is shown only when i is below the employee count minus one; e.g. 3 employees
            // show the first 2 icons.
            em.GetChild(i).gameObject.SetActive(i < GameManager.GameInstance.CompanyProperties.Employees.Count-1);
        }
        // Called only after every stat above has been read and written to the screen.
        GameManager.Instance.resetsave();
    }

    void FixedUpdate()
    {

    }
}
