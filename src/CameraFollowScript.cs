using UnityEngine;

/// <summary>
/// Keeps the camera level with the player horizontally, within the mixX to maxX range set in the
/// Inspector.
/// </summary>
public class CameraFollowScript : MonoBehaviour {

	Transform player;

	public float mixX;
	public float maxX;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	// Update is called once per frame
	void Update () {

		if (player != null) {

			Vector3 temp = transform.position;
			// Only x follows the player; y and z keep the camera's own values.
			temp.x = player.position.x;

			// Sets the limit as mix to camera from left and maximun to camera on right
			if (temp.x < mixX) {
				temp.x = mixX;
			}

			if (temp.x > maxX) {
				temp.x = maxX;
			}

			transform.position = temp;
				
		}
	}
}
