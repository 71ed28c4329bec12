/*
 * Data for one training option: cost, time, images, a featuretoolunlock, an _excludeindemo flag, a
 * description, a maximum statvalue and per-stat increments. Each statvalue pairs a stattype with a
 * value from 0 to 100.
 */
using UnityEngine;

[System.Serializable]
public class Training {

	public string name;

	public float cost;

	public int time;

	public Sprite spriteimage;

	public Sprite thumb;

	public featuretoolunlock unlock;

	public bool _excludeindemo=false;
	
	[TextArea]
	public string description;

	public statvalue maxvalue;

	public statvalue[] statincrement;

}

[System.Serializable]
public class statvalue
{
	public stattype stat;
	[Range(0,100)]
	public int value;
}
