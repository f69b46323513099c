/*
 * Keeps at most one waypoint active, the one at index target, moves that index forward on
 * ChangeTarget, and passes reached waypoint numbers on to WaypointReached listeners.
 */
using System;
using UnityEngine;

namespace NorreNex.ArrowWaypointer
{
    public class WaypointController : MonoBehaviour
    {
        public Transform player;
        public Waypoint[] waypoints;
        public event Action<int> WaypointReached;
        private int target;

        void Start()
        {
            for (int i = 0; i < waypoints.Length; i++)
            {
                waypoints[i].gameObject.SetActive(i == target);
            }
        }

        public void ChangeTarget()
        {
            waypoints[target].gameObject.SetActive(false);
            // With three waypoints, the third call leaves target at 3 and nothing active.
            if (++target < waypoints.Length)
            {
                waypoints[target].gameObject.SetActive(true);
            }
        }

        public void WaypointEvent(int waypointNumber)
        {
            WaypointReached?.Invoke(waypointNumber);
        }
    }
}
