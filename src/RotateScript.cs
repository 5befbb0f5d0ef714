/*
 * Each frame turns the object by the menu scroll input from MenuInputManager.scrollerVector,
 * adding a steady y spin of rotationStep, while easing x and z back toward their starting angles.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour {
	private Vector3 startRotation;
	
	public float rotationStep = 5;
	
	public float rotationTime = 0.06f;
	
	public float rotateBackTime = 0.09f;
	
	void Start() {
		startRotation = transform.rotation.eulerAngles;
	}
	
	void Update() {
		
		Vector3 currentRotationAngle = transform.rotation.eulerAngles;
		Quaternion targetRotate = Quaternion.Euler(new Vector3(currentRotationAngle.x, currentRotationAngle.y - MenuInputManager.scrollerVector.x + rotationStep, currentRotationAngle.z - MenuInputManager.scrollerVector.y / 2));
		// Blends 9% of the way back to the start x and z, keeping the current y; the final Slerp
		// then moves about 1% per frame at 60 fps (0.06 times 1/60 times 10).
		targetRotate = Quaternion.Slerp(targetRotate, Quaternion.Euler(new Vector3(startRotation.x, currentRotationAngle.y, startRotation.z)),	rotateBackTime);
		transform.rotation = Quaternion.Slerp(transform.rotation,	targetRotate, rotationTime * Time.deltaTime * 10);
	}
}
