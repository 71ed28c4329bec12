/*
 * Shows one notification or question at a time from GameProggress's message queue. messageboxnode
 * holds a queued message, and setContent(node) records it as shown. It fills the title, text,
 * optional image, optional candidate stat panel, and either a confirm button or shuffled answer
 * buttons. setchoice maps the clicked button back to the original choice index and reports it with
 * the event name to GameManager. OnEnable plays the sound stored by the last setContent and pauses
 * the game. Close removes the shown node from the queue and asks for the next one, and OnDisable
 * resumes the game.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class messageboxnode
{
	public string title;
	public string content;
	public string[] choice;
	public int priority;
	public Sprite Image;
	public Employee candidate;
	public eventname ev;
    public int sound;

	/// <summary>
	/// Default argument order differs from setContent's, so positional calls must follow this
	/// signature.
	/// </summary>
	public messageboxnode(string content = "", int priority = 0, Sprite image = null, string[] choice = null, string title = "Notification", Employee can = null, eventname ev = eventname.none, int _sound = 0)
	{
		this.title = title;
		this.content = content;
		this.choice = choice;
		this.priority = priority;
		Image = image;
		candidate = can;
		this.ev = ev;
		sound = _sound;
	}
}

public class UIMessageBox : MonoBehaviour
{
	Transform titletransform, contentransform, answerpanel, confirmbutton, detailbutton, imagetransform, hirepanel, employeename, employeesalary, employeet, employeeu, emploeea, employeem, employeeskills, employeei;
	bool needanswer;
	eventname ev;
	int sound;
	/// <summary>
	/// scramblechoice[i] is the original choice index shown on answer button i.
	/// </summary>
	int[] scramblechoice;
    List<int> scramblechoicetemp;
	int randomtemp;
	messageboxnode shown;


	void Awake()
	{
		init();
	}

	/// <summary>
	/// Runs from Awake, and again from setContent when that is called before Awake has cached the
	/// transforms.
	/// </summary>
	void init()
	{
		Transform tempfindtrf = transform.FindChild("MessageBoxLayout").FindChild("Content");
		titletransform = tempfindtrf.FindChild("Title");
		contentransform = tempfindtrf.FindChild("TextLayout").FindChild("Text");
		answerpanel = tempfindtrf.FindChild("TextLayout").FindChild("Prop").FindChild("AnswerLayout");
		confirmbutton = tempfindtrf.FindChild("TextLayout").FindChild("Prop").FindChild("Button");
		detailbutton = tempfindtrf.FindChild("TextLayout").FindChild("Prop").FindChild("Detail");
		imagetransform = tempfindtrf.FindChild("TextLayout").FindChild("Image");
		hirepanel = transform.FindChild("HirePanel");

		tempfindtrf = hirepanel.FindChild("StatPanel");
		employeename = tempfindtrf.FindChild("Image").FindChild("Name");
		employeei = tempfindtrf.FindChild("Image").FindChild("CharaImage");
		employeesalary = tempfindtrf.FindChild("Image").FindChild("Salary");
		employeeskills = tempfindtrf.FindChild("Skills");
		tempfindtrf = tempfindtrf.FindChild("Stats");
		employeet = tempfindtrf.FindChild("Tech");
		employeeu = tempfindtrf.FindChild("Usability");
		emploeea = tempfindtrf.FindChild("Aesthetic");
		employeem = tempfindtrf.FindChild("Marketing");
	}

	public void setContent(string content = "", string title = "Notification", Sprite image = null, string[] choice = null, Employee can = null, eventname ev = eventname.none, int _sound = 0)
	{
		if (titletransform == null)
		{
			init();
		}
		titletransform.GetComponent<Text>().text = title;
		contentransform.GetComponent<Text>().text = content;
		// The hire panel is hidden on every call; only the detail button appears when a candidate
		// is given.
		hirepanel.gameObject.SetActive(false);

		this.ev = ev;

        Debug.Log("set " + _sound);
		sound = _sound;

		if (image == null)
		{
			imagetransform.gameObject.SetActive(false);
		}
		else
		{
			imagetransform.gameObject.SetActive(true);
			imagetransform.GetComponent<Image>().sprite = image;
		}

		if (can == null)
		{
			detailbutton.gameObject.SetActive(false);
		}
		else
		{
			detailbutton.gameObject.SetActive(true);
			employeename.GetComponent<Text>().text = can.Employeename;
			employeei.GetComponent<Image>().sprite = can.Avatar;
			employeesalary.GetComponent<Text>().text = can.Salary + "$ /Month";
			
			// Each bar fills to Value/Max, so tech 40 of 100 gives 0.4 next to the text "40/100".
			employeet.FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = can.Stats["tech"].Value / can.Stats["tech"].Max;
			employeet.FindChild("Ammount").GetComponent<Text>().text = can.Stats["tech"].Value + "/" + can.Stats["tech"].Max;
			
			employeeu.FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = can.Stats["usability"].Value / can.Stats["usability"].Max;
			employeeu.FindChild("Ammount").GetComponent<Text>().text = can.Stats["usability"].Value + "/" + can.Stats["usability"].Max;
			
			emploeea.FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = can.Stats["aesthetic"].Value / can.Stats["aesthetic"].Max;
			emploeea.FindChild("Ammount").GetComponent<Text>().text = can.Stats["aesthetic"].Value + "/" + can.Stats["aesthetic"].Max;

			employeem.FindChild("BarBG").FindChild("Bar").GetComponent<Image>().fillAmount = can.Stats["marketing"].Value / can.Stats["marketing"].Max;
			employeem.FindChild("Ammount").GetComponent<Text>().text = can.Stats["marketing"].Value + "/" + can.Stats["marketing"].Max;

			if (can.Skillslist.Count > 0)
			{
				// Child 0 of the skills panel is left untouched; child i shows skill i-1 by its
				// FeatureTool name. With 2 skills and 5 children, children 1 and 2 show and 3 and
				// 4 hide.
				for (int i = 1; i < employeeskills.childCount; i++)
				{
					if (i - 1 < can.Skillslist.Count)
					{
						employeeskills.GetChild(i).gameObject.SetActive(true);
						employeeskills.GetChild(i).GetComponent<Text>().text = "- "+DataStore.Instance.FeatureTool[can.Skillslist[i - 1]].FeatureToolName;
					}
					else
					{
						employeeskills.GetChild(i).gameObject.SetActive(false);
					}
				}
			}
			else
			{
				// With no skills, child 1 reads "- None" and all later children are hidden.
				employeeskills.GetChild(1).gameObject.SetActive(true);
				employeeskills.GetChild(1).GetComponent<Text>().text = "- None";
				for (int i = 2; i < employeeskills.childCount; i++)
				{
					employeeskills.GetChild(i).gameObject.SetActive(false);
				}
			}
		}

		// Reset so a message without choices leaves no mapping from an earlier one.
		scramblechoice = new int[0];
		if (choice == null || choice.Length < 1)
		{
			needanswer = false;
			confirmbutton.gameObject.SetActive(true);
			answerpanel.gameObject.SetActive(false);
		}
		else
		{
			needanswer = true;
			confirmbutton.gameObject.SetActive(false);
			answerpanel.gameObject.SetActive(true);
			scramblechoice = new int[choice.Length];
            scramblechoicetemp = new List<int>();
            for (int i=0;i<choice.Length;i++)
            {
                scramblechoicetemp.Add(i);
            }

            // Draws the indices without replacement: each step picks one remaining index, with max
            // exclusive in the integer Random.Range, and removes it. For three choices the pool
            // [0,1,2] might give 1, then 0, then 2, so scramblechoice is [1,0,2].
            for (int i=0;i<choice.Length;i++)
            {
                randomtemp=Random.Range(0,scramblechoicetemp.Count);
                scramblechoice[i]=scramblechoicetemp[randomtemp];

                scramblechoicetemp.RemoveAt(randomtemp);
            }

			// Buttons past the choice count are hidden; choices beyond the number of buttons are
			// not shown.
			for (int i = 0; i < answerpanel.childCount; i++)
			{
				answerpanel.GetChild(i).gameObject.SetActive(false);
				if (i < choice.Length)
				{
					answerpanel.GetChild(i).gameObject.SetActive(true);
					answerpanel.GetChild(i).FindChild("Text").GetComponent<Text>().text = choice[scramblechoice[i]];
				}
			}
		}
	}

	public void setContent(messageboxnode node)
	{
		shown = node;
		setContent(node.content, node.title, node.Image, node.choice, node.candidate, node.ev, node.sound);
	}

	public void setchoice(int i)
	{
		// With one choice or none, the index is passed straight through, since the mapping would
		// be the identity or empty.
		if (scramblechoice.Length <= 1)
		{
			GameManager.Instance.seteventresponse(i, ev);
		}
		else
		{
			GameManager.Instance.seteventresponse(scramblechoice[i], ev);
		}
		// Cleared so that Close goes ahead.
		needanswer = false;
		Close();
	}

	// Use this for initialization
	void Start()
	{

	}

	/// <summary>
	/// sound -1 plays the bad-result sound, 0 the message sound, 1 the menu sound, and any other
	/// value plays nothing. Time scale is only zeroed when GameManager is not already paused.
	/// </summary>
	void OnEnable()
	{
		Debug.Log(sound);
        switch (sound)
        {
            case -1: GameManager.Instance.playsongs(soundtype.resultbad); break;
            case 0: GameManager.Instance.playsongs(soundtype.message); break;
            case 1: GameManager.Instance.playsongs(soundtype.menu); break;
            default: break;
        }

		if (!GameManager.Instance.IsPaused)
		{
			Time.timeScale = 0;
		}
		GameManager.Instance.PauseGame();
	}

	public void Close()
	{
		// While an answer is pending, Close does nothing, so only setchoice can dismiss a
		// question.
		if (!needanswer)
		{
			// The message on screen is removed; a higher priority one queued meanwhile may stand
			// before it, and the next one in the queue is shown.
			if (GameProggress.Instance.messageboxlist.Count > 0)
			{
				GameProggress.Instance.messageboxlist.Remove(shown);
                if (GameProggress.Instance.messageboxlist.Count > 0)
                {
                    // Turning the layout off and on reruns the disable and enable callbacks on it
                    // and its children before the next message is taken.
                    transform.FindChild("MessageBoxLayout").gameObject.SetActive(false);
                    transform.FindChild("MessageBoxLayout").gameObject.SetActive(true);
                    GameProggress.Instance.checkqueue();
                }
                GameManager.Instance.setCursor(0);
			}
			// Runs whether or not the queue had entries.
			GameProggress.Instance.checkqueue();
		}
	}

	void OnDisable()
	{
		GameManager.Instance.ResumeGame();
	}

	// Update is called once per frame
	void Update()
	{

	}
}
