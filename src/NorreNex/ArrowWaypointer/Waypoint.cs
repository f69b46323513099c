/*
 * Advances a WaypointController to its next target when the player reaches this waypoint, by
 * distance each frame or by a trigger collision.
 */
using UnityEngine;

namespace NorreNex.ArrowWaypointer
{
    public class Waypoint : MonoBehaviour
    {
        public int radius;
        public WaypointController waypointController;
        public int waypointNumber;

        void Update()
        {
            // The player check comes first so the distance test never reads a missing transform.
            if ((waypointController.player) && (Vector3.Distance(transform.position, waypointController.player.position) < radius))
            {
                waypointController.ChangeTarget();
            }
        }

        public void OnTriggerEnter(Collider col)
        {
            if (col.gameObject.tag == "Player")
            {
                print(col);
                // A trigger entry also reports this waypoint's number before advancing.
                waypointController.WaypointEvent(waypointNumber);
                waypointController.ChangeTarget();
            }
        } 
    }
}
