using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

/// <summary>
/// Options panel component.
/// </summary>
public class UIOptionScript : MonoBehaviour
{

	public UIOptionScript() 
	{
	}

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ApplyOption()
	{
	}
}
