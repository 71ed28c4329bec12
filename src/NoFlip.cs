using UnityEngine;

/// <summary>
/// Keeps the sign of localScale.x it had at Awake, so this object never mirrors even when something
/// else negates its x scale.
/// </summary>
public class NoFlip : MonoBehaviour {
	int initialscale=1;
	
	// Use this for initialization
	void Awake () {

		if(transform.localScale.x < 0){
			initialscale = -1;
		}else{
			initialscale = 1;
		}

	}
	
	// Update is called once per frame
	void Update () {
        // Only the sign is forced; the magnitude is kept, so x scale animations still apply.
        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * initialscale, transform.localScale.y, transform.localScale.z);
    }
}
