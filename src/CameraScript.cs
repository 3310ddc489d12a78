/*
 * Scrolls the camera right every frame while moveCamera is set, speeding up over time until it
 * reaches a cap.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

	[HideInInspector]
	public bool moveCamera;

	public float speed = 1f;

	private float acceleration = 0.5f;
	public float maxSpeed = 3.2f;

	void Start() {
		moveCamera = true;
	}

	void Update() {

		if (moveCamera) {
			MoveCamera ();
		}
	}

	void MoveCamera() {
		Vector3 tempPosition = transform.position;
		float normalX = tempPosition.x;
		float temp = tempPosition.x + (speed * Time.deltaTime);

		// Clamp with temp as the minimum pushes x up to temp, so the camera advances by speed ×
		// deltaTime: 0.02 units at speed 1 and 0.02 s per frame.
		tempPosition.x = Mathf.Clamp (tempPosition.x, temp, normalX);

		transform.position = tempPosition;

		// Speed grows by 0.5 per second, so from 1 it reaches the 3.2 cap after 4.4 seconds.
		speed = speed + (acceleration * Time.deltaTime);
		if (speed > maxSpeed) {
			speed = maxSpeed;
		}


	}
		
}
