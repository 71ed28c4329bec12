/*
 * Data for one vacation option: cost, time, images, description, and motivationincrement and
 * maxmotivationincrement values limited to 0 to 100 in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class Vacation {

	public string name;

	public float cost;

	public int time;
	
	public Sprite sprite;

	public Sprite thumb;

	[TextArea]
	public string description;

	[Range(0,100)]
	public int motivationincrement;

	[Range(0,100)]
	public int maxmotivationincrement;

	public bool _excludeindemo=false;
	
	private void initStats(){}
}
