/*
 * Shows market share bars for the player's company and its competitors, and eases the displayed
 * values toward new ones. updatemarketshare compares its stored target with GameManager's current
 * shares. When they differ, it resizes the displayed array, restarts a coroutine that steps the
 * displayed values toward the target, and fills the rows. Update calls updatecontent every frame,
 * which redraws the rows from valuebefore, so the bars follow each step of the coroutine. Child 2
 * of parentpanel is the player's row and reads share 0; child a from 3 onward is competitor a-3
 * and reads share a-2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using SmartLocalization;


public class UIMarketShareHUD : MonoBehaviour 
{
	public Transform parentpanel;
	Coroutine change;
	/// <summary>
	/// Values currently drawn on the bars, moved step by step toward valuenow.
	/// </summary>
	public float[] valuebefore = new float[30];
	/// <summary>
	/// Target shares last taken from GameManager; starting empty means the first comparison with
	/// any non-empty share array reports a change.
	/// </summary>
	public float[] valuenow = new float[0];
	 
	
	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// fillAmount expects 0..1; the label floors, so 0.456 shows as 45%.
	/// </summary>
	public void setNode(Transform button, string name, float value)
	{
		button.FindChild("BG").FindChild("BarValue").GetComponent<Image>().fillAmount = value;
		button.FindChild("Presentage").GetComponent<Text>().text = Mathf.FloorToInt(value*100) + "%";
		button.FindChild("LayoutHelper").FindChild("InfoLayout").FindChild("CompanyName").GetComponent<Text>().text = name;
	}

	void changevaluebefore()
	{
		valuebefore = valuenow;
	}

	/// <summary>
	/// Arrays of different length are never equal; two empty arrays count as equal.
	/// </summary>
	bool same(float[] a1, float[] a2)
	{
		if(a1.Length != a2.Length)
		{
			return false;
		}
		for(int a = 0; a < a2.Length; a++)
		{
			if(a2[a] != a1[a])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Splits each gap into loop equal steps, one per delay. From 0.2 to 0.5 with loop 5, each step
	/// adds 0.06 and ends at 0.5 after five waits; WaitForSeconds runs on scaled time.
	/// </summary>
	IEnumerator changevaluebefore2(int loop, float delay)
	{
		float[] increment = new float[valuebefore.Length];
		for (int a = 0; a < valuebefore.Length; a++)
		{
			increment[a] = (valuenow[a] - valuebefore[a])/loop;
		}

		while (loop > 0)
		{
			yield return new WaitForSeconds(delay);
			loop--;
			for (int a = 0; a < valuebefore.Length; a++)
			{
				valuebefore[a] += increment[a];
			}
		}

		// The final assignment lands exactly on the target whatever float rounding the steps left.
		valuebefore = valuenow;
	}

	public void updatemarketshare()
	{
		parentpanel.GetChild(1).gameObject.SetActive(true);
		if (!same(valuenow, GameManager.Instance.currentmarketshare))
		{
			valuenow = new float[GameManager.GameInstance.MarketShare.Length];
			valuenow = GameManager.Instance.currentmarketshare;
			// The resize keeps leading values and drops the rest, or pads with zeros. From length
			// 30 to 4, the first four stay; any new entries start empty and grow from zero.
			if (valuebefore.Length != valuenow.Length)
			{
				float[] temparray = valuebefore;
				valuebefore = new float[valuenow.Length];
				for (int a = 0; a < temparray.Length; a++)
				{
					if (a < valuebefore.Length)
					{
						valuebefore[a] = temparray[a];
					}
				}
			}
			// Stops a running ease, so two coroutines never add increments to the same array.
			if (change != null)
			{
				StopCoroutine(change);
			}

			change = StartCoroutine(changevaluebefore2(5, 0.1f));

			setNode(parentpanel.GetChild(2), GameManager.Instance.CompanyName, valuebefore[0]);
            

            for (int a = 3; a < parentpanel.childCount; a++)
			{
				// Rows past the competitor count are hidden.
				if (a - 3 < GameManager.GameInstance.CompetitorList.Count)
				{
                    parentpanel.GetChild(a).gameObject.SetActive(true);
                    setNode(parentpanel.GetChild(a), GameManager.GameInstance.CompetitorList[a - 3].CompanyName, valuebefore[a - 2]);
                }
                else
				{
					parentpanel.GetChild(a).gameObject.SetActive(false);
				}
			}
		}
	}

	public void updatecontent()
	{
		parentpanel.GetChild(2).gameObject.SetActive(true);
        // Guards the player's row while no shares have been drawn yet.
        if(valuebefore.Length > 0)
        { 
		    setNode(parentpanel.GetChild(2), GameManager.Instance.CompanyName, valuebefore[0]);
		}

        for (int a = 3; a < parentpanel.childCount; a++)
		{
			if (a - 3 < GameManager.GameInstance.CompetitorList.Count)
			{
                parentpanel.GetChild(a).gameObject.SetActive(true);
                setNode(parentpanel.GetChild(a), GameManager.GameInstance.CompetitorList[a - 3].CompanyName, valuebefore[a - 2]);
            }
            else
			{
				parentpanel.GetChild(a).gameObject.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		updatecontent();
	}
}
