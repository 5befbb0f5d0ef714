/*
 * Spins the object about its z axis each frame, easing a fraction of the way toward a target 10
 * degrees lower in z, at a speed re-randomized every 170 frames.
 */
using UnityEngine;

public class MenuWheelScript : MonoBehaviour {
	private Vector3 startRotation;
	
	private float rotationStep = 10;
	
	private float rotationSpeed = 0.65f;
	
	private float randRotationSpeed;
	
	private int frameCounter = 0;
	
	void Start() {
		startRotation = transform.rotation.eulerAngles;
	}
	
	void Update() {
		// Fires on frame 0, so a speed exists before the first Slerp; values fall between 0.35 and
		// 0.95.
		if (frameCounter % 170 == 0) {
			//Random range from rotationSpeed - 0.3f to rotationSpeed + 0.3f
			randRotationSpeed = Random.Range(rotationSpeed - 0.3f, rotationSpeed + 0.3f);
		}
		frameCounter++;
		
		Vector3 currentRotationAngle = transform.rotation.eulerAngles;
		Quaternion targetRotate = Quaternion.Euler(new Vector3(currentRotationAngle.x, currentRotationAngle.y, currentRotationAngle.z - rotationStep));

		transform.rotation = Quaternion.Slerp(transform.rotation,	targetRotate, randRotationSpeed);
	}
}
