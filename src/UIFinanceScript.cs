/*
 * Fills each child bar under Panel/BurnRate with a rising fraction. Awake caches the bars so that
 * Start can set them from fixed sample values.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFinanceScript : MonoBehaviour
{
    Transform[] _graph;
    private void Awake()
    {
        _graph = new Transform[transform.FindChild("Panel").FindChild("BurnRate").childCount];
        for (int i = 0; i < _graph.Length; i++)
        {
            _graph[i] = transform.FindChild("Panel").FindChild("BurnRate").GetChild(i);
        }
    }
    // Use this for initialization
    private void Start () {
        setGraph(2000, 800);
    }

    void setGraph(float cash, float balance)
    {
        for (int i = 0; i < _graph.Length; i++)
        {
            // With cash 2000 and balance 800, bars 0, 1 and 2 get 0.5, 0.7 and 0.9.
            _graph[i].GetComponent<Image>().fillAmount = (cash + (balance * i)) / cash / 2;
        }
    }

	// Update is called once per frame
	void Update () {

	}
}
