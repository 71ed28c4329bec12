/*
 * Runs a contract picker: on enable it pauses the game, fills pre-built list rows from
 * GameManager.GameInstance.Availablecontract and selects the first, or shows a notice panel when
 * there are none. Selecting a row highlights it and fills the detail panel, and selectemployee
 * opens the employee and answer panels for that contract. Three slider callbacks store tech,
 * usability and aesthetic weights and redraw a stacked chart with labels. takejob turns those
 * weights into shares, starts a ContractProggress with the chosen employees, removes the contract,
 * saves and closes the panels. The selected index and the three weights are the state these steps
 * share.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class UIContractHUD : MonoBehaviour {

	public Transform listparent;
	public Transform detail;
	public Transform mainpanel;
	public Transform notifpanel;
	public Transform employeepanel;
	public Transform answerpanel;

	/// <summary>
	/// Index of the chosen contract, used both in Availablecontract and as the child index in
	/// listparent; it is set only by setselected.
	/// </summary>
	int selected;
	int roll;

	/// <summary>
	/// Both are looked up by Init under detail/Properties and stay null if detail was not assigned
	/// at that point.
	/// </summary>
	Transform customerdetail;
	Transform contractdetail;

	/// <summary>
	/// Slider weights set by the settech, setusa and setaes callbacks and reset to 5 by resetanswer
	/// and takejob; only their ratios matter.
	/// </summary>
	float tech;
	float aes;
	float usab;

	/// <summary>
	/// Scratch holder for the last difficulty label, overwritten by setdetail and by each
	/// setdetailnode call.
	/// </summary>
	string diff;

	// Use this for initialization
	void Awake () {
		Init ();
	}

	void Init()
	{
		if (detail != null) {
			customerdetail = detail.FindChild ("Properties").FindChild ("Customer");
			contractdetail = detail.FindChild ("Properties").FindChild ("ContractProperties");
		}



	}

	void OnEnable()
	{

		// Both the engine time scale and the GameManager pause are applied while the picker is
		// open; OnDisable calls ResumeGame.
		Time.timeScale = 0;
		GameManager.Instance.PauseGame ();

		if (GameManager.GameInstance.Availablecontract.Count > 0) {
			mainpanel.gameObject.SetActive(true);
			notifpanel.gameObject.SetActive(false);
			// The list is filled first so setselected finds the rows it highlights; index 0 exists
			// because the count is above zero here.
			updatelist();
			setselected(0);
		}
		else{
			mainpanel.gameObject.SetActive(false);
			notifpanel.gameObject.SetActive(true);
		}


	}

	void OnDisable()
	{
		GameManager.Instance.ResumeGame ();

	}



	//Detail Part
	void updatelist()
	{
		// Walks the fixed rows rather than the contracts: row i shows contract i, spare rows are
		// hidden, and contracts beyond the row count get no row.
		for(int i = 0;i<listparent.childCount;i++)
		{
			if(i < GameManager.GameInstance.Availablecontract.Count)
			{
				listparent.GetChild(i).gameObject.SetActive(true);
				setdetailnode(listparent.GetChild(i).FindChild("Content"),i);
			}
			else
			{
				listparent.GetChild(i).gameObject.SetActive(false);
			}
		}
	}



	void setdetail()
	{
		// Keeps selected in range, for instance after takejob has removed a contract.
		if (GameManager.GameInstance.Availablecontract.Count > selected)
		{
			detail.FindChild("Description").GetComponent<Text>().text = GameManager.GameInstance.Availablecontract[selected].ContractDescription;
			detail.FindChild("Recom").GetComponent<Text>().text = "Recommended Employee : " + GameManager.GameInstance.Availablecontract[selected].Recommended;
			// Retries the lookup in case detail was unassigned when Awake ran; contractdetail is
			// found in the same step, so the next check covers both.
			if(customerdetail == null)
			{
	
				Init();
			}
			if(customerdetail!= null)
			{
				// Turns on the first ContractRating star children and hides the rest; with 5 stars
				// and a rating of 3, stars 0 to 2 show.
				for (int i = 0;i<customerdetail.FindChild("CustomerRating").childCount;i++)
				{
					if(i < GameManager.GameInstance.Availablecontract[selected].ContractRating)
					{
						customerdetail.FindChild("CustomerRating").GetChild(i).gameObject.SetActive(true);
					}
					else
					{
						customerdetail.FindChild("CustomerRating").GetChild(i).gameObject.SetActive(false);
					}
				}
				
				// Imgindex selects the avatar from DataStore.Instance.charadata.
				customerdetail.FindChild("BG").FindChild("Image").GetComponent<Image>().sprite = DataStore.Instance.charadata[GameManager.GameInstance.Availablecontract[selected].Imgindex].spriteavatar;
				contractdetail.FindChild("Name").GetComponent<Text>().text = GameManager.GameInstance.Availablecontract[selected].ContractName;
				contractdetail.FindChild("Prop").FindChild("Reward").FindChild("Ammount").GetComponent<Text>().text = "$" + GameManager.GameInstance.Availablecontract[selected].ContractReward;
				contractdetail.FindChild("Prop").FindChild("Score").FindChild("Ammount").GetComponent<Text>().text = "" + GameManager.GameInstance.Availablecontract[selected].Minscore;
				diff = GameManager.Instance.getdifficulty(GameManager.GameInstance.Availablecontract[selected].ContractDifficulty);
				contractdetail.FindChild("Prop").FindChild("Difficulty").FindChild("Ammount").GetComponent<Text>().text = diff;
				// Any label other than Very Hard, Hard or Normal takes the Easy color.
				switch(diff)
				{
				case "Very Hard":
					contractdetail.FindChild("Prop").FindChild("Difficulty").FindChild("Ammount").GetComponent<Text>().color = GameProperties.Instance.VeryHard;
					break;
				case "Hard":
					contractdetail.FindChild("Prop").FindChild("Difficulty").FindChild("Ammount").GetComponent<Text>().color = GameProperties.Instance.Hard;
					break;
				case "Normal":
					contractdetail.FindChild("Prop").FindChild("Difficulty").FindChild("Ammount").GetComponent<Text>().color = GameProperties.Instance.Normal;
					break;
				default:
					contractdetail.FindChild("Prop").FindChild("Difficulty").FindChild("Ammount").GetComponent<Text>().color = GameProperties.Instance.Easy;
					break;
				}
				// Shows ContractTime divided by 7 as weeks, passed through Mathf.CeilToInt.
				contractdetail.FindChild("Prop").FindChild("Time").FindChild("Ammount").GetComponent<Text>().text = "" + Mathf.CeilToInt( GameManager.GameInstance.Availablecontract[selected].ContractTime/7) + " Weeks";
			}
			
		}
	}





	/// <summary>
	/// Fills one list row for contract i with its name, reward, difficulty label and color, and
	/// weeks, using the same difficulty coloring as setdetail.
	/// </summary>
	void setdetailnode(Transform node,int i)
	{
		node.FindChild("Name").GetComponent<Text>().text = GameManager.GameInstance.Availablecontract[i].ContractName;
		node.FindChild("Stats").FindChild ("RewardAmmount").GetComponent<Text> ().text = "$" + GameManager.GameInstance.Availablecontract [i].ContractReward;
		diff = GameManager.Instance.getdifficulty (GameManager.GameInstance.Availablecontract [i].ContractDifficulty);
		node.FindChild("Stats").FindChild ("DifficultyAmmount").GetComponent<Text> ().text = diff;
		switch(diff)
		{
		case "Very Hard":
			node.FindChild("Stats").FindChild ("DifficultyAmmount").GetComponent<Text> ().color = GameProperties.Instance.VeryHard;
			break;
		case "Hard":
			node.FindChild("Stats").FindChild ("DifficultyAmmount").GetComponent<Text> ().color = GameProperties.Instance.Hard;
			break;
		case "Normal":
			node.FindChild("Stats").FindChild ("DifficultyAmmount").GetComponent<Text> ().color = GameProperties.Instance.Normal;
			break;
		default:
			node.FindChild("Stats").FindChild ("DifficultyAmmount").GetComponent<Text> ().color = GameProperties.Instance.Easy;
			break;
		}

		node.FindChild("Stats").FindChild("EstimatedAmmount").GetComponent<Text>().text = ""+ Mathf.CeilToInt(GameManager.GameInstance.Availablecontract[i].ContractTime/7)+" Weeks";
	}

	//Selectdetail
	public void setselected(int a = 0)
	{
		// Both checks are needed: the index must name a contract and a row, so contracts past the
		// last row cannot be selected.
		if(GameManager.GameInstance.Availablecontract.Count > a && a < listparent.childCount)
		{
			// Clearing every highlight first keeps exactly one row marked.
			clearselected();
			listparent.GetChild(a).FindChild("SelectedBG").gameObject.SetActive(true);
			selected = a;
			setdetail();
		}

	}

	/// <summary>
	/// Slider callbacks; each stores its weight and redraws the chart at once.
	/// </summary>
	public void settech(float a)
	{
		tech = a;
		updateGraph();
	}

	public void setusa(float a)
	{
		usab = a;
		updateGraph();
	}

	public void setaes(float a)
	{
		aes = a;
		updateGraph();
	}

	void clearselected()
	{
		for (int i = 0; i < listparent.childCount; i++) {
			listparent.GetChild(i).FindChild("SelectedBG").gameObject.SetActive(false);
		}
	}

	public void selectemployee()
	{
		// Nothing opens when the selection is out of range, such as when the list is empty.
		if(GameManager.GameInstance.Availablecontract.Count > selected)
		{
			GameManager.Instance.playsongs(soundtype.buttonclick);
			employeepanel.gameObject.SetActive(true);
			// The employee panel gets the contract so it can describe it; takejob later reads the
			// chosen employees back from the same component.
			employeepanel.GetComponent<UIEmployeeResearchSelect2>().setDesc(GameManager.GameInstance.Availablecontract[selected]);
			answerpanel.FindChild("Content").FindChild("Detail").FindChild("FeatureName").GetComponent<Text>().text = GameManager.GameInstance.Availablecontract[selected].ContractName.ToUpper();
			answerpanel.FindChild("Content").FindChild("Detail").FindChild("Text").FindChild("Text").GetComponent<Text>().text = GameManager.GameInstance.Availablecontract[selected].ContractDescription;
			employeepanel.gameObject.SetActive(true);
		}
	}

	public void resetanswer()
	{
		// Sets both the sliders and the weight fields to 5, so updateGraph sees equal shares of
		// one third each, which are labelled Medium.
		answerpanel.FindChild("Content").FindChild("Stats").FindChild("TechSlider").GetComponent<Slider> ().value = 5f;
		answerpanel.FindChild("Content").FindChild("Stats").FindChild("UsabilitySlider").GetComponent<Slider> ().value = 5f;
		answerpanel.FindChild("Content").FindChild("Stats").FindChild("AestheticSlider").GetComponent<Slider> ().value = 5f;
		tech = 5f;
		usab = 5f;
		aes = 5f;
		updateGraph ();
	}

	public void takejob()
	{
		GameManager.Instance.playsongs(soundtype.buttonclick);
		// Each weight becomes its share of the total scaled to 10; tech 5, usability 5 and
		// aesthetic 10 give 2.5, 2.5 and 5.
		float[] a = new float[3];
		float b = tech + usab + aes;
		a [0] = (tech / b) * 10;
		a [1] = (usab / b) * 10;
		a [2] = (aes / b) * 10;


		int[] selectedemployee = employeepanel.GetComponent<UIEmployeeResearchSelect2> ().GetSelectedEmployeeindex ().ToArray ();

		// Marks each chosen employee busy by index into CompanyProperties.Employees.
		for(int i = 0; i < selectedemployee.Length;i++)
		{
			GameManager.GameInstance.CompanyProperties.Employees[selectedemployee[i]].Available = false;
			GameManager.GameInstance.CompanyProperties.Employees[selectedemployee[i]].Activity = "Working On Contract Work";
		}
		// Everything that reads Availablecontract[selected] runs before RemoveAt below, since
		// afterwards the index names a different contract or none.
		GameManager.Instance.senddata ("ContractBegin", GameManager.GameInstance.Availablecontract [selected].ContractName);

		GameManager.GameInstance.ContractOnProggress.Add (new ContractProggress (GameManager.GameInstance.Availablecontract [selected], employeepanel.GetComponent<UIEmployeeResearchSelect2> ().GetSelectedEmployee (),a,GameManager.GameInstance.Availablecontract[selected].Imgindex));
		answerpanel.FindChild("Content").FindChild("Stats").FindChild("TechSlider").GetComponent<Slider> ().value = 5f;
		answerpanel.FindChild("Content").FindChild("Stats").FindChild("UsabilitySlider").GetComponent<Slider> ().value = 5f;
		answerpanel.FindChild("Content").FindChild("Stats").FindChild("AestheticSlider").GetComponent<Slider> ().value = 5f;
		tech = 5f;
		usab = 5f;
		aes = 5f;
		updateGraph ();

		//event

		if (!GameManager.GameInstance.Eventproggress.Any (x => x.name == eventname.customerrequest)) {
			// Chance out of 100 depends on rating: rating 5 gives 90 and rating 3 gives 70; it is
			// rolled only when no customerrequest event is in progress.
			roll = 90 - 10 * (5 - GameManager.GameInstance.Availablecontract [selected].ContractRating);
			if(Random.Range(0,100) < roll)
			{
			}
		}
		// Removal comes before saving so the saved state no longer lists the taken contract; then
		// the answer panel's parent, the employee panel and this HUD close, and OnDisable resumes
		// the game.
		GameManager.GameInstance.Availablecontract.RemoveAt (selected);
		GameManager.Instance.UpdateProggress ();
		GameManager.Instance.savegame ();
		answerpanel.parent.gameObject.SetActive (false);
		employeepanel.gameObject.SetActive (false);
		this.gameObject.SetActive (false);


	}

	void updateGraph()
	{
		// Unscaled shares of the three weights, summing to 1.
		float[] a = new float[3];
		float b = tech + usab + aes;
		a [0] = (tech / b);
		a [1] = (usab / b);
		a [2] = (aes / b);

		answerpanel.FindChild ("Content").FindChild ("TechChart").GetComponent<Image> ().fillAmount = a [0];
		// Charts are stacked: TechChart fills to the tech share and UsabilityChart to tech plus
		// usability, so shares of 0.25, 0.25 and 0.5 give fills of 0.25 and 0.5.
		answerpanel.FindChild ("Content").FindChild ("UsabilityChart").GetComponent<Image> ().fillAmount = a [0] + a [1];

		// Each share maps to a label: below 0.25 is Low, below 0.45 Medium, below 0.65 High,
		// otherwise Very High; a share of exactly 0.25 reads Medium.
		if (a [0] < 0.25) {
			answerpanel.FindChild ("Content").FindChild ("Stats").FindChild ("TechSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Low";
		} else {
			if (a [0] < 0.45) {
				answerpanel.FindChild ("Content").FindChild ("Stats").FindChild ("TechSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Medium";
			} else {
				if (a [0] < 0.65) {
					answerpanel.FindChild ("Content").FindChild ("Stats").FindChild ("TechSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "High";
				} else {
					answerpanel.FindChild ("Content").FindChild ("Stats").FindChild ("TechSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Very High";
				}
			}
		}


		if (a [1] < 0.25) {
			answerpanel.FindChild ("Content").FindChild ("Stats").FindChild ("UsabilitySlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Low";
		} else {
			if (a [1] < 0.45) {
				answerpanel.FindChild ("Content").FindChild ("Stats").FindChild ("UsabilitySlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Medium";
			} else {
				if (a [1] < 0.65) {
					answerpanel.FindChild ("Content").FindChild ("Stats").FindChild ("UsabilitySlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "High";
				} else {
					answerpanel.FindChild ("Content").FindChild ("Stats").FindChild ("UsabilitySlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Very High";
				}
			}
		}


		if (a [2] < 0.25) {
			answerpanel.FindChild ("Content").FindChild ("Stats").FindChild ("AestheticSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Low";
		} else {
			if (a [2] < 0.45) {
				answerpanel.FindChild ("Content").FindChild ("Stats").FindChild ("AestheticSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Medium";
			} else {
				if (a [2] < 0.65) {
					answerpanel.FindChild ("Content").FindChild ("Stats").FindChild ("AestheticSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "High";
				} else {
					answerpanel.FindChild ("Content").FindChild ("Stats").FindChild ("AestheticSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Very High";
				}
			}
		}
	
	}

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
