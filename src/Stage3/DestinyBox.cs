/*
 * Raises a static win event when a "Player" object collides with this box; GameStage3Controller
 * subscribes to it. With no subscribers nothing happens.
 */
using System;
using UnityEngine;

namespace Stage3
{
    public class DestinyBox : MonoBehaviour
    {
        // Define a delegate
        public delegate void OnPlayerWin();

        // Delegate Event
        public static event OnPlayerWin OnPlayerWinEventHandler;

        private void OnCollisionEnter2D(Collision2D target)
        {
            if (target.gameObject.tag == "Player")
            {
                // Fire event
                if (OnPlayerWinEventHandler != null)
                {
                    OnPlayerWinEventHandler();
                }
            }
        }
    }
}
