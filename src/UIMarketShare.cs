/*
 * Shows a market share window, while the game is paused, comparing the player's company with its
 * competitors. Rows under parentpanel are placed by position: child 2 is the player, children from
 * 3 on follow CompetitorList order, and both row loops skip the last child. updatemarketshare
 * fills the share bars from GameManager.Instance.currentmarketshare. setdetail marks one row and
 * rebuilds the name, score, profile, stat bars and feature list for that company, clearing old
 * feature nodes with emptyfeaturelist and filling each new clone with setprop. Opening starts on
 * the player's details, and closing resumes play and resets the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public class UIMarketShare : MonoBehaviour {
    /// <summary>
    /// parentpanel holds the company rows, and featurenode is the template cloned once per feature
    /// into featurelistparentpanel. detailpanel, descriptionpanel and statpanel receive the
    /// selected company's name and score, its profile, and its stats.
    /// </summary>
    public Transform parentpanel, detailpanel, featurelistparentpanel,featurenode,descriptionpanel,statpanel;


    void Awake()
    {

    }

    /// <summary>
    /// Time.timeScale 0 would freeze ordinary tweens, so every tween here uses SetUpdate(true) to
    /// run on unscaled time. setdetail(0) picks the player's row before the fade-in.
    /// </summary>
    void OnEnable()
    {
        Time.timeScale = 0;
        GameManager.Instance.PauseGame();

        setdetail(0);
        foreach (Image img in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            img.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        foreach (Text txt in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            txt.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        transform.FindChild("Panel").DOScale(1.1f, 0.3f).OnComplete(settle).SetUpdate(true);
    }

    void settle()
    {
        transform.FindChild("Panel").DOScale(1, 0.1f).SetUpdate(true);
    }

    /// <summary>
    /// Scale 0 and alpha 1 mean the next pop-in and From() fades start and end at known values,
    /// even if an animation was interrupted.
    /// </summary>
    void OnDisable()
    {
        GameManager.Instance.ResumeGame();

        transform.FindChild("Panel").localScale = new Vector3(0, 0, 0);
        foreach (Image img in transform.FindChild("Panel").GetComponentsInChildren<Image>())
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, 1);
        }
        foreach (Text txt in transform.FindChild("Panel").GetComponentsInChildren<Text>())
        {
            txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, 1);
        }
        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto);
    }

    public void updatemarketshare()
    {
        // In the share array, index 0 is the player and index k is CompetitorList[k - 1]. Row i
        // reads a[i - 2], so row 3 shows competitor 0 with a[1].
        float[] a = GameManager.Instance.currentmarketshare;
        setmarketnode(parentpanel.GetChild(2),GameManager.GameInstance.CompanyProperties,a[0]);
        // With 2 competitors, rows 3 and 4 are shown and every later row up to the second-to-last
        // child is turned off.
        for (int i = 3; i < parentpanel.childCount-1; i++)
        {
            if (i - 3 < GameManager.GameInstance.CompetitorList.Count)
            {
                parentpanel.GetChild(i).gameObject.SetActive(true);
                setmarketnode(parentpanel.GetChild(i), GameManager.GameInstance.CompetitorList[i-3], a[i-2]);
            }
            else
            {
                parentpanel.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void setmarketnode(Transform button, Company comp, float share=0)
    {
        // share is a fraction: 0.457 fills 45.7% of the bar, and after scaling and flooring it
        // reads "45%".
        button.FindChild("Content").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = share;
        button.FindChild("Content").FindChild("Value").GetComponent<Text>().text = Mathf.FloorToInt(share*100) + "%";
        button.FindChild("CompanyName").GetComponent<Text>().text = comp.CompanyName;        
    }

    /// <summary>
    /// Same body as the Company overload, for Competitor rows.
    /// </summary>
    public void setmarketnode(Transform button, Competitor comp, float share = 0)
    {
        button.FindChild("Content").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = share;
        button.FindChild("Content").FindChild("Value").GetComponent<Text>().text = Mathf.FloorToInt(share*100) + "%";
        button.FindChild("CompanyName").GetComponent<Text>().text = comp.CompanyName;        
    }

    /// <summary>
    /// a is 0 for the player or k for CompetitorList[k - 1], and row a + 2 gets the Selected
    /// marker. An a past the competitor count still marks its row and empties the feature list, but
    /// leaves the detail texts as they were.
    /// </summary>
    public void setdetail(int a)
    {
        // The click sound also plays on the call from OnEnable.
        GameManager.Instance.playsongs(soundtype.click);
        unselectall();
        emptyfeaturelist();
        parentpanel.GetChild(a + 2).FindChild("Selected").gameObject.SetActive(true);
        if (a == 0)
        {
            detailpanel.FindChild("CompanyDetail").FindChild("CompanyName").GetComponent<Text>().text = GameManager.GameInstance.CompanyProperties.CompanyName;
            // Average throws on an empty sequence, so a company with no features shows a score of
            // 0 instead.
            if (GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count > 0)
            {
                // For example, feature scores 7, 8 and 8.5 average 7.833..., shown as "Overall
                // Score : 7.8".
                detailpanel.FindChild("CompanyDetail").FindChild("CompanyName").FindChild("Score").GetComponent<Text>().text = "Overall Score : " + Math.Round(GameManager.GameInstance.CompanyProperties.CompanyFeatures.Average(x => x.score),1);
            }
            else
            {
                detailpanel.FindChild("CompanyDetail").FindChild("CompanyName").FindChild("Score").GetComponent<Text>().text = "Overall Score : " + 0;
            }

            descriptionpanel.GetComponent<Text>().text = GameManager.GameInstance.CompanyProperties.CompanyProfile;

            // Each stat shows Value plus StatsBoost rounded to one decimal, then the boost in
            // parentheses when it is nonzero, then the maximum. Value 4.26, boost 1 and Max 10
            // give "5.3 (1) /10". The bar fills by the unrounded sum over Max, here 5.26 / 10.
            statpanel.FindChild("Tech").FindChild("Value").GetComponent<Text>().text = Math.Round(GameManager.GameInstance.CompanyProperties.Stats["tech"].Value+GameManager.GameInstance.CompanyProperties.StatsBoost["tech"], 1) + "";
            if (GameManager.GameInstance.CompanyProperties.StatsBoost["tech"] != 0)
            {
                statpanel.FindChild("Tech").FindChild("Value").GetComponent<Text>().text += " ("+GameManager.GameInstance.CompanyProperties.StatsBoost["tech"]+") ";
            }
            statpanel.FindChild("Tech").FindChild("Value").GetComponent<Text>().text += "/" + GameManager.GameInstance.CompanyProperties.Stats["tech"].Max;
            statpanel.FindChild("Tech").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = (GameManager.GameInstance.CompanyProperties.Stats["tech"].Value +GameManager.GameInstance.CompanyProperties.StatsBoost["tech"])/ GameManager.GameInstance.CompanyProperties.Stats["tech"].Max;
            
            statpanel.FindChild("Usability").FindChild("Value").GetComponent<Text>().text = Math.Round(GameManager.GameInstance.CompanyProperties.Stats["usability"].Value + GameManager.GameInstance.CompanyProperties.StatsBoost["usability"], 1) + "";
            if (GameManager.GameInstance.CompanyProperties.StatsBoost["usability"] != 0)
            {
                statpanel.FindChild("Usability").FindChild("Value").GetComponent<Text>().text += " (" + GameManager.GameInstance.CompanyProperties.StatsBoost["usability"] + ") ";
            }
            statpanel.FindChild("Usability").FindChild("Value").GetComponent<Text>().text += "/" + GameManager.GameInstance.CompanyProperties.Stats["usability"].Max;
            statpanel.FindChild("Usability").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = (GameManager.GameInstance.CompanyProperties.Stats["usability"].Value + GameManager.GameInstance.CompanyProperties.StatsBoost["usability"]) / GameManager.GameInstance.CompanyProperties.Stats["usability"].Max;

            statpanel.FindChild("Aesthetic").FindChild("Value").GetComponent<Text>().text = Math.Round(GameManager.GameInstance.CompanyProperties.Stats["aesthetic"].Value +GameManager.GameInstance.CompanyProperties.StatsBoost["aesthetic"], 1) + "";
            if (GameManager.GameInstance.CompanyProperties.StatsBoost["aesthetic"] != 0)
            {
                statpanel.FindChild("Aesthetic").FindChild("Value").GetComponent<Text>().text += " (" + GameManager.GameInstance.CompanyProperties.StatsBoost["aesthetic"] + ") ";
            }
            statpanel.FindChild("Aesthetic").FindChild("Value").GetComponent<Text>().text += "/" + GameManager.GameInstance.CompanyProperties.Stats["aesthetic"].Max;
            statpanel.FindChild("Aesthetic").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = (GameManager.GameInstance.CompanyProperties.Stats["aesthetic"].Value + GameManager.GameInstance.CompanyProperties.StatsBoost["aesthetic"]) / GameManager.GameInstance.CompanyProperties.Stats["aesthetic"].Max;

            // Each feature clones featurenode, fills it with setprop and reparents it. SetParent
            // keeps the world transform by default, so local scale is set back to 1 afterwards.
            for (int i = 0; i < GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count; i++)
            {
                Transform t = Instantiate(featurenode);
                setprop(t, GameManager.GameInstance.CompanyProperties.CompanyFeatures[i]);
                t.SetParent(featurelistparentpanel);
                t.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }
        }
        else if(a-1 < GameManager.GameInstance.CompetitorList.Count)
        {
            detailpanel.FindChild("CompanyDetail").FindChild("CompanyName").GetComponent<Text>().text = GameManager.GameInstance.CompetitorList[a - 1].CompanyName;
            if (GameManager.GameInstance.CompetitorList[a - 1].CompanyFeatures.Count > 0)
            {
                detailpanel.FindChild("CompanyDetail").FindChild("CompanyName").FindChild("Score").GetComponent<Text>().text = "Overall Score : " + Math.Round(GameManager.GameInstance.CompetitorList[a - 1].CompanyFeatures.Average(x => x.score),1);
            }
            else
            {
                detailpanel.FindChild("CompanyDetail").FindChild("CompanyName").FindChild("Score").GetComponent<Text>().text = "Overall Score : " + 0;
            }

            descriptionpanel.GetComponent<Text>().text = GameManager.GameInstance.CompetitorList[a-1 ].CompanyProfile;

            
            statpanel.FindChild("Tech").FindChild("Value").GetComponent<Text>().text = Math.Round(GameManager.GameInstance.CompetitorList[a-1].Stats["tech"].Value + GameManager.GameInstance.CompetitorList[a - 1].StatsBoost["tech"], 1) + "";
            if (GameManager.GameInstance.CompetitorList[a - 1].StatsBoost["tech"] != 0)
            {
                statpanel.FindChild("Tech").FindChild("Value").GetComponent<Text>().text += " (" + GameManager.GameInstance.CompetitorList[a-1].StatsBoost["tech"] + ") ";
            }
            statpanel.FindChild("Tech").FindChild("Value").GetComponent<Text>().text += "/" + GameManager.GameInstance.CompetitorList[a-1].Stats["tech"].Max;
            statpanel.FindChild("Tech").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = (GameManager.GameInstance.CompetitorList[a-1].Stats["tech"].Value + GameManager.GameInstance.CompetitorList[a - 1].StatsBoost["tech"]) / GameManager.GameInstance.CompetitorList[a-1].Stats["tech"].Max;

            statpanel.FindChild("Usability").FindChild("Value").GetComponent<Text>().text = Math.Round(GameManager.GameInstance.CompetitorList[a - 1].Stats["usability"].Value + GameManager.GameInstance.CompetitorList[a - 1].StatsBoost["usability"], 1) + "";
            if (GameManager.GameInstance.CompetitorList[a - 1].StatsBoost["usability"] != 0)
            {
                statpanel.FindChild("Usability").FindChild("Value").GetComponent<Text>().text += " (" + GameManager.GameInstance.CompetitorList[a - 1].StatsBoost["usability"] + ") ";
            }
            statpanel.FindChild("Usability").FindChild("Value").GetComponent<Text>().text += "/" + GameManager.GameInstance.CompetitorList[a-1].Stats["usability"].Max;
            statpanel.FindChild("Usability").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = (GameManager.GameInstance.CompetitorList[a-1].Stats["usability"].Value + GameManager.GameInstance.CompetitorList[a - 1].StatsBoost["usability"]) / GameManager.GameInstance.CompetitorList[a - 1].Stats["usability"].Max;

            statpanel.FindChild("Aesthetic").FindChild("Value").GetComponent<Text>().text = Math.Round(GameManager.GameInstance.CompetitorList[a-1].Stats["aesthetic"].Value + GameManager.GameInstance.CompetitorList[a - 1].StatsBoost["aesthetic"], 1) + "";
            if (GameManager.GameInstance.CompetitorList[a - 1].StatsBoost["aesthetic"] != 0)
            {
                statpanel.FindChild("Aesthetic").FindChild("Value").GetComponent<Text>().text += " (" + GameManager.GameInstance.CompetitorList[a - 1].StatsBoost["aesthetic"] + ") ";
            }
            statpanel.FindChild("Aesthetic").FindChild("Value").GetComponent<Text>().text += "/" + GameManager.GameInstance.CompetitorList[a-1].Stats["aesthetic"].Max;
            statpanel.FindChild("Aesthetic").FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = (GameManager.GameInstance.CompetitorList[a-1].Stats["aesthetic"].Value + GameManager.GameInstance.CompetitorList[a - 1].StatsBoost["aesthetic"]) / GameManager.GameInstance.CompetitorList[a-1].Stats["aesthetic"].Max;

            for (int i = 0; i < GameManager.GameInstance.CompetitorList[a - 1].CompanyFeatures.Count; i++)
            {
                Transform t = Instantiate(featurenode);
                setprop(t, GameManager.GameInstance.CompetitorList[a-1].CompanyFeatures[i]);
                t.SetParent(featurelistparentpanel);
                t.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }
        }
    }

    public void setprop(Transform button, FeatureResult feat)
    {
        // Fills the node's four score labels, each rounded to one decimal. The node's own Text
        // gets the feature's name, looked up by featureID in DataStore.
        button.FindChild("Tech").GetComponent<Text>().text = Math.Round(feat.scoret, 1) + "";
        button.FindChild("Usability").GetComponent<Text>().text = Math.Round(feat.scoreu, 1) + "";
        button.FindChild("Aesthetic").GetComponent<Text>().text = Math.Round(feat.scorea,1) + "";
        button.FindChild("Score").GetComponent<Text>().text = Math.Round(feat.score, 1) + "";

        button.GetComponent<Text>().text = DataStore.Instance.getFeaturebyID(feat.featureID).Name;
    }

    public void emptyfeaturelist()
    {
        // The count is read once, and child 0 is removed on each pass. DestroyImmediate detaches
        // the child at once, so the next child moves to index 0. A deferred Destroy would leave
        // the same child at index 0 on every pass.
        for (int i = featurelistparentpanel.childCount, j = 0; j < i; j++)
        {
            DestroyImmediate(featurelistparentpanel.GetChild(0).gameObject);
        }
    }

    public void unselectall()
    {
        // Clears the Selected marker on every row from the player row through the second-to-last
        // child, the same range updatemarketshare uses.
        for (int i = 2; i < parentpanel.childCount-1; i++)
        {
            parentpanel.GetChild(i).FindChild("Selected").gameObject.SetActive(false);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
