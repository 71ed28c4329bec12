/*
 * Drives a pause-time company dialog that shows profile stats, a monthly finance breakdown and a
 * shareholder list with a detail pane. Awake caches the Text and Image holders by walking fixed
 * child paths. OnEnable freezes time, fades and scales the panel in, then fills every view.
 * UpdateData must run before setcompanystocklist, because it computes the player's remaining share
 * into sum, which the list then reads. OnDisable resumes the game and resets scale and alpha so
 * the next opening animates again from nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using DG.Tweening;

public class UICompanyProfile : MonoBehaviour {

    Transform _cash;
    Transform _usability;
    Transform _tech;
    Transform _comfort;
    Transform _aesthetic;
    Transform _companyValue;
    Transform _user;
    Transform _marketShare;
    Transform _employee;
    Transform _share;
    Transform _usabilityBar;
    Transform _techBar;
    Transform _comfortBar;
    Transform _aestheticBar;
    Transform _stocklist;
    Transform _stockdetail;
    Transform _income;
    Transform _maintenance;
    Transform _salary;
    Transform _rent;
    Transform _balance;
    Transform _share2;
    Transform _company;
    Transform _marketing2;
    /// <summary>
    /// Row index in the stock list: 0 is the player's own company and row n is investor n-1 in
    /// Companyinvestor.
    /// </summary>
    int selected;
    /// <summary>
    /// Player's share in percent, 100 minus all investor shares, written by UpdateData.
    /// </summary>
    float sum;



    /// <summary>
    /// Every path must match the prefab hierarchy exactly; Transform.FindChild returns null for a
    /// missing child, so the next chained call would throw and leave later fields unset.
    /// </summary>
    void Awake(){
        Transform companyprofile = transform.FindChild("Panel").FindChild("Content").FindChild("ProfilePanel");
        Transform companystock = transform.FindChild("Panel").FindChild("Content").FindChild("StockPanel");
        _cash = companyprofile.FindChild("Info").FindChild("Content").FindChild("Cash").FindChild("Ammount");
		_companyValue = companyprofile.FindChild ("Info").FindChild ("Content").FindChild ("CompanyValue").FindChild ("Ammount");
        _user = companyprofile.FindChild("Info").FindChild("Content").FindChild("User").FindChild("Ammount");
        _employee = companyprofile.FindChild("Info").FindChild("Content").FindChild("NumberofEmployee").FindChild("Ammount");
        _marketShare = companyprofile.FindChild("Info").FindChild("Content").FindChild("MarketShare").FindChild("Ammount");
        _share = companyprofile.FindChild("Info").FindChild("Content").FindChild("PlayerShare").FindChild("Ammount");
        _tech = companyprofile.FindChild("CompanyAssestment").FindChild("Content").FindChild("Tech").FindChild("Value");
        _usability = companyprofile.FindChild("CompanyAssestment").FindChild("Content").FindChild("Usability").FindChild("Value");
        _aesthetic = companyprofile.FindChild("CompanyAssestment").FindChild("Content").FindChild("Aesthetic").FindChild("Value");
		_techBar = companyprofile.FindChild("CompanyAssestment").FindChild("Content").FindChild ("Tech").FindChild ("BarBG").FindChild ("Bar");
		_usabilityBar = companyprofile.FindChild("CompanyAssestment").FindChild("Content").FindChild ("Usability").FindChild ("BarBG").FindChild ("Bar");
		_aestheticBar = companyprofile.FindChild("CompanyAssestment").FindChild("Content").FindChild ("Aesthetic").FindChild ("BarBG").FindChild ("Bar");
        _stocklist = companystock.FindChild("Content").FindChild("CompanyListPanel");
        _stockdetail = companystock.FindChild ("Content").FindChild ("DescriptionPanel");
        _income = companyprofile.FindChild("Finance").FindChild ("Income").FindChild ("Ammount");
        _maintenance = companyprofile.FindChild("Finance").FindChild ("Maintenance").FindChild ("Ammount");
        _salary = companyprofile.FindChild("Finance").FindChild ("Salary").FindChild ("Ammount");
        _rent = companyprofile.FindChild("Finance").FindChild ("Rent").FindChild ("Ammount");
        _balance = companyprofile.FindChild("Finance").FindChild ("Balance").FindChild ("Ammount");
        _share2 = companyprofile.FindChild("Finance").FindChild ("Share").FindChild ("Ammount");
        _company = companyprofile.FindChild("Finance").FindChild ("Company").FindChild ("Ammount");
        _marketing2 = companyprofile.FindChild("Finance").FindChild ("Marketing").FindChild ("Ammount");
    }

    void Start () {
        
    }

    /// <summary>
    /// Row 0 always shows the player, and rows 1 onward map one-to-one onto investors in list
    /// order. With 5 rows and 2 investors, rows 1 and 2 are filled and rows 3 and 4 are hidden.
    /// Investors beyond the available rows are not shown.
    /// </summary>
    void setcompanystocklist(){
		_stocklist.GetChild (0).gameObject.SetActive (true);
		// Share is a percentage, so dividing by 100 gives the bar fraction; 25% fills a quarter.
		_stocklist.GetChild(0).FindChild("Bar").FindChild("BarBG").FindChild("BarValue").GetComponent<Image>().fillAmount = sum/100;
		_stocklist.GetChild (0).FindChild ("Bar").FindChild ("Value").GetComponent<Text> ().text = Mathf.RoundToInt(sum) + "%";
		_stocklist.GetChild (0).FindChild ("CompanyName").GetComponent<Text> ().text = GameManager.GameInstance.CompanyProperties.CompanyName;
		for (int i = 1; i < _stocklist.childCount; i++) {
			if (i-1 < GameManager.GameInstance.CompanyProperties.Companyinvestor.Count) {
				_stocklist.GetChild (i).gameObject.SetActive (true);
				_stocklist.GetChild (i).FindChild("Bar").FindChild("BarBG").FindChild("BarValue").GetComponent<Image>().fillAmount = GameManager.GameInstance.CompanyProperties.Companyinvestor [i-1].share/100;
				_stocklist.GetChild (i).FindChild ("Bar").FindChild ("Value").GetComponent<Text> ().text = Mathf.RoundToInt(GameManager.GameInstance.CompanyProperties.Companyinvestor [i-1].share) + "%";
				_stocklist.GetChild (i).FindChild ("CompanyName").GetComponent<Text> ().text = DataStore.Instance.investordata [GameManager.GameInstance.CompanyProperties.Companyinvestor [i-1].investorindex].Name;
			} else {
				_stocklist.GetChild (i).gameObject.SetActive (false);
			}
		}
    }

	/// <summary>
	/// Only the selected row has its "Image" child turned on, which acts as the highlight.
	/// </summary>
	void setcompanystockdetail(){
		for (int i = 0; i < _stocklist.childCount; i++) {
			if (i == selected) {
				_stocklist.GetChild (i).FindChild ("Image").gameObject.SetActive (true);
			} else {
				_stocklist.GetChild (i).FindChild ("Image").gameObject.SetActive (false);
			}
		}
		if (selected == 0) {
			_stockdetail.FindChild ("CompanyName").GetComponent<Text> ().text = GameManager.GameInstance.CompanyProperties.CompanyName;
			_stockdetail.FindChild ("Description").GetComponent<Text> ().text = GameManager.GameInstance.CompanyProperties.CompanyProfile;
		} else {
			// Row index minus one gives the investor entry, whose investorindex points into
			// DataStore's investor data.
			int a = GameManager.GameInstance.CompanyProperties.Companyinvestor [selected - 1].investorindex;
			_stockdetail.FindChild ("CompanyName").GetComponent<Text> ().text = DataStore.Instance.investordata [a].Name;
			_stockdetail.FindChild ("Description").GetComponent<Text> ().text = DataStore.Instance.investordata [a].Profile;
		}
	}

	/// <summary>
	/// Changes the highlighted row and refreshes the detail pane at once; any index is accepted,
	/// and values outside the list go unchecked.
	/// </summary>
	public void setselected(int a){
		selected = a;
		setcompanystockdetail ();
	}

    void OnEnable ()
	{
        // Time scale 0 stops time-scaled motion, so every tween here uses SetUpdate(true) to run
        // on unscaled time.
        Time.timeScale = 0;
        GameManager.Instance.PauseGame();

		foreach (Image i in transform.FindChild ("Panel").GetComponentsInChildren<Image>()) {
			// From() sets alpha to 0 at the start and tweens back to the current alpha. OnDisable
			// resets alpha to 1 so that target stays fully opaque.
			i.DOFade(0, 0.6f).From().SetUpdate(true);
		}

		foreach (Text t in transform.FindChild ("Panel").GetComponentsInChildren<Text>()) {
			t.DOFade(0, 0.6f).From().SetUpdate(true);
		}

		// The panel grows past full size and settle then brings it back to 1, giving an overshoot;
		// OnDisable sets the scale to zero so the next opening starts from nothing.
		transform.FindChild ("Panel").DOScale (1.1f, 0.3f).OnComplete (settle).SetUpdate (true);

        // Order matters: UpdateData sets sum before the list uses it.
        UpdateData();
        setcompanystocklist();
		// Each opening starts with the player's own company selected.
		setselected (0);
	}

	/// <summary>
	/// Second half of the overshoot, bringing the panel from 1.1 back to normal size.
	/// </summary>
	void settle(){
		transform.FindChild ("Panel").DOScale (1f, 0.1f).SetUpdate(true);
	}

    void OnDisable ()
	{
        GameManager.Instance.ResumeGame();
		// Zero scale is the starting point for the next OnEnable scale-up.
		transform.FindChild ("Panel").localScale = new Vector3 (0f, 0f, 0f);

		// Restores full alpha in case a fade-in was cut short, since the next From() fade reads
		// the current alpha as its end value.
		foreach (Image i in transform.FindChild ("Panel").GetComponentsInChildren<Image>()) {
			i.color = new Color (i.color.r, i.color.g, i.color.b, 1);
		}

		foreach (Text t in transform.FindChild ("Panel").GetComponentsInChildren<Text>()) {
			t.color = new Color (t.color.r, t.color.g, t.color.b, 1);
		}
		// Hotspot (21,10) is the click point in cursor texture pixels.
		Cursor.SetCursor (GameProperties.Instance.customization.normalcursor, new Vector2 (21, 10), CursorMode.Auto);
	}

	/// <summary>
	/// Public, so it can also refresh the views while the dialog is already open; it reads the
	/// shared GameManager values each time rather than caching them.
	/// </summary>
	public void UpdateData(){
		
		// Example: investors holding 30 and 20 leave sum = 50.
		sum = 100 - GameManager.GameInstance.CompanyProperties.Companyinvestor.Sum(x => x.share);

        _cash.GetComponent<Text>().text = "$" + GameManager.Instance.shortenNumber(GameManager.Instance.cashtemp);
		_companyValue.GetComponent<Text> ().text = "$" + GameManager.Instance.shortenNumber (GameManager.Instance.valuetemp);
        _user.GetComponent<Text>().text = "" + GameManager.Instance.shortenNumber(GameManager.Instance.usertemp);
		_employee.GetComponent<Text> ().text = "" + GameManager.GameInstance.CompanyProperties.Employees.Count;
		// Element 0 is read as the player's market share fraction; it is rounded up, so 0.123
		// shows as 13%.
		_marketShare.GetComponent<Text> ().text = Mathf.CeilToInt(GameManager.Instance.currentmarketshare [0]*100) + "%";
		_share.GetComponent<Text> ().text = Mathf.RoundToInt(sum) + "%";

		// Each stat shows base plus boost, rounded to one decimal, with the boost in brackets only
		// when it is nonzero. For example, Value 7.34, boost 2 and Max 10 display as "9.3 (2)
		// /10".
		_tech.GetComponent<Text>().text = Math.Round(GameManager.GameInstance.CompanyProperties.Stats["tech"].Value + GameManager.GameInstance.CompanyProperties.StatsBoost["tech"],1) + "";
		if (GameManager.GameInstance.CompanyProperties.StatsBoost ["tech"] != 0) {
			_tech.GetComponent<Text> ().text += " (" + GameManager.GameInstance.CompanyProperties.StatsBoost["tech"] + ") ";
		}
		_tech.GetComponent<Text> ().text += "/" + GameManager.GameInstance.CompanyProperties.Stats ["tech"].Max;

		_usability.GetComponent<Text>().text = Math.Round(GameManager.GameInstance.CompanyProperties.Stats["usability"].Value + GameManager.GameInstance.CompanyProperties.StatsBoost["usability"],1) + "";
		if (GameManager.GameInstance.CompanyProperties.StatsBoost ["usability"] != 0) {
			_usability.GetComponent<Text> ().text += " (" + GameManager.GameInstance.CompanyProperties.StatsBoost["usability"] + ") ";
		}
		_usability.GetComponent<Text> ().text += "/" + GameManager.GameInstance.CompanyProperties.Stats ["usability"].Max;

		_aesthetic.GetComponent<Text>().text = Math.Round(GameManager.GameInstance.CompanyProperties.Stats["aesthetic"].Value + GameManager.GameInstance.CompanyProperties.StatsBoost["aesthetic"],1) + "";
		if (GameManager.GameInstance.CompanyProperties.StatsBoost ["aesthetic"] != 0) {
			_aesthetic.GetComponent<Text> ().text += " (" + GameManager.GameInstance.CompanyProperties.StatsBoost["aesthetic"] + ") ";
		}
		_aesthetic.GetComponent<Text> ().text += "/" + GameManager.GameInstance.CompanyProperties.Stats ["aesthetic"].Max;

        // Bars use the same boosted value over Max; Image clamps fillAmount to 0..1, so a boosted
        // value above Max shows a full bar.
        _techBar.GetComponent<Image>().fillAmount = (GameManager.GameInstance.CompanyProperties.Stats["tech"].Value + GameManager.GameInstance.CompanyProperties.StatsBoost["tech"]) / GameManager.GameInstance.CompanyProperties.Stats["tech"].Max;
        _usabilityBar.GetComponent<Image>().fillAmount = (GameManager.GameInstance.CompanyProperties.Stats["usability"].Value + GameManager.GameInstance.CompanyProperties.StatsBoost["usability"]) / GameManager.GameInstance.CompanyProperties.Stats["usability"].Max;
        _aestheticBar.GetComponent<Image>().fillAmount = (GameManager.GameInstance.CompanyProperties.Stats["aesthetic"].Value + GameManager.GameInstance.CompanyProperties.StatsBoost["aesthetic"]) / GameManager.GameInstance.CompanyProperties.Stats["aesthetic"].Max;
			
		// Per-feature income values are summed, then scaled by 4 and the user count. Features at
		// 0.5 and 0.25 with 1000 users give 0.75 × 4 × 1000 = 3000.
		float income = GameManager.GameInstance.CompanyProperties.CompanyFeatures.Sum(x => x.actualincome) * 4 * GameManager.Instance.usertemp;
		float maintenance = GameManager.GameInstance.CompanyProperties.CompanyFeatures.Sum(x => x.actualmaintenance) * 4 * GameManager.Instance.usertemp;
		float salary = GameManager.Instance.payEmployeeSalary ();
		float rent = GameManager.GameInstance.CompanyProperties.getrentcost ();
		// Each active marketing entry costs its daily cost times 30. Entries at 10 and 5 per day
		// give 450.
		float marketing = GameManager.GameInstance.CompanyProperties.Companymarketing.Sum (x => DataStore.Instance.MarketingList[x.marketingindex].dailyCost*30);
		// Income, maintenance, salary and marketing rows are hidden when zero. Rent is always
		// shown.
		if (income != 0) {
			_income.parent.gameObject.SetActive (true);
			_income.GetComponent<Text> ().text = GameManager.Instance.shortenNumber (income) + " $";
		} else {
			_income.parent.gameObject.SetActive (false);
		}
		if (maintenance != 0) {
			_maintenance.parent.gameObject.SetActive (true);
			_maintenance.GetComponent<Text> ().text = GameManager.Instance.shortenNumber (maintenance) + " $";
		} else {
			_maintenance.parent.gameObject.SetActive (false);
		}
		if (salary != 0) {
			_salary.parent.gameObject.SetActive (true);
			_salary.GetComponent<Text> ().text = GameManager.Instance.shortenNumber (salary) + " $";
		} else {
			_salary.parent.gameObject.SetActive (false);
		}
		if (marketing != 0) {
			_marketing2.parent.gameObject.SetActive (true);
			_marketing2.GetComponent<Text> ().text = GameManager.Instance.shortenNumber (marketing) + " $";
		} else {
			_marketing2.parent.gameObject.SetActive (false);
		}
		_rent.GetComponent<Text> ().text = GameManager.Instance.shortenNumber (rent) + " $";
		// Balance is income minus every cost and can be negative.
		_balance.GetComponent<Text> ().text = GameManager.Instance.shortenNumber (income-maintenance-salary-rent-marketing)+" $";
		// The share and company-cut rows appear only when investors hold a share. With a balance
		// of 2000 and sum 60, the company row shows 1200 $. A sum that rounds to 100 hides both
		// rows.
		if (Mathf.RoundToInt(sum) != 100) {
			_share2.parent.gameObject.SetActive (true);
			_company.parent.gameObject.SetActive (true);
			_share2.GetComponent<Text> ().text = Mathf.RoundToInt(sum) + "%";
			_company.GetComponent<Text> ().text = GameManager.Instance.shortenNumber ((income-maintenance-salary-rent-marketing) * sum / 100) + " $";
		} else {
			_share2.parent.gameObject.SetActive (false);
			_company.parent.gameObject.SetActive (false);
		}

	}

	void Update(){
        
    }

}
