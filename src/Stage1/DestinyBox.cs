/*
 * Raises the static OnPlayerWinEventHandler when an object tagged Charlie Ride Lion collides with
 * the box; with no handler attached nothing happens.
 */
using UnityEngine;

namespace Stage1
{
    public class DestinyBox : MonoBehaviour
    {
        public delegate void OnPlayerWin();
        public static event OnPlayerWin OnPlayerWinEventHandler;
        void OnCollisionEnter2D(Collision2D target)
        {
            if (target.gameObject.tag == "Charlie Ride Lion")
            {
                if (OnPlayerWinEventHandler != null)
                {
                	
                    OnPlayerWinEventHandler();
                }
            }
        }

    }
}
