using SWS;
using UnityEngine;

/// <summary>
/// Faces the sprite toward the waypoint it is heading for by mirroring X; only acts while the index
/// is inside the waypoint array, so the last facing is kept past the end.
/// </summary>
public class FlipMotion : MonoBehaviour
{
    splineMove tes;
    void Start()
    {
        tes = GetComponent<splineMove>();
    }
    void Update()
    {
        // The tes flag inverts the mapping, so the same direction of travel gives the opposite
        // scale; equal X leaves the scale unchanged.
        if(!tes.tes && tes.pathContainer != null)
        {
            if(tes.pathContainer.waypoints.Length > tes.currentPoint && transform.position.x < tes.pathContainer.waypoints[tes.currentPoint].position.x)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else if (tes.pathContainer.waypoints.Length > tes.currentPoint && transform.position.x > tes.pathContainer.waypoints[tes.currentPoint].position.x)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
        }
        else if (tes.pathContainer != null)
        {
            if (tes.pathContainer.waypoints.Length > tes.currentPoint && transform.position.x < tes.pathContainer.waypoints[tes.currentPoint].position.x)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            else if (tes.pathContainer.waypoints.Length > tes.currentPoint && transform.position.x > tes.pathContainer.waypoints[tes.currentPoint].position.x)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }
}
