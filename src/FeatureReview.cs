/*
 * Serializable pairing of an avatar sprite and name with review strings.
 */
using UnityEngine;

[System.Serializable]
public class FeatureReview{
	public Sprite ava;
	public string avaname;
	[TextArea]
	public string[] review;
	public FeatureReview(){}
}
