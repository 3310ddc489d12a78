/*
 * On collision with a Player-tagged object, calls its CharlieHoldRope component to add this drum's
 * upward force and play the spring clip.
 */
using UnityEngine;

namespace Stage5
{
    public class Drum : MonoBehaviour
    {

        public float force;

        [SerializeField]
        private AudioSource audioSource;

        [SerializeField]
        private AudioClip springClip;

        // Use this for initialization
        void Awake()
        {

        }

        // Use this for initialization
        void Start()
        {

        }


        void OnCollisionEnter2D(Collision2D target)
        {
            if (target.gameObject.tag == "Player")
            {
                CharlieHoldRope player = target.gameObject.GetComponent<CharlieHoldRope>();
                player.BouncePlayerWithBouncy(force);

                // Also clears the player's lastHoldRope reference after each bounce.
                player.lastHoldRope = null;
            }
        }

    }

}
