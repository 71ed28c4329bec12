/*
 * Drag-and-drop card for a feature on a board whose columns are parent objects named BackLog,
 * Doing and Done. BeginDrag records the start positions, and drag moves the card by the mouse
 * delta on each call. The trigger callbacks keep collide pointed at the collider currently
 * overlapped. EndDrag reads the move from the card's parent column to that collider and hands it
 * to the UiFeature2 controller; the card itself is always put back where the drag began.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FeatureNode2 : MonoBehaviour {
	private bool Drag;
	
	private Vector3 positionbefore;
	private Vector3 mousepositionbefore;
	/// <summary>
	/// Starts as the parent column; OnTriggerStay2D overwrites it with whatever collider the card
	/// overlaps, and OnTriggerExit2D clears it.
	/// </summary>
	public Transform collide;

	public Feature feature;
	public UiFeature2 _uifeature;
	// Use this for initialization
	void Start () {
		positionbefore = this.transform.position;
		collide = transform.parent;
		setContent ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void BeginDrag()
	{
		mousepositionbefore = Input.mousePosition;
		Drag = false;
		_uifeature.selected = transform;
		positionbefore = transform.position;
	}
	
	public void drag()
	{
		// Moves by the mouse delta since the previous call, then stores the new mouse position so
		// the deltas do not add up twice.
		transform.Translate (Input.mousePosition - mousepositionbefore);
		mousepositionbefore = Input.mousePosition;

	}
	
	public void EndDrag()
	{
		// Released over no collider, so the card snaps back.
		if(collide == null)
		{
			this.transform.position = positionbefore;
		}
		else
		{
			// The source is the card's parent column and the target is the overlapped collider.
			// BackLog→Doing and Done→Doing ask for an employee, Doing→BackLog and Doing→Done call
			// the two cancel methods, and any other drop only resets.
			switch(transform.parent.name)
			{
			case "BackLog":
				if(collide.name.Equals("Doing"))
				{
					_uifeature.selectEmployee();
				}
				resetposition();
				break;
			case "Doing":
				if(collide.name.Equals("BackLog"))
				{
					_uifeature.featureCancel2();
				}else if(collide.name.Equals("Done"))
				{
					_uifeature.featureCancel();
				}
				resetposition();
				break;
			case "Done":
				if(collide.name.Equals("Doing"))
				{
					_uifeature.selectEmployee();
				}
				resetposition();
				break;
			}
		}
	}

	public void click()
	{
		if (!Drag)
		{
			_uifeature.showdetail (feature);
		}
	}

	public void resetposition()
	{
		transform.position = positionbefore;
	}

	public void setContent()
	{
		transform.FindChild ("FeatureName").GetComponent<Text> ().text = feature.Name;
		// The feature must be assigned before Start, since Start calls this method.
		if (transform.parent.name.Equals ("Done"))
		{
			transform.FindChild ("FeatureScore").gameObject.SetActive (true);
			// The score is shown only in the Done column, rounded to one decimal, e.g. 8.26 shows
			// as 8.3.
			transform.FindChild ("FeatureScore").FindChild ("Ammount").GetComponent<Text> ().text = string.Empty + System.Math.Round ((double)GameManager.GameInstance.CompanyProperties.getFeatureScore (feature), 1);
		}
		else
		{
			transform.FindChild ("FeatureScore").gameObject.SetActive (false);
		}
	}

	public void setfeature(Feature feat)
	{
		feature = feat;
		setContent ();
	}

	void OnTriggerStay2D(Collider2D other)
	{
		collide = other.transform;
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		collide = null;
	}
}
