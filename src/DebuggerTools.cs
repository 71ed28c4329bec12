using UnityEngine;
using Bombebommen;

/// <summary>
/// Can only sit on an object that also has a GameManager.
/// </summary>
[RequireComponent(typeof(GameManager))]
public class DebuggerTools : MonoBehaviour 
{	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
}
