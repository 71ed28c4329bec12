using UnityEngine;

/// <summary>
/// Has no behaviour; it only marks objects in the scene.
/// </summary>
public class dialogswitch : MonoBehaviour {
	void Start () {
	
	}
	
    void OnEnable()
    {
		
	}

	// Update is called once per frame
	void Update () {
	
	}
}
