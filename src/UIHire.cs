/*
 * Runs a hiring window, shown while the game is paused, where the player browses the hire methods
 * in DataStore.Instance.HireMethod and pays to start one. Enabling the window either shows a
 * notice, when a hire is already in GameManager.GameInstance.HireOnProggress, or resets the
 * selection and animates the panel in. The arrow buttons call ChangeMethod, which steps and wraps
 * _selected, and setDesc reads that index to fill the panel. PlaceAds charges the price and queues
 * a HireProggress with freshly generated employees.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections.Generic;

public class UIHire : MonoBehaviour {

    Transform _employeeList, _leftArrow, _rightArrow, _hireName, _hireImage, _hirePrice, _hireDesc, _notif, _numberofemployee;
    /// <summary>
    /// Index into DataStore.Instance.HireMethod, kept within 0..Count-1 by ChangeMethod whenever at
    /// least one method exists.
    /// </summary>
    int _selected;

    /// <summary>
    /// Child paths must match the hierarchy. A missing child leaves its field null, and the first
    /// later use of that field throws.
    /// </summary>
    void Awake()
    {
        _hireName = transform.FindChild("Panel").FindChild("Content").FindChild("HireMethod");
        _hireImage = transform.FindChild("Panel").FindChild("Content").FindChild("Image");
        _hirePrice = transform.FindChild("Panel").FindChild("Content").FindChild("Button").FindChild("Text");
        _hireDesc = transform.FindChild("Panel").FindChild("Content").FindChild("Description");
        _leftArrow = transform.FindChild("Panel").FindChild("Content").FindChild("LeftArrowButton");
        _rightArrow = transform.FindChild("Panel").FindChild("Content").FindChild("RightArrowButton");
        _numberofemployee = transform.FindChild("Panel").FindChild("Content").FindChild("Number");
        _employeeList = transform.FindChild("EmployeeList");
        _notif= transform.FindChild("Notif");
    }
	// Use this for initialization
    void Start()
    {
               
	}

    void OnEnable(){
        Time.timeScale = 0;
        GameManager.Instance.PauseGame();

        // A pending hire blocks a new one. Because PlaceAds adds to HireOnProggress, the first
        // opening after a purchase lands here.
        if (GameManager.GameInstance.HireOnProggress.Count > 0)
        {
            _notif.gameObject.SetActive(true);
            transform.FindChild("Panel").gameObject.SetActive(false);
        }
        else
        {
            _notif.gameObject.SetActive(false);
            transform.FindChild("Panel").gameObject.SetActive(true);
            // Each opening starts on the first method. Calling ChangeMethod with no argument only
            // refreshes the panel, without the click sound.
            _selected = 0;
            ChangeMethod();

            // DOFade(0).From() starts each graphic at alpha 0 and fades it up to its current
            // alpha, which OnDisable resets to 1.
            foreach (Image img in transform.FindChild("Panel").GetComponentsInChildren<Image>())
            {
                img.DOFade(0, 0.6f).From().SetUpdate(true);
            }
            foreach (Text txt in transform.FindChild("Panel").GetComponentsInChildren<Text>())
            {
                txt.DOFade(0, 0.6f).From().SetUpdate(true);
            }
            // Scale tween overshoots to 1.1 and settle brings it back to 1. SetUpdate(true) runs it
            // on unscaled time, since timeScale was just set to 0.
            transform.FindChild("Panel").DOScale(1.1f, 0.3f).OnComplete(settle).SetUpdate(true);
        }
        
    }

    void OnDisable(){
        GameManager.Instance.ResumeGame();

        // Scale 0 and full alpha give the next OnEnable a known start, even if a fade was cut
        // short by disabling.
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

    void settle()
    {
        transform.FindChild("Panel").DOScale(1, 0.1f).SetUpdate(true);
    }

    public void ChangeMethod(int i=0){
        // With 3 methods, index 0 plus i = -1 gives -1, which wraps to 2; index 2 plus i = 1 gives
        // 3, which wraps to 0.
        _selected += i;
        if(i!=0){GameManager.Instance.playsongs(soundtype.click);}
        if (_selected < 0)
        {
            _selected = DataStore.Instance.HireMethod.Count - 1;
        }
        if (_selected >= DataStore.Instance.HireMethod.Count)
        {
            _selected = 0;
        }
        // With one method or none there is nothing to browse, so both arrows are hidden.
        if (DataStore.Instance.HireMethod.Count <= 1)
        {
            _leftArrow.gameObject.SetActive(false);
            _rightArrow.gameObject.SetActive(false);
        }
        else
        {
            _leftArrow.gameObject.SetActive(true);
            _rightArrow.gameObject.SetActive(true);
        }
        // Clearing the EventSystem selection keeps the clicked arrow from staying in its selected
        // state.
        EventSystem.current.SetSelectedGameObject(null);
        setDesc();
    }

    void setDesc(){
        _hireName.GetComponent<Text>().text = DataStore.Instance.HireMethod[_selected].Name;
        _hireImage.GetComponent<Image>().sprite = DataStore.Instance.HireMethod[_selected].Sprite;

        // A price of 0 shows "Free"; any other price gets a dollar prefix, so 500 shows "$500".
        if (DataStore.Instance.HireMethod[_selected].Price == 0)
        {
            _hirePrice.GetComponent<Text>().text = "Free";
        }
        else{
            _hirePrice.GetComponent<Text>().text = "$"+DataStore.Instance.HireMethod[_selected].Price;
        }

        _hireDesc.GetComponent<Text>().text = DataStore.Instance.HireMethod[_selected].Desc;
        _numberofemployee.GetComponent<Text>().text = "Number of Employee : " + DataStore.Instance.HireMethod[_selected].EmployeeAmmount;
    }

    /// <summary>
    /// Builds EmployeeAmmount candidates up front with the method's Ratio and NotableStats; a count
    /// of 0 or less yields an empty list.
    /// </summary>
    List<Employee> generateEmployee(HireAds method)
    {
        List<Employee> e = new List<Employee>();
        for (int i = 0; i < method.EmployeeAmmount; i++)
        {
            e.Add(GameManager.Instance.generateEmployee2(method.Ratio, method.NotableStats));
        }

        return e;
    }

    public void PlaceAds()
    {
        // A price equal to cashtemp is affordable. The cost is deducted by adding its negative,
        // then a "HireBegin" event with the method name is sent.
        if (DataStore.Instance.HireMethod[_selected].Price <= GameManager.Instance.cashtemp)
        {
            GameManager.Instance.playsongs(soundtype.cashout);
            GameManager.Instance.Addcash(-DataStore.Instance.HireMethod[_selected].Price);
            GameManager.GameInstance.HireOnProggress.Add(new HireProggress(DataStore.Instance.HireMethod[_selected], generateEmployee(DataStore.Instance.HireMethod[_selected])));
            GameManager.Instance.senddata("HireBegin", DataStore.Instance.HireMethod[_selected].Name);
            GameManager.Instance.deactiveallwindow();
        }
        else
        {
            GameManager.Instance.ShowWarning("Whoops. It looks like you don't have enough money. Try to do some contract work.");
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
