using UnityEngine;
using UnityEngine.AI;

//A sample script to click and move with a NavMeshAgent.
[RequireComponent(typeof(NavMeshAgent))]
public class ClickToMove : MonoBehaviour {

	NavMeshAgent navAgent;

	void Awake(){
		navAgent = GetComponent<NavMeshAgent>();
	}

	void Update() {

		RaycastHit hit;
		// Moves only when the click ray hits a collider.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)){
			navAgent.SetDestination(hit.point);
		}
	}
}
