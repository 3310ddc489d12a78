/*
 * Raises the static OnPlayerWinEventHandler when the object tagged Charlie Jump Monkey collides
 * with the column; with no subscriber the event is null and nothing happens.
 */
using UnityEngine;

namespace Stage2
{
    public class DestinyStandColumn : MonoBehaviour
    {
        public delegate void OnPlayerWin();
        public static event OnPlayerWin OnPlayerWinEventHandler;

        void OnCollisionEnter2D(Collision2D target)
        {
            if (target.gameObject.tag == "Charlie Jump Monkey")
            {
                if (OnPlayerWinEventHandler != null)
                {
                    OnPlayerWinEventHandler();
                }
            }
        }
    }
}
