/*
 * Ends a buy animation: moveend asks the UIFurniture2 on this object or a parent to execute the
 * purchase, then hides the parent object and this one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIBuyAnimation : MonoBehaviour {
    public Transform lineparent, car;
    private Vector3 lineparentinitpos,carinitpos;

	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void moveend()
    {
        // The purchase is executed before either object is hidden.
        transform.GetComponentInParent<UIFurniture2>().executebuy();
        transform.parent.gameObject.SetActive(false);
        transform.gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
