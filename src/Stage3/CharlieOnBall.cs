/*
 * Controls the player balancing on rolling balls. While canMove is true, FixedUpdate turns the
 * Horizontal axis into a capped sideways force, and Space or the left mouse button jumps from the
 * current ball. Landing on a ball points myBody at the ball's Rigidbody2D, so input forces roll
 * the ball; a jump restores the player's own body. Touching "Ground" raises a static death event.
 * PlayerDie and PlayerWin stop movement, and PlayerWalk is called by LeftWall.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Stage3
{
    public class CharlieOnBall : MonoBehaviour
    {
        public float jumpForce;
        public float speed = 8;
        public float maxVelocity = 4;

        private bool onBall;
        private GameObject currentBall;
        private Rigidbody2D myBody;
        private Animator charlieAnim;


        private bool forceWalk;
        private bool canMove;

        // Define a delegate
        public delegate void OnPlayerDie();

        // Delegate Event
        public static event OnPlayerDie OnPlayerDieEventHandler;

        [SerializeField]
        private AudioSource audioSource;
        [SerializeField]
        private AudioClip jumpClip;
        [SerializeField]
        private AudioClip diedClip;
        [SerializeField]
        private AudioClip winClip;

        //mobile
        private Vector2 firstPressPos;
        private Vector2 secondPressPos;
        private Vector2 currentSwipe;

        private bool jumped;

        // Use this for initialization
        void Start()
        {
            myBody = GetComponent<Rigidbody2D>();
            charlieAnim = GetComponent<Animator>();
            // Needs SingletonGameStorage.instance to exist at Start.
            audioSource.mute = SingletonGameStorage.instance.Mute;
            canMove = true;
        }

        void FixedUpdate()
        {
            if (canMove)
            {
                PlayerMoveKeyboard();
            }
        }

        public void PlayerDie()
        {
            charlieAnim.SetBool("Die", true);
            audioSource.PlayOneShot(diedClip);
            canMove = false;
        }

        public void PlayerWin()
        {
            charlieAnim.SetBool("Win", true);
            canMove = false;
            audioSource.PlayOneShot(winClip);
        }

        public void PlayerWalk()
        {
            forceWalk = true;
            charlieAnim.SetBool("Walk", true);
        }

        void PlayerMoveKeyboard()
        {
            float forceX = 0f;
            // The speed check reads myBody, which is the ball's body while standing on one.
            float vel = Mathf.Abs(myBody.velocity.x);

            float h = Input.GetAxisRaw("Horizontal");
            if (h > 0)
            {
                // With maxVelocity 4, force is added only below 4. At or above it no force is
                // added, but the walk animation still plays.
                if (vel < maxVelocity)
                {
                    if (onBall)
                    {
                        forceX = speed;
                    }
                    else
                    {
                        // Off a ball the push is 10% stronger: 8 becomes 8.8.
                        forceX = speed * 1.1f;
                    }
                }
                // Only right input clears forceWalk; left input leaves it as it was.
                forceWalk = false;
                charlieAnim.SetBool("Walk", true);
            }
            else if (h < 0)
            {
                if (vel < maxVelocity)
                {
                    if (onBall)
                    {
                        forceX = -speed;
                    }
                    else
                    {
                        forceX = -speed * 1.1f;
                    }
                }

                charlieAnim.SetBool("Walk", true);
            }


            // Holding the key tries a jump on every physics step. onBall and the jumped flag limit
            // it to one jump per landing and per half second.
            if (Input.GetKey(KeyCode.Space) || Input.GetMouseButton(0))
            {
                if (onBall)
                {
                    PlayerJumped();
                }
            }
            // The force is applied every physics step, and it is zero when there is no input or
            // the cap is reached.
            myBody.AddForce(new Vector2(forceX, 0));
        }

        void PlayerJumped()
        {
            float x_axis = 0;
            if (onBall && !jumped)
            {
                // Blocks further jumps for 0.5 seconds of scaled time, even if the player lands
                // sooner.
                StartCoroutine(DelayEachJump(0.5f));
                Rigidbody2D ballRigidBody2D = currentBall.GetComponent<Rigidbody2D>();
                // The ball is stopped before it is kicked backward, so the kick is not added to
                // its old motion.
                ballRigidBody2D.velocity = Vector2.zero;
                // Landing had swapped myBody to the ball, so the player's own body is fetched back
                // before the jump force.
                myBody = this.GetComponent<Rigidbody2D>();
                charlieAnim.SetBool("Jump", true);
                audioSource.PlayOneShot(jumpClip);
                onBall = false;
                // With speed 8, the jump pushes forward by 32 while the ball is pushed back by 56.
                x_axis = speed * 4;
                currentBall.layer = 16;
                if (currentBall != null)
                {
                    ballRigidBody2D.AddForce(new Vector2(-speed * 7, 0));
                }
                myBody.AddForce(new Vector2(x_axis, jumpForce));
            }
        }

        private IEnumerator DelayEachJump(float time)
        {
            jumped = true;
            yield return new WaitForSeconds(time);
            jumped = false;
        }

        private void OnCollisionEnter2D(Collision2D target)
        {
            if (target.gameObject.tag == "Ball")
            {
                // From here on, horizontal input moves the ball, not the player.
                myBody = target.transform.GetComponent<Rigidbody2D>();
                
                charlieAnim.SetBool("Jump", false);
                if (currentBall == null)
                {
                    currentBall = target.gameObject;
                }
                else
                {
                    // On landing on a different ball, the player snaps to that ball's x and z and
                    // keeps its own y. The first ball landed on causes no snap.
                    if (currentBall != target.gameObject)
                    {
                        currentBall = target.gameObject;
                        Vector3 neweCharliePosition = currentBall.transform.position;
                        neweCharliePosition.y = transform.position.y;
                        transform.position = neweCharliePosition;
                    }
                }

                //Tat layer ignore raycast
                currentBall.layer = LayerMask.NameToLayer("Default");
                onBall = true;
            }
            else if (target.gameObject.tag == "Ground")
            {
                //Fire event
                if (OnPlayerDieEventHandler != null)
                {
                    // Raised on every Ground contact, with no guard against repeats.
                    OnPlayerDieEventHandler();
                }
            }
        }
    }
}
