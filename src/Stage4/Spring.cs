using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stage4
{
    public class Spring : MonoBehaviour
    {
        public float force;
        private Animator anim;

        [SerializeField] private AudioSource audioSource;
        //need put the sound as a reference variable and not 'GetComponent' so we can have different sounds for different items. can put different sounds into the inspector
        [SerializeField] private AudioClip springClip;

        private void Awake()
        {
        }

        private void Start()
        {
            anim = GetComponent<Animator>();
        }

        IEnumerator AnimateBouncy()
        {
            // Force is applied before this runs.
            anim.SetBool("Down", true);
            // WaitForSeconds follows Time.timeScale, so the press stays down while the game is
            // paused.
            yield return new WaitForSeconds(0.1f);
            anim.SetBool("Down", false);
        }

        private void OnCollisionEnter2D(Collision2D target)
        {
            if (target.gameObject.tag == "Player")
            {
                // Any object tagged Player must carry CharlieRideHorse, or this call throws and
                // the sound and animation below never run.
                target.gameObject.GetComponent<CharlieRideHorse>().BouncePlayerWithBouncy(force);

                audioSource.PlayOneShot(springClip);

                StartCoroutine(AnimateBouncy());
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.tag == "Destroyer")
            {
                gameObject.SetActive(false);
            }
        }
    }
}
