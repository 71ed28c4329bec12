/*
 * Drives a slide-in HUD panel that shows the progress of the current feature, research or
 * contract. Each setdetail overload sets the title and the bar sprite. It then turns the task's
 * progress into a 0-1 bar fraction and a whole-number percent, and tweens two stored fields toward
 * them. Update copies those fields into the bar fill and the label every frame. SHowHide toggles
 * the panel's slide and ignores clicks until the running slide finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LampHUDScript : MonoBehaviour {

    /// <summary>
    /// True when the panel has been slid out of view.
    /// </summary>
    bool hide;
    public Sprite researchlamp;
    public Sprite featurelamp;
    public Sprite researchbar;
    public Sprite featurebar;
    public Color featurecolor;
    public Color researchcolor;
    public float hidedelay;
    public float hidecount;
    int lamppercentage;
    float barproggress;
    /// <summary>
    /// False while a slide tween runs, so a second toggle cannot start in the middle of a slide.
    /// </summary>
    bool finished = true;
	void Start () {


	}

    public void Hide()
    {
        // Slides to local x 286.5 over one second, and finish runs when the slide completes.
        transform.DOLocalMoveX(286.5F, 1F, false).OnComplete(finish);
    }

    public void Show()
    {
        transform.DOLocalMoveX(17.5F, 1F, false).OnComplete(finish);
    }

    public void setdetail(FeatureProggress fp)
    {
        // The label names the stage before the current one, so Testing shows "(Implementation)";
        // stages not in the switch keep DesigningFeature.
        FeatureToolCategory _previous = FeatureToolCategory.DesigningFeature;

        switch (fp.Proggress)
        {
            case FeatureToolCategory.GatheringRequirement:
                _previous = FeatureToolCategory.Preparation;
                break;
            case FeatureToolCategory.DesigningFeature:
                _previous = FeatureToolCategory.GatheringRequirement;
                break;
            case FeatureToolCategory.Implementation:
                _previous = FeatureToolCategory.DesigningFeature;
                break;
            case FeatureToolCategory.Testing:
                _previous = FeatureToolCategory.Implementation;
                break;
            case FeatureToolCategory.Release:
                _previous = FeatureToolCategory.Testing;
                break;
        }


        transform.FindChild("Text").GetComponent<Text>().text = "(" + _previous + ") " + DataStore.Instance.getFeaturebyID(fp.FeatureID).Name;

        //Percentage

        float temppercentage = fp.Activity.getProgress2(GameManager.GameInstance.Date, fp.Activityhelper)/100F;

        // Rounds the whole percent up, so a fraction of 0.423 shows as 43.
        int temppercentage2 = Mathf.CeilToInt(temppercentage * 100);

        // When the shown bar is ahead of the new value, as after moving to another task, it drops
        // to half the target so the tween climbs instead of sliding down; a bar at 0.9 with a
        // target of 0.2 restarts at 0.1.
        if (barproggress > temppercentage)
        {
            barproggress = temppercentage / 2;
        }

        if (lamppercentage > temppercentage2)
        {
            // Uses integer halving, so a target of 25 restarts the label at 12.
            lamppercentage = temppercentage2 / 2;
        }

        // SetUpdate(true) makes these tweens ignore Unity's time scale; each tween lasts 1.5 times
        // daypersecond.
        DOTween.To(()=>barproggress, x=> barproggress = x, temppercentage, GameProperties.Instance.daypersecond*1.5F).SetUpdate(true);
        DOTween.To(()=>lamppercentage, x=> lamppercentage = x, temppercentage2, GameProperties.Instance.daypersecond*1.5F).SetUpdate(true);

        settype(UIName.Feature);
    }

    public void setdetail(ResearchProggress rp)
    {
        settype(UIName.Research);
        transform.FindChild("Text").GetComponent<Text>().text = rp.ResearchID.Name;


        //Percentage
        float temppercentage = rp.getResearchProggress();

        // getResearchProggress is used as a fraction just as it is returned, unlike the feature
        // and contract paths, which divide by 100.
        int temppercentage2 = Mathf.CeilToInt(temppercentage * 100);

        if (barproggress > temppercentage)
        {
            barproggress = temppercentage / 2;
        }

        if (lamppercentage > temppercentage2)
        {
            lamppercentage = temppercentage2 / 2;
        }

        DOTween.To(()=>barproggress, x=> barproggress = x, temppercentage, GameProperties.Instance.daypersecond*1.2F).SetUpdate(true);
        DOTween.To(()=>lamppercentage, x=> lamppercentage = x, temppercentage2, GameProperties.Instance.daypersecond*1.2F).SetUpdate(true);
      
    }
    public void setdetail(ContractProggress rp)
    {
        // Contracts reuse the research bar sprite.
        settype(UIName.Research);
        transform.FindChild("Text").GetComponent<Text>().text = rp.ContractName;


        //Percentage
        float temppercentage = rp.Activity.getProgress(GameManager.GameInstance.Date)/100;

        int temppercentage2 = Mathf.CeilToInt(temppercentage * 100);

        if (barproggress > temppercentage)
        {
            barproggress = temppercentage / 2;
        }

        if (lamppercentage > temppercentage2)
        {
            lamppercentage = temppercentage2 / 2;
        }

        DOTween.To(()=>barproggress, x=> barproggress = x, temppercentage, GameProperties.Instance.daypersecond*1.5F).SetUpdate(true);
        DOTween.To(()=>lamppercentage, x=> lamppercentage = x, temppercentage2, GameProperties.Instance.daypersecond*1.5F).SetUpdate(true);

    }

    void settype(UIName name)
    {
        switch(name)
        {
            case UIName.Research:
            // Any name other than Feature gets the research bar.
            default:
                transform.FindChild("Bar").FindChild("BG").FindChild("Value").GetComponent<Image>().sprite = researchbar;
                break;
            case UIName.Feature:
                transform.FindChild("Bar").FindChild("BG").FindChild("Value").GetComponent<Image>().sprite = featurebar;
                break;
        }
    }

    void finish()
    {
        hidecount = hidedelay;
        finished = true;
    }

    public void SHowHide()
    {
        // Plays the click sound and reverses the current state; calls that arrive while finished
        // is false are dropped.
        if (hide && finished)
        {
            GameManager.Instance.playsongs(soundtype.click);
            hide = false;
            finished = false;
            Show();
        }
        else if (finished)
        { 
            GameManager.Instance.playsongs(soundtype.click);
            hide = true;
            finished = false;
            Hide();
        }
    }

	// Update is called once per frame
	void Update () {
        transform.FindChild("Bar").FindChild("BG").FindChild("Value").GetComponent<Image>().fillAmount = barproggress;
        // The label is capped at 100, so a lamppercentage of 105 shows "100%".
        transform.FindChild("Bar").FindChild("Text").GetComponent<Text>().text = Mathf.Min(lamppercentage,100) + "%";
	}
}
