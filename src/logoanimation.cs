using UnityEngine;
using DG.Tweening;

public class logoanimation : MonoBehaviour {
	
	public Transform tes2;
    void Awake()
    {
		
	}
	void Start () {
	// Child sprites start fully transparent and fade in only after the logo's scale-up and settle
	// finish.
	foreach (SpriteRenderer sp in tes2.GetComponentsInChildren<SpriteRenderer>())
	{
		sp.color = new Color(sp.color.r,sp.color.g,sp.color.b,0);
	}
	
	GetComponent<Transform>().DOScale(1.2f,1.5f).SetUpdate(true).OnComplete(settle);
	// From() fades in from alpha 0, on unscaled time like the scale tweens, so it runs while timeScale is 0.
	GetComponent<SpriteRenderer>().DOFade(0f, 1.9f).From().SetUpdate(true);
	}

	void settle(){
        GetComponent<Transform>().DOScale(0.95f, 0.4f).SetUpdate(true).OnComplete(fadeinchildren);
	}
	
	void fadeinchildren(){
	foreach (SpriteRenderer sp in tes2.GetComponentsInChildren<SpriteRenderer>())
	{
        sp.DOFade(1, 1).SetUpdate(true);;
	}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
