using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stage5
{
    /// <summary>
    /// Hero on a rope: letting go launches him up and forward, drums bounce him, and the ground
    /// kills him.
    /// </summary>
    public class CharlieHoldRope : MonoBehaviour
    {

        //khai báo hành động
        public float speed = 8;
        public float maxVelocity = 4;
        public float jumpForce;

        /// <summary>
        /// True while attached; only then can a jump start.
        /// </summary>
        [HideInInspector]
        public bool holdRope;

        private Rigidbody2D myBody;
        private Animator charlieAnim;

        private bool canMove;

        [SerializeField]
        private AudioSource audioSource;

        [SerializeField]
        private AudioClip jumpClip, diedClip, winClip, springClip;

        /// <summary>
        /// Cleared by Drum when the hero bounces on it.
        /// </summary>
        [HideInInspector]
        public GameObject lastHoldRope;
        private bool jumped;

        public delegate void OnPlayerDie();
        public static event OnPlayerDie OnPlayerDieEventHandler;


        // Use this for initialization
        void Start()
        {
            myBody = GetComponent<Rigidbody2D>();
            charlieAnim = GetComponent<Animator>();
            audioSource.mute = SingletonGameStorage.instance.Mute;

            holdRope = true;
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

        public void PlayerPull(bool val)
        {
            charlieAnim.SetBool("Pull", val);
        }

        public void PlayerWin()
        {
            charlieAnim.SetBool("Win", true);

            canMove = false;
            audioSource.PlayOneShot(winClip);
        }


        public void PlayerHoldRope()
        {
            charlieAnim.SetBool("Jump", false);
        }


        void PlayerMoveKeyboard()
        {
            float forceX = 35, forceY = 35;
            // Holding the key is read every physics step; jumped limits jumps to one per second.
            if (Input.GetKey(KeyCode.Space) || Input.GetButton("Fire1"))
            {//có thể nhấn phím cách hoặc nhấn vào màn hình (diễn thử ở máy điện thể)

                if (holdRope && !jumped)
                {
                    //ngắt phím là `1` giây một lần - tránh tràn bụi tập phím thoát ra khỏi game
                    StartCoroutine(DelayEachJump(1f));

                    charlieAnim.SetBool("Jump", true);
                    audioSource.PlayOneShot(jumpClip);

                    holdRope = false;
                    // Removing the DistanceJoint2D releases the rope.
                    DistanceJoint2D wireJoint = GetComponent<DistanceJoint2D>();
                    Destroy(wireJoint);


                    //vẫn cho nó jump lên cao
                    myBody.velocity = Vector2.zero;
                    myBody.AddForce(new Vector2(forceX, forceY));


                }
            }
        }


        //ngắt phím là `1` giây một lần - tránh tràn bụi tập phím thoát ra khỏi game
        IEnumerator DelayEachJump(float time)
        {
            jumped = true;
            yield return new WaitForSeconds(time);
            jumped = false;
        }


        /// <summary>
        /// Called by drums: pushes up by the drum's force and plays the spring sound.
        /// </summary>
        public void BouncePlayerWithBouncy(float force)
        {
            myBody.AddForce(new Vector2(0, force));
            audioSource.PlayOneShot(springClip);
        }


        //va chạm nhân vật - mặt đất

        void OnCollisionEnter2D(Collision2D target)
        {

            if (target.gameObject.tag == "Ground")
            {
                if (OnPlayerDieEventHandler != null)
                {
                    OnPlayerDieEventHandler();
                }
            }


        }//OnCollisionEnter2D 

    }
}
