/*
 * Moves this object and the main camera up and down between floors that sit 30 units apart.
 * setfloor picks the new floor, stores a target for each of the two objects and starts a timed
 * move. Update then eases only their y coordinates with SmoothDamp and, once the timer runs out,
 * snaps both to their targets.
 */
using UnityEngine;

using DG.Tweening;

public class BoundaryHandler : MonoBehaviour {
	public int floor;
	public Vector3 targetposition;
	public Vector3 targetposition2;
	private Vector3 velo, velo2;
	private float currentdelay;
	public bool moving;
	public float delay = 0.5f;
	// Use this for initialization
	void Start () {
	}
	public void setfloor(int a)
	{
		floor += a;
		// The floor stays within 0 to 6, so a target is always between y 0 and 180. Example: at
		// floor 5, setfloor(3) gives 8, which is clamped to 6, so the target y is 180.
		floor = Mathf.Clamp(floor, 0, 6);

		targetposition = new Vector3(transform.position.x, floor *  30, transform.position.z);
		targetposition2 = new Vector3(Camera.main.transform.position.x, floor * 30, Camera.main.transform.position.z);
		moving = true;
		// With the default delay of 0.5 the move may last 2 seconds before it snaps.
		currentdelay = delay * 4;
	}

	// Update is called once per frame
	void Update () {
		if (currentdelay < 0 && moving) {
			moving = false;
			// The snap also restores the x and z values that were captured when setfloor was
			// called.
			transform.position = targetposition;
			Camera.main.transform.position = targetposition2;
		}
		if (moving) {
			Vector3 transformvalue = Vector3.SmoothDamp (transform.position, targetposition, ref velo, delay);
			transform.position = new Vector3 (transform.position.x, transformvalue.y, transform.position.z);
			Vector3 mainvalue = Vector3.SmoothDamp (Camera.main.transform.position, targetposition2, ref velo2, delay);
			Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x, mainvalue.y, Camera.main.transform.position.z);
			currentdelay -= Time.deltaTime;
		}
	}
}
