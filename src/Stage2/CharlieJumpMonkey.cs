/*
 * Moves the Stage2 player with physics forces, in the same way as the lion rider, but drives only
 * the Animator on its own object. FixedUpdate reads input while canMove is set.
 * GameStage2Controller calls PlayerDie and PlayerWin, and PlayerWalk sets the walk state. Ground
 * collisions allow jumping again, and a 0.5 s lock stops repeated jumps while the key is held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stage2
{
    public class CharlieJumpMonkey : MonoBehaviour
    {
        public float speed = 8;
        public float maxVelocity = 4;
        public float jumpForce;
        private bool grounded;

        Rigidbody2D myBody;
        Animator charlieAnim;
        /// <summary>
        /// Set by PlayerWalk; right input clears it but left input does not, and while it is set
        /// the next jump pushes harder.
        /// </summary>
        bool forceWalk;
        bool canMove;

        [SerializeField]
        AudioSource audioSource;
        [SerializeField]
        AudioClip jumpClip;
        [SerializeField]
        AudioClip diedClip;
        [SerializeField]
        AudioClip winClip;

        bool jumped;
        // Start is called before the first frame update
        void Start()
        {
            myBody = GetComponent<Rigidbody2D>();
            charlieAnim = GetComponent<Animator>();
            canMove = true;
            audioSource.mute = SingletonGameStorage.instance.Mute;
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
            float forceY = 0f;

            //lấy ra vận tốc hiện tại
            float velocityX = Mathf.Abs(myBody.velocity.x);

            //Output ra 1 trong 3 giá trị 1, 0, -1
            float h = Input.GetAxisRaw("Horizontal");
            // Below maxVelocity the push is speed, or 1.1 times speed in the air; at or above it
            // no horizontal force is added this step.
            if (h > 0)
            {
                if (velocityX < maxVelocity)
                {
                    if (grounded)
                    {
                        // nhân vật ở dưới đất
                        forceX = speed;
                    }
                    else
                    {
                        forceX = speed * 1.1f;
                    }
                }
                // Pressing right ends the forced walk, so a later frame with no input stops the
                // walk animation.
                forceWalk = false;
                charlieAnim.SetBool("Walk", true);
            }
            else if (h < 0)
            {
                if (velocityX < maxVelocity)
                {
                    if (grounded)
                    {
                        // nhân vật ở dưới đất
                        forceX = -speed;
                    }
                    else
                    {
                        forceX = -speed * 1.1f;
                    }
                }
                charlieAnim.SetBool("Walk", true);
            }
            else
            {
                if (!forceWalk)
                    charlieAnim.SetBool("Walk", false);
            }

            float forceWalkToForceXJump = 0;
            if (Input.GetKey(KeyCode.Space) || Input.GetButton("Fire1"))
            {
                if (grounded && !jumped)
                {
                    StartCoroutine(DelayEachJump(0.5f));
                    charlieAnim.SetBool("Jump", true);
                    audioSource.PlayOneShot(jumpClip);
                    grounded = false;
                    forceY = jumpForce;
                    // The forward jump push is speed * 2.5, which is 20 at the default speed, or
                    // speed * 4.2, 33.6, while forceWalk is still set. For a positive speed it
                    // points toward +x.
                    if (!forceWalk)
                    {
                        forceWalkToForceXJump = speed * 2.5f;
                    }
                    else
                    {
                        forceWalkToForceXJump = speed * 4.2f;
                    }
                    forceWalk = false;
                }
            }

            // Both parts go into one AddForce per physics step.
            myBody.AddForce(new Vector2(forceX + forceWalkToForceXJump, forceY));
        }

        /// <summary>
        /// Keeps jumped true for the given number of seconds of scaled time.
        /// </summary>
        IEnumerator DelayEachJump(float time)
        {
            jumped = true;
            yield return new WaitForSeconds(time);
            jumped = false;
        }

        void OnCollisionEnter2D(Collision2D target)
        {
            // Only the first Ground contact after a jump counts; later contacts while grounded are
            // ignored.
            if (target.gameObject.tag == "Ground" && !grounded)
            {
                grounded = true;
                charlieAnim.SetBool("Jump", false);
            }
        }
    }
}
