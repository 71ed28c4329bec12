/*
 * Mirrors the object horizontally each frame so it faces the splineMove's current waypoint, with
 * the sense reversed while smove.tes is set.
 */
using SWS;
using UnityEngine;

public class FlipMotion : MonoBehaviour
{
    splineMove smove;
    void Start()
    {
        smove = GetComponent<splineMove>();
    }
    void Update()
    {
        // With tes false, a waypoint to the right gives scale x 1 and one to the left gives -1.
        // The Length check keeps currentPoint inside the array, and an equal x leaves the scale
        // unchanged.
        if(!smove.tes && smove.pathContainer != null)
        {
            if(smove.pathContainer.waypoints.Length > smove.currentPoint && transform.position.x < smove.pathContainer.waypoints[smove.currentPoint].position.x)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else if (smove.pathContainer.waypoints.Length > smove.currentPoint && transform.position.x > smove.pathContainer.waypoints[smove.currentPoint].position.x)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
        }
        else if (smove.pathContainer != null)
        {
            if (smove.pathContainer.waypoints.Length > smove.currentPoint && transform.position.x < smove.pathContainer.waypoints[smove.currentPoint].position.x)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            else if (smove.pathContainer.waypoints.Length > smove.currentPoint && transform.position.x > smove.pathContainer.waypoints[smove.currentPoint].position.x)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }
}
