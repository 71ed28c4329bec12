using UnityEngine;

public class BGParalaxManager : MonoBehaviour 
{
	/// <summary>
	/// Scroll speed in world units per second, used by BGParalaxAnimation.
	/// </summary>
	public float speed;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
