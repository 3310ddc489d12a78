using UnityEngine;

namespace Stage2
{
    /// <summary>
    /// Makes the player walk whenever the player runs into this wall.
    /// </summary>
    public class LeftWall : MonoBehaviour
    {

        [SerializeField]
        private GameObject player;
        private CharlieJumpMonkey playerScript;
        // Start is called before the first frame update
        void Start()
        {
            // The serialized player must carry CharlieJumpMonkey, or PlayerWalk fails on a null
            // reference.
            playerScript = player.GetComponent<CharlieJumpMonkey>();
        }

        //khi cham thi dung tuong nguoc lai
        private void OnCollisionEnter2D(Collision2D target)
        {
            if (target.gameObject.tag == "Charlie Jump Monkey")
            {
                playerScript.PlayerWalk();
            }
        }
    }
}
