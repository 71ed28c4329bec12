/*
 * Sets the attached Scrollbar's value to 1 each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class scrollbugfix : MonoBehaviour {

	void OnEnable () {
			this.GetComponent<Scrollbar>().value = 1;
	}
}
