/*
 * On Start, scales this sprite vertically to fill the main camera's view height. For example,
 * orthographic size 5 and a 4-unit sprite give a y scale of 2.5.
 */
using UnityEngine;
namespace Stage5
{
    public class BGScaler : MonoBehaviour
    {

        public GameObject distance;


        void Start()
        {

            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            Vector3 theScale = transform.localScale;
            float spriteHeight = sr.sprite.bounds.size.y;
            float cameraHeight = Camera.main.orthographicSize * 2;

            theScale.y = cameraHeight / spriteHeight;


            transform.localScale = theScale;
        }

    }
}
