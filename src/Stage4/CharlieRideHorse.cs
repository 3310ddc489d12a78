using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stage4
{
    /// <summary>
    /// Hero on the horse: jumps on Space or Fire1, bounces off springs, and raises static die and
    /// score events.
    /// </summary>
    public class CharlieRideHorse : MonoBehaviour
    {

        //khai bao hành đ͡ng chết ch̯y/jump

        public float speed = 8;
        public float maxVelocity = 4;
        /// <summary>
        /// Set in the Inspector; it is the upward force of each jump.
        /// </summary>
        public float jumpForce;

        private Rigidbody2D myBody;
        private Animator charlieAnim;

        private bool onHorse = true;
        private bool canMove;

        [SerializeField]
        private AudioSource audioSource;

        [SerializeField]
        private AudioClip jumpClip, diedClip, winClip;

        private bool jumped;


        //thêm delegate event
        public delegate void OnPlayerDie();
		/// <summary>
		/// Static events: each subscriber must remove its handler on destroy or it stays subscribed
		/// across scene reloads.
		/// </summary>
		public static event OnPlayerDie OnPlayerDieEventHandler;

        public delegate void OnPlayerGainScore();
        public static event OnPlayerGainScore OnPlayerGainScoreEventHandler;


        // Use this for initialization
        void Start()
        {



            myBody = GetComponent<Rigidbody2D>();
            // The animator is taken from the object tagged "Player", not necessarily this one.
            charlieAnim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();

            audioSource.mute = SingletonGameStorage.instance.Mute;

            canMove = true;

            jumped = false;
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
            // Setting canMove to false stops reading input in FixedUpdate after death or a win.
            canMove = false;
        }

        public void PlayerWin()
        {
            charlieAnim.SetBool("Win", true);
            canMove = false;
            audioSource.PlayOneShot(winClip);
        }

        void PlayerMoveKeyboard()
        {

            float f = 0;


            if (Input.GetKey(KeyCode.Space) || Input.GetButton("Fire1"))
            {//có th̑ nh̫n phím cách hoặc nh̫n vào màn h̀nh (dȋn th̷ ở máy điện th̑)

                //trên ḅc ng̣a?
                if (onHorse && !jumped)
                {
                    //ngắt phím l̀ `0.5` giây một lần - tránh tr̀n ḅ t̷p phím tho̫t ra khỏi game

                    StartCoroutine(DelayEachJump(0.5f));

                    charlieAnim.SetBool("Jump", true);
                    audioSource.PlayOneShot(jumpClip);

                    onHorse = false;


                    f = jumpForce;

                    // Below 0.5 upward speed the force is added as is; a faster upward speed is
                    // first replaced by a small downward one so jumps do not stack too high.
                    if (myBody.velocity.y < 0.5)
                    { //v̉n tốc nh̉ khi bị ng̣a gĩm
                        myBody.AddForce(new Vector2(0f, f));
                    }
                    else //tránh cho nh̀n vào (v̉n tốc lớn) > jump quá cao!
                    { //v̉n tốc lớn => tì tiểu không về 0
                      //nên khong bị giãm tốc đ͡ đủ lớn
                      //giãm bớt vận tốc bằng cách add lực theo chi̖u Y 
                        myBody.velocity = new Vector2(0, -0.98f);
                        myBody.AddForce(new Vector2(0f, f));
                    }


                }
            }
        }


        //ngắt phím l̀ `0.5` giây một lần - tránh tr̀n ḅ t̷p phím tho̫t ra khỏi game
        IEnumerator DelayEachJump(float time)
        {

            jumped = true;
            yield return new WaitForSeconds(time);
            jumped = false;

        }

        /// <summary>
        /// Called by springs: each bounce raises the score event and pushes the hero up by the
        /// given force.
        /// </summary>
        public void BouncePlayerWithBouncy(float force)
        {
            if (OnPlayerGainScoreEventHandler != null)
            {
                OnPlayerGainScoreEventHandler();
            }

            myBody.AddForce(new Vector2(0f, force));
        }


        //va chạm nhân vật - ngựa - mặt đất

        void OnCollisionEnter2D(Collision2D target)
        {

            if (target.gameObject.tag == "Horse")
            {
                //cho phep code s̷ ly di tiep tuc
                onHorse = true;

                charlieAnim.SetBool("Jump", false);
            }
            else if (target.gameObject.tag == "Ground")
            {
              
                if (OnPlayerDieEventHandler != null)
                {
                    // Touching the ground means death; the stage controller handles lives and
                    // reloading.
                    OnPlayerDieEventHandler();
                }
            }

            
        }//OnCollisionEnter2D



    }
}
