// Stand-in for SWS (splineMove, PathManager): not the real library; only what src/ calls, plus the game's own members
// tes and waittime. The object moves in straight lines from waypoint to waypoint on scaled time.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
	// A route: its waypoints in order (a blank route has none).
	public class PathManager : MonoBehaviour
	{
		public Transform[] waypoints = new Transform[0];
	}

	public class splineMove : MonoBehaviour
	{
		public PathManager pathContainer;
		public float speed = 5;
		// Index of the waypoint moved to; at the end of a path, the last one.
		public int currentPoint;
		// The game's own flag, read by EmployeeBehavior and FlipMotion; nothing here sets it.
		public bool tes;
		// The game's own: seconds waited at each waypoint reached.
		public float waittime;
		// events[i] is invoked on reaching waypoint i.
		public List<UnityEvent> events = new List<UnityEvent>();
		bool moving, paused;
		float waitLeft;
		int run;

		public void SetPath(PathManager newPath) { Stop(); pathContainer = newPath; StartMove(); }

		// A path without waypoints ends at once, with no event.
		public void StartMove()
		{
			currentPoint = 0; paused = false; waitLeft = 0; run++;
			moving = pathContainer != null && pathContainer.waypoints.Length > 0;
		}

		public void Stop() { moving = false; }
		// src/ pauses with 0 only: paused until Resume.
		public void Pause(float seconds) { paused = true; }
		public void Resume() { paused = false; }
		public void ChangeSpeed(float value) { speed = value; }

		void Update()
		{
			if (!moving || paused) return;
			if (waitLeft > 0) { waitLeft -= Time.deltaTime; return; }
			Vector3 to = pathContainer.waypoints[currentPoint].position, d = to - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = d.magnitude <= step ? to : transform.position + d * (step / d.magnitude);
			if (transform.position != to) return;
			int r = run;
			if (currentPoint < events.Count && events[currentPoint] != null) events[currentPoint].Invoke();
			if (r != run || !moving) return; // the event set a new path or stopped
			waitLeft = waittime;
			if (currentPoint < pathContainer.waypoints.Length - 1) currentPoint++; else moving = false;
		}
	}
}
