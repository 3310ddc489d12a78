/*
 * Swings a rope container like a pendulum and keeps the player's pull animation in step with it.
 * The angle is sin(time × speed) × 60 degrees, with the speed drawn once per container in Start.
 * negativeAngle records the swing side, which Rope reads on a grab. FixedUpdate applies the angle
 * and, when the side flips, tells the player to change pull direction if its last held rope
 * belongs to this container.
 */
using UnityEngine;

namespace Stage5
{
    public class RopeContainer : MonoBehaviour
    {
        [HideInInspector]
        public bool negativeAngle;

        private float speed = 1;
        private float angleMax = 60;

        GameObject player;
        bool isChangeAnim = false;

        void Start()
        {
            // Per-container speed puts the ropes out of phase, e.g. at Time.time 1 and speed 1,
            // sin(1) ≈ 0.841 gives about 50.5°.
            speed = Random.Range(0.8f, 1.2f);
            // Looked up by exact object name, so the player object must keep this name.
            player = GameObject.Find("Charlie Hold Rope");

            float angle = Mathf.Sin(Time.time * speed) * angleMax;
            // An angle of exactly 0 counts as the negative side, matching the test in FixedUpdate.
            if (angle <= 0)
            {
                negativeAngle = true;
            }
            else
            {
                negativeAngle = false;
            }
        }

        void Update()
        {

        }

        // Change postion detected by FixedUpdate
        void FixedUpdate()
        {
            float angle = Mathf.Sin(Time.time * speed) * angleMax;
            transform.rotation = Quaternion.Euler(0, 0, angle);


            if (angle <= 0 && !negativeAngle)
            {
                isChangeAnim = true;
                negativeAngle = true;
            }
            else if (angle > 0 && negativeAngle)
            {
                isChangeAnim = true;
                negativeAngle = false;
            }

            if (isChangeAnim)
            {
                isChangeAnim = false;

                CharlieHoldRope CharlieHoldRope = player.GetComponent<CharlieHoldRope>();
                // Compares the parent's name with this container's name, so containers sharing a
                // name would all match.
                if (CharlieHoldRope.lastHoldRope != null && CharlieHoldRope.lastHoldRope.transform.parent.name == gameObject.name)
                {
                    if (negativeAngle)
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
