/*
 * Runs the story selection screen: four choice buttons show one page of DataStore's story list,
 * and picking one shows its name, description and sprite in the Description panel. The selected
 * index is page × 4 + button, and it is also the save slot index in SaveLoad.savedGames, which is
 * padded with default Game entries until that slot exists. Start needs the story list loaded to
 * count pages, then resets to page 0, choice 0. Begin opens the new-game panel for a slot whose
 * Date is default, or the Confirm panel otherwise. StartGame and LoadGame then change scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class UIStorySelection : MonoBehaviour
{
    Transform[] _choiceButton;
    Transform _pageNumberText;
    Transform _desc;

    Transform _cont;

    Transform _startingPanel;
    Transform _confirm;

    int _page = 0;
    int _maxpage;
    int _selected = 0;

    string _playerName;
    string _companyName;
    string _companydesc;

    void Awake()
    {
        _choiceButton = new Transform[4];
        _desc = transform.FindChild("Panel").FindChild("Description");
        _cont = transform.FindChild("Panel").FindChild("ContinueButton");
        _pageNumberText = transform.FindChild("Panel").FindChild("PageNumber");
        _startingPanel = transform.FindChild("StartingPanel");
        _confirm = transform.FindChild("Confirm");
        for (int i = 0; i < 4; i++)
        {
            _choiceButton[i] = transform.FindChild("Panel").FindChild("ChoiceButton" + (i + 1));
        }
    }

    void init()
    {
        _page = 0;
        _selected = 0;
        ChangePage(_page);
        SelectStory(_selected);
    }

    void Start()
    {
        // Rounds up so a partial last page counts: 10 stories on 4 buttons gives 2.5, so 3 pages.
        _maxpage = Mathf.CeilToInt((float)DataStore.Instance.StoryList.Count / _choiceButton.Length);
        init();
    }

    void Update()
    {

    }

    void setDesc(Transform desc, Story story)
    {
        desc.FindChild("Text").GetComponent<Text>().text = story.StoryName;
        desc.FindChild("Desc").GetComponent<Text>().text = story.Description;
        desc.FindChild("Gambar Startup").GetComponent<Image>().sprite = story.Sprite;
    }


    public void SelectStory(int choice)
    {
        // choice is the button index 0–3 on the current page, so page 2 with button 1 selects
        // story 9.
        _selected = (_page * _choiceButton.Length) + choice;
        setDesc(_desc, DataStore.Instance.StoryList[_selected]);
        SaveLoad.currentgame = _selected;
        // Pads savedGames with placeholder games so savedGames[_selected] can be read. Begin and
        // StartGame repeat the same padding.
        while (SaveLoad.savedGames.Count <= _selected)
        {
            SaveLoad.savedGames.Add(new Game("DefaultPlayerName", "DefaultCompany", string.Empty, 0));
        }
        // A Date still at its default value marks a slot with no saved progress, so the Continue
        // button is hidden.
        if (SaveLoad.savedGames[_selected].Date == default(System.DateTime))
        {
            _cont.gameObject.SetActive(false);
        }
        else
        {
            _cont.gameObject.SetActive(true);
        }
    }

    public void ChangePage(int page)
    {
        // page is a step added to the current page, not a target page. init passes the current
        // page, which is 0 at that point, so no move happens. The clamp holds the page in
        // 0.._maxpage-1: with 3 pages, +1 on the last page stays there.
        _page += page;
        _page = Mathf.Clamp(_page, 0, _maxpage - 1);
        _pageNumberText.GetComponent<Text>().text = (_page + 1) + "/ " + _maxpage;
        for (int i = 0; i < _choiceButton.Length; i++)
        {
            // On the last page, buttons past the end of the list are hidden: with 10 stories, page
            // 2 shows stories 8 and 9 and hides buttons 2 and 3.
            if (i + _page * _choiceButton.Length >= DataStore.Instance.StoryList.Count)
            {
                _choiceButton[i].gameObject.SetActive(false);
            }
            else
            {
                _choiceButton[i].gameObject.SetActive(true);
                _choiceButton[i].FindChild("Name").GetComponent<Text>().text = DataStore.Instance.StoryList[i + _page * _choiceButton.Length].StoryName;
                _choiceButton[i].GetComponent<Image>().sprite = DataStore.Instance.StoryList[i + _page * _choiceButton.Length].Sprite;
                Sprite temp = Resources.Load<Sprite>("DummyAsset/" + DataStore.Instance.StoryList[i + _page * _choiceButton.Length].Sprite);
            }
        }
    }

    public void Begin()
    {
        while (SaveLoad.savedGames.Count <= _selected)
        {
            SaveLoad.savedGames.Add(new Game("DefaultPlayerName", "DefaultCompany", string.Empty, 0));
        }
        if (SaveLoad.savedGames[_selected].Date == default(System.DateTime))
        {
            _startingPanel.gameObject.SetActive(true);
        }
        else
        {
            _confirm.gameObject.SetActive(true);
        }
    }

    public void SetPlayerName(string playerName)
    {
        _playerName = playerName;
    }

    public void SetCompanyName(string companyName)
    {
        _companyName = companyName;
    }

    public void StartGame()
    {

        while (SaveLoad.savedGames.Count <= _selected)
        {
            SaveLoad.savedGames.Add(new Game("DefaultPlayerName", "DefaultCompany", string.Empty, 0));
        }
        // The new game is built from the names passed through SetPlayerName and SetCompanyName,
        // and gets the story index as its last argument.
        SaveLoad.getcurrentgame = new Game(_playerName, _companyName, _companydesc, _selected);
        GameManager.Instance.LoadScene("1stOffice");
    }

    System.Collections.Generic.List<OfficeData> current;
    public void LoadGame()
    {
        // Makes the selected story current before loading any scene.
        GameManager.GameInstance.CurrentStory = DataStore.Instance.StoryList[_selected];
        SaveLoad.currentgame = _selected;
        // Finds the offices whose officeID equals the current company's companyID. The first
        // match's scene is loaded, or 1stOffice when nothing matches.
        current = DataStore.Instance.office.Where(x => x.officeID == GameManager.GameInstance.CompanyProperties.companyID).ToList();

        if (current.Count<1)
        {
            GameManager.Instance.LoadScene("1stOffice");
        }
        else
        {
            GameManager.Instance.LoadScene(current[0].officeScene);
        }
    }

	public void LoadScene(Company company){
		
	}
}
