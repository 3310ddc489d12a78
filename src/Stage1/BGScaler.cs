/*
 * Stretches a background sprite vertically to fill the main orthographic camera's view height;
 * distance is the marker object that BGSpawner updates on this tile.
 */
using UnityEngine;

namespace Stage1
{
    public class BGScaler : MonoBehaviour
    {
        public GameObject distance;

        // Use this for initialization
        void Start()
        {
			setHeight();
        }

        void setHeight()
        {
			SpriteRenderer bgSprite = GetComponent<SpriteRenderer>();

			Vector3 tempScale = transform.localScale;

			float spriteHeight = bgSprite.sprite.bounds.size.y;

			// To get sprite with screen resolution (UI)
			float screenHeight = Camera.main.orthographicSize * 2f;

			// With an orthographic size of 5 (view height 10) and a sprite 4 units tall, the y
			// scale becomes 2.5; the x scale is left as it was.
			tempScale.y = screenHeight / spriteHeight;

			transform.localScale = tempScale;
        }
    }
}
