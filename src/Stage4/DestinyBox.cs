/*
 * Raises the static win event when an object tagged Player collides with this box. The stage
 * controller subscribes to this event to start the win sequence.
 */
using UnityEngine;

namespace Stage4
{
    public class DestinyBox : MonoBehaviour
    {


        public delegate void OnPlayerWin();
        public static event OnPlayerWin OnPlayerWinEventHandler;


        void OnCollisionEnter2D(Collision2D target)
        {
            if (target.gameObject.tag == "Player")
            {
                if (OnPlayerWinEventHandler != null)
                {
                    OnPlayerWinEventHandler();
                }
            }
        }

    }

}
