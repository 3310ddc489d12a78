/*
 * Stage 5 wall holding a serialized player reference; its Start and collision callbacks are empty.
 */
using UnityEngine;

namespace Stage5
{
    public class LeftWall : MonoBehaviour
    {
        [SerializeField]
        private GameObject player;

        void Start()
        {
        }

        void OnCollisionEnter2D(Collision2D target)
        {
        }
    }
}
