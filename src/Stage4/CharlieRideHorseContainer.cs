/*
 * Forwards PlayerDie and PlayerWin from the stage controller to the serialized rider component,
 * which must be assigned.
 */
using UnityEngine;

namespace Stage4
{
    public class CharlieRideHorseContainer : MonoBehaviour
    {
        [SerializeField]
        private CharlieRideHorse player;


        // Use this for initialization
        void Awake()
        {

        }

        void FixedUpdate()
        {

        }

        public void PlayerDie()
        {
            player.PlayerDie();
        }

        public void PlayerWin()
        {
            player.PlayerWin();
        }
    }

}
