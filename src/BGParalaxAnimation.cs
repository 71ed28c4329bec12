/*
 * Slides each transform in anima along the unit direction from initpos to endpos every physics
 * step, at the speed set on the required BGParalaxManager. Start records their starting positions.
 * Once any one reaches endpos, all of them return to those positions, so the group loops.
 */
using UnityEngine;


[RequireComponent(typeof(BGParalaxManager))]
public class BGParalaxAnimation : MonoBehaviour {

	public	Transform[]		anima;
	public	Vector3			initpos;
	public	Vector3			endpos;

	private Vector3[]		animatemp;
	private	Vector3   		direction;
	// Use this for initialization
	void Start ()
	{
		direction = endpos - initpos;
		direction = direction / direction.magnitude;
		animatemp = new Vector3[anima.Length];
		for(int i = 0 ; i < anima.Length ; i++)
		{
			animatemp[i] = anima[i].position;
		}
	}
	
	void FixedUpdate () 
	{
		for(int i = 0 ; i < anima.Length ; i++)
		{
			anima[i].position += direction * GetComponent<BGParalaxManager>().speed * Time.deltaTime;
			if(arrived(anima[i]) == true)
			{
				anima[i].position = initpos;
				for(int j = 0 ; j < anima.Length ; j++)
				{
					anima[j].position = animatemp[j];
				}
			}
		}
	}
	
	/// <summary>
	/// True once check has reached or passed endpos on every axis that direction moves along, and
	/// axes with zero direction are ignored. For example, with direction (-1,0,0) and endpos.x -10,
	/// x -9.5 gives false and x -10.2 gives true.
	/// </summary>
	public bool arrived(Transform check)
	{
		if(direction.x > 0.0f && check.position.x < endpos.x)	return false;
		if(direction.x < 0.0f && check.position.x > endpos.x)	return false;
		if(direction.y > 0.0f && check.position.y < endpos.y)	return false;
		if(direction.y < 0.0f && check.position.y > endpos.y)	return false;
		if(direction.z > 0.0f && check.position.z < endpos.z)	return false;
		if(direction.z < 0.0f && check.position.z > endpos.z)	return	false;
		return true;
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
