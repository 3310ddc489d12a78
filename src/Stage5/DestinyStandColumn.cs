/*
 * Raises the static win event whenever an object tagged Player collides with this column. Nothing
 * happens when no handler is subscribed.
 */
using UnityEngine;

namespace Stage5
{
    public class DestinyStandColumn : MonoBehaviour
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
