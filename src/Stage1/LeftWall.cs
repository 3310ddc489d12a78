/*
 * When the object tagged Charlie Ride Lion hits this wall, it calls PlayerWalk on the assigned
 * player's PlayerRideLion, which forces the walk state.
 */
using UnityEngine;

namespace Stage1
{
    public class LeftWall : MonoBehaviour
    {
        [SerializeField]
        GameObject player;

        PlayerRideLion playerScript;
        // Start is called before the first frame update
        void Start()
        {
            playerScript = player.GetComponent<PlayerRideLion>();
        }

        void OnCollisionEnter2D(Collision2D target)
        {
            if (target.gameObject.tag == "Charlie Ride Lion")
            {
                playerScript.PlayerWalk();
            }
        }
    }
}
