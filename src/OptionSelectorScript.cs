/*
 * Slides a selection marker toward the option that matches a current game setting, chosen by the
 * type string: control type or speed units. It runs once at start and again every frame, so the
 * marker follows settings changed elsewhere.
 */
using UnityEngine;

public class OptionSelectorScript : MonoBehaviour {

	public string type;
	
	public Transform[] options;
	
	private float speed = 0.5f;

	void Start () {
		// Any other type string leaves the marker where it is.
		if (type == "controlType") {
			updateControlType();
		} else if (type == "speedUnits") {
			updateSpeedUnit();
		}
	}
	
	void Update () {
		if (type == "controlType") {
			updateControlType();
		} else if (type == "speedUnits") {
			updateSpeedUnit();
		}
	}
	
	private void updateControlType() {
		// options needs at least three entries for control type, in the order LR buttons, steering
		// wheel, gyro; speed units uses two, MPH then KMH.
		if (GameSettings.getControlType() == GameSettings.controlType.LRButtons) {
			// Each frame covers half the remaining distance to a point one unit along z from the
			// option; with speed 0.5, a gap of 4 becomes 2, then 1.
			transform.position = Vector3.Lerp(transform.position, options[0].position + Vector3.forward, speed);
		} else if (GameSettings.getControlType() == GameSettings.controlType.SWheel) {
			transform.position = Vector3.Lerp(transform.position, options[1].position + Vector3.forward, speed);
		} else if (GameSettings.getControlType() == GameSettings.controlType.Gyro) {
			transform.position = Vector3.Lerp(transform.position, options[2].position + Vector3.forward, speed);
		}
	}
	
	private void updateSpeedUnit() {
		if (GameSettings.getSpeedUnits() == GameSettings.speedUnits.MPH) {
			transform.position = Vector3.Lerp(transform.position, options[0].position + Vector3.forward, speed);
		} else if (GameSettings.getSpeedUnits() == GameSettings.speedUnits.KMH) {
			transform.position = Vector3.Lerp(transform.position, options[1].position + Vector3.forward, speed);
		}
	}
}
