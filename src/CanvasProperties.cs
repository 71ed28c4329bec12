using UnityEngine;

/// <summary>
/// Has no fields, and its Start and Update do nothing.
/// </summary>
public class CanvasProperties : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
