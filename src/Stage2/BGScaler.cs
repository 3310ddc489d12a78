/*
 * Stretches the background sprite vertically to the full height of the orthographic main camera's
 * view; e.g. orthographicSize 5 and a sprite 2 units tall give scale.y 5. The x scale is left as
 * it is; the distance field holds the marker child that the spawner and controllers relabel.
 */
using UnityEngine;

namespace Stage2
{
    public class BGScaler : MonoBehaviour
    {
        public GameObject distance;

        // Start is called before the first frame update
        void Start()
        {
            SpriteRenderer spr = GetComponent<SpriteRenderer>();

            Vector3 scale = transform.localScale;
            float height = spr.sprite.bounds.size.y;
            float worldHeight = Camera.main.orthographicSize * 2;

            scale.y = worldHeight / height;
            transform.localScale = scale;
        }
    }
}
