/*
 * Draws the user-count history as a row of filled bar images and shows the peak user count, active
 * users and an estimated monthly balance. updategraph turns each Usergraph entry into a fill ratio
 * against MaximumUser and animates the newest bar growing from zero. Update reads those ratios
 * every frame and colors each bar by its node's graphcolor. graphnode holds one bar's value and
 * color flag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public class UIUserGraph : MonoBehaviour
{
    Transform graphparent;
    Transform max, curr, income;
    float[] graph;
    float temp;
    string check;

    void Awake()
    {
        // Child objects are looked up by name once here, and Update relies on them existing.
        graphparent = transform.FindChild("Graph");
        max = transform.FindChild("Max");
        curr = transform.FindChild("Current");
        income = transform.FindChild("Income");
    }

    // Use this for initialization
    void Start()
    {
        updategraph();
    }

    public void updategraph()
    {
        check = string.Empty;
        graph = new float[GameManager.GameInstance.Usergraph.Count];
        for (int i = 0; i < GameManager.GameInstance.Usergraph.Count; i++)
        {
            // Each bar is its value divided by the all-time maximum; e.g. 50 users against a
            // maximum of 200 gives a fill of 0.25. A zero maximum gives 0 instead of dividing by
            // zero.
            graph[i] = GameManager.GameInstance.MaximumUser != 0f ? GameManager.GameInstance.Usergraph[i].graphvalue / GameManager.GameInstance.MaximumUser : 0f;
            check += graph[i] + " ";
        }

        // Needs at least one Usergraph entry, since the last element is read. The newest bar is
        // set to 0 and then tweened back to its value over daypersecond * 0.8 seconds, so it grows
        // in while the other bars appear at once.
        temp = graph[graph.Length - 1];
        graph[graph.Length - 1] = 0f;
        DOTween.To(() => graph[graph.Length-1], x => graph[graph.Length - 1] = x, temp, GameProperties.Instance.daypersecond * 0.8f);
    }

    // Update is called once per frame
    void Update()
    {
        float featureincome = GameManager.GameInstance.CompanyProperties.CompanyFeatures.Sum(x => x.actualincome) * 4f * GameManager.Instance.usertemp;
        float maintenance = GameManager.GameInstance.CompanyProperties.CompanyFeatures.Sum(x => x.actualmaintenance) * 4f * GameManager.Instance.usertemp;
        float salary = GameManager.Instance.payEmployeeSalary();
        float rent = GameManager.GameInstance.CompanyProperties.getrentcost();
        float marketing = GameManager.GameInstance.CompanyProperties.Companymarketing.Sum(x => DataStore.Instance.MarketingList[x.marketingindex].dailyCost * 30f);
        // The percent of income kept after investor shares; e.g. investors holding 30 leave 70.
        float share = 100f - GameManager.GameInstance.CompanyProperties.Companyinvestor.Sum(x => x.share);
        max.GetComponent<Text>().text = "Highest User : " + GameManager.Instance.shortenNumber(GameManager.GameInstance.MaximumUser);
        curr.GetComponent<Text>().text = "Active User :" + GameManager.Instance.shortenNumber(GameManager.Instance.usertemp);
        // The balance is feature income minus maintenance (both multiplied by 4 and the current
        // user count), less salary, rent and 30 days of marketing, then scaled by the kept share.
        // For example, a net of 1000 with 70 kept shows 700.
        income.GetComponent<Text>().text = "Monthly Balance : " + GameManager.Instance.shortenNumber(((featureincome-maintenance-salary-rent-marketing)*share)/100f) + " $";
        
        for(int i =0; i < GameManager.GameInstance.Usergraph.Count;i++)
        {
            // Entries beyond the number of bar images are skipped, so the history can hold more
            // entries than the display shows.
            if (i < graphparent.childCount)
            {
                if (GameManager.GameInstance.Usergraph[i].graphcolor == 1)
                {
                    graphparent.GetChild(i).GetComponent<Image>().color = GameProperties.Instance.positive;
                }
                else
                {
                    graphparent.GetChild(i).GetComponent<Image>().color = GameProperties.Instance.negative;
                }
                graphparent.GetChild(i).GetComponent<Image>().fillAmount = graph[i];
            }
        }
    }
}


[System.Serializable]
public class graphnode
{
    //0 negative, 1 positive
    public int graphcolor;
    public float graphvalue;

    /// <summary>
    /// Copy constructor that takes both fields from another node.
    /// </summary>
    public graphnode(graphnode temp)
    {
        graphcolor = temp.graphcolor;
        graphvalue = temp.graphvalue;
    }

    public graphnode(float value, int col)
    {
        graphcolor = col;
        graphvalue = value;
    }
}
