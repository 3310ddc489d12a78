/*
 * Attaches the player to a rope it touches and reports rope changes. A Player-tagged collider
 * triggers the grab when the player is not holding a rope and this is not the rope it held last.
 * The grab adds a DistanceJoint2D that pins the player almost onto this rope's Rigidbody2D and
 * tells the player it is holding. It then raises the rope-change event if a previous rope exists
 * and sets the pull direction from the parent RopeContainer's swing side.
 */
using UnityEngine;

namespace Stage5
{
    public class Rope : MonoBehaviour
    {
        public delegate void OnPlayerChangeRope();
        public static event OnPlayerChangeRope OnPlayerChangeRopeEventHandler;

        void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Player")
            {
                GameObject _target = target.gameObject;
                CharlieHoldRope CharlieHoldRope = _target.GetComponent<CharlieHoldRope>();

                // The last rope is compared by name, so ropes sharing a name count as the same
                // rope; with no last rope, only holdRope decides.
                if ((CharlieHoldRope.lastHoldRope != null && CharlieHoldRope.lastHoldRope.name != gameObject.name && !CharlieHoldRope.holdRope) || (CharlieHoldRope.lastHoldRope == null && !CharlieHoldRope.holdRope))
                {
                    CharlieHoldRope.holdRope = true;

                    DistanceJoint2D distanceJoint = _target.AddComponent<DistanceJoint2D>();
                    distanceJoint.autoConfigureConnectedAnchor = false;
                    distanceJoint.anchor = new Vector2(0.48f, 0.45f);
                    distanceJoint.connectedAnchor = new Vector2(0, -0.57f);
                    distanceJoint.connectedBody = GetComponent<Rigidbody2D>();
                    distanceJoint.autoConfigureDistance = false;
                    // The anchors are local to the player and rope, and a distance of 0.005 keeps
                    // the two points almost together.
                    distanceJoint.distance = 0.005f;

                    CharlieHoldRope.PlayerHoldRope();

                    // A grab with no previous rope scores nothing. RopeSpawner sets lastHoldRope
                    // at start, so the first swing to a new rope does score.
                    if (CharlieHoldRope.lastHoldRope != null)
                    {
                        if(OnPlayerChangeRopeEventHandler != null)
                        {
                            OnPlayerChangeRopeEventHandler();
                        }                        
                    }
                    // Set only after the event check, so the check still sees the previous rope.
                    CharlieHoldRope.lastHoldRope = gameObject;


                    // set pull animation 
                    RopeContainer ropeContainer = transform.parent.gameObject.GetComponent<RopeContainer>();
                    if (ropeContainer.negativeAngle)
                    {
                        CharlieHoldRope.PlayerPull(true);
                    }
                    else
                    {
                        CharlieHoldRope.PlayerPull(false);
                    }


                }
            }
        }
    }
}
