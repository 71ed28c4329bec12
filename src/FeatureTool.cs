/*
 * Serializable tool record with cost, time, description, images and Tech, Usability and Aesthetic
 * ratings; Range limits only Inspector editing to 0–10.
 */
using UnityEngine;

[System.Serializable]
public class FeatureTool{
	public string FeatureToolName;
	public FeatureToolCategory Category;
	public int Cost;
	public int Time;
	[Range(0, 10)]
	public int Tech;
	[Range(0, 10)]
	public int Usability;
	[Range(0, 10)]
	public int Aesthetic;
	[TextArea]
	public string desc;
	public Sprite ToolImage;
	public Sprite thumb;
	public FeatureTool(){}
}
