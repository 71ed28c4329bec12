/*
 * Holds a name, tweet text and an integer priority, all set by the constructor, which defaults
 * them to empty strings and zero.
 */
using UnityEngine;

[System.Serializable]
public class TweetNode {

	private string _name;
	private string _tweet;
	private int _priority;

	public TweetNode(string name="",string tweet="",int priority=0) {
		_name = name;
		_tweet = tweet;
		_priority = priority;
	}
	
	public string Name {
		get {
			return _name;
		}
		set {
			_name = value;
		}
	}
	
	public string Tweet {
		get {
			return _tweet;
		}
		set {
			_tweet = value;
		}
	}
	
	public int Priority {
		get {
			return _priority;
		}
		
		set {
			_priority = value;
		}
	}

	/// <summary>
	/// Start and Update are empty. Because the class does not derive from MonoBehaviour, Unity
	/// never calls them.
	/// </summary>
	void Start () {
	
	}

	void Update () {
	
	}
}
