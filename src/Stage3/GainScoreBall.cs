/*
 * Raises a static event when a "Player" collider enters this trigger. GameStage3Controller counts
 * each raise as one scoring jump. With no subscribers nothing happens.
 */
using System;
using UnityEngine;

namespace Stage3
{
    public class GainScoreBall : MonoBehaviour
    {
        // Define a delegate
        public delegate void OnPlayerFirstStandOnBall();

        // Delegate Event
        public static event OnPlayerFirstStandOnBall OnPlayerFirstStandOnBallEventHandler;

        private void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Player")
            {
                // Fire the event
                if (OnPlayerFirstStandOnBallEventHandler != null)
                    OnPlayerFirstStandOnBallEventHandler();
            }
        }
    }
}
