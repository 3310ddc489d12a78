/*
 * Stretches this sprite vertically once at Start so it fills the main orthographic camera's view
 * height. For example, orthographic size 5 gives height 10, so a 2-unit sprite gets y scale 5.
 */
using UnityEngine;

namespace Stage3
{
    public class BGScaler : MonoBehaviour
    {
        public GameObject distance;
        // Start is called before the first frame update
        void Start()
        {
            SpriteRenderer sprRenderer = GetComponent<SpriteRenderer>();
            Vector3 scale = transform.localScale;
            float height = sprRenderer.sprite.bounds.size.y;
            float worldHeight = Camera.main.orthographicSize * 2f;
            scale.y = worldHeight / height;

            transform.localScale = scale;
        }

    }
}
