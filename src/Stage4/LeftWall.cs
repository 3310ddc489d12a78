/*
 * Holds a serialized player reference and tests collisions for the Charlie Ride Horse tag, but
 * that branch has an empty body.
 */
using UnityEngine;

namespace Stage4
{
    public class LeftWall : MonoBehaviour
    {

        [SerializeField]
        private GameObject player;

        // Use this for initialization
        void Start()
        {


        }

        void OnCollisionEnter2D(Collision2D target)
        {
            if (target.gameObject.tag == "Charlie Ride Horse")
            {
            }
        }
    }

}
