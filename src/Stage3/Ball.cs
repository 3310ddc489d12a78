/*
 * Pushes colliding pairs apart once. When a ball hits another ball or the destiny box, both
 * objects are untagged and moved to layer 10. The one further left then gets a force of -100 on x
 * and the other +100. A ball also hides itself on entering a "Destroyer" trigger.
 */
using UnityEngine;


namespace Stage3
{
    public class Ball : MonoBehaviour
    {
        private void OnCollisionEnter2D(Collision2D target)
        {
            // If both objects run this script, the first callback untags both, so the second fails
            // this check and the push happens once.
            if (target.gameObject.tag == "Ball" || target.gameObject.tag == "Destiny Box")
            {
                target.gameObject.tag = "Untagged";
                this.gameObject.tag = "Untagged";
                Rigidbody2D leftRigidBall;
                Rigidbody2D rightRigidBall;
                target.gameObject.layer = 10;
                this.gameObject.layer = 10;
                // Equal x falls to the else branch, treating the other object as the left one.
                if (this.gameObject.transform.position.x < target.gameObject.transform.position.x)
                {
                    leftRigidBall = this.gameObject.GetComponent<Rigidbody2D>();
                    rightRigidBall = target.gameObject.GetComponent<Rigidbody2D>();
                }
                else
                {
                    leftRigidBall = target.gameObject.GetComponent<Rigidbody2D>();
                    rightRigidBall = this.gameObject.GetComponent<Rigidbody2D>();
                }
                float ballForce = 100;
                leftRigidBall.AddForce(new Vector2(-ballForce, 0));
                rightRigidBall.AddForce(new Vector2(ballForce, 0));
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.tag == "Destroyer")
            {
                this.gameObject.SetActive(false);
            }
        }

    }
}
