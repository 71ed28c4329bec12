/*
 * Floor trigger zone that, when a collider tagged Employee enters, has that worker's
 * EmployeeBehavior pause for delay seconds, switch to path, show Emot or change speed, according
 * to type; other type values do nothing.
 */
using UnityEngine;

public class FloorEvent : MonoBehaviour {
	public eventtype type;
	public SWS.PathManager path;
	public int delay =2;
	public emot Emot;
	public float speed;

	void OnTriggerEnter2D (Collider2D coll){
		if (coll.gameObject.tag.Equals ("Employee")) {
			switch (type) {
			case eventtype.wait:
				coll.gameObject.GetComponent<EmployeeBehavior> ().wait(delay);
				break;
			case eventtype.setpath:
				coll.gameObject.GetComponent<EmployeeBehavior> ().setPath (path);
				break;
			case eventtype.emoticon:
				coll.gameObject.GetComponent<EmployeeBehavior> ().setEmoticon (Emot);
				break;
			case eventtype.setspeed:
				coll.gameObject.GetComponent<EmployeeBehavior> ().setspeed(speed);
				break;
			}
		}
	}
}
