using UnityEngine;

public class EmployeeClickEvent : MonoBehaviour {
    public bool clickable = true;

	// Use this for initialization
	void Start () {
	
	}

    void OnMouseUp()
    {
        // Opens stats only when no other window is open. The parent is passed because this
        // collider sits on a child of the employee.
        if (clickable == true && GameManager.Instance.noActiveWindow())
        {
            GameManager.Instance.showemployeestats(transform.parent);
        }
    }
	// Update is called once per frame
	void Update () {
        
	}
}
