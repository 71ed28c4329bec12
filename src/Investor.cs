/*
 * Plain serializable data for investors. An Investor holds text pools and three arrays of
 * investorevent. Each event pairs an action with choices, each choice has its own action and
 * responses, and each eventresponse carries dialogue, an image and Eventeffect pairs of type and
 * value.
 */
using UnityEngine;

[System.Serializable]
public class Investor {

	public string Name;
	public Sprite DefaultImage;
	[TextArea]
	public string Profile;
	[TextArea]
	public string[] happytext;
	[TextArea]
	public string[] dissapointedtext;
	[TextArea]
	public string[] happyinvesttext;
	[TextArea]
	public string[] dissapointedinvesttext;

	public investorevent[] beneficialevent;
	public investorevent[] disasterevent;
	public investorevent[] requestevent;
}

[System.Serializable]
public class investorevent
{
	public eventresponse action;
	public eventchoice[] choice;
}

[System.Serializable]
public class eventchoice
{
	public string textchoice;
	public eventresponse action;
	public eventresponse[] response;
}

[System.Serializable]
public class eventresponse
{
	[TextArea]
	public string dialogue;
	public Sprite image;
	public Eventeffect[] effect;
}

[System.Serializable]
public class Eventeffect
{
	public effectype type;
	public float value;
}
