/*
 * Moves the player riding the lion with physics forces. While movement is allowed, FixedUpdate
 * reads the horizontal axis and the jump keys and pushes the Rigidbody2D, and the rider and lion
 * Animators get the same Walk, Jump, Die and Win flags. The stage controller calls PlayerDie,
 * PlayerWin and PlayerGainMoney, and the left wall calls PlayerWalk. Ground collisions allow
 * jumping again. A coin pickup shows a rising +5 label through OnGUI for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stage1
{
    public class PlayerRideLion : MonoBehaviour
    {
        public float speed = 8;
        public float maxVelocity = 4;
        public float jumpForce;
        /// <summary>
        /// Set on touching Ground and cleared when a jump starts; only a grounded player can jump.
        /// </summary>
        private bool grounded;


        Rigidbody2D myBody;
        Animator charlieAnim;
        Animator lionAnim;
        /// <summary>
        /// Set by PlayerWalk to keep the walk animation running with no input; cleared by the next
        /// jump.
        /// </summary>
        bool forceWalk;
        /// <summary>
        /// Cleared by PlayerDie and PlayerWin, which stops FixedUpdate from applying any more
        /// input.
        /// </summary>
        bool canMove;
        [SerializeField]
        AudioSource audioSource;
        [SerializeField]
        AudioClip jumpClip;
        [SerializeField]
        AudioClip diedClip;
        [SerializeField]
        AudioClip winClip;
        [SerializeField]
        AudioClip gainScoreClip;

        bool displayTextScore;
        /// <summary>
        /// Grows on every OnGUI call while the label shows, so the "+5" rises; each pickup starts it
        /// again from the base height.
        /// </summary>
        float increaseY;

        /// <summary>
        /// Stays true for 0.5 s after each jump, so holding the key cannot start a new jump the
        /// moment the player lands.
        /// </summary>
        bool jumped;
        // Start is called before the first frame update
        void Start()
        {
            myBody = GetComponent<Rigidbody2D>();
            // The rider and lion Animators are found by tag, not taken from this object.
            charlieAnim = GameObject.FindGameObjectWithTag("Charlie Ride Lion").GetComponent<Animator>();
            lionAnim = GameObject.FindGameObjectWithTag("Lion").GetComponent<Animator>();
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
            lionAnim.SetBool("Die", true);
            audioSource.PlayOneShot(diedClip);
            canMove = false;
            // Also hides a +5 label that may still be on screen.
            displayTextScore = false;
        }

        public void PlayerWin()
        {
            charlieAnim.SetBool("Win", true);
            lionAnim.SetBool("Win", true);
            canMove = false;
            audioSource.PlayOneShot(winClip);
        }

        public void PlayerGainMoney()
        {
            audioSource.PlayOneShot(gainScoreClip);
            displayTextScore = true;
            increaseY = 0;
            StartCoroutine(HideDisplayTextScore());
        }

        IEnumerator HideDisplayTextScore()
        {
            yield return new WaitForSeconds(0.5f);
            displayTextScore = false;
        }

        public void PlayerWalk()
        {
            forceWalk = true;
            charlieAnim.SetBool("Walk", true);
            lionAnim.SetBool("Walk", true);
        }

        /// <summary>
        /// Force is added only while the absolute x velocity is below maxVelocity, so speed works
        /// as acceleration and maxVelocity as a soft cap. In the air the push is 1.1 times larger,
        /// e.g. 8.8 with speed 8.
        /// </summary>
        void PlayerMoveKeyboard()
        {
            float forceX = 0f;
            float forceY = 0f;

            //lấy ra vận tốc hiện tại
            float velocityX = Mathf.Abs(myBody.velocity.x);

            //Output ra 1 trong 3 giá trị 1, 0, -1
            float h = Input.GetAxisRaw("Horizontal");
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
                charlieAnim.SetBool("Walk", true);
                lionAnim.SetBool("Walk", true);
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
                lionAnim.SetBool("Walk", true);
            }
            else
            {
                if (!forceWalk)
                {
                    charlieAnim.SetBool("Walk", false);
                    lionAnim.SetBool("Walk", false);
                }
            }
            // A jump adds a forward push of speed * 4.2, which is 33.6 at the default speed. For a
            // positive speed it points toward +x whatever the input direction.
            float forceWalkToForceXJump = 0;
            if (Input.GetKey(KeyCode.Space) || Input.GetButton("Fire1"))
            {
                if (grounded && !jumped)
                {
                    StartCoroutine(DelayEachJump(0.5f));
                    charlieAnim.SetBool("Jump", true);
                    lionAnim.SetBool("Jump", true);
                    audioSource.PlayOneShot(jumpClip);
                    grounded = false;
                    forceY = jumpForce;
                    forceWalkToForceXJump = speed * 4.2f;

                    forceWalk = false;
                }
            }

            // One AddForce per physics step in the default Force mode, so the push scales with the
            // fixed time step.
            myBody.AddForce(new Vector2(forceX + forceWalkToForceXJump, forceY));
        }

        IEnumerator DelayEachJump(float time)
        {
            jumped = true;
            yield return new WaitForSeconds(time);
            jumped = false;
        }

        void OnCollisionEnter2D(Collision2D target)
        {
            // Only the first Ground contact after a jump restores grounding and clears the Jump
            // flags.
            if (target.gameObject.tag == "Ground" && !grounded)
            {
                grounded = true;
                charlieAnim.SetBool("Jump", false);
                lionAnim.SetBool("Jump", false);
            }
        }

        void OnGUI()
        {
            DisplayTextGainScore();
        }

        /// <summary>
        /// Called from OnGUI, which can run more than once per frame, so increaseY grows by 0.07
        /// per call rather than per frame.
        /// </summary>
        void DisplayTextGainScore()
        {
            if (displayTextScore)
            {
                Rect pixelRect = new Rect(0, 0, 300, 100);
                Vector3 offset = new Vector3(0, 0.7f + increaseY, 0);
                increaseY += 0.07f;
                Vector3 pos = Camera.main.WorldToScreenPoint(transform.position + offset);
                pixelRect.x = pos.x;
                // GUI y counts down from the top while screen points count up, so y is flipped;
                // subtracting the box height puts the label's bottom edge at the point.
                pixelRect.y = Screen.height - pos.y - pixelRect.height;

                var style = new GUIStyle();
                style.alignment = TextAnchor.UpperCenter;
                style.font = Resources.Load("arcadeclasic") as Font;
                style.fontSize = 80;
                style.normal.textColor = new Color(255, 255, 255, 1);

                GUI.Label(pixelRect, "+5", style);
            }
        }

    }
}
