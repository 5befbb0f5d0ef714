/*
 * Turns the keyboard, tilt and the first touch into static steering, throttle and button values,
 * recomputed on every Update through the camera on this object. The keyboard is read first. Gyro
 * tilt then replaces steering unless an arrow key is held. Touches can override again. Pedal flags
 * are folded in last and cleared. Every value except pause holds only for the frame it was
 * computed in; pause persists until toggled or reset on Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class InputManager : MonoBehaviour {

	public static float roll, forward, reverse, handBrake;
	public static bool refresh, switchCamera, pause, gasPedal, reversePedal;
	public static string clickedButton;

	Camera uiCamera;
	bool wheelGrabbed;
	float wheelScreenX;

	void Awake() {
		uiCamera = GetComponent<Camera>();
		// A fresh level starts unpaused.
		pause = false;
	}

	void Update() {
		// clickedButton lasts one frame and is set again only on a touch's Ended frame.
		clickedButton = null;

		// keyboard
		roll = Input.GetAxis("Horizontal");
		float v = Input.GetAxis("Vertical");
		forward = v > 0 ? v : 0;
		reverse = v < 0 ? -v : 0;
		handBrake = Input.GetKey(KeyCode.Space) ? 1 : 0;
		refresh = Input.GetKeyDown(KeyCode.R);
		switchCamera = Input.GetKeyDown(KeyCode.C);
		if (Input.GetKeyDown(KeyCode.Escape)) {
			pause = !pause;
		}

		GameSettings.controlType control = GameSettings.getControlType();
		// Holding an arrow key keeps keyboard steering even in gyro mode.
		if (control == GameSettings.controlType.Gyro && !Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow)) {
			roll = Mathf.Clamp(Input.acceleration.x, -1, 1);
		}

		if (Input.touchCount > 0) {
			doTouchInput(control);
		}

		// Pedal flags from GameUIEventController count for this frame only.
		if (gasPedal) {
			forward = 1;
			gasPedal = false;
		}
		if (reversePedal) {
			reverse = 1;
			reversePedal = false;
		}
	}

	void doTouchInput(GameSettings.controlType control) {
		// Only the first touch is read; the ray comes from the interface camera.
		Touch touch = Input.GetTouch(0);
		GameObject hitObject = null;
		RaycastHit hit;
		if (Physics.Raycast(uiCamera.ScreenPointToRay(touch.position), out hit)) {
			hitObject = hit.collider.gameObject;
		}

		if (touch.phase == TouchPhase.Began) {
			// The wheel grab is decided once per touch, on Began, and its screen x is the
			// reference point for later frames.
			wheelGrabbed = hitObject != null && hitObject.GetComponent<SteeringWheelScript>() != null;
			if (wheelGrabbed) {
				wheelScreenX = uiCamera.WorldToScreenPoint(hitObject.transform.position).x;
			}
		}

		// A button counts as clicked where the finger lifts, not where it started; the Ended frame
		// applies no pedal or steering input.
		if (touch.phase == TouchPhase.Ended) {
			wheelGrabbed = false;
			if (hitObject != null) {
				clickedButton = hitObject.name;
				if (clickedButton == "PauseButton") {
					pause = true;
				} else if (clickedButton == "RefreshButton") {
					refresh = true;
				} else if (clickedButton == "CameraButton") {
					switchCamera = true;
				}
			}
			return;
		}

		// held
		if (hitObject != null) {
			if (hitObject.GetComponent<GasPedalScript>() != null) {
				hitObject.transform.GetComponentInParent<GameUIEventController>().gasPedal();
			}
			if (hitObject.GetComponent<ReversePedalScript>() != null) {
				hitObject.transform.GetComponentInParent<GameUIEventController>().reversePedal();
			}
			if (control == GameSettings.controlType.LRButtons) {
				if (hitObject.name == "LeftButton") {
					roll = -1;
				} else if (hitObject.name == "RightButton") {
					roll = 1;
				}
			}
		}
		// The wheel follows the finger sideways: an inch from the wheel's centre is full lock.
		if (control == GameSettings.controlType.SWheel && wheelGrabbed) {
			// At 160 dpi, a finger 80 pixels right of the wheel gives roll 0.5, and 200 pixels
			// clamps to 1.
			roll = Mathf.Clamp((touch.position.x - wheelScreenX) / Screen.dpi, -1, 1);
		}
	}
}
